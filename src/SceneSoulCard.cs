/*
 * Runs the soul card screen: Start shows the header and footer and plays the menu music, the first
 * Update loads the background, and the soul purchase window opens once the scene becomes active.
 */
using UnityEngine;
using UnityEngine.UI;


public class SceneSoulCard : SceneObject {
    public override void Start() {
        base.Start();

        mainFrameComponent.SetHeaderDisp(true);
        mainFrameComponent.SetFooterDisp(true);
        criManagerComponent.PlayBGM("main_page");
    }

    protected override void initialize() {
        Image bg_image = gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>();
        bg_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_015");

        base.initialize();
    }

    // Update is called once per frame
    public void Update() {
        if (!isInitialized) {
            if (!isStartInitialize) {
                isStartInitialize = true;

                initialize();
                isInitialized = true;
            }
        } else {
            if (isActive) {
                // isFirstProc limits opening the purchase window to the first active frame instead
                // of every frame.
                if (!isFirstProc) {
                    mainFrameComponent.ShowSoulPurchaseWindow(false);
                    isFirstProc = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns to SceneShopMenu with the back sound, only while the header and footer buttons are
    /// enabled.
    /// </summary>
    public override void ButtonActionBack() {
        if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
            // Menu SE
            criManagerComponent.PlaySE("menu_kettei2");

            sceneControllerComponent.SetNextSceneName("SceneShopMenu");
        }
    }

    // シーン有効
    public override void SceneEnable() {
        base.SceneEnable();
    }

    // シーン無効
    public override void SceneDisable() {
        base.SceneDisable();
    }
}
