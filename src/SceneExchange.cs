/*
 * Shows the arena point exchange screen. Start and initialize set up header, footer, music and
 * background. On the first active frame after initialization, Update opens the exchange window
 * once. Back closes the exchange window and its confirmation, then returns to the scene recorded
 * as the previous one. On the way back to SceneCardMenu it sets isNetworkBattle to true.
 * SceneDisable also closes both windows, so they do not remain open when the scene is left another
 * way.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneExchange : SceneObject {
	public override void Start() {
		base.Start();

		mainFrameComponent.SetHeaderDisp(true);

		mainFrameComponent.SetFooterDisp(true);

		criManagerComponent.PlayBGM("main_page");
	}

	protected override void initialize() {
		gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_015");

		base.initialize();
	}

	// Update is called once per frame
	public void Update() {

		if (isInitialized == false) {
			if (isStartInitialize == false) {
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}
		else if (isActive == true) {
            // isFirstProc is not cleared in this class, so the window opens only on the first
            // active frame.
            if (!isFirstProc)
            {
                mainFrameComponent.ShowArenaPointExchangeWindow(false);
                isFirstProc = true;
            }
		}
	}

	public override void ButtonActionBack() {
		if (mainFrameComponent.IsHeaderFooterButtonEnable() == true) {
			criManagerComponent.PlaySE("menu_kettei2");

            // 開いている交換メニューを閉じる
            mainFrameComponent.HideArenaPointExchangeConfirmation();
            mainFrameComponent.HideArenaPointExchangeWindow();

            // 以前のシーンがデュエルメニューだったら、デュアルフラグを立てておく.
            if( sceneControllerComponent.GetOldSceneName() == "SceneCardMenu" )
            {
                gameManagerComponent.isNetworkBattle = true;
            }

            // 以前のシーンに戻る。ただし、戻り先がcardmenuだった場合はmodeを元に戻しておく.
            if (sceneControllerComponent.GetOldSceneName() == "SceneCardMenu") {
                sceneControllerComponent.SetNextSceneName("SceneCardMenu");
            } else {
                // Any other previous scene is reopened by its recorded name.
                sceneControllerComponent.SetNextSceneName(sceneControllerComponent.GetOldSceneName());
            }
		}
	}

    public override void SceneEnable()
    {
        base.SceneEnable();
    }

    public override void SceneDisable()
    {
        mainFrameComponent.HideArenaPointExchangeConfirmation();
        mainFrameComponent.HideArenaPointExchangeWindow();

        base.SceneDisable();
    }
}
