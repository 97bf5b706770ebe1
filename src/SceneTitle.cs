using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルシーンを管理するクラス.
/// </summary>
public class SceneTitle : SceneObject {
    /// <summary>
    /// プレイヤーIDコンポーネント
    /// </summary>
    private Text textPlayerID;

	/// <summary>
	/// アプリバージョン
	/// </summary>
	private Text textAppVer;

	/// <summary>
	/// ダイアログウィンドウの配列番号
	/// </summary>
	private int openWindowIndex = -1;

    /// <summary>
    /// 開始
    /// </summary>
    public override void Start() {
        // Start runs before the first Update, so textPlayerID and textAppVer are assigned here
        // before initialize writes to them. initialize is only called from Update.
        base.Start();

        // ヘッダ、フッタを非表示にする
        mainFrameComponent.SetHeaderDisp(false);
        mainFrameComponent.SetFooterDisp(false);

        // STARTボタンの光エフェクトを再生
        GameObject buttonStart = gameObject.transform.Find("uGUI/Canvas/ButtonStart/Frame").gameObject;
        // These Find paths must match the scene hierarchy. If a child is renamed, Find returns
        // null and the .gameObject or GetComponent access throws.
        buttonStart.GetComponent<StoryButtonAnimation>().ChangeActive(true);

        // プレイヤーIDコンポーネントを取得
        textPlayerID = gameObject.transform.Find("uGUI/Canvas/PlayerID").gameObject.GetComponent<Text>();

		// アプリバージョンを取得
		textAppVer = gameObject.transform.Find("uGUI/Canvas/AppVer").gameObject.GetComponent<Text>();

		// コンポーネントにメインカメラを登録
		gameObject.transform.Find("uGUI/Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        // BGM再生
        criManagerComponent.PlayBGM("title");
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void initialize() {
        // プレイヤーIDをリセット
        gameManagerComponent.player_id = PlayerPrefs.GetString("PlayerId", null);
        // A missing key, an empty string and the literal text "null" all count as having no saved
        // player ID. In that case the label is cleared and IsPlayerAvaterDownload is set to true.
        if (gameManagerComponent.player_id == null || gameManagerComponent.player_id.Length == 0 || gameManagerComponent.player_id == "null") {
            textPlayerID.text = "";
            gameManagerComponent.IsPlayerAvaterDownload = true;
        }
        else {
            textPlayerID.text = ("プレイヤーID:" + gameManagerComponent.player_id);
        }

        // ボタン「引き継ぎへ」「引き継ぎされた方はこちら」の制御を行う
        if (httpConnectionManagerComponent.GetMyNativeUserId() == null || httpConnectionManagerComponent.GetMyNativeUserId().Length == 0 || httpConnectionManagerComponent.GetMyNativeUserId() == "null") {
            // Only one of the two transfer buttons is activated. The choice uses the same missing,
            // empty or "null" test, applied to the native user ID.
            GameObject buttonActionTakeover = gameObject.transform.Find("uGUI/Canvas/ButtonActionTakeover").gameObject;
            buttonActionTakeover.SetActive(true);
        }
        else {
            GameObject buttonActionBackup = gameObject.transform.Find("uGUI/Canvas/ButtonActionBackup").gameObject;
            buttonActionBackup.SetActive(true);
        }

		// アプリバージョンを表示
		textAppVer.text = "Ver " + UniVersionManager.GetVersion();

		// The base initialize runs last, after the labels and buttons have been set up.
		base.initialize();
    }
    /// <summary>
    /// 更新
    /// </summary>
    public void Update() {
        // Initialization is deferred to the first Update. isStartInitialize keeps initialize from
        // running twice. The return skips active-state handling for that frame, so the tap guard
        // is relaxed on a later frame at the earliest.
        if (!isInitialized) {
            // 初期化処理
            if (!isStartInitialize) {
                isStartInitialize = true;
                initialize();
                isInitialized = true;
            }
            return;
        }
        if (isActive) {
            // On the first active frame only the tap guard is relaxed. On each later active frame
            // the header and footer buttons are re-enabled if they are off.
            if (!isFirstProc) {
                // タップ操作ガードを緩和
                sceneControllerComponent.ChangeTapGuardState(false);
                isFirstProc = true;
            }
            else {
                if (!mainFrameComponent.IsHeaderFooterButtonEnable()) {
                    mainFrameComponent.SetHeaderFooterButtonEnable(true);
                }
            }
        }
    }

    /// <summary>
    /// 画面タップ
    /// </summary>
    public void TapScreen() {
        // Taps are ignored until the scene is initialized, active and in the Normal state. Setting
        // ChangeScene below also makes later taps fall through this check.
        if (isInitialized && isActive && sceneState == eSceneState.Normal) {
            // アプリAPIバージョンの確認
            bool is_ok = GameManager.CheckVersion(httpConnectionManagerComponent.GetApplicationAPIVersion(), "3.0");
            if (is_ok) {
                if (sceneControllerComponent != null) {
                    criManagerComponent.PlaySE("menu_kettei");

                    // Both branches set SceneMyPage as the next scene and switch to ChangeScene,
                    // so the player ID test does not change the destination.
                    if (gameManagerComponent.player_id == null || gameManagerComponent.player_id.Length == 0 || gameManagerComponent.player_id == "null") {
                        sceneControllerComponent.SetNextSceneName("SceneMyPage");
                        sceneState = eSceneState.ChangeScene;
                    }
                    else {
                        sceneControllerComponent.SetNextSceneName("SceneMyPage");
                        sceneState = eSceneState.ChangeScene;
                    }
                }
            }
            else {
                criManagerComponent.PlaySE("menu_kettei2");
                mainFrameComponent.OpenWebView(
                                                HttpConnectionManager.Instance.howto_url,
                                                0,
                                                0,
                                                0,
                                                150,
                                                false
                                                );
            }
        }
    }

	/// <summary>
	/// サポートセンター
	/// </summary>
	public void ButtonActionSupportCenter() {
		// This uses the same gating, and opens the same page with the same arguments, as the
		// failed version check in TapScreen.
		if (isInitialized && isActive && sceneState == eSceneState.Normal) {
			criManagerComponent.PlaySE("menu_kettei2");
			mainFrameComponent.OpenWebView(
				HttpConnectionManager.Instance.howto_url,
				0,
				0,
				0,
				150,
				false
			);
		}
	}

    /// <summary>
    /// 端末引き継ぎ
    /// </summary>
    public void ButtonActionTakeover() {
        if (isInitialized && isActive && sceneState == eSceneState.Normal) {
            criManagerComponent.PlaySE("menu_kettei2");

            // The "null" default marks an unset key. When it is seen, a new GUID is created,
            // stored and saved immediately. ButtonActionBackup reads the same key, so whichever
            // runs first fixes the value for both.
            String guid = PlayerPrefs.GetString("GUID", "null");
            if (guid == "null") {
                guid = System.Guid.NewGuid().ToString();
                PlayerPrefs.SetString("GUID", guid);
                PlayerPrefs.Save();
            }

            // The GUID is sent as the UUID query parameter. The remaining arguments are the same
            // ones used for every web view in this scene.
            mainFrameComponent.OpenWebView(
            "https://transfer.example/ntv/116/update/top?UUID=" + guid + "&type=2",
            0,
            0,
            0,
            150,
            false
            );
        }
    }

    /// <summary>
    /// 端末引き継ぎ
    /// </summary>
    public void ButtonActionBackup() {
        if (isInitialized && isActive && sceneState == eSceneState.Normal) {
            criManagerComponent.PlaySE("menu_kettei2");

            String guid = PlayerPrefs.GetString("GUID", "null");
            if (guid == "null") {
                guid = System.Guid.NewGuid().ToString();
                PlayerPrefs.SetString("GUID", guid);
                PlayerPrefs.Save();
            }

            // This differs from ButtonActionTakeover only in the page path it opens; the GUID
            // handling is identical.
            mainFrameComponent.OpenWebView(
                "https://transfer.example/ntv/116/reg/top?UUID=" + guid + "&type=2",
                0,
                0,
                0,
                150,
                false
                );
        }
    }

    /// <summary>
    /// 戻るボタン処理
    /// </summary>
    public override void ButtonActionBack() {
		// The back button toggles the quit dialog. An openWindowIndex of -1 means no dialog is
		// open; otherwise it holds the index returned by OpenGeneralPurposeWindow, which is needed
		// to close that window. Nothing happens while the header and footer buttons are disabled.
		if (mainFrameComponent.IsHeaderFooterButtonEnable()) {
			if(openWindowIndex == -1) {
				criManagerComponent.PlaySE("menu_kettei2");
				openWindowIndex = mainFrameComponent.OpenGeneralPurposeWindow( "確認", "アプリケーションを終了しますか？", false, false, true, false, WindowCallBack );
			}
			else {
				mainFrameComponent.CloseGeneralPurposeWindow( openWindowIndex );
				openWindowIndex = -1;
			}
        }
    }

	/// <summary>
	/// 汎用ウィンドウ処理
	/// </summary>
	/// <param name="objectName">Object name.</param>
	public void WindowCallBack( string objectName) {
		// The index is reset before the button check, so any choice, not only YES, lets the back
		// button open a new dialog.
		openWindowIndex = -1;
		if (objectName == "ButtonGeneralPurposeWindowYES") {
			// Application.Quit closes a built player. It has no effect inside the Unity editor.
			Application.Quit();
		}
	}

    /// <summary>
    /// シーンが有効になる時の処理
    /// </summary>
    public override void SceneEnable() {
        base.SceneEnable();
    }

    /// <summary>
    /// シーンが無効になる時の処理
    /// </summary>
    public override void SceneDisable() {
        base.SceneDisable();
    }
}
