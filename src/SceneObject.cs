/*
 * Base class for scene controllers. Start caches the scene controller, HTTP manager, game manager,
 * MainFrame and its CRIManager child, and points an optional child canvas at the main camera. The
 * scene controller switches scenes through SceneEnable and SceneDisable, which set the flag that
 * IsActive reports. The empty virtual hooks let subclasses handle the back button and button
 * actions. NextScene only passes a scene name to SceneController and re-fetches that singleton if
 * Start has not run yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneObject : MonoBehaviour {

	//************************************
	// プロパティ
	//************************************
	protected bool isInitialized;
	public bool IsInitialized(){return isInitialized;}
	protected bool isStartInitialize;
	protected bool isFirstProc;


	//************************************
	// コンポーネント
	//************************************

	protected HttpConnectionManager		httpConnectionManagerComponent;
	/// <summary>
	/// A subclass that overrides Start without calling base.Start leaves all of these references
	/// null.
	/// </summary>
	protected GameManager				gameManagerComponent;
	protected SceneController			sceneControllerComponent;
	protected MainFrame					mainFrameComponent;
	protected CRIManager				criManagerComponent;


	//************************************
	// メンバ変数
	//************************************

	protected bool isActive;            // シーンがアクティブに立ち上がったかどうか
	protected int sceneState;           // 状態更新
	/// <summary>
	/// Defaults to true and is exposed through a public property, so other code can mark the
	/// download as pending or done.
	/// </summary>
	protected bool isResourceDownLoadComp = true;	// リソースダウンロードを行うタイプかどうか
	public bool IsResourceDownLoadComp{get{return isResourceDownLoadComp;} set{isResourceDownLoadComp = value;}}



	/// <summary>
	/// 起動直後の初期化.
	/// </summary>
	public virtual void Start () {
		sceneControllerComponent = Singleton<SceneController>.Instance;
		httpConnectionManagerComponent = Singleton<HttpConnectionManager>.Instance;
		gameManagerComponent = GameManager.Instance;
		// If no root object named MainFrame exists, mainFrame is null and the GetComponent call on
		// the next line throws.
		GameObject mainFrame = GameObject.Find ("/MainFrame");
		mainFrameComponent = mainFrame.GetComponent<MainFrame> ();
		criManagerComponent = mainFrame.GetComponentInChildren<CRIManager> ();

		// Canvasにカメラをセット
		Transform ucanvas_form = this.gameObject.transform.Find ("uGUI/Canvas");
		// A scene without a uGUI/Canvas child, or without a Canvas on it, simply skips the camera
		// assignment.
		if (ucanvas_form != null) {
			GameObject ucanvas_form_go = ucanvas_form.gameObject;
			if (ucanvas_form_go != null) {
				Canvas canvas = ucanvas_form_go.GetComponent<Canvas>();
				if (canvas != null) {
					canvas.worldCamera = Camera.main;
				}
			}
		}
	}


	// 実行直後の初期化
	protected virtual void initialize ()
	{
	}


	/// <summary>
	/// シーンが有効になった時の処理.
	/// </summary>
	public virtual void SceneEnable () {
		isActive = true;		// シーンがアクティブに立ち上がったかどうか
	}


	/// <summary>
	/// シーンが無効になった時の処理.
	/// </summary>
	public virtual void SceneDisable () {
		isActive = false;
	}

	/// <summary>
	/// 戻るボタンを押した時の処理
	/// </summary>
	public virtual void ButtonActionBack()
	{
	}

	/// <summary>
	/// この画面のステータスを返す
	/// </summary>
	/// <returns><c>true</c>, if active was ised, <c>false</c> otherwise.</returns>
	public bool IsActive(){
		return isActive;
	}

	/// <summary>
	/// 次の画面へ移る
	/// </summary>
	/// <param name="scene_name">画面名</param>
	public void NextScene(string scene_name)
	{
		// 検索できてない場合は見つける
		if (sceneControllerComponent == null) {
			// This lets NextScene work even when it is called before this object's Start has run.
			sceneControllerComponent = Singleton<SceneController>.Instance;
		}
        
		sceneControllerComponent.SetNextSceneName(scene_name);

	}

	/// <summary>
	/// ボタンなどからのアクション
	/// </summary>
	/// <param name="objectName">リクエストしたオブジェクト名</param>
	/// <param name="index">ボタンのID</param>
	public virtual void ReceiveButtonAction(string objectName, int index)
	{
	}
}
