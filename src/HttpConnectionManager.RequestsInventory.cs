/*
 * Each public method sends one server request by filling a fresh WWWForm with two fields: "pid", a
 * fixed numeric code, and "param", a JSON object assembled by string concatenation from the
 * method's arguments. When ConnectServer is ConnectServerType.Product, both field values go
 * through EncodeAes.EncryptString with the URL-safe mode and the shared sharedSecurityKey; on any
 * other server they are sent as plain text. The form is then handed to the startConnectionPost
 * coroutine together with a ConnectionID, the callback and the URL api_url +
 * CONNECTION_END_POINT_PROTOCOL, which all methods here share. The methods keep no state of their
 * own between calls and impose no call order among themselves.
 */
using System;
using UnityEngine;

using UnityEngine.Networking;

/// <summary>
/// WebAPI通信
/// </summary>
public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
    /// <summary>
    /// 通信：所持しているスキル情報の一部を更新
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void PlayerSkillUpdateConnection( ConnectOnComplete callBack, long[] playerSkillUniqIds )
    {
		// A new form is built on each call because the coroutine receives this object and may
		// still read it after the method returns, so a reused form could be altered by the next
		// request before it is sent.
		WWWForm form = new WWWForm();
		// The pid value and the param value below use the same Product test, so a request is
		// either encrypted in both fields or plain in both; the encryption call uses the URL-safe
		// mode and sharedSecurityKey.
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "5015", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "5015" );
		// The JSON is written by hand: strParam collects only the object's members, and the outer
		// braces are added when the field is stored.
		string strParam = "\"player_skill_uniq_ids\":[";
        // A null array is treated like an empty one, so the request still carries
        // "player_skill_uniq_ids":[] rather than dropping the key.
        if (playerSkillUniqIds != null)
        {
            for (int i = 0; i < playerSkillUniqIds.Length; i++)
            {
                // Each long is appended through its ToString form, so ids appear as bare JSON
                // numbers without quotes.
                strParam += playerSkillUniqIds[i];
                // A comma follows every element except the last; for ids {3,7}, i=0 appends "3,"
                // and i=1 appends "7", giving [3,7].
                if(i < playerSkillUniqIds.Length - 1)
                    strParam += ",";
            }
        }
        // The bracket is closed outside the null check so the array is well formed even when no
        // ids were added.
        strParam += "]";
        // Braces wrap the members here, so for {3,7} the plain payload is
        // {"player_skill_uniq_ids":[3,7]}; on Product this whole text, braces included, is what
        // gets encrypted.
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        // StartCoroutine begins the post and this method returns without a result; the
        // ConnectionID tells startConnectionPost which request this is, and the trailing true and
        // false are passed the same way by every method in this file.
        StartCoroutine( startConnectionPost( callBack, ConnectionID.player_skill_update, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ユニットのロック状態を一部更新
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void UnitLockedUpdateConnection( ConnectOnComplete callBack, long[] unitUniqId, int[] isLocked)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "6020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "6020" );
		// Builds an array of objects, one per unit, each pairing an id with its lock flag taken
		// from the same index.
		string strParam = "\"unit_locked_list\":[";
		// If either array is null no entries are written and the list is sent empty.
		if (unitUniqId != null && isLocked != null)
		{
		    // The loop length comes from unitUniqId alone, so isLocked must hold at least as many
		    // entries; any extra flags are ignored.
		    for (int i = 0; i < unitUniqId.Length; i++)
		    {
				strParam += "{";
				strParam += "\"unit_uniq_id\":" + unitUniqId[i] + ",";
				// The flag is an int and is written as a JSON number, not true or false; ids
				// {101,102} with flags {1,0} give
				// [{"unit_uniq_id":101,"is_locked":1},{"unit_uniq_id":102,"is_locked":0}].
				strParam += "\"is_locked\":" + isLocked[i];
				strParam += "}";
		        if(i < unitUniqId.Length - 1)
		            strParam += ",";
		    }
		}
        strParam += "]";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.unit_locked_update, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ユニットの詳細情報
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void UnitViewDetailConnection( ConnectOnComplete callBack, long unitUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "6030", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "6030" );
		// A single scalar member, so id 55 produces the payload {"unit_uniq_id":55}.
		string strParam = "\"unit_uniq_id\":" + unitUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.unit_view_detail, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：強化
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void UnitEnhanceConnection( ConnectOnComplete callBack, long baseUnitUniqId, long point)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "6040", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "6040" );
		// The comma here separates the two members; base id 8 with point 300 yields
		// {"base_unit_uniq_id":8,"point":300}.
		string strParam = "\"base_unit_uniq_id\":" + baseUnitUniqId + ",";
		strParam += "\"point\":" + point;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.unit_enhance, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：進化
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void UnitEvolveConnection( ConnectOnComplete callBack, long baseUnitUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "6050", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "6050" );
		// Only the base unit id is sent; for id 8 the payload is {"base_unit_uniq_id":8}.
		string strParam = "\"base_unit_uniq_id\":" + baseUnitUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.unit_evolve, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：所持しているSP情報の一部を更新
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void SPLockedUpdateConnection( ConnectOnComplete callBack, long[] spUniqId, int[] isLocked)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "7020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "7020" );
		// Same shape as the unit lock list, with sp_uniq_id as the per-entry key and its own pid
		// and ConnectionID.
		string strParam = "\"sp_locked_list\":[";
		if (spUniqId != null && isLocked != null)
		{
		    // The loop runs over spUniqId.Length, so isLocked needs at least that many entries;
		    // both arrays being non-null is required for any entry to be written.
		    for (int i = 0; i < spUniqId.Length; i++)
		    {
				strParam += "{";
				strParam += "\"sp_uniq_id\":" + spUniqId[i] + ",";
				strParam += "\"is_locked\":" + isLocked[i];
				strParam += "}";
		        if(i < spUniqId.Length - 1)
		            strParam += ",";
		    }
		}
        strParam += "]";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.sp_locked_update, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：SPの詳細情報
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void SpViewDetailConnection( ConnectOnComplete callBack, long spUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "7030", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "7030" );
		// Single member; SP id 12 gives {"sp_uniq_id":12}.
		string strParam = "\"sp_uniq_id\":" + spUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.sp_view_detail, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：強化
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void SpEnhanceConnection( ConnectOnComplete callBack, long baseSpUniqId, long point)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "7040", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "7040" );
		// Base SP id and point are joined by the comma on this line; 4 and 50 give
		// {"base_sp_uniq_id":4,"point":50}.
		string strParam = "\"base_sp_uniq_id\":" + baseSpUniqId + ",";
		strParam += "\"point\":" + point;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.sp_enhance, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ブースターの詳細情報
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void BoosterViewDetailConnection( ConnectOnComplete callBack, long boosterUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "8020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "8020" );
		// This payload has the same shape as the booster use request below; the server can tell
		// them apart only by the pid and the ConnectionID.
		string strParam = "\"booster_uniq_id\":" + boosterUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.booster_view_detail, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ブースター装着
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void BoosterUseConnection( ConnectOnComplete callBack, long boosterUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "8030", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "8030" );
		// Identical param text to the detail request above; id 9 gives {"booster_uniq_id":9} in
		// both.
		string strParam = "\"booster_uniq_id\":" + boosterUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.booster_use, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：消費アイテムの詳細情報
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void ItemViewDetailConnection( ConnectOnComplete callBack, long itemUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "9020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "9020" );
		// The item id is written as a bare number, so id 30 gives {"item_uniq_id":30}.
		string strParam = "\"item_uniq_id\":" + itemUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.item_view_detail, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：所持している消費アイテム売却
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void ItemSellConnection( ConnectOnComplete callBack, long[] itemUniqId, long[] amount )
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "9030", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "9030" );
		// Each sold item becomes one object pairing an id with an amount from the same index.
		string strParam = "\"sell_item_info_list\":[";
		// If either array is null the list is sent empty.
		if (itemUniqId != null && amount != null)
		{
		    // amount is indexed by the position in itemUniqId, so it must be at least as long; ids
		    // {30,31} with amounts {2,5} give
		    // [{"item_uniq_id":30,"amount":2},{"item_uniq_id":31,"amount":5}].
		    for (int i = 0; i < itemUniqId.Length; i++)
		    {
				strParam += "{";
				strParam += "\"item_uniq_id\":" + itemUniqId[i] + ",";
				strParam += "\"amount\":" + amount[i];
				strParam += "}";
		        if(i < itemUniqId.Length - 1)
		            strParam += ",";
		    }
		}
        strParam += "]";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.item_sell, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：消費アイテムを使用する
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void ItemUseConnection( ConnectOnComplete callBack, long itemUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "9040", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "9040" );
		// Same payload shape as the item detail request; only pid and ConnectionID differ.
		string strParam = "\"item_uniq_id\":" + itemUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.item_use, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：プレイヤースキルの詳細情報
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void PlayerSkillViewDetailConnection( ConnectOnComplete callBack, long playerSkillUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "11020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "11020" );
		// Single member; skill id 77 gives {"player_skill_uniq_id":77}.
		string strParam = "\"player_skill_uniq_id\":" + playerSkillUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.player_skill_view_detail, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：デッキの更新
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void DeckUpdateConnection(ConnectOnComplete callBack, int deckNo, string name, long[] unitUniqIdList, long[] spUniqIdList, int isMain)
    {
        // The name becomes a quoted JSON string, so each double quote is turned into
        // backslash-quote first; other characters are inserted as they are, and a null name throws
        // here before any form is built.
        name = name.Replace("\"", "\\\"");
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "12000", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "12000" );
		// Members are appended in a fixed order: deck number, name, unit id list, SP id list, then
		// the main flag.
		string strParam = "\"deck_no\":" + deckNo + ",";
		// The name is wrapped in quotes and followed by a comma; name ab"c becomes "name":"ab\"c".
		strParam += "\"name\":\"" + name + "\",";
		strParam += "\"unit_uniq_id_list\":[";
		// A null unit list produces an empty array, so the key is always present in this payload.
		if (unitUniqIdList != null)
		{
		    for (int i = 0; i < unitUniqIdList.Length; i++)
		    {
				strParam += unitUniqIdList[i];
                if (i < unitUniqIdList.Length - 1)
					strParam += ",";
		    }
		}
        // The closing bracket carries a trailing comma because the SP list follows.
        strParam += "],";
		strParam += "\"sp_uniq_id_list\":[";
		// The SP list follows the same null and separator rules as the unit list.
		if (spUniqIdList != null)
		{
		    for (int i = 0; i < spUniqIdList.Length; i++)
		    {
				strParam += spUniqIdList[i];
                if (i < spUniqIdList.Length - 1)
					strParam += ",";
		    }
		}
        strParam += "],";
		// isMain is written as a number; deck 2, name A, units {10,11}, no SP list and isMain 1
		// give
		// {"deck_no":2,"name":"A","unit_uniq_id_list":[10,11],"sp_uniq_id_list":[],"is_main":1}.
		strParam += "\"is_main\":" + isMain;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.deck_update, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：デッキのフルオート編成の更新
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void DeckFullAutoUpdateConnection(ConnectOnComplete callBack, int deckNo, string name, int isMain)
    {
        // The same quote escaping as the deck update is needed because the name is placed inside a
        // JSON string; a null name throws here.
        name = name.Replace("\"", "\\\"");
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "12010", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "12010" );
		string strParam = "\"deck_no\":" + deckNo + ",";
		strParam += "\"name\":\"" + name + "\",";
		// No unit or SP lists are sent here, only the deck number, the name and the main flag.
		strParam += "\"is_main\":" + isMain;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.deck_full_auto_update, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：デッキの名前チェック
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void DeckNameCheckConnection(ConnectOnComplete callBack, string name)
    {
        // Escaping is applied before the name is placed in quotes; a null name throws.
        name = name.Replace("\"", "\\\"");
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "12020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "12020" );
		// The payload holds only the name, so ab"c is sent as {"name":"ab\"c"}.
		string strParam = "\"name\":\"" + name + "\"";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.deck_name_check, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：アバター画像物理パス取得
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void AvatarImageGetPathConnection( ConnectOnComplete callBack, int[] avatarPartsIdList)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "13000", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "13000" );
		// The part ids are ints joined with commas, using the same null and separator rules as the
		// other id lists.
		string strParam = "\"avatar_parts_id_list\":[";
		// A null list still sends "avatar_parts_id_list":[].
		if (avatarPartsIdList != null)
		{
		    for (int i = 0; i < avatarPartsIdList.Length; i++)
		    {
				strParam += avatarPartsIdList[i];
                if (i < avatarPartsIdList.Length - 1)
					strParam += ",";
		    }
		}
        strParam += "]";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.avatar_image_get_path, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：アバターショップ商品リスト取得
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void AvatarShopGetlineupConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "13010", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "13010" );
		// With no members the param value becomes "{}", which is still encrypted on Product.
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.avatar_shop_get_lineup, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：アバターショップ　パーツ購入
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void AvatarShopBuyConnection( ConnectOnComplete callBack, int avatarPartsId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "13013", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "13013" );
		// The part id is an int and is written as a bare number; id 5 gives {"avatar_parts_id":5}.
		string strParam = "\"avatar_parts_id\":" + avatarPartsId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.avatar_shop_buy, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：アバター_パーツ設定
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void AvatarPartsSettingConnection( ConnectOnComplete callBack, long avatar_parts_uniq_id_face, long avatar_parts_uniq_id_hair, long avatar_parts_uniq_id_upper, long avatar_parts_uniq_id_bottom, long avatar_parts_uniq_id_device, long avatar_parts_uniq_id_hat, long avatar_parts_uniq_id_glass, long avatar_parts_uniq_id_faceaccessories, long avatar_parts_uniq_id_clothesaccessories, long avatar_parts_uniq_id_frontaccessories, long avatar_parts_uniq_id_rearaccessories)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "13030", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "13030" );
		// The eleven slot ids are written in the same order as the parameters, each followed by a
		// comma except the last.
		string strParam = "\"avatar_parts_uniq_id_face\":" + avatar_parts_uniq_id_face + ",";
		strParam += "\"avatar_parts_uniq_id_hair\":" + avatar_parts_uniq_id_hair + ",";
		strParam += "\"avatar_parts_uniq_id_upper\":" + avatar_parts_uniq_id_upper + ",";
		strParam += "\"avatar_parts_uniq_id_bottom\":" + avatar_parts_uniq_id_bottom + ",";
		strParam += "\"avatar_parts_uniq_id_device\":" + avatar_parts_uniq_id_device + ",";
		strParam += "\"avatar_parts_uniq_id_hat\":" + avatar_parts_uniq_id_hat + ",";
		strParam += "\"avatar_parts_uniq_id_glass\":" + avatar_parts_uniq_id_glass + ",";
		strParam += "\"avatar_parts_uniq_id_faceaccessories\":" + avatar_parts_uniq_id_faceaccessories + ",";
		strParam += "\"avatar_parts_uniq_id_clothesaccessories\":" + avatar_parts_uniq_id_clothesaccessories + ",";
		strParam += "\"avatar_parts_uniq_id_frontaccessories\":" + avatar_parts_uniq_id_frontaccessories + ",";
		// The final member has no trailing comma so that the closing brace added below leaves the
		// object valid.
		strParam += "\"avatar_parts_uniq_id_rearaccessories\":" + avatar_parts_uniq_id_rearaccessories;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.avatar_parts_setting, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ガチャ情報リスト取得API
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void GachaGetListConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "14000", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "14000" );
		// No arguments are sent; the param field carries "{}".
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.gacha_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ガチャ実行（コイン）
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void GachaExecuteByCoinConnection( ConnectOnComplete callBack, int gachaId, int seriesId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "14010", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "14010" );
		// Game id and series id form the payload; 3 and 1 give {"gacha_id":3,"series_id":1}.
		string strParam = "\"gacha_id\":" + gachaId + ",";
		strParam += "\"series_id\":" + seriesId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.gacha_execute_by_coin, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ガチャ実行（ガチャチケット）
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void GachaExecuteByTicketConnection( ConnectOnComplete callBack, int gachaId, int seriesId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "14012", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "14012" );
		// The payload matches the coin request exactly; only pid and ConnectionID distinguish the
		// two.
		string strParam = "\"gacha_id\":" + gachaId + ",";
		strParam += "\"series_id\":" + seriesId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.gacha_execute_by_ticket, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ガチャ実行（回復チケット）
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void GachaExecuteByRecoveryTicketConnection( ConnectOnComplete callBack, int gachaId, int seriesId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "14014", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "14014" );
		// Same two members again, under a third pid and ConnectionID.
		string strParam = "\"gacha_id\":" + gachaId + ",";
		strParam += "\"series_id\":" + seriesId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.gacha_execute_by_recovery_ticket, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ガチャpt交換アイテム取得API
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void GachaPointExchangeGetListConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "14022", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "14022" );
		// An empty object is sent, as with the other list requests in this file.
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.gacha_point_exchange_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ガチャpt交換
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void GachaPointExchangeConnection( ConnectOnComplete callBack, int gachaPointExchangeId, long gachaPointExchangeLineupUniqId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "14025", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "14025" );
		// The exchange id is an int and the lineup id a long; 2 and 900 give
		// {"gacha_point_exchange_id":2,"gacha_point_exchange_lineup_uniq_id":900}.
		string strParam = "\"gacha_point_exchange_id\":" + gachaPointExchangeId + ",";
		strParam += "\"gacha_point_exchange_lineup_uniq_id\":" + gachaPointExchangeLineupUniqId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.gacha_point_exchange, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ストーリー取得
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void StoryGetListConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "15010", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "15010" );
		// The param field carries "{}" because no arguments are taken.
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.story_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：ストーリーシナリオ クリア
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void StoryScenarioClearConnection( ConnectOnComplete callBack, int chapterId, int sectionId, int paragraphId)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "15020", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "15020" );
		// Three ids joined by commas, the last without one; 1, 2, 3 give
		// {"chapter_id":1,"section_id":2,"paragraph_id":3}.
		string strParam = "\"chapter_id\":" + chapterId + ",";
		strParam += "\"section_id\":" + sectionId + ",";
		strParam += "\"paragraph_id\":" + paragraphId;
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.story_scenario_clear, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：フレンド情報の取得
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void FriendGetListConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "16010", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "16010" );
		// No arguments, so the param value is "{}".
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.friend_get_list, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：未受信のフレンド受信要求の件数を取得
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void FriendReceiveGetCountConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "16013", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "16013" );
		// Same empty payload as the list request; only pid and ConnectionID differ.
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.friend_receive_get_count, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }

    /// <summary>
    /// 通信：おすすめフレンド検索
    /// </summary>
    /// <param name="callBack">通信成功時に呼び出すメソッド</param>
    public void FriendSearchRecommendConnection( ConnectOnComplete callBack)
    {
		WWWForm form = new WWWForm();
		form.AddField( "pid", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "16021", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey) : "16021" );
		// Another empty-object request; the result reaches the caller only through callBack via
		// startConnectionPost.
		string strParam = "";
        form.AddField( "param", ConnectServer == ConnectServerType.Product ? EncodeAes.EncryptString( "{" + strParam + "}", EncodeAes.eEncodeType.URLSafe, this.sharedSecurityKey ) : "{" + strParam + "}" );
        StartCoroutine( startConnectionPost( callBack, ConnectionID.friend_search_recommend, api_url + CONNECTION_END_POINT_PROTOCOL, form, true, false ) );
    }
}
