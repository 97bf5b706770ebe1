/*
 * Runs the PvP matching screen with Unity's legacy networking: free matching, room matching by a
 * four-digit number, and direct host or client by IP address. Button handlers switch the panel
 * GameObjects and start a NetworkMatch list, create or join request. Its callback forwards the
 * result to NetworkManager.singleton, sets network_player_id (1 for the creator or host, 2 for the
 * joiner) and arms waitTimer. Update then polls each frame for the opponent's NetworkPlayer
 * object, copies its player and deck ids into the game manager and requests "SceneBattle". In room
 * mode (NetworkBattleKind 2) it polls with no deadline; otherwise it polls only while the
 * 30-second waitTimer runs, and when that runs out it stops networking and retries free matching.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using System.Collections.Generic;

public class SceneMatching : SceneObject
{
	private bool isConnectionWait;
	private bool isMatchingWait;
	public Image background_image;
	public Text ip_address;
	public InputField input_address;
	private int matchingMode; //0:none 1:wait 2:join
	public GameObject my_info;
	public GameObject battle_wait;
	public GameObject battle_wait_cancel;
	public GameObject battle_connect;
	private bool matchCreated;
	private List<MatchInfoSnapshot> matchList = new List<MatchInfoSnapshot>();
	private NetworkMatch networkMatch;
	public Text status_message;

	public GameObject matchingButton;	//フリーマッチングボタン

	public GameObject RoomCreateButton;	//ルーム作成
	public GameObject RoomMatchingButton;	//ルームマッチング

	public InputField input_room;
	private int room_no;

	public GameObject back1;
	public GameObject back2;
	public GameObject free_mode;
	public GameObject room_mode;
	public GameObject matching_wait;
	public GameObject room_start;
	public GameObject room_join;
	public Text room_number;
	public GameObject room_display;
	public GameObject room_input;
	/// <summary>
	/// Zero means no deadline is armed; outside room mode, Update polls for the opponent only while
	/// this is positive.
	/// </summary>
	private float waitTimer = 0.0f;
	private float WAIT_TIME = 30.0f;

	public override void Start()
	{
		base.Start();

		// 今回設定で持っている背景画像をごり押しでここで読み込み
		background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_001");

		this.mainFrameComponent.SetHeaderDisp(false);
		this.mainFrameComponent.SetFooterDisp(false);
		this.criManagerComponent.PlayBGM("main_page");
		// Shows this device's address so the other player can type it into input_address for
		// OnClick_Battle.
		ip_address.text = Network.player.ipAddress;
		// Reset to 0 so Update matches neither player branch until a host or join path sets 1 or
		// 2.
		gameManagerComponent.network_player_id = 0;
		// Added at runtime; every list, create and join call in this class goes through this one
		// instance.
		networkMatch = gameObject.AddComponent<NetworkMatch>();
		networkMatch.baseUri = new Uri ("https://mm.unet.unity3d.com/");

		this.status_message.text = "PVP";
		matchingButton.SetActive(true);
		back1.SetActive(true);
		back2.SetActive(false);
		free_mode.SetActive(true);
		room_mode.SetActive(true);
		matching_wait.SetActive(false);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);

		waitTimer = 0.0f;

		this.criManagerComponent.PlayBGM("pvpbgm01");
	}

	protected override void initialize()
	{
		base.initialize();
	}

	public void Update()
	{
		// The first Update only initializes and then returns, so polling starts on the next frame.
		if (!isInitialized)
		{
			if (!isStartInitialize)
			{
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}

		if (isActive)
		{
			// Room matches poll with no time limit, whatever the value of waitTimer.
			if (gameManagerComponent.NetworkBattleKind == 2)
			{
				if(gameManagerComponent.network_player_id == 1){
					Transform player2 = null;
					// The host (id 1) looks for the second player's object and the joiner (id 2)
					// for the first; until it exists, nothing changes and the check runs again
					// next frame.
					player2 = transform.Find("/NetworkPlayer2");
					if (player2 != null)
					{
						gameManagerComponent.network_battle_player_id = player2.GetComponent<NetworkBattlePlayer>().player_id;
						gameManagerComponent.network_battle_deck_id = player2.GetComponent<NetworkBattlePlayer>().deck_id;
						sceneControllerComponent.SetNextSceneName( "SceneBattle" );
					}
				}
				if(gameManagerComponent.network_player_id == 2){
					Transform player1 = null;
					player1 = transform.Find("/NetworkPlayer1");
					if (player1 != null)
					{
						gameManagerComponent.network_battle_player_id = player1.GetComponent<NetworkBattlePlayer>().player_id;
						gameManagerComponent.network_battle_deck_id = player1.GetComponent<NetworkBattlePlayer>().deck_id;
						sceneControllerComponent.SetNextSceneName( "SceneBattle" );
					}
				}
			}else{
				// With WAIT_TIME at 30, about 30 seconds of frames bring the timer to zero or
				// below, and free matching starts again.
				if(waitTimer > 0.0f){
					waitTimer -= Time.deltaTime;
					if(waitTimer <= 0.0f){
						//マッチング失敗リトライ
						//マッチングのキャンセル
						NetworkManager.singleton.StopClient ();
						NetworkManager.singleton.StopHost ();
						// OnClick_Matching sets NetworkBattleKind back to 1 and requests a fresh
						// match list, so the cycle repeats.
						OnClick_Matching ();
					}else{
						if(gameManagerComponent.network_player_id == 1){
							Transform player2 = null;
							player2 = transform.Find("/NetworkPlayer2");
							if (player2 != null)
							{
								gameManagerComponent.network_battle_player_id = player2.GetComponent<NetworkBattlePlayer>().player_id;
								gameManagerComponent.network_battle_deck_id = player2.GetComponent<NetworkBattlePlayer>().deck_id;
								sceneControllerComponent.SetNextSceneName( "SceneBattle" );
							}
						}
						if(gameManagerComponent.network_player_id == 2){
							Transform player1 = null;
							player1 = transform.Find("/NetworkPlayer1");
							if (player1 != null)
							{
								gameManagerComponent.network_battle_player_id = player1.GetComponent<NetworkBattlePlayer>().player_id;
								gameManagerComponent.network_battle_deck_id = player1.GetComponent<NetworkBattlePlayer>().deck_id;
								sceneControllerComponent.SetNextSceneName( "SceneBattle" );
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The shared back action takes the same path as this screen's own back button.
	/// </summary>
	public override void ButtonActionBack()
	{
		OnClick_Back();
	}

	public override void SceneEnable()
	{
		base.SceneEnable();
	}

	public override void SceneDisable()
	{
		Debug.Log("close");
		// Closes any general-purpose windows still open, such as an error window, before the scene
		// goes away.
		this.mainFrameComponent.CloseAllGeneralPurposeWindow();
		base.SceneDisable();
	}

	/// <summary>
	/// Leaves the screen: clearing waitTimer stops the retry countdown, networking is stopped in
	/// both roles, and all panels are hidden before moving to "SceneCardMenu".
	/// </summary>
	public void OnClick_Back()
	{
		waitTimer = 0.0f;
		NetworkManager.singleton.StopClient ();
		NetworkManager.singleton.StopHost ();
		back1.SetActive(false);
		back2.SetActive(false);
		free_mode.SetActive(false);
		room_mode.SetActive(false);
		matching_wait.SetActive(false);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);

		this.criManagerComponent.PlaySE("menu_kettei2");
		this.sceneControllerComponent.SetNextSceneName("SceneCardMenu");
	}

	/// <summary>
	/// Direct host by IP: isMatchingWait blocks repeated presses until OnClick_BattleWaitCancel or
	/// a failure callback clears it.
	/// </summary>
	public void OnClick_BattleWait()
	{
		if(isMatchingWait){
			return;
		}
		isMatchingWait = true;
		gameManagerComponent.NetworkBattleKind = 1;
		gameManagerComponent.network_player_id = 1;
		SetPort();
		NetworkManager.singleton.StartHost();
		matchingMode = 1;
		my_info.SetActive(true);
		battle_wait.SetActive(false);
		battle_wait_cancel.SetActive(true);
		battle_connect.SetActive(false);

		waitTimer = WAIT_TIME;
	}
	public void OnClick_BattleWaitCancel()
	{
		gameManagerComponent.network_player_id = 0;
		NetworkManager.singleton.StopHost();
		matchingMode = 0;
		my_info.SetActive(false);
		battle_wait.SetActive(true);
		battle_wait_cancel.SetActive(false);
		battle_connect.SetActive(true);
		isMatchingWait = false;
	}
	/// <summary>
	/// Direct client: connects to the typed address on the same fixed port as the host.
	/// </summary>
	public void OnClick_Battle()
	{
		if(isMatchingWait){
			return;
		}
		isMatchingWait = true;
		gameManagerComponent.NetworkBattleKind = 1;
		gameManagerComponent.network_player_id = 2;
		NetworkManager.singleton.networkAddress = input_address.text;
		SetPort();
		NetworkManager.singleton.StartClient();
		matchingMode = 2;
		my_info.SetActive(false);
		battle_wait.SetActive(false);
		battle_wait_cancel.SetActive(false);
		battle_connect.SetActive(false);

		waitTimer = WAIT_TIME;
	}
	/// <summary>
	/// Host and client both set this port, so a client reaches a host only when both use this
	/// value.
	/// </summary>
	private void SetPort ()
	{
		NetworkManager.singleton.networkPort = 7667;
	}
	public void OnClick_SetPlayer1()
	{
		gameManagerComponent.network_player_id = 1;
	}
	public void OnClick_SetPlayer2()
	{
		gameManagerComponent.network_player_id = 2;
	}

	//フリーマッチング
	public void OnClick_Matching()
	{
		back1.SetActive(false);
		back2.SetActive(false);
		free_mode.SetActive(false);
		room_mode.SetActive(false);
		matching_wait.SetActive(true);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);

		gameManagerComponent.NetworkBattleKind = 1;
		this.criManagerComponent.PlaySE("menu_kettei2");
		networkMatch.ListMatches(0, 100, string.Empty, true, 0, 0, OnMatchList);
	}


	public void OnClick_RoomCreate()
	{
		back1.SetActive(false);
		back2.SetActive(false);
		free_mode.SetActive(false);
		room_mode.SetActive(false);
		matching_wait.SetActive(true);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);

		// Random.Range with ints excludes the maximum, so the range is 0 to 9998; "D4" pads 42 to
		// "0042", giving the name "refri0042".
		room_no = UnityEngine.Random.Range (0, 9999);
		string s_roomName = "refri"+room_no.ToString("D4");
		gameManagerComponent.NetworkBattleKind = 2;
		this.criManagerComponent.PlaySE("menu_kettei2");
		// A match size of 2 and no password; OnMatchCreate2 shows the number to share.
		networkMatch.CreateMatch(s_roomName,2,true,"",string.Empty,string.Empty,0,0,OnMatchCreate2);
	}

	public void OnClick_RoomMatching()
	{
		// Only the length is checked: "42" opens the error window, while any four characters go on
		// to the list request.
		if (input_room.text.Length != 4) {
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
			return;
		}
		back1.SetActive(false);
		back2.SetActive(false);
		free_mode.SetActive(false);
		room_mode.SetActive(false);
		matching_wait.SetActive(true);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);

		gameManagerComponent.NetworkBattleKind = 2;
		this.criManagerComponent.PlaySE("menu_kettei2");
		networkMatch.ListMatches(0, 100, string.Empty, true, 0, 0, OnMatchList2);
	}

	/// <summary>
	/// NetworkManager's own OnMatchCreate runs first and handles the networking side; this method
	/// then only updates ids, text, panels and the timer. On failure, the error window's callback,
	/// windowCallback, brings back the mode choice.
	/// </summary>
	public void OnMatchCreate(bool success, string extendedInfo, UnityEngine.Networking.Match.MatchInfo matchInfo)
	{
		NetworkManager.singleton.OnMatchCreate(success, extendedInfo, matchInfo);
		if(success){
			matchingMode = 1;
			gameManagerComponent.network_player_id = 1;
			this.status_message.text = "待機中…";

			back1.SetActive(false);
			back2.SetActive(true);
			free_mode.SetActive(false);
			room_mode.SetActive(false);
			matching_wait.SetActive(true);

			room_start.SetActive(false);
			room_join.SetActive(false);
			room_display.SetActive(false);
			room_input.SetActive(false);

			waitTimer = WAIT_TIME;
		}else{
			matchingButton.SetActive(true);
			RoomCreateButton.SetActive(true);
			RoomMatchingButton.SetActive(true);
			this.status_message.text = "PVP";
			matchingMode = 0;
			isMatchingWait = false;
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
		}
	}

	/// <summary>
	/// Same as OnMatchCreate but for rooms: it shows room_display with the padded number instead of
	/// the waiting panel, and NetworkBattleKind is 2, so Update does not enforce the armed timer.
	/// </summary>
	public void OnMatchCreate2(bool success, string extendedInfo, UnityEngine.Networking.Match.MatchInfo matchInfo)
	{
		NetworkManager.singleton.OnMatchCreate(success, extendedInfo, matchInfo);
		if(success){
			matchingMode = 1;
			gameManagerComponent.network_player_id = 1;
			this.status_message.text = "ルーム番号：" + room_no.ToString("D4");
			this.room_number.text = "" + room_no.ToString("D4");

			back1.SetActive(false);
			back2.SetActive(true);
			free_mode.SetActive(false);
			room_mode.SetActive(false);
			matching_wait.SetActive(false);
			
			room_start.SetActive(false);
			room_join.SetActive(false);
			room_display.SetActive(true);
			room_input.SetActive(false);
			
			waitTimer = WAIT_TIME;
		}else{
			matchingButton.SetActive(true);
			RoomCreateButton.SetActive(true);
			RoomMatchingButton.SetActive(true);
			this.status_message.text = "PVP";
			matchingMode = 0;
			isMatchingWait = false;
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
		}
	}
	
	/// <summary>
	/// Joins the first listed match whose name contains "rfre". If none does, it creates one, so
	/// the first player to search becomes the host and a later one joins. Room names start with
	/// "refri", which does not contain "rfre", so rooms are never picked here.
	/// </summary>
	public void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matches)
	{
		NetworkManager.singleton.OnMatchList(success, extendedInfo, matches);
		if(success){
			if(matches != null && matches.Count > 0){
				for(int i = 0; i < matches.Count; i++){
					if(matches[i].name.Contains("rfre")){
						//フリーマッチングのルームがあったら入る
						networkMatch.JoinMatch(matches[i].networkId,"","","",0,0,OnMatchJoined);
						return;
					}
				}
			}
			//フリーマッチングのルームがなかったら作る
			room_no = UnityEngine.Random.Range(0, 9999);
			string s_roomName = "rfre"+room_no.ToString("D4");
			networkMatch.CreateMatch(s_roomName,2,true,"",string.Empty,string.Empty,0,0,OnMatchCreate);
		}else{
			matchingButton.SetActive(true);
			RoomCreateButton.SetActive(true);
			RoomMatchingButton.SetActive(true);
			this.status_message.text = "PVP";
			matchingMode = 0;
			isMatchingWait = false;
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
		}
	}
	
	/// <summary>
	/// Typing "0042" searches for "refri0042". Contains also accepts longer names that include it.
	/// Finding no room takes the same error path as a failed request.
	/// </summary>
	public void OnMatchList2(bool success, string extendedInfo, List<MatchInfoSnapshot> matches)
	{
		NetworkManager.singleton.OnMatchList(success, extendedInfo, matches);
		if(success){
			if(matches != null && matches.Count > 0){
				for(int i = 0; i < matches.Count; i++){
					string s_roomName = "refri"+input_room.text;
					if(matches[i].name.Contains(s_roomName)){
						//ルームマッチングのルームがあったら入る
						networkMatch.JoinMatch(matches[i].networkId,"","","",0,0,OnMatchJoined);
						return;
					}
				}
			}

			matchingButton.SetActive(true);
			RoomCreateButton.SetActive(true);
			RoomMatchingButton.SetActive(true);
			this.status_message.text = "PVP";
			matchingMode = 0;
			isMatchingWait = false;
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
		}else{
			matchingButton.SetActive(true);
			RoomCreateButton.SetActive(true);
			RoomMatchingButton.SetActive(true);
			this.status_message.text = "PVP";
			matchingMode = 0;
			isMatchingWait = false;
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
		}
	}

	/// <summary>
	/// On success this side becomes player 2, and Update starts looking for the first player's
	/// object within WAIT_TIME.
	/// </summary>
	public void OnMatchJoined(bool success, string extendedInfo, UnityEngine.Networking.Match.MatchInfo matchInfo)
	{
		NetworkManager.singleton.OnMatchJoined(success, extendedInfo, matchInfo);
		if(success){
			gameManagerComponent.network_player_id = 2;
			this.status_message.text = "接続中…";
			back1.SetActive(false);
			back2.SetActive(true);
			free_mode.SetActive(false);
			room_mode.SetActive(false);
			matching_wait.SetActive(true);
			
			room_start.SetActive(false);
			room_join.SetActive(false);
			room_display.SetActive(false);
			room_input.SetActive(false);
			
			waitTimer = WAIT_TIME;
		}else{
			matchingButton.SetActive(true);
			RoomCreateButton.SetActive(true);
			RoomMatchingButton.SetActive(true);
			this.status_message.text = "PVP";
			matchingMode = 0;
			isMatchingWait = false;
			mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "マッチングに失敗しました。", false, true, false, false,windowCallback);
		}
	}

	public void OnConnected(NetworkMessage msg)
	{

	}

	/// <summary>
	/// Abandons the current wait but stays on this screen, going back to the choice between free
	/// and room mode.
	/// </summary>
	public void OnClick_Back2()
	{
		waitTimer = 0.0f;
		NetworkManager.singleton.StopClient ();
		NetworkManager.singleton.StopHost ();
		back1.SetActive(true);
		back2.SetActive(false);
		free_mode.SetActive(true);
		room_mode.SetActive(true);
		matching_wait.SetActive(false);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);

		this.criManagerComponent.PlaySE("menu_kettei2");
	}

	/// <summary>
	/// Shows the create-or-join choice for room matching.
	/// </summary>
	public void OnClick_RoomMode()
	{
		if(isConnectionWait){
			return;
		}
		back1.SetActive(false);
		back2.SetActive(true);
		free_mode.SetActive(false);
		room_mode.SetActive(false);
		matching_wait.SetActive(false);

		room_start.SetActive(true);
		room_join.SetActive(true);
		room_display.SetActive(false);
		room_input.SetActive(false);

		this.criManagerComponent.PlaySE("menu_kettei2");
	}
	/// <summary>
	/// Shows the number input; confirming it calls OnClick_RoomMatching.
	/// </summary>
	public void OnClick_Join()
	{
		if(isConnectionWait){
			return;
		}
		back1.SetActive(false);
		back2.SetActive(true);
		free_mode.SetActive(false);
		room_mode.SetActive(false);
		matching_wait.SetActive(false);

		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(true);

		this.criManagerComponent.PlaySE("menu_kettei2");
	}

	/// <summary>
	/// Passed to every error window: whatever object was clicked, it stops networking, clears the
	/// deadline and goes back to the mode choice.
	/// </summary>
	public void windowCallback(string objectName)
	{
		waitTimer = 0.0f;
		NetworkManager.singleton.StopClient ();
		NetworkManager.singleton.StopHost ();
		back1.SetActive(true);
		back2.SetActive(false);
		free_mode.SetActive(true);
		room_mode.SetActive(true);
		matching_wait.SetActive(false);
		
		room_start.SetActive(false);
		room_join.SetActive(false);
		room_display.SetActive(false);
		room_input.SetActive(false);
		
		this.criManagerComponent.PlaySE("menu_kettei2");
	}

	/// <summary>
	/// Help is refused while a direct match attempt holds isMatchingWait; the window has no
	/// callback, so closing it changes no state.
	/// </summary>
	public void OnClick_help_free()
	{
		if(isMatchingWait){
			return;
		}

		mainFrameComponent.OpenGeneralPurposeWindow( "フリーマッチング", "全国のプレイヤーとランダムでマッチングし、\nデュエルを行うモードです。\n本モードでは勝敗に応じてアリーナポイントを\n獲得できます。\n連勝をしたり強敵プレイヤーとデュエルをすると\nボーナスポイントが加算されます。\n獲得したアリーナポイントは、専用のショップで\n様々なアイテムと交換できます。\n本モードで勝利した数はカウントされ、\nプロフィール画面等で確認することができます。", false, true, false, false, null ) ;
	}

	public void OnClick_help_room()
	{
		if(isMatchingWait){
			return;
		}

		mainFrameComponent.OpenGeneralPurposeWindow( "ルームマッチング", "プレイヤーがルームを作成し、その際に発行される\nナンバーを他のプレイヤーに伝えることで\n希望する相手とのデュエルができるモードです。\n本モードでは、アリーナポイントを獲得することはできず、連勝数や総勝利数にも反映されませんので\nご注意ください。", false, true, false, false, null ) ;
	}
}
