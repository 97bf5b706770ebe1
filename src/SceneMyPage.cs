/*
 * Runs the home scene: Start prepares the camera, header, footer and BGM, and reads the saved
 * last-login time. Update then runs initialize once and, on the first active frame with no
 * information panel open, starts a chain of server calls. The chain is native token, gateway
 * session and login check (only when a login check is due), then daily check, home data and
 * billing products. Its last step builds the event banners, the information button, the present
 * badge and the navigation message, then enables the header and footer buttons. Button handlers
 * drive the present box (list, receive, delete, summary), the login bonus dialogs shown one index
 * after another, the banner paging and the back or quit flow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SceneMyPage : SceneObject
{
	/// <summary>
	/// Index into the login_bonus_info arrays of the dialog built last; createLoginBonus sets it
	/// and the LoginBonusClose action asks for the next one with this value plus one.
	/// </summary>
	private int loginBonusIndex;

	/// <summary>
	/// Last login time as a long, parsed in Start from the PlayerPrefs string "LastLoginTime" (0
	/// when that key is absent) and replaced by server_time after a successful login check; Update
	/// passes it to CheckNeedLoginCheckConnection to choose the longer or shorter connection chain.
	/// </summary>
	private long lastLoginTime;
	/// <summary>
	/// Summary dialog created in PresentDeleteConnectionCallBack; the "ReceivePresent" button
	/// action destroys it and sets this back to null before the present list is fetched again.
	/// </summary>
	private GameObject receivePresentObject = null;
	/// <summary>
	/// Banner buttons from the last UpdateEventBanner run, in page order; they are destroyed at the
	/// start of the next run and stay null when no banners were built, and the arrow methods use
	/// its Length as the page count.
	/// </summary>
	private GameObject[] buttonEventBanner = null;
	/// <summary>
	/// Guards showPopupWindow so the navigation message is picked once; UpdatePresentBox clears it
	/// so the next call picks again with the current data.
	/// </summary>
	private bool isShowWindow = false;
	/// <summary>
	/// Handle returned by OpenGeneralPurposeWindow for the quit confirmation, or -1 while none is
	/// open; ButtonActionBack toggles it and WindowCallBack resets it on any answer.
	/// </summary>
	int openWindowIndex = -1;

	/// <summary>
	/// 最初のフレーム更新の直前に呼ばれるStart 関数.
	/// 他のスクリプトにより、start関連の関数が実行された後に呼ばれる
	/// </summary>
	public override void Start()
	{
		// After the base setup, the header and footer buttons are turned off; they stay off until
		// BillingGetProductInfoConnectionInitCallBack runs or any step of the connection chain
		// fails.
		base.Start();

		//ヘッダーフッターボタン制御フラグOFF
		mainFrameComponent.SetHeaderFooterButtonEnable(false);

		//表示カメラ取得
		Transform subCanvasTransform = gameObject.transform.Find("uGUI/SubCanvas");
		// Each Find and GetComponent result is checked, so a scene without uGUI/SubCanvas or
		// without a Canvas on it skips the camera step instead of throwing; otherwise the sub
		// canvas renders through Camera.main.
		if(subCanvasTransform != null)
		{
			GameObject targetObject = subCanvasTransform.gameObject;
			if(targetObject != null)
			{
				Canvas canvasComponent = targetObject.GetComponent<Canvas>();
				if(canvasComponent != null)
				{
					canvasComponent.worldCamera = Camera.main;
				}
			}
		}

		// ヘッダー表示
		mainFrameComponent.SetHeaderDisp(true);

		// フッター表示
		mainFrameComponent.SetFooterDisp(true);

		// BGM再生
		criManagerComponent.PlayBGM("main_page");

		// ログインチェック用の最終ログイン日時を取得
		lastLoginTime = long.Parse(PlayerPrefs.GetString ("LastLoginTime", "0"));
	}

	/// <summary>
	/// シーンに配置されているオブジェクトの初期化(シーンへ配置したばかりのオブジェクトに有効)
	/// </summary>
	protected override void initialize(){

		// プレイヤー名表示
		mainFrameComponent.SetPlayerName(gameManagerComponent.player_name);

		// プレイヤー称号表示
		mainFrameComponent.SetPlayerTitle(gameManagerComponent.title_uniq_id);

		//自分のアバター画像を表示
		string buf = httpConnectionManagerComponent.GetAvatarImageURL();
		// Builds the avatar address as the base URL plus avatar_image_path_full_1 and loads it
		// under the key "MyAvatar"; IsPlayerAvaterDownload is passed in and then set to false, so
		// it only affects this one load.
		Sprite sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(buf + gameManagerComponent.avatar_image_path_full_1,"MyAvatar",gameManagerComponent.IsPlayerAvaterDownload);
		gameObject.transform.Find("uGUI/Canvas/Avatar").gameObject.GetComponent<Image>().sprite = sprite;
		gameManagerComponent.IsPlayerAvaterDownload = false;

		//背景設定(現在は形式のみ)
		Sprite bgSprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_012");
		Image bgImage = gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>();
		bgImage.sprite = bgSprite;

		// The base initialize runs last, after the name, title, avatar and background are set.
		base.initialize();
	}

	/// <summary>
	/// 毎フレーム呼ばれる更新処理
	/// </summary>
	public void Update()
	{
		//初期化が終了するまで更新しない
		if (!isInitialized)
		{
			// The first frame only runs initialize and returns, so the connection chain starts one
			// frame later at the earliest. After that, nothing happens while the scene is inactive
			// or the information panel is open.
			if (!isStartInitialize) {
				//初期化処理開始フラグON
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}

		if (isActive)
		{
			if(!mainFrameComponent.IsOpenInformation)
			{
				if(!isFirstProc)
				{
					// The connecting overlay starts here and stays up through the whole chain;
					// each failure callback and the final billing callback end it.
					StartCoroutine(sceneControllerComponent.StartConnectingScene());
					// When a login check is due, the chain starts with the native token request
					// and reaches the daily check through the gateway session and login check.
					// Otherwise it goes straight to the daily check; both routes then continue to
					// the home data load.
					if (gameManagerComponent.CheckNeedLoginCheckConnection (lastLoginTime)) {
						httpConnectionManagerComponent.GetNativeTokenConnection (GetNativeTokenConnectionCallBack);
					} else {
						httpConnectionManagerComponent.DailyCheckOnceConnection (DailyCheckOnceConnectionCallBack);
					}
					// Set right after the requests are issued so the chain starts only once per
					// scene activation.
					isFirstProc = true;
				}
				else
				{
					// Polled every frame while nothing is connecting; showPopupWindow returns at
					// once after its first run until UpdatePresentBox clears isShowWindow.
					if(!sceneControllerComponent.IsConnecting())
					{
						showPopupWindow();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Eventバナーボタン（何も遷移しない）
	/// </summary>
	public void ButtonActionEventBanner()
	{
		// Only plays the select sound; opening a banner's page goes through ReceiveButtonAction
		// with the name "ButtonEventBanner".
		criManagerComponent.PlaySE("menu_kettei2");
	}
	/// <summary>
	/// ボタンアクション プレゼントボタン
	/// </summary>
	public void ButtonActionPresentBox()
	{
		criManagerComponent.PlaySE("menu_kettei2");

		// Shows the connecting overlay and fetches the present list;
		// PresentGetListConnectionCallBack builds the box from the response and ends the overlay.
		StartCoroutine(sceneControllerComponent.StartConnectingScene());
		// プレゼント一覧取得
		httpConnectionManagerComponent.PresentGetListConnection(PresentGetListConnectionCallBack);
	}

	/// <summary>
	/// プレゼントボックス表示処理のコールバック関数
	/// </summary>
	public void PresentGetListConnectionCallBack()
	{
		// Forwards with isNoConnect false so the result of the list request decides whether the
		// box is built.
		PresentGetListConnectionCallBack (false);
	}

	/// <summary>
	/// With isNoConnect true the success check is skipped and the box is rebuilt from the
	/// present_info arrays already in the game manager; PresentDeleteConnectionCallBack uses this
	/// after a receive.
	/// </summary>
	public void PresentGetListConnectionCallBack(bool isNoConnect = false)
	{
		if(httpConnectionManagerComponent.IsConnectionSuccess() || isNoConnect)
		{
			//すでにダイアログが開いていたらクローズ
			Transform targetTransform = gameObject.transform.Find("uGUI/SubCanvas/PresentBox");
			if(targetTransform != null)
			{
				// Destroy only takes effect at the end of the frame, so the old box is renamed
				// first; a later Find for "PresentBox" in the same frame then reaches the new
				// instance, not the one being removed.
				targetTransform.gameObject.name = "_PresentBox";
				Destroy(targetTransform.gameObject);
			}

			// ダイアログ生成
			GameObject presentBoxObject = Instantiate(Resources.Load("Prefab/PresentBox", typeof(GameObject))) as GameObject;
			presentBoxObject.name = "PresentBox";
			// The instance is parented under SubCanvas and then placed at local zero with a zero
			// sizeDelta, so its size comes only from its anchors within the sub canvas.
			presentBoxObject.transform.SetParent (gameObject.transform.Find("uGUI/SubCanvas"));
			presentBoxObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
			presentBoxObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			float buttonSize = 150;

			float addSize = ((buttonSize * gameManagerComponent.present_info_present_uniq_id.Length) - buttonSize) * 0.5f - buttonSize;
			Transform parentTransform = gameObject.transform.Find("uGUI/SubCanvas/PresentBox/Window/ScrollView/Viewport/Content");
			// The content height is 150 per present; for example, 5 presents give a height of 750,
			// which the scroll view scrolls over.
			parentTransform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, buttonSize * gameManagerComponent.present_info_present_uniq_id.Length);

			// present_info_present_uniq_id, asset_type, asset_id, message and expire_date are
			// parallel arrays read at the same i. Each row gets i as its ScrollViewContent index,
			// the same index ReceiveButtonAction uses for "ButtonPresent" to pick the unique id to
			// receive.
			for(int i = 0; i < gameManagerComponent.present_info_present_uniq_id.Length; i++)
			{
				GameObject presentObject = Instantiate(Resources.Load("Prefab/ButtonPresent", typeof(GameObject))) as GameObject;
				presentObject.transform.SetParent (parentTransform);
				presentObject.name = "ButtonPresent";
				addSize -= buttonSize;

				//Icon
				Sprite presentImageSprite = null;
				string spritePath = null;
				// Asset type 10 takes its icon from an asset bundle: the unit master's Version
				// picks bundle "expansion" + Version + "_m". The sprite is "U", the id padded to
				// four digits, then "m"; for example, id 37 with Version "2" loads "U0037m" from
				// "expansion2_m".
				if(gameManagerComponent.present_info_asset_type[i] == 10)
				{
					string unitVersion =null ;
					string bundleName = null;
					string spriteName = null;
					int unitIdentification = (int)gameManagerComponent.present_info_asset_id[i];
					//ユニットアイコンを表示
					unitVersion = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, unitIdentification)].Version;
					bundleName = "expansion" + unitVersion + "_m";
					spriteName = "U" + unitIdentification.ToString("D4") + "m";//アイコンは"m"型を使用
					presentImageSprite = ResourceDownloadManager.GetSpriteFromAssetBundle(bundleName,spriteName);
				}
				else if(gameManagerComponent.present_info_asset_type[i] == 11)
				{
					string spCardVersion = null;
					string bundleName = null;
					string spriteName = null;
					int spCardIdentification = (int)gameManagerComponent.present_info_asset_id[i];
					//SPカードアイコンを表示
					spCardVersion = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, spCardIdentification)].Version;
					bundleName = "expansion" + spCardVersion + "_m";
					spriteName = "S" + spCardIdentification.ToString("D4") + "m";//アイコンは"m"型を使用
					presentImageSprite = ResourceDownloadManager.GetSpriteFromAssetBundle(bundleName,spriteName);
				}
				else
				{
					// Other types use built-in icons named "asset_icon_" plus a type_id suffix.
					// Types 12, 20, 31 and 40 always use id 0, and type 50 has icons only for ids
					// 30, 31 and 41. For another type-50 id, spritePath stays null and the path
					// ends at "asset_icon_"; unknown types fall back to "10_0".
					if(gameManagerComponent.present_info_asset_type[i] == 12)
					{
						spritePath = "12_0";
					}
					else if(gameManagerComponent.present_info_asset_type[i] == 20)
					{
						spritePath = "20_0";
					}
					else if(gameManagerComponent.present_info_asset_type[i] == 31)
					{
						spritePath = "31_0";
					}
					else if(gameManagerComponent.present_info_asset_type[i] == 40)
					{
						spritePath = "40_0";
					}
					else if(gameManagerComponent.present_info_asset_type[i] == 50)
					{
						if(gameManagerComponent.present_info_asset_id[i] == 30)
						{
							spritePath = "50_30";
						}
						else if(gameManagerComponent.present_info_asset_id[i] == 31)
						{
							spritePath = "50_31";
						}
						else if(gameManagerComponent.present_info_asset_id[i] == 41)
						{
							spritePath = "50_41";
						}
					}
					else
					{
						spritePath = "10_0";
					}
					presentImageSprite = Resources.Load<Sprite>("Graphics/30_Common/asset_icon_" + spritePath);
				}
				presentObject.transform.Find("Icon").gameObject.GetComponent<Image>().sprite = presentImageSprite;

				//Message
				string[] messageSprit = gameManagerComponent.present_info_message[i].Split('$');
				// Messages are split on '$': "Title$Body" fills both fields. A message with no '$'
				// becomes the description with an empty title, and with three or more parts only
				// the first is shown.
				if(messageSprit.Length == 2)
				{
					presentObject.transform.Find("Title").gameObject.GetComponent<Text>().text = messageSprit[0];
					presentObject.transform.Find("Description").gameObject.GetComponent<Text>().text = messageSprit[1];
				}
				else
				{
					presentObject.transform.Find("Title").gameObject.GetComponent<Text>().text = string.Empty;
					presentObject.transform.Find("Description").gameObject.GetComponent<Text>().text = messageSprit[0];
				}

				// The expiry is shown as the server string, after a fixed label.
				presentObject.transform.Find("ExpireDate").gameObject.GetComponent<Text>().text = "受け取り期限：" + gameManagerComponent.present_info_expire_date[i];
				
				//index
				presentObject.GetComponent<ScrollViewContent>().index = i;
			}

			//一番下へ
			gameObject.transform.Find("uGUI/SubCanvas/PresentBox/Window/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
			// The scroll view was just set to 1.0, which is the top of a ScrollRect. With an empty
			// present list the collect-all button is hidden, so the "PresentBox" action cannot be
			// sent from it.
			if(gameManagerComponent.present_info_present_uniq_id != null && gameManagerComponent.present_info_present_uniq_id.Length == 0)
			{
				gameObject.transform.Find("uGUI/SubCanvas/PresentBox/ButtonCollective").gameObject.SetActive(false);
			}
			// Releases assets from the Resources.Load calls above that are no longer referenced.
			Resources.UnloadUnusedAssets();
		}
		else
		{
			//通信失敗時
		}

		// The overlay ends whether the list request succeeded or not.
		sceneControllerComponent.EndConnectingSceneNow();
	}

	/// <summary>
	/// Fourth step of the chain, after the daily check. On success it shows login bonus 0 when
	/// there is one; the later bonuses follow through LoginBonusClose. When arriving from the title
	/// or tutorial scene and OpenInformation returns false, a voice plays only if a bonus dialog
	/// was created. The chain then moves on to the billing product request even when this load
	/// failed.
	/// </summary>
	public void LoadForHomeConnectionCallBack()
	{
		// 処理実行
		if(httpConnectionManagerComponent.IsConnectionSuccess())
		{
			// 初回プレゼント
			bool isDrawLoginBonus = false;
			if(gameManagerComponent.login_bonus_info_login_bonus_id != null && 0 < gameManagerComponent.login_bonus_info_login_bonus_id.Length)
			{
				// Only index 0 is built here; createLoginBonus sets
				// login_bonus_info_login_bonus_id to null after the last index, which stops
				// further dialogs.
				createLoginBonus(0);
				isDrawLoginBonus = true;
			}

			// 処理実行
			if(sceneControllerComponent.GetOldSceneName() == "SceneTitle"
				|| sceneControllerComponent.GetOldSceneName() == "SceneTutorial")
			{
				if(!mainFrameComponent.OpenInformation())
				{
					// opennotice廃止:マイページの初回プレゼントが抽出された場合のみ
					if(isDrawLoginBonus)
					{
						criManagerComponent.PlayVOICE("voice_b_056");
					}
				}

			}
		}
		else
		{
			//通信失敗時
		}
		// フッター更新
		mainFrameComponent.UpdateFooterInfo();

		//背景画像削除
		mainFrameComponent.IsInitPurchaseBackGround = true;

		// The overlay is not ended here; the billing callback ends it.
		httpConnectionManagerComponent.BillingGetProductInfoConnection(BillingGetProductInfoConnectionInitCallBack);
	}

	/// <summary>
	/// ストア初期化用データを取得したあとの処理
	/// </summary>
	public void BillingGetProductInfoConnectionInitCallBack()
	{
		// Last step of the chain. The store is set up only on success, but the banners, the
		// information button and the present badge are refreshed either way. UpdateEventBanner is
		// a coroutine, so banner images may still be downloading when the buttons are enabled
		// below.
		if(httpConnectionManagerComponent.IsConnectionSuccess())
		{
			//初期化
			mainFrameComponent.PurchaseStoreInitialize(gameManagerComponent.billing_product_info_product_id);
		}
		else
		{
			//通信失敗時
		}

		// Eventバナー更新
		StartCoroutine(UpdateEventBanner());
		// お知らせ更新
		UpdateInformation();
		// プレゼントBOX
		UpdatePresentBox();
		// 通信中アニメーション
		sceneControllerComponent.EndConnectingSceneNow();
		//ヘッダーフッターボタンを押せるようにする。
		mainFrameComponent.SetHeaderFooterButtonEnable(true);
	}

	/// <summary>
	/// Ignored while the header and footer buttons are off, so it does nothing during the
	/// connection chain.
	/// </summary>
	public void ButtonActionInformation()
	{
		if(mainFrameComponent.IsHeaderFooterButtonEnable())
		{
			criManagerComponent.PlaySE("menu_kettei2");
			mainFrameComponent.OpenWebView(Singleton<HttpConnectionManager>.Instance.info_url,0,0,0,150,false);
		}
	}

	/// <summary>
	/// Each chain callback below follows one rule: on success it sends the next request, and on
	/// failure it ends the overlay and enables the buttons, so the remaining steps and the home
	/// data load are skipped.
	/// </summary>
	public void GetNativeTokenConnectionCallBack()
	{
		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			httpConnectionManagerComponent.GatewayNativeSessionCreateConnection (GatewayNativeSessionCreateConnectionCallBack);

		} else {
			sceneControllerComponent.EndConnectingSceneNow ();
			mainFrameComponent.SetHeaderFooterButtonEnable(true);
		}
	}

	public void GatewayNativeSessionCreateConnectionCallBack()
	{
		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			httpConnectionManagerComponent.LoginCheckOnceConnection (LoginCheckOnceConnectionCallBack);

		} else {
			sceneControllerComponent.EndConnectingSceneNow ();
			mainFrameComponent.SetHeaderFooterButtonEnable(true);
		}
	}

	public void LoginCheckOnceConnectionCallBack()
	{
		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			// The server time is kept both in the field and in PlayerPrefs as a decimal string;
			// Start parses that string back with long.Parse on the next entry to this scene.
			lastLoginTime = gameManagerComponent.server_time;
			PlayerPrefs.SetString ("LastLoginTime", gameManagerComponent.server_time.ToString ());

			httpConnectionManagerComponent.DailyCheckOnceConnection (DailyCheckOnceConnectionCallBack);
		} else {
			sceneControllerComponent.EndConnectingSceneNow ();
			mainFrameComponent.SetHeaderFooterButtonEnable(true);
		}
	}

	public void DailyCheckOnceConnectionCallBack()
	{
		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			// On success the chain goes on to load the home data.
			httpConnectionManagerComponent.LoadForHomeConnection (LoadForHomeConnectionCallBack);
		} else {
			sceneControllerComponent.EndConnectingSceneNow ();
			mainFrameComponent.SetHeaderFooterButtonEnable(true);
		}
	}

	/// <summary>
	/// Builds the dialog for one login bonus. An index past the end, or a null id array, does
	/// nothing, which is how the chain of dialogs ends. Each reward day i fills the prefab child
	/// IconList/Icon{i}, so the prefab needs one icon slot per reward day. The loop also collects
	/// the names of today's and tomorrow's rewards into imageName and imageName2 for the message
	/// text.
	/// </summary>
	void createLoginBonus(int index)
	{
		loginBonusIndex = index;
		if(gameManagerComponent.login_bonus_info_login_bonus_id != null && loginBonusIndex < gameManagerComponent.login_bonus_info_login_bonus_id.Length)
		{
			// Created fresh for each index and placed like the present box: parented under
			// SubCanvas at local zero with a zero sizeDelta.
			GameObject loginBonusObject = Instantiate(Resources.Load("Prefab/LoginBonus", typeof(GameObject))) as GameObject;
			loginBonusObject.name = "LoginBonus";
			loginBonusObject.transform.SetParent (gameObject.transform.Find("uGUI/SubCanvas"));
			loginBonusObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
			loginBonusObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

			// imageName holds today's reward name and imageName2 tomorrow's. If no day matches, or
			// a master lookup finds nothing, they stay null and the message shows an empty line
			// there.
			string imageName = null;
			string imageName2 = null;

			for(int i = 0; i < gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[index].Length; i++)
			{
				Sprite icon = null;
				string spritePath = null;
				// The slot is turned on for every reward day before its icon is chosen.
				loginBonusObject.transform.Find("IconList/Icon" + i).gameObject.SetActive(true);
				//アセットが複数なら一括で表示
				if(1 < gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i].Length)
				{
					// A day with more than one asset gets the generic "10_0" icon; only
					// single-asset days go on to look at asset [0].
					spritePath = "10_0";
					icon = Resources.Load<Sprite>("Graphics/30_Common/asset_icon_" + spritePath);
				}
				else
				{
					if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 10)
					{
						string unitVersion =null ;
						string bundleName = null;
						string spriteName = null;
						// Unit and SP card icons come from the same bundle naming as the present
						// box, "expansion" + Version + "_m" with a U or S four-digit name.
						int unitIdentification = gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0];
						//ユニットアイコンを表示
						unitVersion = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, unitIdentification)].Version;
						bundleName = "expansion" + unitVersion + "_m";
						spriteName = "U" + unitIdentification.ToString("D4") + "m";//アイコンは"m"型を使用

						icon = ResourceDownloadManager.GetSpriteFromAssetBundle(bundleName,spriteName);
						// Bundle icons also get an opaque white color; the built-in icons below
						// keep the slot color from the prefab.
						loginBonusObject.transform.Find("IconList/Icon" + i).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 11)
					{
						string spCardVersion = null;
						string bundleName = null;
						string spriteName = null;
						int spCardIdentification = gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0];
						//SPカードアイコンを表示
						spCardVersion = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, spCardIdentification)].Version;
						bundleName = "expansion" + spCardVersion + "_m";
						spriteName = "S" + spCardIdentification.ToString("D4") + "m";//アイコンは"m"型を使用

						icon = ResourceDownloadManager.GetSpriteFromAssetBundle(bundleName,spriteName);
						loginBonusObject.transform.Find("IconList/Icon" + i).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					}
					else
					{
						// Same type-to-icon mapping as in the present box, with the same fallback
						// to "10_0" for unknown types and the same empty suffix for an unmatched
						// type-50 id.
						if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 12)
						{
							spritePath = "12_0";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 20)
						{
							spritePath = "20_0";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 31)
						{
							spritePath = "31_0";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 40)
						{
							spritePath = "40_0";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 50)
						{
							if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 30)
							{
								spritePath = "50_30";
							}
							else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 31)
							{
								spritePath = "50_31";
							}
							else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 41)
							{
								spritePath = "50_41";
							}
						}
						else
						{
							spritePath = "10_0";
						}
						icon = Resources.Load<Sprite>("Graphics/30_Common/asset_icon_" + spritePath);
					}
				}

				// The inner Icon object is kept because the frame for today is moved to its
				// position below.
				GameObject iconObject = loginBonusObject.transform.Find("IconList/Icon" + i + "/Icon").gameObject;
				iconObject.GetComponent<Image>().sprite = icon;

				//表示
				loginBonusObject.transform.Find("IconList/Icon" + i + "/Num").gameObject.SetActive(true);
				// The count shows only asset [0]'s amount, even on a multi-asset day.
				loginBonusObject.transform.Find("IconList/Icon" + i + "/Num").GetComponent<Text>().text = "x" + gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_amount[index][i][0];
				// Days before count_days get a Mark. For example, with count_days 3 and reward
				// days 1 to 7, days 1 and 2 are marked, day 3 gets the frame and day 4 gives
				// tomorrow's name.
				if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[index][i] < gameManagerComponent.login_bonus_info_count_days[index])
				{
					loginBonusObject.transform.Find("IconList/Icon" + i + "/Mark").gameObject.SetActive(true);
				}

				//最新の報酬に枠をつけてプレゼント名を表示
				if(gameManagerComponent.login_bonus_info_count_days[index] == gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[index][i])
				{
					// The frame is made white, moved to today's icon in world space, and its inner
					// animation is turned on.
					GameObject waku = loginBonusObject.transform.Find("Waku").gameObject;
					waku.GetComponent<Image>().color = Color.white;
					waku.transform.position = iconObject.transform.position;
					waku.transform.Find("Waku").GetComponent<StoryButtonAnimation>().ChangeActive(true);

					//「たくさん」の場合も名前分岐しないといけない
					if(1 < gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i].Length)
					{
						// The name branches mirror the icon branches. Unit, SP card, booster, item
						// and avatar parts names come from a linear search of their master lists
						// by id, and the first match wins. Type 40 and the three type-50 ids have
						// fixed labels, and any other type gets the secret-present label.
						imageName = "たくさん";
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 10)
					{
						for(int m = 0; m < gameManagerComponent.UnitMasterDataList.Length; m++)
						{
							if(gameManagerComponent.UnitMasterDataList[m].Identification == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName = gameManagerComponent.UnitMasterDataList[m].Name;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 11)
					{
						for(int m = 0; m < gameManagerComponent.SPCardMasterDataList.Length; m++)
						{
							if(gameManagerComponent.SPCardMasterDataList[m].Identification == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName = gameManagerComponent.SPCardMasterDataList[m].Name;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 12)
					{
						for(int m = 0; m < gameManagerComponent.BoosterMasterDataList.Length; m++)
						{
							if(gameManagerComponent.BoosterMasterDataList[m].Identification == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName = gameManagerComponent.BoosterMasterDataList[m].Name;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 20)
					{
						//図鑑の情報から引用
						for(int m = 0; m < gameManagerComponent.ItemMasterDataList.Length; m++)
						{
							if(gameManagerComponent.ItemMasterDataList[m].ItemID == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName = gameManagerComponent.ItemMasterDataList[m].ItemName;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 31)
					{
						//図鑑の情報から引用
						for(int m = 0; m < gameManagerComponent.AvatarPartsMasterDataList.Length; m++)
						{
							if(gameManagerComponent.AvatarPartsMasterDataList[m].PartsID == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName = gameManagerComponent.AvatarPartsMasterDataList[m].PartsName;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 40)
					{
						//ゲームコインはクライアント側の表示を少し変える
						imageName = "ピリオドコイン(PC)";
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 50)
					{
						if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 30)
						{
							imageName = "強化ポイント";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 31)
						{
							imageName = "進化ポイント";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 41)
						{
							imageName = "ソウルカード";
						}
					}
					else
					{//それ以外は多く複雑になりそうなので省く
						imageName = "シークレットプレゼント";
					}
				}
				//次の報酬（シークレット処理有り）
				else if(gameManagerComponent.login_bonus_info_count_days[index] + 1 == gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[index][i])
				{
					//「たくさん」の場合も名前分岐しないといけない
					if(1 < gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i].Length)
					{
						// Tomorrow's name uses the same lookup as today's, stored in imageName2.
						imageName2 = "たくさん";
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 10)
					{
						for(int m = 0; m < gameManagerComponent.UnitMasterDataList.Length; m++)
						{
							if(gameManagerComponent.UnitMasterDataList[m].Identification == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName2 = gameManagerComponent.UnitMasterDataList[m].Name;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 11)
					{
						for(int m = 0; m < gameManagerComponent.SPCardMasterDataList.Length; m++)
						{
							if(gameManagerComponent.SPCardMasterDataList[m].Identification == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName2 = gameManagerComponent.SPCardMasterDataList[m].Name;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 12)
					{
						for(int m = 0; m < gameManagerComponent.BoosterMasterDataList.Length; m++)
						{
							if(gameManagerComponent.BoosterMasterDataList[m].Identification == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName2 = gameManagerComponent.BoosterMasterDataList[m].Name;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 20)
					{
						//図鑑の情報から引用
						for(int m = 0; m < gameManagerComponent.ItemMasterDataList.Length; m++)
						{
							if(gameManagerComponent.ItemMasterDataList[m].ItemID == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName2 = gameManagerComponent.ItemMasterDataList[m].ItemName;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 31)
					{
						//図鑑の情報から引用
						for(int m = 0; m < gameManagerComponent.AvatarPartsMasterDataList.Length; m++)
						{
							if(gameManagerComponent.AvatarPartsMasterDataList[m].PartsID == gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0])
							{
								imageName2 = gameManagerComponent.AvatarPartsMasterDataList[m].PartsName;
								break;
							}
						}
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 40)
					{
						//ゲームコインはクライアント側の表示を少し変える
						imageName2 = "ピリオドコイン(PC)";
					}
					else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_type[index][i][0] == 50)
					{
						if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 30)
						{
							imageName2 = "強化ポイント";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 31)
						{
							imageName2 = "進化ポイント";
						}
						else if(gameManagerComponent.login_bonus_info_login_bonus_reward_info_asset_info_asset_id[index][i][0] == 41)
						{
							imageName2 = "ソウルカード";
						}
					}
					else
					{//それ以外は多く複雑になりそうなので省く
						imageName2 = "シークレットプレゼント";
					}
				}
			}
			// msg starts as null; += on a null string works like an empty string, so if no master
			// title matches, the text simply starts at the greeting.
			string msg = null;

			if(gameManagerComponent.LoginBonusMasterDataList != null)
			{
				for(int j2 = 0; j2 < gameManagerComponent.LoginBonusMasterDataList.Length; j2++)
				{
					// The title comes from the login bonus master whose LoginBonusID equals this
					// bonus's id; the first match wins.
					if(gameManagerComponent.login_bonus_info_login_bonus_id[index] == gameManagerComponent.LoginBonusMasterDataList[j2].LoginBonusID)
					{
						msg = gameManagerComponent.LoginBonusMasterDataList[j2].LoginBonusTitle + "\n";
						break;
					}
				}
			}
			//最終日時は違うメッセージ
			if(gameManagerComponent.login_bonus_info_count_days[index] < gameManagerComponent.login_bonus_info_login_bonus_reward_info_day[index].Length - 1)
			{
				// This branch is taken while count_days is below the number of reward days minus
				// one. For example, with 7 entries a count of 5 includes tomorrow's reward, and a
				// count of 6 gets the closing text below. The test uses the array length, not the
				// day values.
				msg += "今日は\n";
				msg +=  imageName + "\n";
				msg += "プレゼント！\n\n";
				msg += "明日は\n";
				msg +=  imageName2 + "\n";
				msg += "あげるね。また来てね！";
			}
			else
			{
				msg += "今日は\n";
				msg +=  imageName + "\n";
				msg += "プレゼント！\n\n";
				msg += "明日からも絶対遊びにきてね♪";
			}
			// The full message goes into the speech text; the character image is a fixed NPC
			// sprite from an asset bundle.
			loginBonusObject.transform.Find("Blooming/Text").gameObject.GetComponent<Text>().text = msg;
			//画像表示
			loginBonusObject.transform.Find("AvatarMask/Avatar").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("ranram_l_001");
			Resources.UnloadUnusedAssets();
			//ログボ全部終わったので、リストを削除（戻る処理でのブロック用）
			if(loginBonusIndex == gameManagerComponent.login_bonus_info_login_bonus_id.Length - 1)
			{
				// Clearing the array is what stops the next LoginBonusClose from building another
				// dialog. It also makes the null check in LoadForHomeConnectionCallBack fail on
				// any later run.
				gameManagerComponent.login_bonus_info_login_bonus_id = null;
			}
		}
	}

	/// <summary>
	/// ボタンアクション
	/// </summary>
	public override void ReceiveButtonAction(string objectName, int index)
	{
		// Button handlers in child dialogs report here by object name, with index giving the list
		// position where one applies. A single present sends one unique id, and the collect-all
		// button sends at most the first 20. Both then go through receive, then delete, then the
		// summary.
		if(objectName == "ButtonPresent")
		{
			criManagerComponent.PlaySE("menu_select");
			// アイテム処理用の通信
			StartCoroutine(sceneControllerComponent.StartConnectingScene());
			httpConnectionManagerComponent.PresentReceiveConnection(PresentReceiveConnectionCallBack,new long[]{gameManagerComponent.present_info_present_uniq_id[index]});
		}
		// アイテムプレゼントボックス一括
		else if(objectName == "PresentBox")
		{
			criManagerComponent.PlaySE("menu_kettei2");
			if(gameManagerComponent.present_info_present_uniq_id != null && 0 < gameManagerComponent.present_info_present_uniq_id.Length)
			{
				// アイテム処理用の通信
				StartCoroutine(sceneControllerComponent.StartConnectingScene());
				// Under 20 presents the whole array is sent; otherwise the first 20 are copied.
				// For example, with 35 presents the ids at positions 0 to 19 are sent and 15 are
				// left for another tap. Exactly 20 takes the copy path with the same result.
				if(gameManagerComponent.present_info_present_uniq_id.Length < 20)
				{
					httpConnectionManagerComponent.PresentReceiveConnection(PresentReceiveConnectionCallBack,
					                                                        gameManagerComponent.present_info_present_uniq_id);
				}
				else
				{
					long[] buf = new long[20];
					for(int i = 0; i < 20; i++)
					{
						buf[i] = gameManagerComponent.present_info_present_uniq_id[i];
					}
					httpConnectionManagerComponent.PresentReceiveConnection(PresentReceiveConnectionCallBack,buf);
				}
			}
		}
		// アイテムプレゼントボックスを閉じる
		else if(objectName == "ReceivePresent")
		{
			criManagerComponent.PlaySE("menu_kettei2");
			if(receivePresentObject != null)
			{
				// Closing the summary destroys it and fetches the list again, so the box shows
				// only what is left.
				Destroy(receivePresentObject);
				receivePresentObject = null;
			}
			// アイテム処理用の通信
			StartCoroutine(sceneControllerComponent.StartConnectingScene());
			httpConnectionManagerComponent.PresentGetListConnection(PresentGetListConnectionCallBack);
		}
		// 各種1画面Webview再生処理
		else if(objectName == "ButtonEventBanner")
		{
			criManagerComponent.PlaySE("menu_kettei2");
			// An index outside the URL array or a null URL does nothing beyond the sound.
			if(gameManagerComponent.info_banner_info_url != null && 0 <= index && index < gameManagerComponent.info_banner_info_url.Length)
			{
				if(gameManagerComponent.info_banner_info_url[index] != null)
				{
					mainFrameComponent.OpenWebView(gameManagerComponent.info_banner_info_url[index],0,0,0,150,false);
				}
			}
		}
		// ログインボーナス
		else if(objectName == "LoginBonusClose")
		{
			criManagerComponent.PlaySE("menu_kettei2");
			// createLoginBonus does nothing once the index passes the end or the id array has been
			// cleared.
			createLoginBonus(loginBonusIndex + 1);
		}
	}


	#region コールバック関数
	/// <summary>
	/// プレゼント一括取得処理のコールバック関数
	/// </summary>
	public void PresentReceiveConnectionCallBack()
	{
		// On success the ids in receive_present_info_present_uniq_id are sent for deletion, and
		// the overlay stays up until the delete callback; on failure it ends here.
		if(httpConnectionManagerComponent.IsConnectionSuccess())
		{
			// 受け取ったプレゼントを削除
			httpConnectionManagerComponent.PresentDeleteConnection(PresentDeleteConnectionCallBack,
			                                                       gameManagerComponent.receive_present_info_present_uniq_id);
		}
		else
		{
			sceneControllerComponent.EndConnectingSceneNow();
		}
	}

	/// <summary>
	/// プレゼント削除処理のコールバック関数
	/// </summary>
	public void PresentDeleteConnectionCallBack()
	{
		// The overlay ends first. On success with received entries, the present box is rebuilt
		// without a request and the received entries are merged by asset type and id into a
		// summary dialog. The cached player data is refreshed after that; with no entries a notice
		// window opens instead. The present info and badge are refreshed in every case.
		sceneControllerComponent.EndConnectingSceneNow();
		if(httpConnectionManagerComponent.IsConnectionSuccess())
		{
			if(gameManagerComponent.receive_present_info_present_uniq_id != null && 0 < gameManagerComponent.receive_present_info_present_uniq_id.Length)
			{
				PresentGetListConnectionCallBack(true);

				// 多いので同じものは省き減らす
				int presentCount = gameManagerComponent.receive_present_info_present_uniq_id.Length;

				// Four parallel slot arrays, one slot per received entry at most; a slot is free
				// while both its type and id are still -1.
				int[] types = new int[presentCount];
				long[] ids = new long[presentCount];
				string[] messages = new string[presentCount];
				long[] amounts = new long[presentCount];

				for(int i = 0; i < presentCount; i++)
				{
					types[i] = -1;//0番目もあるのでまちがえないように
					ids[i] = -1;
					messages[i] = null;
					amounts[i] = -1;
				}
				// From here presentCount counts the distinct type-and-id groups.
				presentCount = 0;


				// Each received entry either adds its amount to the slot with the same type and
				// id, or takes the first free slot. For example, entries (20,5,1), (20,5,2) and
				// (40,0,100) give slots (20,5,3) and (40,0,100), and presentCount is 2.
				for(int i = 0; i < types.Length; i++)
				{
					bool m = false;
					for(int j = 0; j < types.Length; j++)
					{
						//種別とＩＤが同じものはまとめる
						if(types[j] == gameManagerComponent.receive_present_info_asset_type[i] && ids[j] == gameManagerComponent.receive_present_info_asset_id[i])
						{
							// A slot's message is taken from the first entry of that group that
							// has a two-part message; later entries only fill it while it is still
							// null.
							if(messages[j] == null)
							{
								string[] messageSprit = gameManagerComponent.receive_present_info_message[i].Split('$');
								if(messageSprit.Length == 2)
								{
									messages[j] = messageSprit[0];
								}
							}
							//プレゼントの数を加算
							amounts[j] = amounts[j] + gameManagerComponent.receive_present_info_asset_amount[i];
							m = true;
							break;
						}
					}
					if(!m)
					{
						//まだ見てない
						for(int j = 0; j < types.Length; j++)
						{
							if(types[j] == -1 && ids[j] == -1)
							{
								types[j] = gameManagerComponent.receive_present_info_asset_type[i];
								ids[j] = gameManagerComponent.receive_present_info_asset_id[i];
								string[] messageSprit = gameManagerComponent.receive_present_info_message[i].Split('$');
								if(messageSprit.Length == 2)
								{
									messages[j] = messageSprit[0];
								}
								amounts[j] = gameManagerComponent.receive_present_info_asset_amount[i];
								// Free slots are taken in order, so the used slots always come
								// before the unused ones.
								presentCount++;
								break;
							}
						}
					}
				}

				// ダイアログ生成
				receivePresentObject = Instantiate(Resources.Load("Prefab/ReceivePresent", typeof(GameObject))) as GameObject;
				receivePresentObject.name = "ReceivePresent";
				receivePresentObject.transform.SetParent (gameObject.transform.Find("uGUI/SubCanvas"));
				receivePresentObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
				receivePresentObject.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

				float buttonSize = 40;

				Transform parentTransform = receivePresentObject.transform.Find("Window/ScrollView/Viewport/Content");
				// The summary uses rows 40 high, one per group; for example, 2 groups give a
				// content height of 80.
				parentTransform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, buttonSize * presentCount);

				for(int i = 0; i < types.Length; i++)
				{
					// Slots still free are skipped.
					if(types[i] != -1 && ids[i] != -1)
					{
						GameObject presentObject = Instantiate(Resources.Load("Prefab/PresentInfo", typeof(GameObject))) as GameObject;
						presentObject.transform.SetParent (parentTransform);
						presentObject.name = "PresentInfo_" + i;
						//メッセージ末尾の数量表記を外して合計数を付ける
						string msgText = messages[i] ?? string.Empty;
						// For example, the message "Coin x100" with a merged amount of 300 gives
						// last_x 5 and the row "Coin  × 300".
						int last_x = msgText.LastIndexOf('x');
						// LastIndexOf returns -1 when the message has no 'x'; the text is then
						// kept whole. A message that was not split into two parts leaves
						// messages[i] null, which is shown as empty text.
						presentObject.GetComponent<Text>().text = (last_x < 0 ? msgText : msgText.Substring(0, last_x)) + " × " + amounts[i];
					}
				}
				// The count shown is types.Length, the number of received entries before merging;
				// three entries in two groups still read 3.
				receivePresentObject.transform.Find("Window/Message").GetComponent<Text>().text = types.Length + "個のプレゼントを受けとりました。";
				receivePresentObject.transform.Find("Window/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
				Resources.UnloadUnusedAssets();

				//一括で全て更新
				gameManagerComponent.UpdatePlayerPoint ();
				// These refreshes run only when presents were actually received.
				gameManagerComponent.UpdateGachaPoint ();
				gameManagerComponent.UpdateUnitInfo ();
				gameManagerComponent.UpdateSPCardInfo ();
				gameManagerComponent.UpdateBoosterInfo ();
				gameManagerComponent.UpdateAvatarPartsInfo ();
				gameManagerComponent.UpdateItemInfo ();

			}
			else
			{
				mainFrameComponent.OpenGeneralPurposeWindow("確認", "プレゼントを受け取れませんでした。", false, true, false, false, null);
			}
		}
		else
		{
		}
		// Runs after both success and failure, so the badge matches the game manager's present
		// info either way.
		gameManagerComponent.UpdatePresentInfo();
		UpdatePresentBox();
	}
	#endregion
	#region インフォーメーションバナー
	/// <summary>
	/// Eventバナーを更新
	/// </summary>
	public IEnumerator UpdateEventBanner()
	{
		// Coroutine: destroys the previous banners, then builds one button per banner id and waits
		// for each image download before starting the next. A null id array hides the scroll view.
		// An empty array leaves it shown but empty, with buttonEventBanner null.
		if(buttonEventBanner != null)
		{
			for(int i = 0; i < buttonEventBanner.Length; i++)
			{
				Destroy(buttonEventBanner[i]);
				buttonEventBanner[i] = null;
			}
			buttonEventBanner = null;
		}

		if(gameManagerComponent.info_banner_info_info_id != null)
		{
			// Active化
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").gameObject.SetActive(true);
			int eventBannerNum = gameManagerComponent.info_banner_info_info_id.Length;
			if(0 < eventBannerNum)
			{
				buttonEventBanner = new GameObject[eventBannerNum];

				float buttonSize = 391;

				Transform parentTransform = gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/Viewport/Content");
				// The content is 391 wide per banner and 161 high; for example, 3 banners give a
				// width of 1173.
				parentTransform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonSize * eventBannerNum, 161);

				for(int i = 0; i < eventBannerNum; i++)
				{
					buttonEventBanner[i] = Instantiate(Resources.Load("Prefab/ButtonEventBanner", typeof(GameObject))) as GameObject;
					buttonEventBanner[i].transform.SetParent (parentTransform);
					buttonEventBanner[i].name = "ButtonEventBanner";

					// The download URL is read from info_banner_info_banner_url at the same index
					// as the id array, so the two arrays must be the same length.
					WWW _www = new WWW(gameManagerComponent.info_banner_info_banner_url[i]);
					// Yielding here resumes this coroutine when the download finishes, so banners
					// fill in one at a time.
					yield return _www;

					// The sprite uses a fixed 391×161 rect from the texture's bottom-left corner,
					// centred pivot and 1 pixel per unit, so the downloaded image needs at least
					// that size.
					Sprite s = Sprite.Create(_www.texture, new Rect(0,0, 391, 161), new Vector2(0.5f, 0.5f), 1);

					buttonEventBanner[i].transform.Find("Banner").GetComponent<Image>().sprite = s;
					buttonEventBanner[i].transform.Find("Banner").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

					//index
					buttonEventBanner[i].GetComponent<ScrollViewContent>().index = i;
					buttonEventBanner[i].GetComponent<RectTransform>().sizeDelta = new Vector2(391, 161);
				}
				// Paging is set up only after every download has finished. The view starts on page
				// 0 with the left arrow hidden, and the right arrow is shown only when there are
				// at least two banners.
				gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").GetComponent<PageScrollRect>().InitPages(eventBannerNum, 1);
				gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;

				gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonLeft").gameObject.SetActive(false);
				gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonRight").gameObject.SetActive(1 < eventBannerNum);

				Resources.UnloadUnusedAssets();
			}
		}
		else
		{
			//ない場合は非表示
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").gameObject.SetActive(false);
		}

		yield break;
	}

	/// <summary>
	/// Sets both arrows from the current page: left hidden on page 0, right hidden on the last
	/// page. buttonEventBanner must be non-null here because its Length gives the last index.
	/// </summary>
	public void UpdateEventBannerLeftRightButton()
	{
		PageScrollRect pageScrollRect = gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").GetComponent<PageScrollRect>();
		if(pageScrollRect.GetHorizontalPageIndex() == 0)
		{
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonLeft").gameObject.SetActive(false);
		}
		else
		{
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonLeft").gameObject.SetActive(true);
		}
		if( pageScrollRect.GetHorizontalPageIndex() == buttonEventBanner.Length - 1)
		{
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonRight").gameObject.SetActive(false);
		}
		else
		{
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonRight").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// バナーの左を押した
	/// </summary>
	public void ButtonActionEventLeft()
	{
		PageScrollRect pageScrollRect = gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").GetComponent<PageScrollRect>();
		// Moves only when not on the first page. The arrows are set from the page before the move:
		// leaving page 1 or lower hides the left arrow, and the right arrow is always shown.
		if(0 < pageScrollRect.GetHorizontalPageIndex())
		{
			criManagerComponent.PlaySE("menu_select");
			if(pageScrollRect.GetHorizontalPageIndex() <= 1)
			{
				gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonLeft").gameObject.SetActive(false);
			}
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonRight").gameObject.SetActive(true);
			pageScrollRect.SetPages(pageScrollRect.GetHorizontalPageIndex() - 1, 1);
		}
	}
	/// <summary>
	/// バナーの右を押した
	/// </summary>
	public void ButtonActionEventRight()
	{
		PageScrollRect pageScrollRect = gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView").GetComponent<PageScrollRect>();
		// Moves only while a later page exists. Being at Length - 2 or more before the move hides
		// the right arrow; for example, with 4 banners, pressing on page 2 hides it and moves to
		// page 3.
		if(pageScrollRect.GetHorizontalPageIndex() < (pageScrollRect.GetHorizontalPages() - 1))
		{
			criManagerComponent.PlaySE("menu_select");
			if(pageScrollRect.GetHorizontalPageIndex() >= buttonEventBanner.Length - 2)
			{
				gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonRight").gameObject.SetActive(false);
			}
			gameObject.transform.Find("uGUI/Canvas/EventBannerScrollView/ButtonLeft").gameObject.SetActive(true);
			pageScrollRect.SetPages(pageScrollRect.GetHorizontalPageIndex() + 1, 1);
		}
	}
	#endregion
	
	#region インフォーメーション関係
	/// <summary>
	/// Only turns the information button on; the button then opens info_url through
	/// ButtonActionInformation.
	/// </summary>
	public void UpdateInformation()
	{
		gameObject.transform.Find("uGUI/Canvas/ButtonInformation").gameObject.SetActive(true);
	}

	public void UpdatePresentBox()
	{
		if(gameManagerComponent.present_info_present_uniq_id != null && 0 < gameManagerComponent.present_info_present_uniq_id.Length)
		{
			// プレゼントを表示する
			gameObject.transform.Find("uGUI/Canvas/ButtonPresent").gameObject.SetActive(true);
			// The badge is capped at 99: for example, 150 presents show "99". Without any presents
			// the button is hidden.
			gameObject.transform.Find("uGUI/Canvas/ButtonPresent/Badge/Num").gameObject.GetComponent<Text>().text = Mathf.Min(99, gameManagerComponent.present_info_present_uniq_id.Length).ToString();
		}
		else
		{
			// プレゼントを非表示にする
			gameObject.transform.Find("uGUI/Canvas/ButtonPresent").gameObject.SetActive(false);
		}
		// Clearing the flag makes showPopupWindow pick the navigation message again from the
		// present and title state at this moment.
		isShowWindow = false;
		showPopupWindow();//マスタデータ再取得を考慮し、ギリギリまで遅らせる。
	}

	/// <summary>
	/// ナビゲーション背景表示
	/// </summary>
	void showPopupWindow()
	{
		// Runs once until UpdatePresentBox clears isShowWindow. With no navigation master data it
		// still sets the flag, so nothing is tried again until the next clear.
		if(!isShowWindow)
		{
			if(gameManagerComponent.HomeNaviMasterDataList != null && 0 < gameManagerComponent.HomeNaviMasterDataList.Length)
			{
				//マスタ情報反映完了後に処理を行うこと

				//出す情報を決める
				Sprite homeNaviSprite = null;
				string msg = null;
				// Condition priority: 1 until the "TutorialAfter" pref becomes non-zero, then 3
				// when there are new titles, then 2 when presents are waiting, else 0.
				int naviCondition = 0;
				//pref保持情報から初回かどうかを判別
				if(PlayerPrefs.GetInt("TutorialAfter", 0) == 0)
				{
					naviCondition = 1;
				}
				else if(gameManagerComponent.add_title_info_title_uniq_id != null && 0 < gameManagerComponent.add_title_info_title_uniq_id.Length)
				{
					naviCondition = 3;
				}
				else if(gameManagerComponent.present_info_present_uniq_id != null && 0 < gameManagerComponent.present_info_present_uniq_id.Length)
				{
					naviCondition = 2;
				}
				else
				{
					naviCondition = 0;
				}
				// Random.Range with ints excludes the upper bound, so temp is a valid index and
				// the search starts at a random entry.
				int temp = UnityEngine.Random.Range(0, gameManagerComponent.HomeNaviMasterDataList.Length);
				for(int i = 0;i < gameManagerComponent.HomeNaviMasterDataList.Length; i++)
				{
					if(gameManagerComponent.HomeNaviMasterDataList[temp].HomeNaviConditions == naviCondition)
					{
						homeNaviSprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(gameManagerComponent.HomeNaviMasterDataList[temp].HomeNaviNPC);
						msg = gameManagerComponent.HomeNaviMasterDataList[temp].HomeNaviMessage;
						break;
					}
					else
					{
						// Wraps around, so every entry is checked once; for example, with 5
						// entries and a start at 3 the order is 3, 4, 0, 1, 2. If none has the
						// condition, the sprite stays null and MessageBG is left as it was.
						temp = (temp + 1) % gameManagerComponent.HomeNaviMasterDataList.Length;
					}
				}

				if(homeNaviSprite != null)
				{
					gameObject.transform.Find("uGUI/Canvas/MessageBG").gameObject.SetActive(true);
					gameObject.transform.Find("uGUI/Canvas/MessageBG/Icon").gameObject.GetComponent<Image>().sprite = homeNaviSprite;
					gameObject.transform.Find("uGUI/Canvas/MessageBG/ScrollView/Viewport/Content/Message").gameObject.GetComponent<Text>().text = msg;
				}

				// Title info is refreshed whenever navigation master data exists, after the
				// new-title check above has used it.
				gameManagerComponent.UpdateTitleInfo();
			}
			isShowWindow = true;
		}
	}
	#endregion

	/// <summary>
	/// ボタンアクション 戻る
	/// </summary>
	public override void ButtonActionBack()
	{
		if(mainFrameComponent.IsHeaderFooterButtonEnable())
		{
			// The back key closes the topmost thing in a fixed order: the general popup, login
			// bonus, receive summary and present box. Only after those does it open or close the
			// quit confirmation. The local receivePresentObject hides the field of the same name
			// inside this method.
			Transform loginBonusObject = gameObject.transform.Find("uGUI/SubCanvas/LoginBonus");
			Transform presentBoxObject = gameObject.transform.Find("uGUI/SubCanvas/PresentBox");
			Transform receivePresentObject = gameObject.transform.Find("uGUI/SubCanvas/ReceivePresent");

			//汎用ポップアップ
			if(mainFrameComponent.IsOpenGeneralPurposeWindow())
			{
				mainFrameComponent.CloseGeneralPurposeWindow();
			}
			else if(loginBonusObject != null && loginBonusObject.gameObject != null && loginBonusObject.gameObject.activeSelf)
			{
				loginBonusObject.gameObject.GetComponent<LoginBonus>().ButtonActionClose();
			}
			else if(receivePresentObject != null && receivePresentObject.gameObject != null && receivePresentObject.gameObject.activeSelf)
			{
				receivePresentObject.gameObject.GetComponent<ReceivePresent>().ButtonActionClose();
			}
			else if(presentBoxObject != null && presentBoxObject.gameObject != null && presentBoxObject.gameObject.activeSelf)
			{
				presentBoxObject.gameObject.GetComponent<PresentBox>().ButtonActionClose();
			}
			else if(openWindowIndex == -1)
			{
				criManagerComponent.PlaySE("menu_kettei2");
				// The returned handle is kept so a second back press closes this same window.
				openWindowIndex = mainFrameComponent.OpenGeneralPurposeWindow("確認", "アプリケーションを終了しますか？", false, false, true, false, WindowCallBack);
			}
			else
			{
				mainFrameComponent.CloseGeneralPurposeWindow(openWindowIndex);
				openWindowIndex = -1;
			}
		}
	}

	/// <summary>
	/// Window Call Back
	/// </summary>
	/// <param name="objectName"></param>
	public void WindowCallBack(string objectName)
	{
		// Any answer clears the handle, so the next back press opens a new confirmation; only the
		// YES button quits.
		openWindowIndex = -1;
		if(objectName == "ButtonGeneralPurposeWindowYES")
		{
			//アプリケーション終了
			Application.Quit();
		}
		else if(objectName == "ButtonGeneralPurposeWindowNO")
		{
		}
	}

	/// <summary>
	/// シーン開始フック処理
	/// </summary>
	public override void SceneEnable()
	{
		base.SceneEnable();
	}
	
	/// <summary>
	/// シーン終了フック処理
	/// </summary>
	public override void SceneDisable()
	{
		base.SceneDisable();
	}

	/// <summary>
	/// PvPボタン
	/// </summary>
	public void ButtonPvp()
	{
		// Ignored while the header and footer buttons are off. Otherwise it marks the next battle
		// as a network battle, then names SceneCardMenu as the next scene.
		if (mainFrameComponent.IsHeaderFooterButtonEnable())
		{
			criManagerComponent.PlaySE("menu_kettei2");

			//VERSUSモードの指定
			//ネットワークバトル
			gameManagerComponent.isNetworkBattle = true;

            sceneControllerComponent.SetNextSceneName("SceneCardMenu");
		}

	}

}
