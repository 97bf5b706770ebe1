/*
 * Builds and sends one POST request per server call for friends, presents, the login bonus,
 * battles, PvP, rankings, item exchange and analyze lists. Each method fills a new WWWForm with
 * two fields: "pid", a fixed digit string per method, and "param", JSON object text built by
 * string concatenation from the arguments. When ConnectServer is ConnectServerType.Product, both
 * fields go through EncodeAes.EncryptString with URLSafe output and sharedSecurityKey; otherwise
 * they are sent as plain text. Every method then starts the shared startConnectionPost coroutine
 * with the caller's callback, its own ConnectionID, api_url joined with
 * CONNECTION_END_POINT_PROTOCOL, and the flags true and false. No method returns a value, so
 * results can reach the caller only through the callback passed to that coroutine.
 */
using UnityEngine;

public partial class HttpConnectionManager : Singleton < HttpConnectionManager > {

    //----------------------------------------------------------------
    // コールバック風通信処理メソッド（通信実行メソッド）
    //----------------------------------------------------------------
    // 自動フレンド検索API
    public void FriendSearchIdConnection(ConnectOnComplete callBack, string playerId) {
        
        // A new form is built on every call, so two requests started back to back each carry their
        // own fields.
        WWWForm parameters = new WWWForm();
        // The pid literal is the same on both branches of the conditional. In Product it is passed
        // through EncodeAes.EncryptString with URLSafe encoding and sharedSecurityKey. For any
        // other ConnectServer value the bare digits are sent.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("16023", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "16023");	    
        // playerId is placed between quotes as passed in. An id abc gives "player_id":"abc". A
        // null playerId concatenates as an empty string and gives "player_id":"".
        string plainParam = "\"player_id\":\"" + playerId + "\"";
        // The braces are added here rather than in plainParam, so plainParam holds only the
        // key/value pairs. In Product mode the whole brace-wrapped text is what gets encrypted.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Every method in this class posts to the same api_url + CONNECTION_END_POINT_PROTOCOL
        // address. Within the request itself, only the pid and param fields differ between calls.
        // ConnectionID.friend_search_id is what tells startConnectionPost which call this is.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.friend_search_id, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // フレンド申請API
    public void FriendRequestConnection(ConnectOnComplete callBack, long nativeUserId) {
        
        WWWForm parameters = new WWWForm();
        // Uses the same Product/plain switch as the other calls, with this method's own pid
        // literal.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("16030", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "16030");	    
        // The long is appended without quotes, so it goes out as a JSON number: 42 becomes
        // "native_user_id":42. The trailing + "" adds nothing to the text.
        string plainParam = "\"native_user_id\":" + nativeUserId + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // ConnectionID.friend_request is paired with this pid. Both must change together if the
        // call is moved to another ID.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.friend_request, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // フレンド申請承認API
    public void FriendRequestApplyConnection(ConnectOnComplete callBack, long nativeUserId) {
        
        WWWForm parameters = new WWWForm();
        // The body has the same shape as FriendRequestConnection. Only this pid literal and the
        // ConnectionID differ.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("16040", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "16040");	    
        // Unquoted numeric id, so the body for 42 is {"native_user_id":42}.
        string plainParam = "\"native_user_id\":" + nativeUserId + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Started as its own coroutine. Calling this several times runs several independent
        // requests.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.friend_request_apply, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // フレンド申請拒否API
    public void FriendRequestRejectConnection(ConnectOnComplete callBack, long nativeUserId) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body matches the other native_user_id calls.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("16050", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "16050");	    
        // Same numeric encoding as the friend request calls: the long goes out without quotes.
        string plainParam = "\"native_user_id\":" + nativeUserId + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // ConnectionID.friend_request_reject is the only thing besides pid that separates this
        // request from the apply and delete calls.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.friend_request_reject, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // フレンド解除API
    public void FriendDeleteConnection(ConnectOnComplete callBack, long nativeUserId) {
        
        WWWForm parameters = new WWWForm();
        // Fourth call sharing the single-key native_user_id body. It differs from the others only
        // in pid and ConnectionID.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("16060", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "16060");	    
        // The id is sent as a bare number, for example {"native_user_id":7}.
        string plainParam = "\"native_user_id\":" + nativeUserId + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // The callback goes to startConnectionPost unchanged, together with
        // ConnectionID.friend_delete.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.friend_delete, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // プレゼント受取API
    public void PresentReceiveConnection(ConnectOnComplete callBack, long[] presentUniqIdList) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. The body below carries the list of ids as a JSON array.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("17010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "17010");	    
        // Opens the array. The closing bracket is added after the loop so that it is present even
        // when no ids are written.
        string plainParam = "\"present_uniq_id_list\":[";
        // A null list is handled like an empty one: the loop is skipped and the body becomes
        // {"present_uniq_id_list":[]}.
        if (presentUniqIdList != null) {
            for (int i = 0; i < presentUniqIdList.Length; i++) {
                plainParam += presentUniqIdList[i];
                // A comma follows every element except the last. Ids 5 and 9 give 5,9, and a
                // single id gives no comma at all.
                if (i < presentUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // Closed outside the null check, so the brackets always pair up whatever list is passed.
        plainParam += "]";
        // For ids 5 and 9 the param text is {"present_uniq_id_list":[5,9]}, encrypted as a whole
        // in Product mode.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // The request goes out under ConnectionID.present_receive.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.present_receive, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // プレゼント削除API
    public void PresentDeleteConnection(ConnectOnComplete callBack, long[] presentUniqIdList) {
        
        WWWForm parameters = new WWWForm();
        // Same body construction as PresentReceiveConnection. Only this pid and the ConnectionID
        // differ.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("17020", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "17020");	    
        // The array key is the only key in this body, so no comma follows the closing bracket.
        string plainParam = "\"present_uniq_id_list\":[";
        // A null list sends an empty array, the same as a zero-length one.
        if (presentUniqIdList != null) {
            for (int i = 0; i < presentUniqIdList.Length; i++) {
                plainParam += presentUniqIdList[i];
                // Separator rule: a comma between elements, none after the last. For [3, 4, 8] the
                // array text is 3,4,8.
                if (i < presentUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // The array and the object end together here. The braces are added only when the form
        // field is set.
        plainParam += "]";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.present_delete.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.present_delete, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // プレゼント一覧取得API
    public void PresentGetListConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // No-argument call. Only the pid literal sets it apart from the other empty-body requests.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("17100", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "17100");	    
        // Even without arguments a param field is sent. It holds the empty JSON object {}, which
        // is encrypted in Product mode like any other body.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.present_get_list.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.present_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // プレゼント件数取得API
    public void PresentGetCountConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call with its own pid.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("17200", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "17200");	    
        // {} is sent as the param, passed through EncodeAes.EncryptString only when ConnectServer
        // is Product.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.present_get_count.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.present_get_count, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // ログインボーナスチェックAPI
    public void LoginBonusCheckConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call. The pid literal is the only request field that varies for it.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("18000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "18000");	    
        // The param is always {} here, in plain or encrypted form.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.login_bonus_check.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.login_bonus_check, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // バトル開始API
    public void BattleStartConnection(ConnectOnComplete callBack, int battleKind, int deckNo, long[] boosterUniqIdList, int chapterId, int sectionId, int paragraphId, int analyzeListType, long analyzeEncountUniqId) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. The body below has eight keys, one of them an array.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20000");	    
        // Every key/value pair except the last ends with a comma. A key inserted in the middle
        // needs its own trailing comma. A key added at the end needs a comma moved onto the
        // previous pair, or the object text stops being valid JSON.
        string plainParam = "\"battle_kind\":" + battleKind + ",";
        plainParam += "\"deck_no\":" + deckNo + ",";
        // The booster ids go into an array with the same null-or-empty handling as the present
        // lists.
        plainParam += "\"booster_uniq_id_list\":[";
        if (boosterUniqIdList != null) {
            for (int i = 0; i < boosterUniqIdList.Length; i++) {
                plainParam += boosterUniqIdList[i];
                // Comma between ids only. Boosters [7, 8] give 7,8.
                if (i < boosterUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // Unlike the present calls, the closing bracket carries a comma here because more keys
        // follow.
        plainParam += "],";
        plainParam += "\"chapter_id\":" + chapterId + ",";
        plainParam += "\"section_id\":" + sectionId + ",";
        plainParam += "\"paragraph_id\":" + paragraphId + ",";
        plainParam += "\"analyze_list_type\":" + analyzeListType + ",";
        // The last key has no comma. battleKind 1, deckNo 2, boosters [7] and zeros elsewhere give
        // {"battle_kind":1,"deck_no":2,"booster_uniq_id_list":[7],"chapter_id":0,"section_id":0,"paragraph_id":0,"analyze_list_type":0,"analyze_encount_uniq_id":0}.
        plainParam += "\"analyze_encount_uniq_id\":" + analyzeEncountUniqId + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.battle_start.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.battle_start, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // バトル実行API
    public void BattleExecuteConnection(ConnectOnComplete callBack, int battleKind, int deckNo, long[] boosterUniqIdList, long matchingNativeUserId, int chapterId, int sectionId, int paragraphId, int analyzeListType, long analyzeEncountUniqId) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body reuses the BattleStartConnection keys.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20003", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20003");	    
        // Starts the same key sequence as BattleStartConnection.
        string plainParam = "\"battle_kind\":" + battleKind + ",";
        plainParam += "\"deck_no\":" + deckNo + ",";
        plainParam += "\"booster_uniq_id_list\":[";
        // A null booster list yields [] in the body.
        if (boosterUniqIdList != null) {
            for (int i = 0; i < boosterUniqIdList.Length; i++) {
                plainParam += boosterUniqIdList[i];
                if (i < boosterUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // The comma after the bracket is needed because matching_native_user_id follows.
        plainParam += "],";
        // This key is the only addition to the BattleStartConnection layout. It sits between the
        // booster array and chapter_id.
        plainParam += "\"matching_native_user_id\":" + matchingNativeUserId + ",";
        plainParam += "\"chapter_id\":" + chapterId + ",";
        plainParam += "\"section_id\":" + sectionId + ",";
        plainParam += "\"paragraph_id\":" + paragraphId + ",";
        plainParam += "\"analyze_list_type\":" + analyzeListType + ",";
        // The final pair has no trailing comma, keeping the object closed correctly.
        plainParam += "\"analyze_encount_uniq_id\":" + analyzeEncountUniqId + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.battle_execute.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.battle_execute, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // バトル終了API
    public void BattleEndConnection(ConnectOnComplete callBack, int battleKind, int chapterId, int sectionId, int paragraphId, int analyzeListType, long analyzeEncountUniqId, long[] boosterUniqIdList, long battleUniqId, int battleLogFlag, int battleResult, long hp, long damage, long ap, long spWin, long first, long attack, long critical, long turn, string battleLog) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body is the largest in this class.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20006", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20006");	    
        // Here the stage and analyze keys come before the booster array. In the start and execute
        // calls they come after it.
        string plainParam = "\"battle_kind\":" + battleKind + ",";
        plainParam += "\"chapter_id\":" + chapterId + ",";
        plainParam += "\"section_id\":" + sectionId + ",";
        plainParam += "\"paragraph_id\":" + paragraphId + ",";
        plainParam += "\"analyze_list_type\":" + analyzeListType + ",";
        plainParam += "\"analyze_encount_uniq_id\":" + analyzeEncountUniqId + ",";
        // The same null-tolerant array building as the other booster lists.
        plainParam += "\"booster_uniq_id_list\":[";
        if (boosterUniqIdList != null) {
            for (int i = 0; i < boosterUniqIdList.Length; i++) {
                plainParam += boosterUniqIdList[i];
                if (i < boosterUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // The bracket is followed by a comma because the result keys follow.
        plainParam += "],";
        // From here on the keys and their order match PvpBattleEndConnection.
        plainParam += "\"battle_uniq_id\":" + battleUniqId + ",";
        plainParam += "\"battle_log_flag\":" + battleLogFlag + ",";
        plainParam += "\"battle_result\":" + battleResult + ",";
        // hp through turn are longs appended as bare JSON numbers. For example, hp 1200 becomes
        // "hp":1200.
        plainParam += "\"hp\":" + hp + ",";
        plainParam += "\"damage\":" + damage + ",";
        plainParam += "\"ap\":" + ap + ",";
        plainParam += "\"sp_win\":" + spWin + ",";
        plainParam += "\"first\":" + first + ",";
        plainParam += "\"attack\":" + attack + ",";
        plainParam += "\"critical\":" + critical + ",";
        plainParam += "\"turn\":" + turn + ",";
        // battleLog is the only string in this body. It is placed between quotes exactly as passed
        // in, and a null log gives "battle_log":"". As the last pair it carries no comma.
        plainParam += "\"battle_log\":\"" + battleLog + "\"";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.battle_end.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.battle_end, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 魂カード使用API
    public void UseSoulCardConnection(ConnectOnComplete callBack, long battleUniqId) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body holds a single numeric key.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20009", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20009");	    
        // With no trailing separator, battleUniqId 100 gives {"battle_uniq_id":100}.
        string plainParam = "\"battle_uniq_id\":" + battleUniqId;
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.use_soul_card.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.use_soul_card, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 魂カード複数使用API
    public void UseSoulCardMultiConnection(ConnectOnComplete callBack, long battleUniqId, int amountOfUse) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. The body adds a count to the single-use layout.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20011", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20011");	    
        // The comma is needed because amount_of_use follows.
        string plainParam = "\"battle_uniq_id\":" + battleUniqId + ",";
        // battleUniqId 100 with amountOfUse 3 gives {"battle_uniq_id":100,"amount_of_use":3}. The
        // count is sent as given, with no range check here.
        plainParam += "\"amount_of_use\":" + amountOfUse;
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.use_soul_card_multi.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.use_soul_card_multi, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // バトル履歴一覧取得API
    public void BattleHistoryGetListConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call with its own pid.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20100", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20100");	    
        // The param is {} in plain or encrypted form.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.battle_history_get_list.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.battle_history_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // PvPバトル開始API
    public void PvpBattleStartConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Takes no arguments, unlike BattleStartConnection, so its body is empty.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20200", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20200");	    
        // Sends {} as the param.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.pvp_battle_start.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.pvp_battle_start, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // PvPバトル実行API
    public void PvpBattleExecuteConnection(ConnectOnComplete callBack, int pvpBattleKind, int deckNo, long[] boosterUniqIdList, long matchingNativeUserId, int matchingDeckNo) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body mixes numbers and a booster array.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20203", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20203");	    
        // The key here is pvp_battle_kind, not the battle_kind used by the other battle calls.
        string plainParam = "\"pvp_battle_kind\":" + pvpBattleKind + ",";
        plainParam += "\"deck_no\":" + deckNo + ",";
        plainParam += "\"booster_uniq_id_list\":[";
        // A null booster list is sent as [].
        if (boosterUniqIdList != null) {
            for (int i = 0; i < boosterUniqIdList.Length; i++) {
                plainParam += boosterUniqIdList[i];
                if (i < boosterUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // The comma after the bracket is needed because the matching keys follow.
        plainParam += "],";
        plainParam += "\"matching_native_user_id\":" + matchingNativeUserId + ",";
        // Last pair, with no comma. matchingNativeUserId 55 and matchingDeckNo 1 end the body with
        // "matching_native_user_id":55,"matching_deck_no":1}.
        plainParam += "\"matching_deck_no\":" + matchingDeckNo + "";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.pvp_battle_execute.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.pvp_battle_execute, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // PvPバトル終了API
    public void PvpBattleEndConnection(ConnectOnComplete callBack, long[] boosterUniqIdList, long battleUniqId, int battleLogFlag, int battleResult, long hp, long damage, long ap, long spWin, long first, long attack, long critical, long turn, string battleLog) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body is the result part of BattleEndConnection without the
        // stage keys.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("20206", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "20206");	    
        // The body starts directly with the booster array. There are no kind, stage or analyze
        // keys here.
        string plainParam = "\"booster_uniq_id_list\":[";
        // The same null and empty handling as the other booster arrays.
        if (boosterUniqIdList != null) {
            for (int i = 0; i < boosterUniqIdList.Length; i++) {
                plainParam += boosterUniqIdList[i];
                if (i < boosterUniqIdList.Length - 1) {
                    plainParam += ",";
                }
            }
        }
        // The bracket is followed by a comma because the result keys follow.
        plainParam += "],";
        plainParam += "\"battle_uniq_id\":" + battleUniqId + ",";
        plainParam += "\"battle_log_flag\":" + battleLogFlag + ",";
        plainParam += "\"battle_result\":" + battleResult + ",";
        // The numeric result keys are in the same order as in BattleEndConnection.
        plainParam += "\"hp\":" + hp + ",";
        plainParam += "\"damage\":" + damage + ",";
        plainParam += "\"ap\":" + ap + ",";
        plainParam += "\"sp_win\":" + spWin + ",";
        plainParam += "\"first\":" + first + ",";
        plainParam += "\"attack\":" + attack + ",";
        plainParam += "\"critical\":" + critical + ",";
        plainParam += "\"turn\":" + turn + ",";
        // battleLog is quoted as passed in and ends the object without a comma.
        plainParam += "\"battle_log\":\"" + battleLog + "\"";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.pvp_battle_end.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.pvp_battle_end, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // ランキングハイスコア情報取得API
    public void RankingHighScoreGetInfoConnection(ConnectOnComplete callBack, int rankingPeriodType, string currentOrLast) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. This method and the next two send the same two-key body.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("21001", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "21001");	    
        string plainParam = "\"ranking_period_type\":" + rankingPeriodType + ",";
        // The period type goes out as a number and currentOrLast between quotes. rankingPeriodType
        // 2 with abc gives {"ranking_period_type":2,"current_or_last":"abc"}. A null string gives
        // "".
        plainParam += "\"current_or_last\":\"" + currentOrLast + "\"";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.ranking_high_score_get_info.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.ranking_high_score_get_info, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // ランキングユーザー使用ユニット情報取得API
    public void RankingUserUseUnitGetInfoConnection(ConnectOnComplete callBack, int rankingPeriodType, string currentOrLast) {
        
        WWWForm parameters = new WWWForm();
        // The same body as RankingHighScoreGetInfoConnection. Only the pid and ConnectionID
        // differ.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("21004", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "21004");	    
        string plainParam = "\"ranking_period_type\":" + rankingPeriodType + ",";
        // currentOrLast is quoted as given, so any text passed here reaches the server as-is.
        plainParam += "\"current_or_last\":\"" + currentOrLast + "\"";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.ranking_user_use_unit_get_info.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.ranking_user_use_unit_get_info, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // ランキング使用ユニット情報取得API
    public void RankingUseUnitGetInfoConnection(ConnectOnComplete callBack, int rankingPeriodType, string currentOrLast) {
        
        WWWForm parameters = new WWWForm();
        // Third call with the ranking_period_type/current_or_last body.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("21007", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "21007");	    
        string plainParam = "\"ranking_period_type\":" + rankingPeriodType + ",";
        // The string value closes the object with no trailing comma.
        plainParam += "\"current_or_last\":\"" + currentOrLast + "\"";
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.ranking_use_unit_get_info.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.ranking_use_unit_get_info, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // ランキングハイスコア順位情報取得API
    public void RankingHighScoreGetRankInfoConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body ranking call. Unlike the three above, it takes no period or current/last
        // argument.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("21010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "21010");	    
        // Sends {} as the param.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.ranking_high_score_get_rank_info.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.ranking_high_score_get_rank_info, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // ランキングハイスコア報酬チェックAPI
    public void RankingHighScoreRewardCheckConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call with its own pid.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("21013", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "21013");	    
        // The param is {}, passed through EncodeAes.EncryptString in Product mode.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.ranking_high_score_reward_check.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.ranking_high_score_reward_check, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 強化アイテム交換情報取得API
    public void EvoluteItemExchangeGetInfoConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call with its own pid.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("22000", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "22000");	    
        // The param is always {} for this call.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.evolute_item_exchange_get_info.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.evolute_item_exchange_get_info, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 強化アイテム交換リセットAPI
    public void EvoluteItemExchangeResetConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call. No arguments are taken.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("22010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "22010");	    
        // Sends {} as the param.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.evolute_item_exchange_reset.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.evolute_item_exchange_reset, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 強化アイテム交換API
    public void EvoluteItemExchangeConnection(ConnectOnComplete callBack, int itemId) {
        
        WWWForm parameters = new WWWForm();
        // The pid for this call. Its body has a single numeric key.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("22020", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "22020");	    
        // itemId 12 gives the body {"item_id":12}.
        string plainParam = "\"item_id\":" + itemId;
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{" + plainParam + "}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{" + plainParam + "}"); 
        // Posted under ConnectionID.evolute_item_exchange.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.evolute_item_exchange, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 解析遭遇件数取得API
    public void AnalyzeEncountGetCountConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call with its own pid.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("23010", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "23010");	    
        // The param is {} in plain or encrypted form.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.analyze_encount_get_count.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.analyze_encount_get_count, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 解析遭遇一覧取得API
    public void AnalyzeEncountGetListConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call. Only this pid and its ConnectionID differ from the count call above.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("23013", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "23013");	    
        // Sends {} as the param.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.analyze_encount_get_list.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.analyze_encount_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 解析受取件数取得API
    public void AnalyzeReceiveGetCountConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Empty-body call with its own pid.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("23020", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "23020");	    
        // The param is {} for this call.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.analyze_receive_get_count.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.analyze_receive_get_count, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }
    // 解析受取一覧取得API
    public void AnalyzeReceiveGetListConnection(ConnectOnComplete callBack) {
        
        WWWForm parameters = new WWWForm();
        // Last empty-body call. Only its pid and ConnectionID separate it from the other three
        // analyze calls.
        parameters.AddField("pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("23023", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "23023");	    
        // Sends {}, encrypted when ConnectServer is Product.
        parameters.AddField("param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString("{}", EncodeAes.eEncodeType.URLSafe, sharedSecurityKey) : "{}"); 
        // Posted under ConnectionID.analyze_receive_get_list, with the same endpoint and flags as
        // every other call here.
        StartCoroutine(startConnectionPost(callBack, ConnectionID.analyze_receive_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, parameters, true, false));
    }

}
