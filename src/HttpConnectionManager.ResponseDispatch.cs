/*
 * Turns one raw server response into client state. analyzeData splits the text into '#'-separated
 * records, each holding a numeric protocol ID and a payload after a ';'. On the product server
 * each payload is AES-decrypted, using the shared security key unless the current connectionID is
 * one of the handshake or login calls; on other servers the payload is used as plain JSON. The
 * decoded JSON object is routed by protocol ID to a case that copies fields into this class
 * (resultCode, URLs, native IDs) or into gameManagerComponent and mainFrameComponent, or that
 * passes nested lists and objects to the set* helpers. Records are handled in arrival order, so a
 * later record overwrites fields an earlier one set.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager> {
	/// <summary>
	/// Takes the whole response body in the form ID;payload#ID;payload, for example
	/// "2003;{...}#5009;{...}". It returns nothing: its results stay in resultCode,
	/// receiveProtocolIDList, the URL and ID fields and the two components for whatever reads them
	/// next. A malformed record throws out of the method partway through, and the records before it
	/// have already been applied.
	/// </summary>
	private void analyzeData(string _data) {
		// 受信したデータを分析する
		string[] splitDataList = _data.Split('#');

		// Read once per response. When the server is not the product one, decryption is skipped
		// for every record, so payloads from those servers must arrive as plain JSON text.
		bool isProduct = (ConnectServerType.Product == ConnectServer);
		// This value is always 0, so field 0 of a record is the protocol ID and field 1 is the
		// payload. Any text after a second ';' is ignored.
		int idx = 0;

		// プロトコルIDリストを初期化
		if(null == receiveProtocolIDList) {
			// The list is created on first use and then reused, so the same instance carries over
			// from one response to the next.
			receiveProtocolIDList = new List<int>();
		}
		// Cleared on each call, so afterwards the list holds only this response's IDs and never
		// those of an earlier one.
		receiveProtocolIDList.Clear();

		// A trailing '#' leaves an empty last element. For "2003;x#" the loop sees "2003;x" and
		// then "", and the empty one is skipped.
		for(int loop = 0 ; loop < splitDataList.Length ; loop++) {
			// A record whose ID field is empty is skipped. A non-numeric ID makes int.Parse throw
			// FormatException. A record with no ';' has a one-element array, so reading the
			// payload at idx + 1 throws IndexOutOfRangeException.
			string[] splitDataListTmp = splitDataList[loop].Split(';');

			// 空っぽ場合は抜ける
			if(0 == splitDataListTmp[idx].Length) { continue; }

			// プロトコルID
			int protocolID = int.Parse(splitDataListTmp[idx]);

			// ここでエラーの場合は、通信先と、通信部分を疑う

			// 暗号解除
			string jsonData;
			// The key choice depends on connectionID, the request this response answers, and not
			// on each record's protocol ID, so every record in one response is decrypted the same
			// way. These nine connections cover server time, client version, native token, user
			// creation and the login variants.
			if(ConnectionID.get_server_time == connectionID || 
				ConnectionID.get_client_version == connectionID ||
				ConnectionID.get_native_token == connectionID || 
				ConnectionID.user_create == connectionID || 
				ConnectionID.user_create_debug == connectionID || 
				ConnectionID.login == connectionID || 
				ConnectionID.login_debug == connectionID ||
				ConnectionID.login_bridge == connectionID ||
				ConnectionID.login_check_once == connectionID)
			{
				// Both branches use URL-safe decoding. This branch calls the overload that takes
				// no sharedSecurityKey.
				jsonData = (isProduct) ? EncodeAes.DecryptString(splitDataListTmp[idx + 1], EncodeAes.eEncodeType.URLSafe) : splitDataListTmp[idx + 1];
			} else {
				// All other connections decrypt with sharedSecurityKey, so that field must already
				// hold the key the server encrypted with by the time such a response arrives.
				jsonData = (isProduct) ? EncodeAes.DecryptString(splitDataListTmp[idx + 1], EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : splitDataListTmp[idx + 1];
			}

			// jsonの形に変換
			Dictionary<string, object> decodedDictionary = Json.Deserialize(jsonData) as Dictionary<string, object>;

			// プロトコルIDリストに追加
			receiveProtocolIDList.Add(protocolID);

			// decodedDictionary is null when the payload is not a JSON object, because of the 'as'
			// cast. The ID goes into receiveProtocolIDList before this switch, so IDs that fall to
			// default are still listed; a throw during decryption or parsing happens before that
			// add. Cases read values in two ways. getElement is given a fallback argument. The
			// decodedDictionary["key"] indexer throws KeyNotFoundException when the key is absent,
			// and the casts throw InvalidCastException when the JSON value has another type.
			switch(protocolID) {
				// Unlike every other case, message and term also go through
				// EncodeAes.DecryptURLString, and they do so whether or not isProduct is set. They
				// must therefore be in that encoded form inside the JSON itself.
				case 1000: {
					// リソース取得処理失敗
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					// お知らせメッセージ
					gameManagerComponent.MaintenanceMessage = EncodeAes.DecryptURLString(getElement(decodedDictionary, "message", (string)null));
					// お知らせ
					gameManagerComponent.MaintenanceTerm = EncodeAes.DecryptURLString(getElement(decodedDictionary, "term", (string)null));
					break;
				}
				// environment_info must be present, or the indexer throws. A JSON null there gives
				// the getElement calls below a null dictionary. The ten URLs are stored on this
				// class, not on gameManagerComponent, and replace any set by an earlier 2001
				// record.
				case 2001: {
					// サーバ環境設定
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);

					// 各URL設定
					Dictionary<string, object> environmentInfoList = (Dictionary<string, object>)decodedDictionary["environment_info"];
					// APIサーバURL
					api_url = getElement(environmentInfoList, "api_url", (string)null);
					// 静的ファイルホストURL
					static_url = getElement(environmentInfoList, "static_url", (string)null);
					// 告知web画面URL
					info_url = getElement(environmentInfoList, "info_url", (string)null);
					// コミュニティ紹介web画面URL
					community_url = getElement(environmentInfoList, "community_url", (string)null);
					// 遊び方web画面URL
					howto_url = getElement(environmentInfoList, "howto_url", (string)null);
					// リンク集web画面URL
					link_url = getElement(environmentInfoList, "link_url", (string)null);
					// 資金決済web画面URL
					shikin_url = getElement(environmentInfoList, "shikin_url", (string)null);
					// 特定商取引web画面URL
					tokutei_url = getElement(environmentInfoList, "tokutei_url", (string)null);
					// クレジットweb画面URL
					credit_url = getElement(environmentInfoList, "credit_url", (string)null);
					// アバターimage画像URL
					avatar_image_url = getElement(environmentInfoList, "avatar_image_url", (string)null);
					break;
				}
				// server_time is read as a long with 0L as the fallback and is stored with no
				// conversion.
				case 2003: {
					// サーバ時間取得
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);

					// サーバ時間
					gameManagerComponent.server_time = getElement(decodedDictionary, "server_time", 0L);
					break;
				}
				// Only the "android" key is read, and it becomes client_version. No other platform
				// key is looked at.
				case 2005: {
					// クライアント情報取得
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);

					// android
					gameManagerComponent.client_version = getElement(decodedDictionary, "android", (string)null);

					break;
				}
				// native_token is stored on this class rather than on gameManagerComponent.
				case 3001: {
					// ネイティブトークン取得
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);

					// ネイティブトークン
					native_token = getElement(decodedDictionary, "native_token", (string)null);
					break;
				}
				// Cases 3003 to 3013 read only result, with 99999 as the fallback. Each one
				// overwrites resultCode, so when several such records arrive together, the last
				// one's code is the one left.
				case 3003: {
					// 新規ユーザー作成
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 3005: {
					// 新規ユーザー作成（デバッグ用）
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 3007: {
					// ログイン
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 3009: {
					// ログイン（デバッグ用）
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 3011: {
					// ログイン（ブリッジ用）
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 3013: {
					// ログイン（許諾チェック・課金等なし）
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// native_user_id is a long (fallback 0L) turned into plain decimal digits by
				// ToString("D"). For example, 123456 becomes "123456", and a missing value becomes
				// "0". The string is stored in MyNativeUserId first and then passed to
				// SetMyNativeUserId. This case reads the top level, whereas 3015 and 4002 read the
				// nested user_info.
				case 3014: {
					// ジャンクデータ引き継ぎ
					MyNativeUserId = getElement(decodedDictionary, "native_user_id", 0L).ToString("D");
					SetMyNativeUserId(MyNativeUserId);
					break;
				}
				// user_info is taken with the indexer and has no null check, so a JSON null here
				// reaches getElement as a null dictionary. birth_year_month is kept as a string,
				// and cesa_limit_age is an int with fallback 0.
				case 3015: {
					// ジャンクデータ引き継ぎ
					Dictionary<string, object> userInfo = (Dictionary<string, object>)decodedDictionary["user_info"];
					// ネイティブユーザーのユーザーID
					MyNativeUserId = getElement(userInfo, "native_user_id", 0L).ToString("D");
					SetMyNativeUserId(MyNativeUserId);
					// ネイティブユーザーの生年月
					gameManagerComponent.birth_year_month = getElement(userInfo, "birth_year_month", (string)null);
					// ネイティブユーザーのCESA制限年齢
					gameManagerComponent.cesa_limit_age = getElement(userInfo, "cesa_limit_age", 0);
					break;
				}
				// Only the result code is read for initial player creation.
				case 4001: {
					// 初期プレイヤー作成
					// 結果
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This case is identical to 3015. It sets the native user ID, birth year and
				// month, and age limit from the nested user_info.
				case 4002: {
					// ネイティブユーザー情報取得
					Dictionary<string, object> userInfo = (Dictionary<string, object>)decodedDictionary["user_info"];
					// ネイティブユーザーのユーザーID
					MyNativeUserId = getElement(userInfo, "native_user_id", 0L).ToString("D");
					SetMyNativeUserId(MyNativeUserId);
					// ネイティブユーザーの生年月
					gameManagerComponent.birth_year_month = getElement(userInfo, "birth_year_month", (string)null);
					// ネイティブユーザーのCESA制限年齢
					gameManagerComponent.cesa_limit_age = getElement(userInfo, "cesa_limit_age", 0);
					break;
				}
				// player_info, player_result and player_setting_info are read with the indexer, so
				// all three keys are required. A missing one throws before the pvp_info block
				// runs, and the setters called before it have already applied their data. 5002
				// repeats this work with more lists.
				case 4003: {
					// プレイヤー情報取得
					setPlayerInfo((Dictionary<string, object>)decodedDictionary["player_info"]);
					setPlayerResult((Dictionary<string, object>)decodedDictionary["player_result"]);
					setPlayerSettingInfo((Dictionary<string, object>)decodedDictionary["player_setting_info"]);

					// Casting a JSON null yields null, which the check below skips. A missing
					// pvp_info key still throws at the indexer, before the check is reached.
					Dictionary<string, object> pvpInfo = (Dictionary<string, object>)decodedDictionary["pvp_info"];
					if(null != pvpInfo) {
						gameManagerComponent.pvp_info_native_user_id       = getElement(pvpInfo, "native_user_id", 0L);
						gameManagerComponent.pvp_info_win                  = getElement(pvpInfo, "win", 0L);
						gameManagerComponent.pvp_info_lose                 = getElement(pvpInfo, "lose", 0L);
						gameManagerComponent.pvp_info_match                = getElement(pvpInfo, "match", 0L);
						gameManagerComponent.pvp_info_c_win                = getElement(pvpInfo, "c_win", 0L);
						gameManagerComponent.pvp_info_best_c_win           = getElement(pvpInfo, "best_c_win", 0L);
						gameManagerComponent.pvp_info_pvp_arena_point      = getElement(pvpInfo, "pvp_arena_point", 0L);
						// pvp_arena_point is written into both pvp_info_pvp_arena_point and
						// pvp_arena_point, so the two fields hold the same value. 5002, 5030 and
						// 29005 also write both.
						gameManagerComponent.pvp_arena_point               = getElement(pvpInfo, "pvp_arena_point", 0L);
						// upper_class_flag is read as an int with fallback 0, while the other PVP
						// counters in this block are longs.
						gameManagerComponent.pvp_info_upper_class_flag     = getElement(pvpInfo, "upper_class_flag", 0);
					}

					break;
				}
				// Cases 4004 to 4013 each pass one whole list to its set* helper. The (IList) cast
				// gives null for a JSON null and throws InvalidCastException for a non-array
				// value.
				case 4004: {
					// ユニット情報リスト取得
					setUnitInfoList((IList)decodedDictionary["unit_info_list"]);
					break;
				}
				case 4005: {
					// SP情報リスト取得
					setSpInfoList((IList)decodedDictionary["sp_info_list"]);
					break;
				}
				case 4006: {
					// ブースター情報リスト取得
					setBoosterInfoList((IList)decodedDictionary["booster_info_list"]);
					break;
				}
				case 4007: {
					// デッキ情報リスト取得
					setDeckInfoList((IList)decodedDictionary["deck_info_list"]);
					break;
				}
				case 4008: {
					// アバター情報リスト取得
					setAvatarPartsInfoList((IList)decodedDictionary["avatar_parts_info_list"]);break;
				}
				case 4009: {
					// アイテム情報リスト取得
					setItemInfoList((IList)decodedDictionary["item_info_list"]);
					break;
				}
				case 4010: {
					// タイトル情報リスト取得
					setTitleInfoList((IList)decodedDictionary["title_info_list"]);
					break;
				}
				case 4011: {
					// プレゼント情報リスト取得
					setPresentInfoList((IList)decodedDictionary["present_info_list"]);
					break;
				}
				case 4012: {
					// スキル情報リスト取得
					setPlayerSkillInfoList((IList)decodedDictionary["player_skill_info_list"]);
					break;
				}
				case 4013: {
					// ガチャ獲得ポイント情報リスト取得
					setGachaPointInfoList((IList)decodedDictionary["gacha_point_info_list"]);
					break;
				}
				// The three story lists are set in chapter, section, paragraph order. Case 15011
				// repeats this exact sequence.
				case 4014: {
					// ストーリー関連リスト取得
					setStoryChapterInfoList((IList)decodedDictionary["story_chapter_info_list"]);
					setStorySectionInfoList((IList)decodedDictionary["story_section_info_list"]);
					setStoryParagraphInfoList((IList)decodedDictionary["story_paragraph_info_list"]);
					break;
				}
				// The friend list, sent requests and received requests are set in this order. Case
				// 16011 does the same.
				case 4015: {
					// フレンド情報リスト取得
					setFriendInfoList((IList)decodedDictionary["friend_info_list"]);
					setFriendInfoRequestList((IList)decodedDictionary["friend_info_request_list"]);
					setFriendInfoReceiveList((IList)decodedDictionary["friend_info_receive_list"]);
					break;
				}
				// analyze_search_count is read as a long here, as it is in 5002, 23032 and 23033.
				// It is set before the two analyze lists.
				case 4016: {
					// 解析情報取得
					gameManagerComponent.analyze_search_count = getElement(decodedDictionary, "analyze_search_count", 0L);
					setAnalyzeEncountInfoList((IList)decodedDictionary["analyze_encount_info_list"]);
					setAnalyzeReceiveInfoList((IList)decodedDictionary["analyze_receive_info_list"]);
					break;
				}
				case 4017: {
					// お知らせポップアップ情報リスト取得
					setInfoPopupInfoList((IList)decodedDictionary["info_popup_info_list"]);
					break;
				}
				case 4018: {
					// お知らせバナー情報リスト取得
					setInfoBannerInfoList((IList)decodedDictionary["info_banner_info_list"]);
					break;
				}
				case 4019: {
					// 開催イベント情報取得
					setOpenEventInfo((Dictionary<string, object>)decodedDictionary["open_event_info"]);
					break;
				}
				// The key magnificationt_info is read with exactly that spelling, so the server
				// must send it the same way or the indexer throws.
				case 4020: {
					// クエスト報酬倍率情報取得
					setMagnificationtInfo((Dictionary<string, object>)decodedDictionary["magnificationt_info"]);
					break;
				}
				case 4021: {
					// DL画像URL情報取得
					setImageUrlInfo((Dictionary<string, object>)decodedDictionary["image_url_info"]);
					break;
				}
				// Only result is read for this ID. No player data is copied here.
				case 4101: {
					// プレイヤー情報全まとめ取得
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 5001: {
					// プレイヤー名更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This record carries the largest set of data. Every indexer read requires its
				// key, so one missing list aborts the record partway through, after the setters
				// above it have run. Unlike 4003, it also sets avatar, unit, SP, deck, title and
				// story lists from the same payload.
				case 5002: {
					Dictionary<string, object> playerInfo = (Dictionary<string, object>)decodedDictionary["player_info"];
					Dictionary<string, object> playerResult = (Dictionary<string, object>)decodedDictionary["player_result"];

					// プレイヤー名更新
					setPlayerInfo(playerInfo);
					// プレイヤーリザルト（リザルト表示用）
					setPlayerResult(playerResult);
					// アバター情報リスト取得
					setAvatarPartsInfoList((IList)decodedDictionary["avatar_parts_info_list"]);
					// ユニット情報リスト取得
					setUnitInfoList((IList)decodedDictionary["unit_info_list"]);
					// SP情報リスト取得
					setSpInfoList((IList)decodedDictionary["sp_info_list"]);
					// デッキ情報リスト取得
					setDeckInfoList((IList)decodedDictionary["deck_info_list"]);
					// タイトル情報リスト取得
					setTitleInfoList((IList)decodedDictionary["title_info_list"]);
					// ストーリー関連リスト取得
					setStoryChapterInfoList((IList)decodedDictionary["story_chapter_info_list"]);
					setStorySectionInfoList((IList)decodedDictionary["story_section_info_list"]);
					setStoryParagraphInfoList((IList)decodedDictionary["story_paragraph_info_list"]);

					// The analyze count and player settings are read after the lists. A missing
					// player_setting_info leaves the lists set but skips the PVP block.
					gameManagerComponent.analyze_search_count = getElement(decodedDictionary, "analyze_search_count", 0L);
					setPlayerSettingInfo((Dictionary<string, object>)decodedDictionary["player_setting_info"]);

					// PVP情報
					Dictionary<string, object> pvpInfo = (Dictionary<string, object>)decodedDictionary["pvp_info"];
					if(null != pvpInfo) {
						gameManagerComponent.pvp_info_native_user_id       = getElement(pvpInfo, "native_user_id", 0L);
						gameManagerComponent.pvp_info_win                  = getElement(pvpInfo, "win", 0L);
						gameManagerComponent.pvp_info_lose                 = getElement(pvpInfo, "lose", 0L);
						gameManagerComponent.pvp_info_match                = getElement(pvpInfo, "match", 0L);
						gameManagerComponent.pvp_info_c_win                = getElement(pvpInfo, "c_win", 0L);
						gameManagerComponent.pvp_info_best_c_win           = getElement(pvpInfo, "best_c_win", 0L);
						gameManagerComponent.pvp_info_pvp_arena_point      = getElement(pvpInfo, "pvp_arena_point", 0L);
						gameManagerComponent.pvp_arena_point               = getElement(pvpInfo, "pvp_arena_point", 0L);
						gameManagerComponent.pvp_info_upper_class_flag     = getElement(pvpInfo, "upper_class_flag", 0);
					}

					break;
				}
				case 5004: {
					// プレイヤーアバター更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 5006: {
					// 機能フラグ更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// coin_info must be present. The total, paid and free counts are stored first, and
				// mainFrameComponent.SetPlayerHasCoin then receives only the total has_coins from
				// gameManagerComponent.
				case 5007: {
					// 有償コインを使用
					Dictionary<string, object> coinInfo = (Dictionary<string, object>)decodedDictionary["coin_info"];

					gameManagerComponent.coin_info_has_coins       = getElement(coinInfo, "has_coins", 0);
					gameManagerComponent.coin_info_has_paid_coins  = getElement(coinInfo, "has_paid_coins", 0);
					gameManagerComponent.coin_info_has_free_coins  = getElement(coinInfo, "has_free_coins", 0);

					mainFrameComponent.SetPlayerHasCoin(gameManagerComponent.coin_info_has_coins);
					break;
				}
				case 5008: {
					// プレイヤーポイントリストを更新
					setUpdatePlayerPointList((IList)decodedDictionary["player_point_list"]);
					break;
				}
				// level falls back to 1 and is_level_plus falls back to 0. The flag reaches
				// SetPlayerLevel as a bool, where any non-zero value counts as true, so 2 gives
				// true and 0 gives false.
				case 5009: {
					// プレイヤーレベルを更新
					gameManagerComponent.player_level    = getElement(decodedDictionary, "level", 1);
					gameManagerComponent.is_level_plus   = getElement(decodedDictionary, "is_level_plus", 0);

					mainFrameComponent.SetPlayerLevel(gameManagerComponent.player_level, (0 != gameManagerComponent.is_level_plus));
					break;
				}
				// exp falls back to 0 and is stored before mainFrameComponent.SetPlayerExp reads
				// it back.
				case 5010: {
					// プレイヤー経験値を更新
					gameManagerComponent.player_exp = getElement(decodedDictionary, "exp", 0);

					mainFrameComponent.SetPlayerExp(gameManagerComponent.player_exp);
					break;
				}
				case 5012: {
					// ゲームスキップ禁止フラグ更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 5013: {
					// プレイヤー利用フラグ情報取得
					setPlayerFlagList((IList)decodedDictionary["player_flag_list"]);
					break;
				}
				// main_deck_no falls back to 1, not 0, when the key is absent.
				case 5014: {
					// OPメインデッキ変更
					gameManagerComponent.main_deck_no = getElement(decodedDictionary, "main_deck_no", 1);
					break;
				}
				case 5016: {
					// 利用者情報（年齢）更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Only player_result is replaced. Other player data is left as it was.
				case 5020: {
					// バトルなしプレイ結果
					setPlayerResult((Dictionary<string, object>)decodedDictionary["player_result"]);
					break;
				}
				// This case holds only the PVP block. When pvp_info is a JSON null, it changes
				// nothing.
				case 5030: {
					// PVP情報
					Dictionary<string, object> pvpInfo = (Dictionary<string, object>)decodedDictionary["pvp_info"];
					if(null != pvpInfo) {
						gameManagerComponent.pvp_info_native_user_id       = getElement(pvpInfo, "native_user_id", 0L);
						gameManagerComponent.pvp_info_win                  = getElement(pvpInfo, "win", 0L);
						gameManagerComponent.pvp_info_lose                 = getElement(pvpInfo, "lose", 0L);
						gameManagerComponent.pvp_info_match                = getElement(pvpInfo, "match", 0L);
						gameManagerComponent.pvp_info_c_win                = getElement(pvpInfo, "c_win", 0L);
						gameManagerComponent.pvp_info_best_c_win           = getElement(pvpInfo, "best_c_win", 0L);
						gameManagerComponent.pvp_info_pvp_arena_point      = getElement(pvpInfo, "pvp_arena_point", 0L);
						gameManagerComponent.pvp_arena_point               = getElement(pvpInfo, "pvp_arena_point", 0L);
						gameManagerComponent.pvp_info_upper_class_flag     = getElement(pvpInfo, "upper_class_flag", 0);
					}

					break;
				}
				// The 6000s handle units with a fixed pattern: x000 adds info, x001 records
				// duplicate IDs, x002 removes by uniq ID, x010 updates levels, x011 sets
				// experience, and x060 and x070 set card and use counts. 6021, 6031, 6041 and 6051
				// return only a result code.
				case 6000: {
					// ユニット情報リストを追加
					setAddUnitInfoList((IList)decodedDictionary["unit_info_list"]);
					break;
				}
				case 6001: {
					// ユニットIDリストを重複ユニットリストに追加
					setDuplicateUnitIdList((IList)decodedDictionary["unit_id_list"]);
					break;
				}
				// Removal reads unit_uniq_id_list, a different key from the unit_id_list read by
				// 6001.
				case 6002: {
					// ユニットIDリストを削除する
					setRemoveUnitIdList((IList)decodedDictionary["unit_uniq_id_list"]);
					break;
				}
				// This case reads the same unit_info_list key as 4004 and 6000. Only the protocol
				// ID decides which setter receives it.
				case 6010: {
					// ユニット情報リストをレベル更新する
					setLevelUpdateUnitInfoList((IList)decodedDictionary["unit_info_list"]);
					break;
				}
				case 6011: {
					// ユニット経験値
					setUnitExpList((IList)decodedDictionary["unit_exp_list"]);
					break;
				}
				case 6021: {
					// レベル限界突破
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 6031: {
					// レアリティ限界突破
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 6041: {
					// ユニットお気に入りフラグを更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 6051: {
					// ユニット転生
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 6060: {
					// ユニット所持数リストを更新する
					setUnitNumberOfCardsList((IList)decodedDictionary["unit_number_of_cards_list"]);
					break;
				}
				case 6070: {
					// ユニット使用数リストを更新する
					setUnitNumberOfUseList((IList)decodedDictionary["unit_number_of_use_list"]);
					break;
				}

				// SP cards follow the same numbering pattern as units: 7000 adds, 7001 marks
				// duplicates, 7002 removes by sp_uniq_id_list, 7010 and 7011 update levels and
				// experience, and 7060 and 7070 set counts. 7021, 7031 and 7041 return only a
				// result.
				case 7000: {
					// SP情報リストを追加
					setAddSpInfoList((IList)decodedDictionary["sp_info_list"]);
					break;
				}
				case 7001: {
					// SP IDリストを重複SPリストに追加
					setDuplicateSpIdList((IList)decodedDictionary["sp_id_list"]);
					break;
				}
				case 7002: {
					// SPIDリストを削除する
					setRemoveSpIdList((IList)decodedDictionary["sp_uniq_id_list"]);
					break;
				}
				case 7010: {
					// SP情報リストをレベル更新する
					setLevelUpdateSpInfoList((IList)decodedDictionary["sp_info_list"]);
					break;
				}
				case 7011: {
					// SP経験値
					setSpExpList((IList)decodedDictionary["sp_exp_list"]);
					break;
				}
				case 7021: {
					// レベル限界突破
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 7031: {
					// レアリティ限界突破
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 7041: {
					// SPお気に入りフラグを更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 7060: {
					// SP所持数リストを更新する
					setSpNumberOfCardsList((IList)decodedDictionary["sp_number_of_cards_list"]);
					break;
				}
				case 7070: {
					// SP使用数リストを更新する
					setSpNumberOfUseList((IList)decodedDictionary["sp_number_of_use_list"]);
					break;
				}

				// For boosters, 8000 adds, 8001 removes by booster_uniq_id_list, and 8010 sets
				// amounts. 8021 and 8031 return only a result code.
				case 8000: {
					// ブースター情報リストを追加する
					setAddBoosterInfoList((IList)decodedDictionary["booster_info_list"]);
					break;
				}
				case 8001: {
					// ブースターIDリストを削除する
					setRemoveBoosterIdList((IList)decodedDictionary["booster_uniq_id_list"]);
					break;
				}
				case 8010: {
					// ブースター所持数リストを更新する
					setBoosterAmountList((IList)decodedDictionary["booster_amount_list"]);
					break;
				}
				case 8021: {
					// ブースター進化
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 8031: {
					// ブースター利用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}

				// For items, 9000 adds, 9001 removes by item_uniq_id_list, and 9010 and 9011 set
				// normal and overflow amounts from separate keys. 9021, 9031 and 9041 return only
				// a result.
				case 9000: {
					// アイテム情報リストを追加する
					setAddItemInfoList((IList)decodedDictionary["item_info_list"]);
					break;
				}
				case 9001: {
					// アイテムIDリストを削除する
					setRemoveItemIdList((IList)decodedDictionary["item_uniq_id_list"]);
					break;
				}
				case 9010: {
					// アイテム所持数リストを更新する
					setItemAmountList((IList)decodedDictionary["item_amount_list"]);
					break;
				}
				case 9011: {
					// オーバーフロー・アイテム所持数リストを更新する
					setOverflowItemAmountList((IList)decodedDictionary["overflow_item_amount_list"]);
					break;
				}
				case 9021: {
					// アイテム破棄
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 9031: {
					// アイテム使用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 9041: {
					// オーバーフロー・アイテム使用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}

				// Titles have only this add case, besides the full-list setters in 4010 and 5002.
				case 10000: {
					// タイトル情報リスト登録
					setAddTitleInfoList((IList)decodedDictionary["title_info_list"]);
					break;
				}
				// For player skills, 11000 adds, 11001 records duplicate IDs, and 11002 removes by
				// player_skill_uniq_id_list.
				case 11000: {
					// スキル情報リストを追加する
					setAddPlayerSkillInfoList((IList)decodedDictionary["player_skill_info_list"]);
					break;
				}
				case 11001: {
					// スキルIDリストを重複リストに追加する
					setDuplicatePlayerSkillIdList((IList)decodedDictionary["player_skill_id_list"]);
					break;
				}
				case 11002: {
					// スキルIDリストを削除する
					setRemovePlayerSkillIdList((IList)decodedDictionary["player_skill_uniq_id_list"]);
					break;
				}
				// 11010 and 11011 read the same key, player_skill_level_list, and pass it to
				// different setters.
				case 11010: {
					// プレイヤースキル情報リストを更新する
					setPlayerSkillLevelList((IList)decodedDictionary["player_skill_level_list"]);
					break;
				}
				case 11011: {
					// プレイヤースキルレベル上限リストを更新する
					setPlayerSkillLevelMaxList((IList)decodedDictionary["player_skill_level_list"]);
					break;
				}
				case 11021: {
					// スキル限界突破
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 12001: {
					// デッキ編集
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This case passes the deck_info object, not a list, to setDeckFullAutoUpdateInfo.
				case 12011: {
					// ボタン1つで編成
					setDeckFullAutoUpdateInfo((Dictionary<string, object>)decodedDictionary["deck_info"]);
					break;
				}
				case 12012: {
					// デッキごと編成
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 12021: {
					// デッキユニット編成
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Nine avatar paths are read, three each for full, duel and list images. Each
				// falls back to null, so a path missing from this record clears the stored one.
				case 13001: {
					// アバター画像パス取得
					gameManagerComponent.avatar_image_path_full_1    = getElement(decodedDictionary, "avatar_image_path_full_1", (string)null);
					gameManagerComponent.avatar_image_path_full_2    = getElement(decodedDictionary, "avatar_image_path_full_2", (string)null);
					gameManagerComponent.avatar_image_path_full_3    = getElement(decodedDictionary, "avatar_image_path_full_3", (string)null);
					gameManagerComponent.avatar_image_path_duel_1    = getElement(decodedDictionary, "avatar_image_path_duel_1", (string)null);
					gameManagerComponent.avatar_image_path_duel_2    = getElement(decodedDictionary, "avatar_image_path_duel_2", (string)null);
					gameManagerComponent.avatar_image_path_duel_3    = getElement(decodedDictionary, "avatar_image_path_duel_3", (string)null);
					gameManagerComponent.avatar_image_path_list_1    = getElement(decodedDictionary, "avatar_image_path_list_1", (string)null);
					gameManagerComponent.avatar_image_path_list_2    = getElement(decodedDictionary, "avatar_image_path_list_2", (string)null);
					gameManagerComponent.avatar_image_path_list_3    = getElement(decodedDictionary, "avatar_image_path_list_3", (string)null);
					break;
				}
				case 13002: {
					// アバター画像更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The shop product list is passed whole. Purchase and sale in 13012 and 13014
				// return only a result.
				case 13011: {
					// ガチャショップ情報のアバター情報リスト取得
					setAvatarShopProductInfoList((IList)decodedDictionary["avatar_shop_product_info_list"]);
					break;
				}
				case 13012: {
					// アバター購入
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 13014: {
					// アバター売却
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 13020: {
					// アバター情報リストを追加
					setAddAvatarPartsInfoList((IList)decodedDictionary["avatar_parts_info_list"]);
					break;
				}
				// The avatar_parts_uniq_ids list goes to setUpdateAvatarPartsUniqIdsList. 13032
				// returns only a result.
				case 13031: {
					// アバターお気に入りフラグを更新
					setUpdateAvatarPartsUniqIdsList((IList)decodedDictionary["avatar_parts_uniq_ids"]);
					break;
				}
				case 13032: {
					// アバター破棄
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Two values are set from one record: the gacha list first, then the
				// ticket_item_info object. Both keys are required.
				case 14001: {
					// ガチャ情報リスト取得
					setGachaInfoList((IList)decodedDictionary["gacha_info_list"]);
					setTicketItemInfo((Dictionary<string, object>)decodedDictionary["ticket_item_info"]);
					break;
				}
				case 14002: {
					// ガチャ回す
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 14011: {
					// ガチャポイント情報加算
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 14013: {
					// ガチャポイント交換
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 14015: {
					// ガチャ決済
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// 14020 and 14021 read the same gacha_point_info_list key for the add and
				// overwrite setters.
				case 14020: {
					// ガチャポイント情報リストを追加
					setAddGachaPointInfoList((IList)decodedDictionary["gacha_point_info_list"]);
					break;
				}
				case 14021: {
					// ガチャポイント情報リストを上書きする
					setUpdateGachaPointInfoList((IList)decodedDictionary["gacha_point_info_list"]);
					break;
				}
				case 14023: {
					// ガチャポイント交換情報リストを取得
					setGachaPointExchangeInfoList((IList)decodedDictionary["gacha_point_exchange_info_list"]);
					break;
				}
				case 14024: {
					// ガチャポイント交換実行
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 14026: {
					// ガチャ実行＆決済用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Cases 15000 to 15002 add story chapter, section and paragraph lists. Cases 15003
				// to 15005 pass the same three keys to the update setters.
				case 15000: {
					// ストーリー章情報リストを追加
					setAddStoryChapterInfoList((IList)decodedDictionary["story_chapter_info_list"]);
					break;
				}
				case 15001: {
					// ストーリー節情報リストを追加
					setAddStorySectionInfoList((IList)decodedDictionary["story_section_info_list"]);
					break;
				}
				case 15002: {
					// ストーリー段落情報リストを追加
					setAddStoryParagraphInfoList((IList)decodedDictionary["story_paragraph_info_list"]);
					break;
				}
				case 15003: {
					// ストーリー章情報リストを上書きする
					setUpdateStoryChapterInfoList((IList)decodedDictionary["story_chapter_info_list"]);
					break;
				}
				case 15004: {
					// ストーリー節情報リストを上書きする
					setUpdateStorySectionInfoList((IList)decodedDictionary["story_section_info_list"]);
					break;
				}
				case 15005: {
					// ストーリー段落情報リストを上書きする
					setUpdateStoryParagraphInfoList((IList)decodedDictionary["story_paragraph_info_list"]);
					break;
				}
				case 15011: {
					// ストーリー関連リスト取得
					setStoryChapterInfoList((IList)decodedDictionary["story_chapter_info_list"]);
					setStorySectionInfoList((IList)decodedDictionary["story_section_info_list"]);
					setStoryParagraphInfoList((IList)decodedDictionary["story_paragraph_info_list"]);
					break;
				}
				case 15012: {
					// ストーリーセーブ
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 15021: {
					// 武将召喚
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This case is the same as 4015. It sets all three friend lists from one record.
				case 16011: {
					// フレンド情報リスト取得
					setFriendInfoList((IList)decodedDictionary["friend_info_list"]);
					setFriendInfoRequestList((IList)decodedDictionary["friend_info_request_list"]);
					setFriendInfoReceiveList((IList)decodedDictionary["friend_info_receive_list"]);
					break;
				}
				case 16012: {
					// フレンド申請
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// receive_count is read as a long into friend_request_receive_count. 17202 reads
				// the same key name into present_receive_count.
				case 16014: {
					// フレンド申請受信数取得
					gameManagerComponent.friend_request_receive_count = getElement(decodedDictionary, "receive_count", 0L);
					break;
				}
				case 16015: {
					// フレンド承認
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 16020: {
					// フレンド情報取得
					setFriendInfoSearchList((IList)decodedDictionary["friend_info_search_list"]);
					break;
				}
				case 16022: {
					// フレンド申請取消
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 16024: {
					// フレンド申請削除
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 16031: {
					// フレンドお知らせ承認
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 16041: {
					// フレンド削除
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 16051: {
					// フレンド設定変更
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 16061: {
					// フレンド装備カードの情報更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// For presents, 17000 adds and 17001 removes by present_uniq_id_list.
				case 17000: {
					// プレゼント情報リストを追加する
					setAddPresentInfoList((IList)decodedDictionary["present_info_list"]);
					break;
				}
				case 17001: {
					// プレゼント情報リストから、プレゼント情報を削除する
					setRemovePresentUniqIdList((IList)decodedDictionary["present_uniq_id_list"]);
					break;
				}
				case 17011: {
					// プレゼントボックスを空にする
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// present_info_list is the same key that 17000 and 17102 pass to other setters.
				// Here it goes to setReceivePresentInfoList.
				case 17012: {
					// プレゼントを受け取る
					setReceivePresentInfoList((IList)decodedDictionary["present_info_list"]);
					break;
				}
				case 17021: {
					// プレゼントを破棄する
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 17101: {
					// 受け取り済みプレゼントを破棄する
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 17102: {
					// プレゼント情報リストを取得(改)
					setPresentInfoList((IList)decodedDictionary["present_info_list"]);
					break;
				}
				// 17201 reads only result, while 17202 stores the count itself.
				case 17201: {
					// プレゼント受信数取得
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 17202: {
					// プレゼントの受信数取得
					gameManagerComponent.present_receive_count = getElement(decodedDictionary, "receive_count", 0L);
					break;
				}
				// The login bonus list is passed whole. Claiming a bonus in 18002 returns only a
				// result.
				case 18001: {
					// ログインボーナス情報を取得
					setLoginBonusInfoList((IList)decodedDictionary["login_bonus_info_list"]);
					break;
				}
				case 18002: {
					// ログインボーナス報酬受け取り
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 20001: {
					// 特定ルート情報取得
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Six battle setters run in this order, and each key is required. The soul card
				// lineup URL is read last and falls back to null.
				case 20002: {
					// バトル開始
					setBattlePlayerInfo((Dictionary<string, object>)decodedDictionary["battle_player_info"]);
					setBattlePlayerResult((Dictionary<string, object>)decodedDictionary["battle_player_result"]);
					setBattleUnitInfoList((IList)decodedDictionary["battle_unit_info_list"]);
					setBattleSpInfoList((IList)decodedDictionary["battle_sp_info_list"]);
					setBattleBoosterInfoList((IList)decodedDictionary["battle_booster_info_list"]);
					setBattlePlayerSkillInfoList((IList)decodedDictionary["battle_player_skill_info_list"]);

					// バトルプレイヤー：使用ソウルカード画面のURL
					gameManagerComponent.battle_player_data_use_soul_card_lineup_url = getElement(decodedDictionary, "use_soul_card_lineup_url", (string)null);
					break;
				}
				case 20004: {
					// バトル認証
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The battle_execute_info object is passed as a whole to its setter.
				case 20005: {
					// バトル実行情報登録
					setBattleExecuteInfo((Dictionary<string, object>)decodedDictionary["battle_execute_info"]);
					break;
				}
				case 20007: {
					// バトル計上可否判定
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The battle_end_info object is passed to setBattleEndInfo. Nearby battle IDs
				// return only a result.
				case 20008: {
					// バトルリザルト
					setBattleEndInfo((Dictionary<string, object>)decodedDictionary["battle_end_info"]);
					break;
				}
				case 20010: {
					// バトルリトライ
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 20012: {
					// バトル開始エラー終了
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The history list is passed whole. Praising an entry in 20102 returns only a
				// result.
				case 20101: {
					// 対戦履歴情報取得
					setBattleHistoryInfoList((IList)decodedDictionary["battle_history_info_list"]);
					break;
				}
				case 20102: {
					// 対戦履歴賞賛
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The matching requests 20201 and 20202 and the wait check 20204 read only result.
				case 20201: {
					// バトル終了結果含むマッチング申請（AI付き）
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 20202: {
					// バトル終了結果なしマッチング申請（AI付き）
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 20204: {
					// マッチング待ち状態確認
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This case writes the battle_player_pvp_info_* fields, not pvp_info_*. Its arena
				// point goes into a single field, unlike the paired pvp_info writes. It is skipped
				// on a JSON null.
				case 20205: {
					// バトルプレイヤー：PVP情報
					Dictionary<string, object> battlePlayerPvpInfo = (Dictionary<string, object>)decodedDictionary["battle_player_pvp_info"];
					if(null != battlePlayerPvpInfo) {
						gameManagerComponent.battle_player_pvp_info_native_user_id       = getElement(battlePlayerPvpInfo, "native_user_id", 0L);
						gameManagerComponent.battle_player_pvp_info_win                  = getElement(battlePlayerPvpInfo, "win", 0L);
						gameManagerComponent.battle_player_pvp_info_lose                 = getElement(battlePlayerPvpInfo, "lose", 0L);
						gameManagerComponent.battle_player_pvp_info_match                = getElement(battlePlayerPvpInfo, "match", 0L);
						gameManagerComponent.battle_player_pvp_info_c_win                = getElement(battlePlayerPvpInfo, "c_win", 0L);
						gameManagerComponent.battle_player_pvp_info_best_c_win           = getElement(battlePlayerPvpInfo, "best_c_win", 0L);
						gameManagerComponent.battle_player_pvp_info_pvp_arena_point      = getElement(battlePlayerPvpInfo, "pvp_arena_point", 0L);
						gameManagerComponent.battle_player_pvp_info_upper_class_flag     = getElement(battlePlayerPvpInfo, "upper_class_flag", 0);
					}
					break;
				}
				case 20207: {
					// バトル結果 PVPアリーナポイント計上
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The five parts of the arena point award are each read as a long with fallback 0.
				// Nothing is stored when the object is a JSON null.
				case 20208: {
					// バトル終了結果ポイント
					Dictionary<string, object> battleEndPvpArenaPointInfo = (Dictionary<string, object>)decodedDictionary["battle_end_pvp_arena_point_info"];
					if(null != battleEndPvpArenaPointInfo) {
						gameManagerComponent.battle_end_pvp_arena_point_info_base_point              = getElement(battleEndPvpArenaPointInfo, "base_point", 0L);
						gameManagerComponent.battle_end_pvp_arena_point_info_c_win_bonus             = getElement(battleEndPvpArenaPointInfo, "c_win_bonus", 0L);
						gameManagerComponent.battle_end_pvp_arena_point_info_c_win_great_bonus       = getElement(battleEndPvpArenaPointInfo, "c_win_great_bonus", 0L);
						gameManagerComponent.battle_end_pvp_arena_point_info_c_lose_bonus            = getElement(battleEndPvpArenaPointInfo, "c_lose_bonus", 0L);
						gameManagerComponent.battle_end_pvp_arena_point_info_upper_class_bonus       = getElement(battleEndPvpArenaPointInfo, "upper_class_bonus", 0L);
					}
					break;
				}
				// The high-score update list is passed whole to its setter.
				case 21000: {
					// ランキング情報リスト取得
					setRankingHighScoreUpdateInfoList((IList)decodedDictionary["ranking_high_score_update_info_list"]);
					break;
				}
				// ranking_id and my_rank are ints, while scores and diff_score are longs. The two
				// URLs are strings with null fallback. The final indexer requires
				// ranking_player_info_list.
				case 21002: {
					// ユーザーランキング取得
					gameManagerComponent.ranking_high_score_info_ranking_id                              = getElement(decodedDictionary, "ranking_id", 0);
					gameManagerComponent.ranking_high_score_info_my_rank                                 = getElement(decodedDictionary, "my_rank", 0);
					gameManagerComponent.ranking_high_score_info_my_score                                = getElement(decodedDictionary, "my_score", 0L);
					gameManagerComponent.ranking_high_score_info_my_high_score_1                         = getElement(decodedDictionary, "my_high_score_1", 0L);
					gameManagerComponent.ranking_high_score_info_my_high_score_2                         = getElement(decodedDictionary, "my_high_score_2", 0L);
					gameManagerComponent.ranking_high_score_info_my_high_score_3                         = getElement(decodedDictionary, "my_high_score_3", 0L);
					gameManagerComponent.ranking_high_score_info_diff_score                              = getElement(decodedDictionary, "diff_score", 0L);
					gameManagerComponent.ranking_high_score_info_ranking_high_score_explain_image_url    = getElement(decodedDictionary, "ranking_high_score_explain_image_url", (string)null);
					gameManagerComponent.ranking_high_score_info_ranking_high_score_reward_list_url      = getElement(decodedDictionary, "ranking_high_score_reward_list_url", (string)null);
					setRankingPlayerInfoList((IList)decodedDictionary["ranking_player_info_list"]);
					break;
				}
				case 21003: {
					// ランキングデータ参照
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// 21005 and 21008 read the same keys, ranking_id and ranking_unit_info_list, but
				// store them in the user ranking fields and the server ranking fields
				// respectively.
				case 21005: {
					// ユーザー使用ユニットランキング取得
					gameManagerComponent.ranking_user_use_unit_info_ranking_id                           = getElement(decodedDictionary, "ranking_id", 0);
					setRankingUserUseUnitInfoList((IList)decodedDictionary["ranking_unit_info_list"]);
					break;
				}
				case 21006: {
					// ユーザー使用ユニットランキングデータ参照
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 21008: {
					// サーバ使用ユニットランキング取得
					gameManagerComponent.ranking_use_unit_info_ranking_id                                = getElement(decodedDictionary, "ranking_id", 0);
					setRankingUseUnitInfoList((IList)decodedDictionary["ranking_unit_info_list"]);
					break;
				}
				case 21009: {
					// サーバ使用ユニットランキングデータ参照
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The high-score rank list is passed whole. 21012 and 21014 read only result.
				case 21011: {
					// ハイスコアランキング参照
					setRankingHighScoreRankInfoList((IList)decodedDictionary["ranking_high_score_rank_info_list"]);
					break;
				}
				case 21012: {
					// DB使用状況参照
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 21014: {
					// 遅延・負荷状況参照
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}

				// The evolute_item_exchange_info object is passed to its setter. Exchange and
				// redemption IDs 22002 to 22021 return only a result.
				case 22001: {
					// 進化アイテム交換情報取得
					setEvoluteItemExchangeInfo((Dictionary<string, object>)decodedDictionary["evolute_item_exchange_info"]);
					break;
				}
				case 22002: {
					// 進化アイテム交換実行
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 22011: {
					// 光珠引き換え情報取得
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 22021: {
					// 光珠引き換え実行
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// For the in-progress analyze list, 23000 adds and 23001 removes by
				// analyze_encount_uniq_id_list.
				case 23000: {
					// 解析情報リスト（遭遇中）を追加する
					setAddAnalyzeEncountInfoList((IList)decodedDictionary["analyze_encount_info_list"]);
					break;
				}
				case 23001: {
					// 解析情報リスト（遭遇中）から、指定のUNIQ_IDリストを削除する
					setRemoveAnalyzeEncountInfoList((IList)decodedDictionary["analyze_encount_uniq_id_list"]);
					break;
				}
				// analyze_encount_count is read as an int with fallback 0, unlike
				// analyze_search_count, which is a long.
				case 23011: {
					// 遭遇実行
					gameManagerComponent.analyze_encount_count = getElement(decodedDictionary, "analyze_encount_count", 0);
					break;
				}
				case 23012: {
					// 意味解析(探索)
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 23014: {
					// 解析情報リスト（遭遇中）一覧取得
					setAnalyzeEncountInfoList((IList)decodedDictionary["analyze_encount_info_list"]);
					break;
				}
				case 23015: {
					// 解析情報リスト（遭遇中）終了
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// analyze_receive_count is read as an int with fallback 0.
				case 23021: {
					// 受け取り実行
					gameManagerComponent.analyze_receive_count = getElement(decodedDictionary, "analyze_receive_count", 0);
					break;
				}
				case 23022: {
					// 解析情報リスト（受け取り待ち）削除
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This case passes analyze_receive_info_list to the same setter used by 4016.
				case 23024: {
					// 一致実行
					setAnalyzeReceiveInfoList((IList)decodedDictionary["analyze_receive_info_list"]);
					break;
				}
				case 23025: {
					// 翻訳実行
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 23031: {
					// 評価実行
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// 23032 and 23033 both replace analyze_search_count with the server's value rather
				// than adding to it.
				case 23032: {
					// 探索実行
					gameManagerComponent.analyze_search_count = getElement(decodedDictionary, "analyze_search_count", 0L);
					break;
				}
				case 23033: {
					// 探索回数加算実行
					gameManagerComponent.analyze_search_count = getElement(decodedDictionary, "analyze_search_count", 0L);
					break;
				}
				case 23041: {
					// 深砂砲使用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Popups and banners here match 4017 and 4018: the same keys go to the same
				// setters.
				case 24001: {
					// お知らせポップアップ情報リスト取得
					// お知らせポップアップ情報リストを取得する
					setInfoPopupInfoList((IList)decodedDictionary["info_popup_info_list"]);
					break;
				}
				case 24002: {
					// お知らせポップアップの済みフラグを変更する
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 24011: {
					// お知らせバナー情報リストを取得する
					setInfoBannerInfoList((IList)decodedDictionary["info_banner_info_list"]);
					break;
				}
				case 24012: {
					// お知らせバナーの済みフラグを変更する
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The soul card shop list is passed whole. Purchase in 25002 and expansion in
				// 25004 return only a result.
				case 25001: {
					// ソウル課金ショップ情報を取得する
					setSoulCardShopProductInfoList((IList)decodedDictionary["soul_card_shop_product_info_list"]);
					break;
				}
				case 25002: {
					// ソウル課金ショップ購入する
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 25004: {
					// ソウル課金ショップ拡張購入する
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// Cases 26001, 26003 and 26011 read only result.
				case 26001: {
					// 外付けファイル使用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 26003: {
					// 外付け形状メモリ使用
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 26011: {
					// 外付けファイル破棄
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// This case is identical to 4019. It passes open_event_info to setOpenEventInfo.
				case 27001: {
					// 開催イベント情報取得
					setOpenEventInfo((Dictionary<string, object>)decodedDictionary["open_event_info"]);
					break;
				}
				case 27002: {
					// ポイント進捗
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
                // Only the result code is read for this ID.
                case 28001: {
                    resultCode = getElement(decodedDictionary, "result", 99999);
                    break;
                }
				// The exchange lineup list is passed whole. 29002 and 29004 return only a result.
				case 29001: {
					// PVP交換所情報リスト取得
					setPvpArenaPointExchangeLineupInfoList((IList)decodedDictionary["pvp_arena_point_exchange_lineup_info_list"]);
					break;
				}
				case 29002: {
					// PVP交換所交換
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 29004: {
					// ガチャ実行（PVPポイント交換）
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// pvp_arena_point is read from the top-level object, not from a nested pvp_info,
				// and is written into both arena point fields.
				case 29005: {
					// PVP玉消費
					gameManagerComponent.pvp_info_pvp_arena_point      = getElement(decodedDictionary, "pvp_arena_point", 0L);
					gameManagerComponent.pvp_arena_point               = getElement(decodedDictionary, "pvp_arena_point", 0L);
					break;
				}
				// The billing IDs 50001, 50012, 50022, 50031 and 50041 read only result.
				case 50001: {
					// 決済処理開始
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The billing product list is passed whole to its setter.
				case 50011: {
					// 課金商品一覧取得
					setBillingProductInfoList((IList)decodedDictionary["billing_product_info_list"]);
					break;
				}
				case 50012: {
					// 決済開始
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// billing_trans_id is a string that falls back to null, so a record without it
				// clears the stored ID.
				case 50021: {
					// 決済取引ID取得
					gameManagerComponent.billing_trans_id = getElement(decodedDictionary, "billing_trans_id", (string)null);
					break;
				}
				case 50022: {
					// 決済Google Play Price取得
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 50031: {
					// 決済完了
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 50041: {
					// 決済未完了対策
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// The IDs 90001 to 90003 read only result.
				case 90001: {
					// メモリ情報表示
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 90002: {
					// ファイル名更新
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				case 90003: {
					// API実行
					resultCode = getElement(decodedDictionary, "result", 99999);
					break;
				}
				// An unknown ID changes no state. Its entry in receiveProtocolIDList, added before
				// the switch, remains.
				default: {
					break;
				}
			}
		}
	}
}
