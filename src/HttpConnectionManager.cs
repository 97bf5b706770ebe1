/*
 * Sends the game's HTTP requests one at a time and acts on the server's results. Public builder
 * methods put a protocol id ("pid") and a JSON "param" string into a form, encrypt both on the
 * product server, and start a GET, POST or bridge coroutine. If another request is running, the
 * coroutine stores its arguments in an eight-slot ring buffer and ends, and Update starts the
 * oldest stored one once the running request finishes. The GET and POST coroutines retry, show
 * error, maintenance or update windows and wait for them to close. The bridge request fills
 * nativeSessionId and sharedSecurityKey, which later requests embed or pass to EncodeAes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager> {

	//サーバータイプ
	public static ConnectServerType ConnectServer = ConnectServerType.Product;

	//サーバー特定の数値項目に使用するMAX値
	public static double MAX_VALUE_NUMBER = 999999999999999.0;
	public static long MAX_VALUE_L_NUMBER = 999999999999999L;
	public static int MAX_VALUE_I_NUMBER = 999999999;
	public static long MAX_VALUE_PLAYER_EXP = 999999999L;
	public static long MAX_VALUE_PAID_COIN = 99999L;
	public static long MAX_VALUE_FREE_COIN = 99999L;
	public static long MAX_VALUE_UNIT_EXP = 999999999L;
	public static long MAX_VALUE_SPT_EXP = 999999999L;
	public static long MAX_VALUE_BOOSTER_AMOUNT = 99999L;
	public static long MAX_VALUE_ITEM_AMOUNT = 99999L;
	public static long MAX_VALUE_AVATAR_PARTS_AMOUNT = 100L;
	public static int MAX_VALUE_DECK_AMOUNT = 5;
	public static int MAX_VALUE_DECK_UNIT_AMOUNT = 4;
	public static int MAX_VALUE_DECK_SP_AMOUNT = 1;
	public static int MAX_VALUE_PLAYER_SKILL_SETTING_AMOUNT = 2;
	public static int MAX_VALUE_BATTLE_HISTORY_AMOUNT = 12;
	public static int MAX_VALUE_FRIEND_LIST_AMOUNT = 50;
	public static int MAX_VALUE_FRIEND_REQUEST_EXPIRE_COUNT = 5;

#region Connection
	/// <summary>
	/// Used only as the base of the environment info GET; every POST builder uses api_url instead.
	/// </summary>
	private const string CONNECTION_DOMAIN = "https://game-server.example/api";

	/// <summary>
	/// Target of the bridge request, the only request sent with a raw byte body and no form or
	/// added headers.
	/// </summary>
	private const string bridgeURL = "https://session-bridge.example/native/session";

	// GETコネクションのエンドポイント
	private const string CONNECTION_END_POINT_ENVIRONMENT_INFO = "/environment/?accessVersion=";

	// POST(No SessionCheck)コネクションのエンドポイント
	private const string CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK = "/protocol/nosessioncheck";

	// POST(SessionCheck)コネクションのエンドポイント
	private const string CONNECTION_END_POINT_PROTOCOL = "/protocol/";

	/// <summary>
	/// Sent as the accessVersion query value of the environment request, encrypted when the server
	/// type is Product.
	/// </summary>
	private const string accessVersion = "0.1";

	// ゲーム画面を管理しているMainFrameの参照
	private MainFrame mainFrameComponent;

	/// <summary>
	/// Base of every POST builder's URL. C# string concatenation treats null as empty, so if this
	/// is unset the URL is just the endpoint path.
	/// </summary>
	public string api_url;
	public string static_url;
	public string info_url;
	public string community_url;
	public string howto_url;
	public string link_url;
	public string shikin_url;
	public string tokutei_url;
	public string credit_url;
	public string avatar_image_url;

	/// <summary>
	/// Device identifier that Start loads from or creates in PlayerPrefs; sent as the UUID in the
	/// bridge request and the debug user requests.
	/// </summary>
	private string guid;
	/// <summary>
	/// Set from the bridge response after trimming; user create, login and login check requests
	/// embed it in their param.
	/// </summary>
	private string nativeSessionId;
	/// <summary>
	/// Set from the bridge response; session-checked requests pass it as the extra argument to
	/// EncodeAes, so the bridge request has to complete before them.
	/// </summary>
	private string sharedSecurityKey;

	/// <summary>
	/// Holds the latest response's code. 99999 equals none of the codes the coroutines test for, so
	/// until a response sets another value an attempt falls through to the error handling.
	/// </summary>
	private int resultCode = 99999;

	private string applicationEventID;

	private string applicationGameResourceVersionText;

	private string errorMessage = String.Empty;

	private string applicationSessionID;

	/// <summary>
	/// Id of the request now running, set when a coroutine takes the sending path instead of the
	/// queueing path.
	/// </summary>
	private ConnectionID connectionID;

	/// <summary>
	/// True while no request is running. Each coroutine checks it first and queues itself when it
	/// is false. It is set false for the whole of a request and set true again just before the
	/// callback or application reset.
	/// </summary>
	private bool isEndOfConnection = true;

	private GameManager gameManagerComponent;

	/// <summary>
	/// Outcome of the current attempt; the retry loops repeat while it is false and retrying is
	/// allowed.
	/// </summary>
	private bool isConnectionSuccess;

	private List<int> receiveProtocolIDList;

	private string MyNativeUserId;

	private string native_token;

#endregion

#region Connection

	/// <summary>
	/// Completion callback with no arguments, invoked once a request ends without a reset.
	/// </summary>
	public delegate void ConnectOnComplete ();

	/// <summary>
	/// This and the next five arrays form one ring buffer: index i of each array holds the
	/// callback, id, URL, form and the two error flags of one queued request.
	/// </summary>
	ConnectOnComplete[] connectOnCompleteList = new ConnectOnComplete[8];

	ConnectionID[] connectionIDList = new ConnectionID[8];

	string[] urlList = new string[8];

	WWWForm[] postDataList = new WWWForm[8];

	bool[] isErrorRetryList = new bool[8];

	bool[] isErrorThroughList = new bool[8];

	/// <summary>
	/// outIndex is the next slot Update runs and inIndex the next free slot; equal values mean the
	/// queue is empty. Both advance with &amp; 7, so slot 7 wraps to 0.
	/// </summary>
	int outIndex, inIndex;

#endregion
#region Header

	// サーバに送信するHTTPリクエストヘッダに付与する情報
	private string applicationAPIVersion = String.Empty;
	private string applicationID = String.Empty;
	
	// サーバから受信したHTTPレスポンスヘッダに格納されている情報
	private static string[] RESPONSE_HEADERS = new string[] {
		"X-Dramevio-BridgeApplication-API-Version",
		"X-Dramevio-BridgeApplication-SessionId",
		"X-Dramevio-BridgeApplication-ID",
		"X-Dramevio-BridgeApplication-GameResource-Version",
		"X-Dramevio-BridgeApplication-Event-ID",
		"X-Dramevio-BridgeApplication-ErrorMessage",
		"X-Dramevio-BridgeApplication-ClientVersion-android",
	};
	// サーバから受信するHTTPレスポンスヘッダ名
	enum RESPONSE_HEADER {
		/// <summary>
		/// Listed in the same order as RESPONSE_HEADERS, so a member's value equals the position of
		/// its header name in that array. SIZE is 7, the array's length. Keep both lists in step
		/// when adding a header.
		/// </summary>
		X_Dramevio_BridgeApplication_API_Version,
		X_Dramevio_BridgeApplication_SessionId,
		X_Dramevio_BridgeApplication_ID,
		X_Dramevio_BridgeApplication_GameResource_Version,
		X_Dramevio_BridgeApplication_Event_ID,
		X_Dramevio_BridgeApplication_ErrorMessage,
		X_Dramevio_BridgeApplication_ClientVersion_Android,
		SIZE,
	}


#endregion
#region LifeCycle

	/// <summary>
	/// Caches GameManager and the MainFrame component, then makes sure the device has a GUID stored
	/// in PlayerPrefs.
	/// </summary>
	public void Start () {
		gameManagerComponent = GameManager.Instance;

		// MainFrameの参照取得
		mainFrameComponent = GameObject.Find("/MainFrame").GetComponent<MainFrame>();

		// The literal string "null" is the fallback for a missing key. When it comes back, a new
		// GUID is generated and saved immediately, so later launches reuse the same value.
		guid = PlayerPrefs.GetString("GUID","null"); //nullはプレファレンス値が取れない時に代入

		if(guid == "null")
		{
			guid = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString("GUID",guid);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Starts at most one queued request per frame, and only while nothing is running. A Unity
	/// coroutine runs up to its first yield inside StartCoroutine. So the started request has
	/// already set isEndOfConnection to false when this method clears the slot, and the next frame
	/// waits for it.
	/// </summary>
	public void Update () {
		if (isEndOfConnection && outIndex != inIndex) {
			if (connectionIDList[outIndex] == ConnectionID.gateway_native_session_create) {
				StartCoroutine(startConnectionBridge(connectOnCompleteList[outIndex],connectionIDList[outIndex],urlList[outIndex]));
			} else if (postDataList[outIndex] == null) {
				StartCoroutine(startConnectionGet(connectOnCompleteList[outIndex],connectionIDList[outIndex],urlList[outIndex],isErrorRetryList[outIndex],isErrorThroughList[outIndex]));
			} else {
				StartCoroutine(startConnectionPost(connectOnCompleteList[outIndex],connectionIDList[outIndex],urlList[outIndex],postDataList[outIndex],isErrorRetryList[outIndex],isErrorThroughList[outIndex]));
			}
			connectOnCompleteList[outIndex] = null;
			connectionIDList[outIndex] = ConnectionID.None;
			urlList[outIndex] = null;
			postDataList[outIndex] = null;
			// Example: with outIndex 7, (7 + 1) & 7 gives 0.
			outIndex = (outIndex + 1) & 7;
		}
	}

#endregion
#region Request

	/// <summary>
	/// GETコネクション開始
	/// </summary>
	private IEnumerator startConnectionGet(ConnectOnComplete callBack, ConnectionID cid, string url, bool isErrorRetry = true, bool isErrorThrough = false) {
		// While another request runs, the arguments go into the next ring slot and this coroutine
		// ends at once. Update starts it again later, when isEndOfConnection is true, so it takes
		// the sending path.
		if (!isEndOfConnection) {
			connectOnCompleteList[inIndex] = callBack;
			connectionIDList[inIndex] = cid;
			urlList[inIndex] = url;
			isErrorRetryList[inIndex] = isErrorRetry;
			isErrorThroughList[inIndex] = isErrorThrough;
			inIndex = (inIndex + 1) & 7;
		} else {
			isEndOfConnection = false;
			connectionID = cid;
			
			// Each pass is one attempt. The loop repeats while the attempt has not succeeded and
			// isErrorRetry is true.
			do {

			    // Reset before every attempt so that a code left by an earlier response cannot be
			    // read as this attempt's result.
			    resultCode = 99999;

				WWWForm _wwwForm = new WWWForm();
				// The request carries a form body holding Method=GET. Because WWW is given body
				// data, it sends the request with POST.
				var _headers = getHeader(toHashtable(_wwwForm.headers), ConnectServer == ConnectServerType.Product);
				_wwwForm.AddField("Method", "GET");

				WWW _www = new WWW(url, _wwwForm.data, toDictionary(_headers));
				yield return _www;
			    
			    // A transport error skips result handling. The retry window is polled every 0.1
			    // seconds until the player closes it, then continue jumps to the loop condition,
			    // which resends only when isErrorRetry is true.
			    if(string.IsNullOrEmpty(_www.error)){
			    	isConnectionSuccess = true;
			    	analyzeResponseHeaders(_www.responseHeaders);
			    	analyzeData(_www.text);
			    }else{
			    	isConnectionSuccess = false;
			    	int index = mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "通信エラーが発生しました。\n電波状況の良いところでプレイしてください。\nボタンを押すと再通信します。", true, false, false, false);
					do {
						yield return new WaitForSeconds(0.1f);
					} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
					continue;
			    }

				// The version check comes before any result code. When CheckVersion returns true,
				// the update text is shown (ResultCode_19998 from error_text, or a built-in
				// fallback), then the store page opens. isConnectionSuccess stays false, so with
				// retry enabled the same request is sent again.
				if (gameManagerComponent.client_version != null && GameManager.CheckVersion(GameManager.APP_VER, gameManagerComponent.client_version)) {
					int index = 0;
					string buff = ResourceDownloadManager.GetTextFromAssetBundle("error_text", "ResultCode_" + 19998);
					if (buff == null) {
						index = mainFrameComponent.OpenGeneralPurposeWindow("アップデート", "新しいバージョンがあります。\n最新版をダウンロードしてください。", false, true, false, false);
					} else {
						// Bundle text is a title on its first line and a body on its second.
						// Literal backslash-n pairs in the body become line breaks, so a body line
						// "A\nB" shows as two lines. The same format is read for the other result
						// codes below.
						string[] splitBuff = buff.Split(new Char[]{'\n'});
						index = mainFrameComponent.OpenGeneralPurposeWindow(splitBuff[0], splitBuff[1].Replace("\\n", "\n"), false, true, false, false);
					}
					do {
						yield return new WaitForSeconds(0.1f);
					} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
					isConnectionSuccess = false;
					isEndOfConnection = false;
					openAppStoreUrl();
				} else {
					// Code 0 ends the request. The running flag is cleared before the callback, so
					// a request the callback starts is sent at once instead of being queued.
					if (resultCode == 0) {
						isEndOfConnection = true;
						if (callBack != null) {
							callBack();
						}
						break;
					}
					// 10027 and 10028 end the request the same way as code 0, with no window.
					if (resultCode == 10027
					 || resultCode == 10028) {
						isEndOfConnection = true;
						if (callBack != null) {
							callBack();
						}
						break;
					}
					// Only responses that actually arrived reach this block. The flag is cleared
					// so that any code not handled below makes the loop condition retry.
					if (isConnectionSuccess) {
						isConnectionSuccess = false;
						if (!isErrorThrough) {
							int index = 0;
							// 19999 shows GameManager's maintenance message and term. Any other
							// code looks up ResultCode_<code> in error_text, and falls back to a
							// generic error window when no text is found.
							if (resultCode == 19999) {
								index = mainFrameComponent.OpenGeneralPurposeWindow("メンテナンス中", gameManagerComponent.MaintenanceMessage + "\n" + gameManagerComponent.MaintenanceTerm, false, true, false, false);
							} else {
								string buff = ResourceDownloadManager.GetTextFromAssetBundle("error_text", "ResultCode_" + resultCode);
								if (buff == null) {
									index = mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "通信エラーが発生しました。\n電波状況の良いところでプレイしてください。", true, false, false, false);
								} else {
									string[] splitBuff = buff.Split(new Char[]{'\n'});
									index = mainFrameComponent.OpenGeneralPurposeWindow(splitBuff[0], splitBuff[1].Replace("\\n", "\n"), false, true, false, false);
								}
							}
							do {
								yield return new WaitForSeconds(0.1f);
							} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
						}
						// Codes accepted by checkResultCodeIsThrough, or any code when
						// isErrorThrough is set, end the request. The callback still runs for
						// these error results.
						if (checkResultCodeIsThrough(resultCode) || isErrorThrough) {
							isEndOfConnection = true;
							if (callBack != null) {
								callBack();
							}
							break;
						}
						// 19998 opens the store page and then retries. Reboot codes reset the
						// application without calling the callback. Any other code reaches the
						// loop condition and is sent again while isErrorRetry is true.
						if (resultCode == 19998) {
							openAppStoreUrl();
						} else if (checkResultCodeIsReboot(resultCode)) {
							isEndOfConnection = true;
							applicationReset();
							break;
						}
					}
				}
			} while (!isConnectionSuccess && isErrorRetry);
		}
	}

	/// <summary>
	/// POSTコネクション開始
	/// </summary>
	private IEnumerator startConnectionPost(ConnectOnComplete callBack, ConnectionID cid, string url, WWWForm postData, bool isErrorRetry = true, bool isErrorThrough = false) {
		// Same queueing as the GET path, but the form is stored as well, which makes Update choose
		// POST.
		if (!isEndOfConnection) {
			connectOnCompleteList[inIndex] = callBack;
			connectionIDList[inIndex] = cid;
			urlList[inIndex] = url;
			postDataList[inIndex] = postData;
			isErrorRetryList[inIndex] = isErrorRetry;
			isErrorThroughList[inIndex] = isErrorThrough;
			inIndex = (inIndex + 1) & 7;
		} else {
			isEndOfConnection = false;
			connectionID = cid;
			
			do {

			    resultCode = 99999;

				// A null form is replaced by an empty one, so the request still has a body to
				// carry the Method field.
				if (postData == null) {
					postData = new WWWForm();
				}
				// Headers are built from the form's own headers plus getHeader's additions, and
				// only then is the Method field appended.
				var _headers = getHeader(toHashtable(postData.headers), ConnectServer == ConnectServerType.Product);
				postData.AddField("Method", "POST");

				WWW _www = new WWW(url, postData.data, toDictionary(_headers));
				yield return _www;
			    
			    if(string.IsNullOrEmpty(_www.error)){
			    	isConnectionSuccess = true;
			    	analyzeResponseHeaders(_www.responseHeaders);
			    	analyzeData(_www.text);
			    }else{
			    	isConnectionSuccess = false;
			    	int index = mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "通信エラーが発生しました。\n電波状況の良いところでプレイしてください。\nボタンを押すと再通信します。", true, false, false, false);
					do {
						yield return new WaitForSeconds(0.1f);
					} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
					continue;
			    }

				// From here on the handling matches the GET path: the version check first, then
				// the result codes.
				if (gameManagerComponent.client_version != null && GameManager.CheckVersion(GameManager.APP_VER, gameManagerComponent.client_version)) {
					int index = 0;
					string buff = ResourceDownloadManager.GetTextFromAssetBundle("error_text", "ResultCode_" + 19998);
					if (buff == null) {
						index = mainFrameComponent.OpenGeneralPurposeWindow("アップデート", "新しいバージョンがあります。\n最新版をダウンロードしてください。", false, true, false, false);
					} else {
						string[] splitBuff = buff.Split(new Char[]{'\n'});
						index = mainFrameComponent.OpenGeneralPurposeWindow(splitBuff[0], splitBuff[1].Replace("\\n", "\n"), false, true, false, false);
					}
					do {
						yield return new WaitForSeconds(0.1f);
					} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
					isConnectionSuccess = false;
					isEndOfConnection = false;
					openAppStoreUrl();
				} else {
					if (resultCode == 0) {
						isEndOfConnection = true;
						if (callBack != null) {
							callBack();
						}
						break;
					}
					if (resultCode == 10027
						|| resultCode == 10028) {
						isEndOfConnection = true;
						if (callBack != null) {
							callBack();
						}
						break;
					}
					if (isConnectionSuccess) {
						isConnectionSuccess = false;
						if (!isErrorThrough) {
							int index = 0;
							if (resultCode == 19999) {
								index = mainFrameComponent.OpenGeneralPurposeWindow("メンテナンス中", gameManagerComponent.MaintenanceMessage + "\n" + gameManagerComponent.MaintenanceTerm, false, true, false, false);
							} else {
								string buff = ResourceDownloadManager.GetTextFromAssetBundle("error_text", "ResultCode_" + resultCode);
								if (buff == null) {
									index = mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "通信エラーが発生しました。\n電波状況の良いところでプレイしてください。", true, false, false, false);
								} else {
									string[] splitBuff = buff.Split(new Char[]{'\n'});
									index = mainFrameComponent.OpenGeneralPurposeWindow(splitBuff[0], splitBuff[1].Replace("\\n", "\n"), false, true, false, false);
								}
							}
							do {
								yield return new WaitForSeconds(0.1f);
							} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
						}
						if (checkResultCodeIsThrough(resultCode) || isErrorThrough) {
							isEndOfConnection = true;
							if (callBack != null) {
								callBack();
							}
							break;
						}
						if (resultCode == 19998) {
							openAppStoreUrl();
						} else if (checkResultCodeIsReboot(resultCode)) {
							isEndOfConnection = true;
							// Setting the flag before the reset means the loop condition would not
							// repeat the request even without the break.
							isConnectionSuccess = true;
							applicationReset();
							break;
						}
					}
				}
			} while (!isConnectionSuccess && isErrorRetry);
		}
	}

	/// <summary>
	/// ブリッジNativeSessionコネクト開始
	/// </summary>
	private IEnumerator startConnectionBridge(ConnectOnComplete callBack,  ConnectionID cid, string url) {
		// Queued bridge entries keep only the callback, id and URL; Update recognizes them by
		// their id.
		if (!isEndOfConnection) {
			connectOnCompleteList[inIndex] = callBack;
			connectionIDList[inIndex] = cid;
			urlList[inIndex] = url;
			inIndex = (inIndex + 1) & 7;
		} else {
			isEndOfConnection = false;
		    resultCode = 99999;

			connectionID = cid;

			// The body is JSON built by concatenation:
			// {"UUID":"<guid>","deviceType":2,"nativeToken":"<native_token>"}. A null native_token
			// becomes an empty string.
			string paramUUID       = "\"UUID\":\"" + guid + "\",";
			string paramDeviceType = null;
			// Android
			paramDeviceType = "\"deviceType\":2,";
			string paramNativeToken = "\"nativeToken\":\"" + native_token + "\"";
			// Unlike GET and POST, no headers are added and there is no retry loop.
			WWW _www = new WWW(url, System.Text.Encoding.Default.GetBytes( "{" + paramUUID + paramDeviceType + paramNativeToken + "}" ));
			yield return _www;

			if( string.IsNullOrEmpty(_www.error) ) {
				// The response is decompressed when its headers mark it as gzip. A single Read
				// call takes at most 4096 decompressed bytes.
				bool isGZip = isGZipCompress(_www.responseHeaders);
				string jsonText = null;
				if( isGZip ) {
					try {
						using (System.IO.MemoryStream ms = new System.IO.MemoryStream(_www.bytes)) {
							using (Unity.IO.Compression.GZipStream gzis = new Unity.IO.Compression.GZipStream(ms, Unity.IO.Compression.CompressionMode.Decompress)) {
								byte[] decompressData = new byte[4096];
								gzis.Read(decompressData, 0, 4096);
								jsonText = System.Text.Encoding.UTF8.GetString(decompressData);
							}
						}
					} catch (Unity.IO.Compression.InvalidDataException) {
						// Data that fails to decompress is decoded as it arrived.
						jsonText = System.Text.Encoding.UTF8.GetString(_www.bytes);
					}
				} else {
					jsonText = System.Text.Encoding.UTF8.GetString(_www.bytes);
				}

				isConnectionSuccess = true;
				var jsonData = MiniJSON.Json.Deserialize(jsonText) as Dictionary<string, object>;
				// null is passed as the fallback to getElement, and only non-null values are
				// trimmed of surrounding whitespace.
				nativeSessionId = getElement(jsonData,"nativeSessionId",(string)null);
				if( nativeSessionId != null ) {
					nativeSessionId = nativeSessionId.Trim();
				}
				sharedSecurityKey = getElement(jsonData,"sharedSecurityKey",(string)null);
				if( sharedSecurityKey != null ) {
					sharedSecurityKey = sharedSecurityKey.Trim();
				}

				// Cleared before the callback so that a request the callback starts is not queued.
				isEndOfConnection = true;
				if (callBack != null) {
					callBack();
				}
			} else {
				// A failed bridge request is not retried. Once the error window closes, the
				// application is reset.
				isConnectionSuccess = false;
				int index = mainFrameComponent.OpenGeneralPurposeWindow("通信エラー", "通信エラーが発生しました。\n電波状況の良いところでプレイしてください。\nボタンを押すと再通信します。", true, false, false, false);
				do {
					yield return new WaitForSeconds(0.1f);
				} while (mainFrameComponent.IsOpenGeneralPurposeWindow(index));
				isEndOfConnection = true;
				applicationReset();
			}
		}
	}

#endregion
#region Request

	/// <summary>
	/// ブリッジNativeSession取得コネクション作成
	/// </summary>
	public void GatewayNativeSessionCreateConnection (ConnectOnComplete callBack) {
		// Must complete before any request that embeds nativeSessionId or passes sharedSecurityKey
		// to EncodeAes.
		StartCoroutine(startConnectionBridge(callBack, ConnectionID.gateway_native_session_create, bridgeURL));
	}

	/// <summary>
	/// 環境情報取得リクエスト作成
	/// </summary>
	public void GetEnvironmentInfoConnection (ConnectOnComplete callBack) {
		// The only request sent to CONNECTION_DOMAIN. Retry is on, and errors are not passed
		// through to the callback.
		StartCoroutine(startConnectionGet(callBack, ConnectionID.get_environment_info, CONNECTION_DOMAIN + CONNECTION_END_POINT_ENVIRONMENT_INFO + (ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString(accessVersion, EncodeAes.eEncodeType.URLSafe) : accessVersion), true));
	}

	/// <summary>
	/// サーバー時刻取得リクエスト作成
	/// </summary>
	public void GetServerTimeConnection (ConnectOnComplete callBack) {
		// Pre-session requests go to the no-session-check endpoint and call EncodeAes without a
		// session key. The param is an empty JSON object.
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer	== ConnectServerType.Product ? EncodeAes.EncryptString("2002", EncodeAes.eEncodeType.URLSafe)	: "2002");
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe) : "{}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.get_server_time, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// クライアントバージョン取得リクエスト作成
	/// </summary>
	public void GetClientVersionConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer	== ConnectServerType.Product ? EncodeAes.EncryptString("2004", EncodeAes.eEncodeType.URLSafe)	: "2004");
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe) : "{}");

		// Result handling for this and every other request runs in startConnectionPost before the
		// callback.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.get_client_version, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// ネイティブトークン取得
	/// </summary>
	public void GetNativeTokenConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer		== ConnectServerType.Product ? EncodeAes.EncryptString("3000", EncodeAes.eEncodeType.URLSafe) : "3000");
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe) : "{}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.get_native_token, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// ユーザー作成リクエスト作成
	/// </summary>
	public void UserCreateConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("3002", EncodeAes.eEncodeType.URLSafe) : "3002");

		// nativeSessionId is inserted as is. If the bridge request has not run, the value becomes
		// "" in the JSON.
		string paramNativeSessionId = "\"native_session_id\":\"" + nativeSessionId + "\"";
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramNativeSessionId + "}" , EncodeAes.eEncodeType.URLSafe) : "{" + paramNativeSessionId + "}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.user_create, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// ユーザー作成デバッグリクエスト作成
	/// </summary>
	public void UserCreateDebugConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("3004", EncodeAes.eEncodeType.URLSafe) : "3004");

		// Debug variants identify the device by the stored GUID and a fixed device type 2 instead
		// of a native session id.
		string paramUUID       = "\"uuid\":\"" + guid + "\",";
		string paramDeviceType = "\"device_type\":" + 2;
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramUUID + paramDeviceType + "}" , EncodeAes.eEncodeType.URLSafe) : "{" + paramUUID + paramDeviceType + "}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.user_create_debug, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}


	/// <summary>
	/// ログイン(ブリッジ)リクエスト作成
	/// </summary>
	public void LoginConnection (ConnectOnComplete callBack, bool isErrorThrough = false) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("3006", EncodeAes.eEncodeType.URLSafe) : "3006");

		string paramNativeSessionId = "\"native_session_id\":\"" + nativeSessionId + "\"";
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramNativeSessionId + "}" , EncodeAes.eEncodeType.URLSafe) : "{" + paramNativeSessionId + "}");

		// Retry stays on, and the caller chooses whether errors end the request with the callback.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.login, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData, true, isErrorThrough));
	}

	/// <summary>
	/// ログインデバッグリクエスト作成
	/// </summary>
	public void LoginDebugConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("3008", EncodeAes.eEncodeType.URLSafe) : "3008");

		string paramUUID       = "\"uuid\":\"" + guid + "\",";
		string paramDeviceType = "\"device_type\":" + 2;
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramUUID + paramDeviceType + "}" , EncodeAes.eEncodeType.URLSafe) : "{" + paramUUID + paramDeviceType + "}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.login_debug, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// ログインブリッジリクエスト作成
	/// </summary>
	public void LoginBridgeConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("3010", EncodeAes.eEncodeType.URLSafe) : "3010");

		string paramNativeSessionId = "\"native_session_id\":\"" + nativeSessionId + "\"";
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramNativeSessionId + "}" , EncodeAes.eEncodeType.URLSafe) : "{" + paramNativeSessionId + "}");

		// Same param as the login request, sent under a different pid and connection id.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.login_bridge, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// ログインチェック(1度だけ)リクエスト作成
	/// </summary>
	public void LoginCheckOnceConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("3012", EncodeAes.eEncodeType.URLSafe) : "3012");

		string paramNativeSessionId = "\"native_session_id\":\"" + nativeSessionId + "\"";
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramNativeSessionId + "}" , EncodeAes.eEncodeType.URLSafe) : "{" + paramNativeSessionId + "}");

		// Sends the same native session param as the login requests.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.login_check_once, api_url + CONNECTION_END_POINT_PROTOCOL_NOSESSIONCHECK, postData));
	}

	/// <summary>
	/// ロードリクエスト作成
	/// </summary>
	public void LoadConnection (ConnectOnComplete callBack, bool isErrorThrough = false) {
		WWWForm postData = new WWWForm();
		// From here on, requests go to the session-checked endpoint and pass sharedSecurityKey to
		// EncodeAes, so they need a completed bridge request.
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("4000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "4000");

		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}" , EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.load, api_url + CONNECTION_END_POINT_PROTOCOL, postData, true, isErrorThrough));
	}

	/// <summary>
	/// ロードリクエスト作成（ホーム）
	/// </summary>
	public void LoadForHomeConnection (ConnectOnComplete callBack) {
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("4100", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "4100");
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}");

		// Same empty param as the load request, under its own pid and connection id.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.load_for_home, api_url + CONNECTION_END_POINT_PROTOCOL, postData));
	}

	/// <summary>
	/// プレイヤー作成リクエスト作成
	/// </summary>
	public void PlayerCreateConnection (ConnectOnComplete callBack, string playerName, int[] avatarPartsIdList, int starterDeckNo, string deviceToken)
	{
		// playerName must not be null, because Replace is called on it.
		playerName = playerName.Replace("\"", "\\\"");	// "が有ったら\"に置き換える

		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("5000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "5000");

		string paramName				= "\"name\":\"" + playerName + "\",";
		string paramAvatarPartsIdList	= "\"avatar_parts_id_list\":[";
		if (avatarPartsIdList != null) {	// nullの時は指定無し
			// Builds a comma-separated list: {3, 7, 12} gives [3,7,12], and null or an empty array
			// gives [].
			for (int i = 0; i < avatarPartsIdList.Length; i++) {
				paramAvatarPartsIdList += avatarPartsIdList[i];
				if (i < avatarPartsIdList.Length - 1) {
					paramAvatarPartsIdList += ",";
				}
			}
		}
		paramAvatarPartsIdList += "],";
		string paramStarterDeckNo		= "\"starter_deck_no\":" + starterDeckNo + ",";
		string paramDeviceToken			= "\"device_token\":\"" + deviceToken + "\"";
		// Example param before encryption:
		// {"name":"Ann","avatar_parts_id_list":[3,7],"starter_deck_no":1,"device_token":"t"}.
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramName + paramAvatarPartsIdList + paramStarterDeckNo + paramDeviceToken + "}" , EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + paramName + paramAvatarPartsIdList + paramStarterDeckNo + paramDeviceToken + "}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.player_create, api_url + CONNECTION_END_POINT_PROTOCOL, postData));
	}

	/// <summary>
	/// プレイヤー名変更リクエスト作成
	/// </summary>
	public void PlayerNameUpdateConnection (ConnectOnComplete callBack, string playerName)
	{
		playerName = playerName.Replace("\"", "\\\"");	// "が有ったら\"に置き換える

		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("5003", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "5003");

		string paramName = "\"name\":\"" + playerName + "\"";
		// Example param before encryption: a name of Ann gives {"name":"Ann"}.
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramName + "}" , EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + paramName + "}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.player_name_update, api_url + CONNECTION_END_POINT_PROTOCOL, postData));
	}

	/// <summary>
	/// プレイヤー名重複チェックリクエスト作成
	/// </summary>
	public void PlayerNameCheckConnection (ConnectOnComplete callBack, string playerName)
	{
		playerName = playerName.Replace("\"", "\\\"");	// "が有ったら\"に置き換える

		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("5005", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "5005");

		string paramName = "\"name\":\"" + playerName + "\"";
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramName + "}" , EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + paramName + "}");

		// Builds the same param shape as the name update, under its own pid.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.player_name_check, api_url + CONNECTION_END_POINT_PROTOCOL, postData));
	}
	
	/// <summary>
	/// プレイヤー表示称号更新リクエスト作成
	/// </summary>
	public void PlayerTitleUpdateConnection (ConnectOnComplete callBack, long titleUniqId)
	{
		WWWForm postData = new WWWForm();
		postData.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("5011", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "5011");

		// The id is written as a bare JSON number, so 42 gives {"title_uniq_id":42}.
		string paramTitleUniqId = "\"title_uniq_id\":" + titleUniqId;
		postData.AddField("param" , ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + paramTitleUniqId + "}" , EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + paramTitleUniqId + "}");

		StartCoroutine(startConnectionPost(callBack, ConnectionID.player_title_update, api_url + CONNECTION_END_POINT_PROTOCOL, postData));
	}
#endregion
}
