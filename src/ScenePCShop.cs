/*
 * Runs a shop screen scene. Start shows the header and footer and starts the BGM, and initialize
 * sets the background from the asset bundle. Update runs initialize once, then opens the purchase
 * window on the first active frame after that. Back returns to SceneShopMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenePCShop : SceneObject
{
	// 初期化処理
	public override void Start()
	{
		// 基底クラスの初期化
		base.Start();
		
		// メインフレームの共通設定
		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);

		// BGMの再生
		criManagerComponent.PlayBGM("main_page");
	}

	// 初期化処理
	protected override void initialize()
	{
		gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_015");
		
		// 基底クラスの初期化
		base.initialize();
	}

	// Update is called once per frame
	public void Update () {
		// 初期化
		if(isInitialized == false){
			// 初期化処理
			if(isStartInitialize != true){
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			// 初期化のフレームは処理しない
			return;
		}

		// isFirstProc makes the purchase window call happen only once, and only after
		// initialization has finished and the scene is active.
		if(isActive == true && isFirstProc != true){
			mainFrameComponent.ShowPurchaseWindow(false);
			isFirstProc = true;
		}
	}

	// 戻るボタン
	public override void ButtonActionBack()
	{
		if(mainFrameComponent.IsHeaderFooterButtonEnable()){
			criManagerComponent.PlaySE("menu_kettei2");
			sceneControllerComponent.SetNextSceneName("SceneShopMenu");
		}
	}

	// シーンの有効化
	public override void SceneEnable()
	{
		// 基底クラスの処理を行う
		base.SceneEnable();
	}

	// シーンの無効化
	public override void SceneDisable()
	{
		// 基底クラスの処理を行う
		base.SceneDisable();
	}
}
