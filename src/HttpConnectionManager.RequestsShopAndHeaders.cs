/*
 * Sends one game-server operation per public method as a form POST and handles the HTTP headers
 * around those calls. Each request method puts a request id in the "pid" field and a JSON object
 * in the "param" field. In Product server mode both fields are AES-encrypted with
 * sharedSecurityKey in URL-safe form; otherwise they go as plain text. The form, the callback and
 * a ConnectionID go to the startConnectionPost coroutine at api_url +
 * CONNECTION_END_POINT_PROTOCOL. getHeader builds the request headers, and analyzeResponseHeaders
 * stores values from the response headers in shared fields. Among these is applicationSessionID,
 * which getHeader sends back on later requests once it is non-empty. isGZipCompress reports
 * whether a response declares gzip encoding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HTTPコネクション管理.
/// </summary>
public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
	/**
	 * 解析１回目情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void AnalyzeSearchConnection (ConnectOnComplete callBack)
	{
		// Every request uses the same two fields. When the operation takes no arguments, "param"
		// carries the empty JSON object "{}".
		WWWForm form = new WWWForm();
		// The Product check is made separately for each field, so "pid" and "param" are always
		// either both encrypted or both plain within one request.
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("23030", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "23030"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		// StartCoroutine returns at once, so this method finishes before any response arrives. The
		// outcome reaches the caller only through callBack, tagged with the given ConnectionID.
		StartCoroutine(startConnectionPost(callBack, ConnectionID.analyze_search, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * 解析１回目報酬受け取り.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param analyzeEncountUniqId 解析エンカウントID
	 * @return なし
	 */
	public void AnalyzeReceiveRemoveConnection (ConnectOnComplete callBack, long analyzeEncountUniqId)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("23040", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "23040"));
		// The id is added as a bare JSON number. For example, 123 becomes
		// "analyze_encount_uniq_id":123, and the next line wraps it as
		// {"analyze_encount_uniq_id":123}.
		string jsonString = "\"analyze_encount_uniq_id\":" + analyzeEncountUniqId;
		// The braces are added in both branches, so the encrypted text and the plain text are the
		// same JSON object.
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.analyze_receive_remove, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * 情報ポップアップ一覧情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void InfoPopupGetListConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("24000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "24000"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.info_popup_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * 情報バナー一覧情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void InfoBannerGetListConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("24010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "24010"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.info_banner_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * ソウルカードショップ出品情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void SoulCardShopGetLineupConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("25000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "25000"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.soul_card_shop_get_lineup, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * ソウルカードショップ購入.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param uniqId ソウルカードショップ出品ユニークID
	 * @return なし
	 */
	public void SoulCardShopBuyConnection (ConnectOnComplete callBack, long uniqId)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("25003", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "25003"));
		// As with the other id parameters, the long is concatenated unquoted. For example, 42
		// gives {"uniq_id":42}.
		string jsonString = "\"uniq_id\":" + uniqId;
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.soul_card_shop_buy, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * プッシュ通知機能利用ON.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param deviceToken デバイストークン情報
	 * @return なし
	 */
	public void PushNotificationOnConnection (ConnectOnComplete callBack, string deviceToken)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("26000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "26000"));
		// The token goes between literal quotes with no escaping, so it is sent as a JSON string
		// exactly as passed. A token containing a quote would break the JSON.
		string jsonString = "\"device_token\":\"" + deviceToken + "\"";
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.push_notification_on, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * プッシュ通知機能利用OFF.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void PushNotificationOffConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("26002", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "26002"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.push_notification_off, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * プッシュ通知機能 デバイストークン情報の更新.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @param deviceToken デバイストークン情報
	 * @return なし
	 */
	public void PushNotificationTokenUpdateConnection (ConnectOnComplete callBack, string deviceToken)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("26010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "26010"));
		// The payload has the same shape as the push-on request. Only the pid and the ConnectionID
		// differ.
		string jsonString = "\"device_token\":\"" + deviceToken + "\"";
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.push_notification_token_update, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * イベント情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void OpenEventGetInfoConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("27000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "27000"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.open_event_get_info, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * デイリーチェック１回目情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void DailyCheckOnceConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("28000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "28000"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.daily_check_once, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * PvPアリーナポイント引き換え出品情報取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void PvpArenaPointExchangeGetLineupConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("29000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "29000"));
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.pvp_arena_point_exchange_get_lineup, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * PvPアリーナポイント引き換え購入.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param pvpArenaPointExchangeLineupUniqId 出品ユニークID
	 * @return なし
	 */
	public void PvpArenaPointExchangeBuyConnection (ConnectOnComplete callBack, long pvpArenaPointExchangeLineupUniqId)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("29003", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "29003"));
		// This builds a numeric JSON member like the other id-based purchases. For example, 7
		// gives {"pvp_arena_point_exchange_lineup_uniq_id":7}.
		string jsonString = "\"pvp_arena_point_exchange_lineup_uniq_id\":" + pvpArenaPointExchangeLineupUniqId;
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.pvp_arena_point_exchange_buy, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * 年齢制限認証 生年月情報を送る.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param birthYearMonth 生年月(YYYYMM)
	 * @return なし
	 */
	public void BillingSendBirthYearMonthConnection (ConnectOnComplete callBack, string birthYearMonth)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("50000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "50000"));
		// The value is sent as a JSON string with no format check here. For example, "199001"
		// gives {"birth_year_month":"199001"}.
		string jsonString = "\"birth_year_month\":\"" + birthYearMonth + "\"";
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.billing_send_birth_year_month, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * 課金プロダクト取得.
	 * 
	 * @param callBack 通信完了コールバックインターフェース
	 * @return なし
	 */
	public void BillingGetProductInfoConnection (ConnectOnComplete callBack)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("50010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "50010"));
		// This fixed value is also sent by BillingGetTransIDConnection. Both requests therefore
		// carry the same billing_device_type.
		int billing_device_type = 2;
		string jsonString = "\"billing_device_type\":" + billing_device_type;
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.billing_get_product_info, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 *　課金トランザクションID取得.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param productId プロダクト情報ID
	 * @return なし
	 */
	public void BillingGetTransIDConnection (ConnectOnComplete callBack, string productId)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("50020", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "50020"));
		int billing_device_type = 2;
		// The trailing comma separates the two members. For example, productId "p1" yields
		// {"billing_device_type":2,"product_id":"p1"}.
		string jsonString = "\"billing_device_type\":" + billing_device_type + ",";
		jsonString += "\"product_id\":\"" + productId + "\"";
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.billing_get_trans_id, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 *　課金入金（iOS）.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param billingTransId サーバのトランザクションID
	 * @param receiptData レシート情報
	 * @param receiptTransactionId レシート内のトランザクションID
	 * @return なし
	 */
	public void BillingDepositIosConnection (ConnectOnComplete callBack, string billingTransId, string receiptData, string receiptTransactionId)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("50030", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "50030"));
		// The first two members end with a comma and the last does not, so adding the braces
		// yields a valid three-member object. All three values are quoted as strings.
		string jsonString = "\"billing_trans_id\":\"" + billingTransId + "\",";		//サーバTransIDをセット
		jsonString += "\"receipt_data\":\"" + receiptData + "\",";					//Apple定義のレシートを全てセット
		jsonString += "\"receipt_transaction_id\":\"" + receiptTransactionId + "\"";//レシート内のトランザクションIDをセット
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.billing_deposit_ios, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 *　課金入金（Android）.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param billingTransId サーバのトランザクションID
	 * @param purchaseData Purchase Data
	 * @param dataSignature Data Signature
	 * @return なし
	 */
	public void BillingDepositAndroidConnection (ConnectOnComplete callBack, string billingTransId, string purchaseData, string dataSignature)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("50040", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "50040"));
		// This payload has the same three-member, comma-joined layout as the iOS deposit, but with
		// purchase_data and data_signature in place of the receipt members.
		string jsonString = "\"billing_trans_id\":\"" + billingTransId + "\",";		//サーバTransIDをセット
		jsonString += "\"purchase_data\":\"" + purchaseData + "\",";				//Purchase Dataを全てセット
		jsonString += "\"data_signature\":\"" + dataSignature + "\"";				//Data Sigunatureをセット
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.billing_deposit_android, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/**
	 * チートコマンド送信.
	 *
	 * @param callBack 通信完了コールバックインターフェース
	 * @param command 送信するコマンド
	 * @param args 送信する引数データ
	 * @return なし
	 */
	public void CheatCommandConnection (ConnectOnComplete callBack, string command, string args)
	{
		WWWForm form = new WWWForm();
		form.AddField("pid", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("90000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "90000"));
		// Both command and args are sent as quoted JSON strings. For example, command "x" and args
		// "1" give {"command":"x","args":"1"}.
		string jsonString = "\"command\":\"" + command + "\",";
		jsonString += "\"args\":\"" + args + "\"";
		form.AddField("param", ((ConnectServer == ConnectServerType.Product) ? EncodeAes.EncryptString("{" + jsonString + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + jsonString + "}"));
		StartCoroutine(startConnectionPost(callBack, ConnectionID.cheat_command, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false));
	}
	
	/// <summary>
	/// 通信用ヘッダの取得
	/// </summary>
	/// <param name="_requestHeaders">指定のリクエストヘッダ</param>
	/// <param name="isEncode">暗号化対象フラグ true：暗号化を行う false：暗号化を行わない</param>
	/// <returns>ヘッダー情報一覧</returns>
	private Hashtable getHeader (Hashtable _requestHeaders, bool isEncode = false)
	{
		// 戻り値の初期化
		Hashtable returnHeaders = null;
		
		// When a table is passed in, the headers are added into the caller's own Hashtable, which
		// is then returned. Hashtable.Add throws if a key already exists, so the passed table must
		// not already hold any of the header names added below.
		if (_requestHeaders == null) {
			// 指定がない場合は初期化
			returnHeaders = new Hashtable ();
		} else {
			// 指定がある場合はそれを使用
			returnHeaders = _requestHeaders;
		}

		// 通信用のユーザＩＤ取得
		MyNativeUserId = GetMyNativeUserId ();
		
		// デフォルト設定 アメリカ
		string __Region = "US";
		
		// 日本であれば上書き
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// Only a Japanese system language gives "JA"; every other language keeps "US".
			__Region = "JA";
		}
		
		// デバイスの詳細読み出し
		string __DeviceInfo = string.Empty;
		// This splits the OS description on spaces and takes the third token if there is one, else
		// the second, else the first. For example, "A B C D" gives "C", and "A B" gives "B".
		string[] aryOs = SystemInfo.operatingSystem.Split (' ');
		if (2 < aryOs.Length) {
			// The "/Android " label is fixed text, so it is added whatever the platform actually
			// is.
			__DeviceInfo = SystemInfo.deviceModel + "/Android " + SystemInfo.operatingSystem.Split (' ') [2];
		} else if (1 < aryOs.Length) {
			__DeviceInfo = SystemInfo.deviceModel + "/Android " + SystemInfo.operatingSystem.Split (' ') [1];
		} else {
			// Split always returns at least one element, so index 0 exists even when the OS string
			// is empty or has no spaces.
			__DeviceInfo = SystemInfo.deviceModel + "/Android " + SystemInfo.operatingSystem.Split (' ') [0];
		}

		// "X-Dramevio-BridgeApplication-ClientVersion":アプリケーションバージョン
		// "X-Dramevio-BridgeApplication-MyNativeUserId":ネイティブサーバから払い出されたユーザ識別用のユニークID
		// "X-Dramevio-BridgeApplication-Region":地域(JA:日本,US:アメリカ)
		// "X-Dramevio-BridgeApplication-DeviceInfo":端末情報
		// "X-Dramevio-BridgeApplication-SessionId":ゲームサーバから払い出されたセッションID
		if (isEncode) {
			// The "ON" marker is added only for encoded requests. It precedes the other headers,
			// which are then encrypted with the EncryptString overload that takes no
			// sharedSecurityKey, unlike the form fields.
			returnHeaders.Add ("X-Dramevio-BridgeApplication-enc", "ON");
		}
		
		// The client version, user id, region and device info headers are added on every call.
		// MyNativeUserId is formatted with "{0}" so that a numeric or other value becomes its
		// string form.
		returnHeaders.Add ("X-Dramevio-BridgeApplication-ClientVersion", ((isEncode) ? EncodeAes.EncryptString (GameManager.APP_VER, EncodeAes.eEncodeType.URLSafe) : GameManager.APP_VER));
		returnHeaders.Add ("X-Dramevio-BridgeApplication-MyNativeUserId", ((isEncode) ? EncodeAes.EncryptString (string.Format ("{0}", MyNativeUserId), EncodeAes.eEncodeType.URLSafe) : string.Format ("{0}", MyNativeUserId)));
		returnHeaders.Add ("X-Dramevio-BridgeApplication-Region", ((isEncode) ? EncodeAes.EncryptString (__Region, EncodeAes.eEncodeType.URLSafe) : __Region));
		returnHeaders.Add ("X-Dramevio-BridgeApplication-DeviceInfo", ((isEncode) ? EncodeAes.EncryptString (__DeviceInfo, EncodeAes.eEncodeType.URLSafe) : __DeviceInfo));
		// The session header is left out while no non-empty session id is stored, for example
		// before any response has supplied one through analyzeResponseHeaders.
		if ((applicationSessionID != null) && (0 < applicationSessionID.Length)) {
			returnHeaders.Add ("X-Dramevio-BridgeApplication-SessionId", ((isEncode) ? EncodeAes.EncryptString (applicationSessionID, EncodeAes.eEncodeType.URLSafe) : applicationSessionID));
		}

		// ヘッダーのリストを返す
		return returnHeaders;
	}

	/// <summary>
	/// ヘッダ情報から添付されているパーツを取得
	/// </summary>
	/// <param name="responseHeaders">レスポンスで返されたヘッダー情報</param>
	private void analyzeResponseHeaders (Dictionary<string, string> responseHeaders)
	{
		// レスポンスヘッダのループ
		foreach (KeyValuePair<string, string> pair in responseHeaders) {
			// Header names are matched case-insensitively by upper-casing both sides. The array
			// index is compared with RESPONSE_HEADER values, so position i in RESPONSE_HEADERS
			// must hold the name for enum value i. The break after the switch ends only this inner
			// loop, and the next response header is then checked.
			for (int idxResponse = 0; idxResponse < RESPONSE_HEADERS.Length; idxResponse++) {
				// 一致を探して value から情報を抜き出し配置
				if ((RESPONSE_HEADERS [idxResponse].ToUpperInvariant () == pair.Key.ToUpperInvariant ())
					&& (pair.Value != null) && (0 < pair.Value.Length)) {
					// Null or empty values never reach this switch, so an empty header in a
					// response leaves the previously stored field unchanged.
					switch (idxResponse) {
					case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_API_Version:
						// "X-Dramevio-BridgeApplication-Version":API実装バージョン
						applicationAPIVersion = pair.Value;
						break;
						
					case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_SessionId:
						// "X-Dramevio-BridgeApplication-SessionId":ゲームサーバから払い出されたセッションID
						applicationSessionID = pair.Value;
						break;
						
					case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_ID:
						// "X-Dramevio-BridgeApplication-Id":アプリケーションID
						applicationID = pair.Value;
						break;
						
					case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_GameResource_Version:
						// "X-Dramevio-BridgeApplication-GameResourceVersion":サーバリソースバージョン情報
						applicationGameResourceVersionText = pair.Value;
						break;
						
					case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_Event_ID:
						// "X-Dramevio-BridgeApplication-EventId":アプリケーションにて管理するゲーム固有のイベントID
						applicationEventID = pair.Value;
						break;
						
					case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_ErrorMessage:
						// "X-Dramevio-BridgeApplication-ErrorMessage":エラーメッセージ
						errorMessage = pair.Value;
						break;
						
				case (int)RESPONSE_HEADER.X_Dramevio_BridgeApplication_ClientVersion_Android:
					// "X-Dramevio-BridgeApplication-MasterResourceVersion":マスターデータバージョン
					gameManagerComponent.client_version = pair.Value;
					break;
					}
					
					// 一致が見つかったのでループを抜ける
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// レスポンスがGZip圧縮しているかを確認。
	/// </summary>
	/// <returns><c>true</c>、GZip圧縮されている<c>false</c>、圧縮が解除されたデータ.</returns>
	/// <param name="responseHeaders">Response headers</param>
	private bool isGZipCompress (Dictionary<string, string> responseHeaders)
	{
		// The result starts false, so an empty header dictionary gives false.
		bool isGZip = false;
		foreach (KeyValuePair<string, string> pair in responseHeaders) {
			// Both the key and the value are compared case-sensitively. Only a key written exactly
			// as "CONTENT-ENCODING" with the value "gzip" counts, so "Content-Encoding" or "GZIP"
			// would not match.
			if (pair.Key == "CONTENT-ENCODING" && pair.Value == "gzip") {
				isGZip = true;
			}
		}
		// The loop does not stop at the first hit, so the result is true if any pair matches.
		return isGZip;
	}
}
