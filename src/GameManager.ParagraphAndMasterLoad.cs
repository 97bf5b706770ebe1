 /*
  * Keeps GameManager's story-paragraph state as parallel arrays, one per field, and folds pending
  * add_ and update_ arrays into them. It also decides from Unix-second timestamps whether a new
  * local calendar day has begun since the last login, and parses XML master-data strings into
  * arrays of unit, card, card-level, booster, evolution-chip and avatar-part records.
  * UpdateParagraphInfo first appends add records whose chapter, section and paragraph IDs are not
  * yet held, then overwrites matching held rows from update records, clearing both pending sets.
  * Each loader replaces its whole list, and the card-level loader also fills a text table on
  * GameUtil.
  */
 using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public partial class GameManager {
    //! ストーリー情報変化処理など.
    public void UpdateParagraphInfo()
    {
        // Scratch lists are shared by all fields of the same element type. Each field is rebuilt
        // as held values followed by the accepted add values, and the list is cleared at the end
        // of each block so the next field starts empty.
        List<int>      list_int     = new List<int>();
        List<string>   list_string  = new List<string>();
        List<int[]>    list_int_arr = new List<int[]>();
        List<long[]>   list_long_arr = new List<long[]>();
        // check[i] says whether add record i will be appended. It stays null when there are no add
        // records. Every add_ field array is read with the same index i, so each must be at least
        // as long as add_story_paragraph_info_chapter_id.
        bool[]         check        = null;

        // 配列数更新
        if (this.add_story_paragraph_info_chapter_id != null)
        {
            // Every incoming record starts as accepted; only the duplicate scan below can reject
            // one.
            check = new bool[this.add_story_paragraph_info_chapter_id.Length];
            for (int i = 0; i < check.Length; i++)
            {
                check[i] = true;
            }
        }
        
        // 同一情報があるならそれを変更するだけ.
        if (this.story_paragraph_info_chapter_id != null && this.add_story_paragraph_info_chapter_id != null)
        {
            // Duplicate test is by chapter, section and paragraph together. An incoming record is
            // dropped only when a held record has the same three IDs; a new section or paragraph
            // of a held chapter is appended.
            for (int i = 0; i < this.add_story_paragraph_info_chapter_id.Length; i++)
            {
                for (int j = 0; j < this.story_paragraph_info_chapter_id.Length; j++)
                {
                    // Incoming records are compared only against held rows, never against each
                    // other, so two identical add records in one batch are both appended. A
                    // rejected add record's other fields are simply dropped and are not used to
                    // update the held row.
                    if (this.add_story_paragraph_info_chapter_id[i] == this.story_paragraph_info_chapter_id[j] &&
                        this.add_story_paragraph_info_section_id[i] == this.story_paragraph_info_section_id[j] &&
                        this.add_story_paragraph_info_paragraph_id[i] == this.story_paragraph_info_paragraph_id[j])
                    {
                        // Example: held rows (1,1,1) and (1,1,2) with incoming (1,1,2) and (1,1,3)
                        // give check = [false, true], so only (1,1,3) is appended and the
                        // paragraph IDs become [1,2,3].
                        check[i] = false;
                        // One match is enough to reject the record, so the remaining held rows are
                        // not scanned.
                        break;
                    }
                }
            }
        }


        // 章ID.
        if (this.story_paragraph_info_chapter_id != null)
        {
            // Held values are copied first so existing rows keep their indices; accepted add
            // values follow in their incoming order. This keeps the per-field arrays aligned row
            // by row.
            for (int i = 0; i < this.story_paragraph_info_chapter_id.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_chapter_id[i]);
            }
        }
        // The values are already in the list, and the field is reassigned from the list a few
        // lines below.
        this.story_paragraph_info_chapter_id = null;
        if (this.add_story_paragraph_info_chapter_id != null)
        {
            // check was sized from this same array, so check[i] is in range for every i here.
            for (int i = 0; i < this.add_story_paragraph_info_chapter_id.Length; i++)
            {
                // Every field block skips the same rejected indices, so row k of one field still
                // belongs with row k of every other field.
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_chapter_id[i]);
                }
            }
        }
        // Consuming the add array means a second call with no new data appends nothing.
        this.add_story_paragraph_info_chapter_id = null;
        // ToArray always yields an array, so afterwards the field is an empty array rather than
        // null when neither held nor add values existed.
        this.story_paragraph_info_chapter_id = list_int.ToArray();
        list_int.Clear();

        // 節ID.
        if (this.story_paragraph_info_section_id != null)
        {
            for (int i = 0; i < this.story_paragraph_info_section_id.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_section_id[i]);
            }
        }
        this.story_paragraph_info_section_id = null;
        if (this.add_story_paragraph_info_section_id != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_section_id.Length; i++)
            {
                // check was computed from chapter, section and paragraph IDs together before any
                // field was rebuilt, so it stays valid even though the chapter-ID array has
                // already been replaced above.
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_section_id[i]);
                }
            }
        }
        this.add_story_paragraph_info_section_id = null;
        this.story_paragraph_info_section_id = list_int.ToArray();
        list_int.Clear();

        // 話ID.
        if (this.story_paragraph_info_paragraph_id != null)
        {
            for (int i = 0; i < this.story_paragraph_info_paragraph_id.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_paragraph_id[i]);
            }
        }
        this.story_paragraph_info_paragraph_id = null;
        if (this.add_story_paragraph_info_paragraph_id != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_paragraph_id.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_paragraph_id[i]);
                }
            }
        }
        this.add_story_paragraph_info_paragraph_id = null;
        this.story_paragraph_info_paragraph_id = list_int.ToArray();
        list_int.Clear();
        
        //話タイプ.
        if (this.story_paragraph_info_paragraph_type != null)
        {
            // Paragraph type is set only when a row is first appended; the update pass below never
            // changes it.
            for (int i = 0; i < this.story_paragraph_info_paragraph_type.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_paragraph_type[i]);
            }
        }
        this.story_paragraph_info_paragraph_type = null;
        if (this.add_story_paragraph_info_paragraph_type != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_paragraph_type.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_paragraph_type[i]);
                }
            }
        }
        this.add_story_paragraph_info_paragraph_type = null;
        this.story_paragraph_info_paragraph_type = list_int.ToArray();
        list_int.Clear();

        //話ステータス.
        if (this.story_paragraph_info_paragraph_status != null)
        {
            for (int i = 0; i < this.story_paragraph_info_paragraph_status.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_paragraph_status[i]);
            }
        }
        this.story_paragraph_info_paragraph_status = null;
        if (this.add_story_paragraph_info_paragraph_status != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_paragraph_status.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_paragraph_status[i]);
                }
            }
        }
        this.add_story_paragraph_info_paragraph_status = null;
        this.story_paragraph_info_paragraph_status = list_int.ToArray();
        list_int.Clear();

        //クリア回数.
        if (this.story_paragraph_info_number_of_clear != null)
        {
            for (int i = 0; i < this.story_paragraph_info_number_of_clear.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_number_of_clear[i]);
            }
        }
        this.story_paragraph_info_number_of_clear = null;
        if (this.add_story_paragraph_info_number_of_clear != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_number_of_clear.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_number_of_clear[i]);
                }
            }
        }
        this.add_story_paragraph_info_number_of_clear = null;
        this.story_paragraph_info_number_of_clear = list_int.ToArray();
        list_int.Clear();

        //エネミーID.
        if (this.story_paragraph_info_npc_id != null)
        {
            for (int i = 0; i < this.story_paragraph_info_npc_id.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_npc_id[i]);
            }
        }
        this.story_paragraph_info_npc_id = null;
        if (this.add_story_paragraph_info_npc_id != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_npc_id.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_npc_id[i]);
                }
            }
        }
        this.add_story_paragraph_info_npc_id = null;
        this.story_paragraph_info_npc_id = list_int.ToArray();
        list_int.Clear();

        //エネミーレベル.
        if (this.story_paragraph_info_npc_level != null)
        {
            for (int i = 0; i < this.story_paragraph_info_npc_level.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_npc_level[i]);
            }
        }
        this.story_paragraph_info_npc_level = null;
        if (this.add_story_paragraph_info_npc_level != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_npc_level.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_npc_level[i]);
                }
            }
        }
        this.add_story_paragraph_info_npc_level = null;
        this.story_paragraph_info_npc_level = list_int.ToArray();
        list_int.Clear();

        //アセットタイプ.
        if (this.story_paragraph_info_asset_info_asset_type != null)
        {
            for (int i = 0; i < this.story_paragraph_info_asset_info_asset_type.Length; i++)
            {
                // For the nested asset fields the list holds references to the inner arrays, so
                // held rows and appended add rows keep the same int[] objects rather than copies.
                list_int_arr.Add(this.story_paragraph_info_asset_info_asset_type[i]);
            }
        }
        this.story_paragraph_info_asset_info_asset_type = null;
        if (this.add_story_paragraph_info_asset_info_asset_type != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_asset_info_asset_type.Length; i++)
            {
                if (check[i])
                {
                    // The asset type, ID, level and amount arrays of one row are tied together
                    // only by row index; their inner lengths are not compared here.
                    list_int_arr.Add(this.add_story_paragraph_info_asset_info_asset_type[i]);
                }
            }
        }
        this.add_story_paragraph_info_asset_info_asset_type = null;
        this.story_paragraph_info_asset_info_asset_type = list_int_arr.ToArray();
        list_int_arr.Clear();

        //アセットID.
        if (this.story_paragraph_info_asset_info_asset_id != null)
        {
            for (int i = 0; i < this.story_paragraph_info_asset_info_asset_id.Length; i++)
            {
                list_int_arr.Add(this.story_paragraph_info_asset_info_asset_id[i]);
            }
        }
        this.story_paragraph_info_asset_info_asset_id = null;
        if (this.add_story_paragraph_info_asset_info_asset_id != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_asset_info_asset_id.Length; i++)
            {
                if (check[i])
                {
                    list_int_arr.Add(this.add_story_paragraph_info_asset_info_asset_id[i]);
                }
            }
        }
        this.add_story_paragraph_info_asset_info_asset_id = null;
        this.story_paragraph_info_asset_info_asset_id = list_int_arr.ToArray();
        list_int_arr.Clear();


        //アセットレベル.
        if (this.story_paragraph_info_asset_info_level != null)
        {
            for (int i = 0; i < this.story_paragraph_info_asset_info_level.Length; i++)
            {
                list_int_arr.Add(this.story_paragraph_info_asset_info_level[i]);
            }
        }
        this.story_paragraph_info_asset_info_level = null;
        if (this.add_story_paragraph_info_asset_info_level != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_asset_info_level.Length; i++)
            {
                if (check[i])
                {
                    list_int_arr.Add(this.add_story_paragraph_info_asset_info_level[i]);
                }
            }
        }
        this.add_story_paragraph_info_asset_info_level = null;
        this.story_paragraph_info_asset_info_level = list_int_arr.ToArray();
        list_int_arr.Clear();


        //アセット数.
        if (this.story_paragraph_info_asset_info_amount != null)
        {
            for (int i = 0; i < this.story_paragraph_info_asset_info_amount.Length; i++)
            {
                // Amounts use a long[] per row, so they go through list_long_arr rather than
                // list_int_arr.
                list_long_arr.Add(this.story_paragraph_info_asset_info_amount[i]);
            }
        }
        this.story_paragraph_info_asset_info_amount = null;
        if (this.add_story_paragraph_info_asset_info_amount != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_asset_info_amount.Length; i++)
            {
                if (check[i])
                {
                    list_long_arr.Add(this.add_story_paragraph_info_asset_info_amount[i]);
                }
            }
        }
        this.add_story_paragraph_info_asset_info_amount = null;
        this.story_paragraph_info_asset_info_amount = list_long_arr.ToArray();
        list_long_arr.Clear();



        //ラインナップURL.
        if (this.story_paragraph_info_lineup_url != null)
        {
            for (int i = 0; i < this.story_paragraph_info_lineup_url.Length; i++)
            {
                // Strings are carried over as they are, null entries included.
                list_string.Add(this.story_paragraph_info_lineup_url[i]);
            }
        }
        this.story_paragraph_info_lineup_url = null;
        if (this.add_story_paragraph_info_lineup_url != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_lineup_url.Length; i++)
            {
                if (check[i])
                {
                    list_string.Add(this.add_story_paragraph_info_lineup_url[i]);
                }
            }
        }
        this.add_story_paragraph_info_lineup_url = null;
        this.story_paragraph_info_lineup_url = list_string.ToArray();
        list_string.Clear();

        //スコアランク.
        if (this.story_paragraph_info_score_rank != null)
        {
            for (int i = 0; i < this.story_paragraph_info_score_rank.Length; i++)
            {
                list_int.Add(this.story_paragraph_info_score_rank[i]);
            }
        }
        this.story_paragraph_info_score_rank = null;
        if (this.add_story_paragraph_info_score_rank != null)
        {
            for (int i = 0; i < this.add_story_paragraph_info_score_rank.Length; i++)
            {
                if (check[i])
                {
                    list_int.Add(this.add_story_paragraph_info_score_rank[i]);
                }
            }
        }
        this.add_story_paragraph_info_score_rank = null;
        this.story_paragraph_info_score_rank = list_int.ToArray();
        list_int.Clear();

        //違う場合は情報変更.
        if (this.update_story_paragraph_info_chapter_id != null)
        {
            // Update records, like add records, are matched on chapter, section and paragraph
            // together, but only change existing rows; an update with no matching held row is
            // silently ignored. This runs after the merge, so an update can also target a record
            // that was appended above.
            for (int i = 0; i < this.update_story_paragraph_info_chapter_id.Length; i++)
            {
                // story_paragraph_info_chapter_id is non-null here because the merge above always
                // assigns it an array.
                for (int j = 0; j < this.story_paragraph_info_chapter_id.Length; j++)
                {
                    if (this.update_story_paragraph_info_chapter_id[i] == this.story_paragraph_info_chapter_id[j] &&
                        this.update_story_paragraph_info_section_id[i] == this.story_paragraph_info_section_id[j] &&
                        this.update_story_paragraph_info_paragraph_id[i] == this.story_paragraph_info_paragraph_id[j])
                    {
                        // Status, clear count, NPC ID and NPC level are overwritten
                        // unconditionally, so an update must supply all four for every record.
                        this.story_paragraph_info_paragraph_status[j]       = this.update_story_paragraph_info_paragraph_status[i];
                        this.story_paragraph_info_number_of_clear[j]        = this.update_story_paragraph_info_number_of_clear[i];
                        this.story_paragraph_info_npc_id[j]                 = this.update_story_paragraph_info_npc_id[i];
                        this.story_paragraph_info_npc_level[j]              = this.update_story_paragraph_info_npc_level[i];

                        // Asset arrays are replaced by fresh copies sized to the update, so the
                        // held row never shares an array with the pending data. A shorter update
                        // list shrinks the row: held types [1,2,3] with update [5] become [5]. A
                        // null update array, or a null entry for this record, leaves the held
                        // asset data untouched.
                        if (this.update_story_paragraph_info_asset_info_asset_type != null &&
                            this.update_story_paragraph_info_asset_info_asset_type[i] != null)
                        {
                            this.story_paragraph_info_asset_info_asset_type[j] = new int[this.update_story_paragraph_info_asset_info_asset_type[i].Length];
                            for (int h = 0; h < this.update_story_paragraph_info_asset_info_asset_type[i].Length; h++)
                            {
                                this.story_paragraph_info_asset_info_asset_type[j][h] = this.update_story_paragraph_info_asset_info_asset_type[i][h];
                            }
                        }

                        // Same copy-or-keep rule for asset IDs.
                        if (this.update_story_paragraph_info_asset_info_asset_id != null &&
                            this.update_story_paragraph_info_asset_info_asset_id[i] != null)
                        {
                            this.story_paragraph_info_asset_info_asset_id[j] = new int[this.update_story_paragraph_info_asset_info_asset_id[i].Length];
                            for (int h = 0; h < this.update_story_paragraph_info_asset_info_asset_id[i].Length; h++)
                            {
                                this.story_paragraph_info_asset_info_asset_id[j][h] = this.update_story_paragraph_info_asset_info_asset_id[i][h];
                            }
                        }

                        // Same copy-or-keep rule for asset levels.
                        if (this.update_story_paragraph_info_asset_info_level != null &&
                            this.update_story_paragraph_info_asset_info_level[i] != null)
                        {
                            this.story_paragraph_info_asset_info_level[j] = new int[this.update_story_paragraph_info_asset_info_level[i].Length];
                            for (int h = 0; h < this.update_story_paragraph_info_asset_info_level[i].Length; h++)
                            {
                                this.story_paragraph_info_asset_info_level[j][h] = this.update_story_paragraph_info_asset_info_level[i][h];
                            }
                        }

                        if (this.update_story_paragraph_info_asset_info_amount != null &&
                            this.update_story_paragraph_info_asset_info_amount[i] != null)
                        {
                            // Amounts are copied value by value into a new long[] of the update's
                            // length.
                            this.story_paragraph_info_asset_info_amount[j] = new long[this.update_story_paragraph_info_asset_info_amount[i].Length];
                            for (int h = 0; h < this.update_story_paragraph_info_asset_info_amount[i].Length; h++)
                            {
                                this.story_paragraph_info_asset_info_amount[j][h] = this.update_story_paragraph_info_asset_info_amount[i][h];
                            }
                        }

                        // Lineup URL and score rank are checked only at the array level. When the
                        // array exists, entry i is copied even if it is null or zero.
                        if (this.update_story_paragraph_info_lineup_url != null)
                        {
                            this.story_paragraph_info_lineup_url[j] = this.update_story_paragraph_info_lineup_url[i];
                        }

                        if (this.update_story_paragraph_info_score_rank != null)
                        {
                            this.story_paragraph_info_score_rank[j] = this.update_story_paragraph_info_score_rank[i];
                        }
                        // Only the first held row with matching keys is updated. With full-key
                        // deduplication there should be a single match, but any later duplicates
                        // keep their old values.
                        break;
                    }
                }
            }

            // Clearing every update_ array after applying it keeps the same updates from being
            // applied again on the next call. This happens only when update chapter IDs were
            // present; otherwise the other update arrays are left as they are.
            this.update_story_paragraph_info_chapter_id         = null;
            this.update_story_paragraph_info_section_id         = null;
            this.update_story_paragraph_info_paragraph_id       = null;
            // The paragraph-type update array is only cleared; no row ever takes its values.
            this.update_story_paragraph_info_paragraph_type     = null;
            this.update_story_paragraph_info_paragraph_status   = null;
            this.update_story_paragraph_info_number_of_clear    = null;
            this.update_story_paragraph_info_npc_id             = null;
            this.update_story_paragraph_info_npc_level          = null;
            this.update_story_paragraph_info_asset_info_asset_type  = null;
            this.update_story_paragraph_info_asset_info_asset_id    = null;
            this.update_story_paragraph_info_asset_info_level       = null;
            this.update_story_paragraph_info_asset_info_amount      = null;
            this.update_story_paragraph_info_lineup_url             = null;
            this.update_story_paragraph_info_score_rank             = null;
        }
        list_int = null;
    }

    //! ログインチェック必要判定.
    public bool CheckNeedLoginCheckConnection(long lastLoginTime)
    {
        // Both timestamps are Unix seconds. When the last login differs from server_time, the
        // server clock is the reference: both instants are converted to the device's local time
        // zone and only their calendar dates are compared.
        if (lastLoginTime != this.server_time)
        {
            DateTime last = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(lastLoginTime).ToLocalTime().Date;
            DateTime now = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(this.server_time).ToLocalTime().Date;
             // True only when the server date is strictly later. With the local zone at UTC,
             // lastLoginTime 86399 (1970-01-01 23:59:59) and server_time 86400 (1970-01-02
             // 00:00:00) give different dates, so the result is true. The values 0 and 86399 share
             // a date, so they give false.
             return (0 < now.Date.CompareTo(last.Date));
        }
        // When the two values are equal, the device's own local date (DateTime.Today) is compared
        // against the local date of the last login instead of the server time.
        DateTime l = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(lastLoginTime).ToLocalTime().Date;
        DateTime t = System.DateTime.Today;
        // A device date earlier than or equal to the login date returns false.
        return (0 < t.Date.CompareTo(l.Date));
    }

    //! ユニットマスターデータのロード.
    public void LoadUnitMasterData(string data)
    {
        // Each loader in this file follows the same path: parse the whole string, collect the
        // record elements, size the list to their count, then fill one record per element by
        // matching child element names.
        XmlDocument xml = new XmlDocument();
        // With no resolver, external DTDs or entities referenced by the document are not fetched
        // while loading.
        xml.XmlResolver = null;
        // LoadXml throws XmlException on malformed text before UnitMasterDataList is touched, so
        // the previous list survives a parse failure.
        xml.LoadXml(data);
        // GetElementsByTagName matches UnitData elements at any depth in document order, so the
        // list order follows the XML.
        XmlNodeList nodeList = xml.GetElementsByTagName("UnitData");
        
        // Replaces the previous list outright. Slots are filled in order; if a later Parse call
        // throws, the new array is already assigned and its remaining slots stay null.
        UnitMasterDataList = new UnitMasterData[nodeList.Count];
        int chara_Index = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList[i];
            // Every node returned by GetElementsByTagName has this name, so this test passes for
            // each one and chara_Index ends equal to nodeList.Count.
            if (node != null && node.Name == "UnitData") {

                UnitMasterDataList[chara_Index] = new UnitMasterData();

                // ChildNodes also includes whitespace, text and comment nodes. Their names, such
                // as #text, match no branch and are skipped, as are unknown element names. A
                // missing child leaves that field as the UnitMasterData constructor left it.
                for (int j = 0; j < node.ChildNodes.Count; j++) {
                    XmlNode childNode = node.ChildNodes[j];
                    if (childNode != null) {
                        if (childNode.Name == "UnitID") {//! ユニットID.
                            // int.Parse throws FormatException on empty or non-numeric text and
                            // OverflowException on out-of-range text, which ends the whole load.
                            UnitMasterDataList[chara_Index].Identification = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "UnitName") {//! キャラ名.
                            UnitMasterDataList[chara_Index].Name = childNode.InnerText;
                        } else if (childNode.Name == "SeriesName") {//! シリーズ名.
                            UnitMasterDataList[chara_Index].SeriesName = childNode.InnerText;
                        } else if (childNode.Name == "SeriesNameKana") {//! シリーズ名カナ.
                            UnitMasterDataList[chara_Index].SeriesNameKana = childNode.InnerText;
                        } else if (childNode.Name == "Rarity") {//! レアリティ.
                            // sbyte fields accept -128 to 127; a value such as 200 throws
                            // OverflowException.
                            UnitMasterDataList[chara_Index].Rarity = sbyte.Parse(childNode.InnerText);
                        } else if (childNode.Name == "LevelupType") {//! 成長タイプ.
                            UnitMasterDataList[chara_Index].LevelupType = sbyte.Parse(childNode.InnerText);
                        } else if (childNode.Name == "AttributeType") {//! 属性タイプ.
                            UnitMasterDataList[chara_Index].AttributeType = sbyte.Parse(childNode.InnerText);
                        } else if (childNode.Name == "RaceType") {//! 種族タイプ.
                            UnitMasterDataList[chara_Index].RaceType = sbyte.Parse(childNode.InnerText);
                        } else if (childNode.Name == "AP") {//! 燃料初期値.
                            UnitMasterDataList[chara_Index].AP = sbyte.Parse(childNode.InnerText);
                        } else if (childNode.Name == "HP") {//! HP初期値.
                            // short fields accept -32768 to 32767.
                            UnitMasterDataList[chara_Index].HP = short.Parse(childNode.InnerText);
                        } else if (childNode.Name == "FrontAttack") {//! 攻撃力（F）初期値.
                            UnitMasterDataList[chara_Index].FrontAttack = short.Parse(childNode.InnerText);
                        } else if (childNode.Name == "RearAttack") {//! 攻撃力（R）初期値.
                            UnitMasterDataList[chara_Index].RearAttack = short.Parse(childNode.InnerText);
                        } else if (childNode.Name == "Speed") {//! 速度初期値.
                            UnitMasterDataList[chara_Index].Speed = short.Parse(childNode.InnerText);
                        } else if (childNode.Name == "SpecialAttackName") {//! 必殺技名.
                            UnitMasterDataList[chara_Index].SpecialAttackName = childNode.InnerText;
                        } else if (childNode.Name == "SpecialAttackText") {//! 必殺技説明界.
                            UnitMasterDataList[chara_Index].SpecialAttackText = childNode.InnerText;
                        } else if (childNode.Name == "NormalAttackLogText") {//! 通常攻撃ログメッセージ.
                            UnitMasterDataList[chara_Index].NormalAttackLogText = childNode.InnerText;
                        } else if (childNode.Name == "SpecialAttackLogText") {//! 必殺技ログメッセージ.
                            UnitMasterDataList[chara_Index].SpecialAttackLogText = childNode.InnerText;
                        } else if (childNode.Name == "InductionLogText") {//! 誘導ログメッセージ.
                            UnitMasterDataList[chara_Index].InductionLogText = childNode.InnerText;
                        } else if (childNode.Name == "FlavorText") {//! フレーバーテキスト.
                            UnitMasterDataList[chara_Index].FlavorText = childNode.InnerText;
                        } else if (childNode.Name == "IllustratorName") {//! イラストレーター名.
                            UnitMasterDataList[chara_Index].IllustratorName = childNode.InnerText;
                        } else if (childNode.Name == "Version") {//! バージョン.
                            UnitMasterDataList[chara_Index].Version = childNode.InnerText;
                        } else if (childNode.Name == "SpecialAttackID") {//! 必殺技ID.
                            // Comma-separated list: "12,40" gives [12, 40]. int.Parse allows
                            // leading and trailing spaces around each item, but an empty item, as
                            // in "12,,40" or an empty element, throws.
                            string[] ids = childNode.InnerText.Split(',');
                            UnitMasterDataList[chara_Index].SpecialAttackID = new int[ids.Length];
                            for (int n = 0; n < ids.Length; n++) {
                                UnitMasterDataList[chara_Index].SpecialAttackID[n] = int.Parse(ids[n]);
                            }
                        }
                        else if (childNode.Name == "SpecialEfficacyParam")//! 必殺技パラメータ.
                        {
                            // Two levels: commas separate parameter groups and colons separate
                            // values within a group. "10:20,5" gives [[10, 20], [5]], and groups
                            // may differ in length.
                            string[] cols = childNode.InnerText.Split(',');
                            UnitMasterDataList[chara_Index].SpecialEfficacyParam = new short[cols.Length][];
                            for (int n = 0; n < cols.Length; n++)
                            {
                                string[] cols2 = cols[n].Split(':');
                                UnitMasterDataList[chara_Index].SpecialEfficacyParam[n] = new short[cols2.Length];
                                for (int m = 0; m < cols2.Length; m++)
                                {
                                    UnitMasterDataList[chara_Index].SpecialEfficacyParam[n][m] = short.Parse(cols2[m]);
                                }
                            }
                        }
                        else if (childNode.Name == "Category") {//! カテゴリ.
                            // Comma-separated short values, one per category, with the same
                            // empty-item rule as the ID list above.
                            string[] cate = childNode.InnerText.Split(',');
                            UnitMasterDataList[chara_Index].Category = new short[cate.Length];
                            for (int n = 0; n < cate.Length; n++) {
                                UnitMasterDataList[chara_Index].Category[n] = short.Parse(cate[n]);
                            }
                        }
                        else if (childNode.Name == "EvolutionFlag") {//! 進化フラグ.
                            // True only when the text is exactly the circle character; any other
                            // text, including empty or padded text, gives false.
                            UnitMasterDataList[chara_Index].IsEvolution = (childNode.InnerText == "○");
                        }
                        else if (childNode.Name == "ParallelFlag") {//! 限定フラグ.
                            UnitMasterDataList[chara_Index].IsParallel = (childNode.InnerText == "○");
                        }
                        else if (childNode.Name == "CardAlbumCategory") {//! アルバムカテゴリ.
                            UnitMasterDataList[chara_Index].CardAlbumCategory = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "ReleaseFlag") {//! リリースフラグ.
                            // Any non-zero integer, negative included, gives true; 0 gives false,
                            // and non-numeric text throws.
                            UnitMasterDataList[chara_Index].IsRelease = (int.Parse(childNode.InnerText) == 0) ? false : true;
                        }
                        else if (childNode.Name == "SpecialEffectID") {//! 常時効果ID.
                            UnitMasterDataList[chara_Index].SpecialEffectID = short.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "NotAttackFlag") {//! 非攻撃フラグ.
                            // Kept as the raw int rather than turned into a bool like the other
                            // flags.
                            UnitMasterDataList[chara_Index].NotAttackFlag = int.Parse(childNode.InnerText);
                        }
                    }
                }
                // Advanced once per record, after all of its children have been read.
                chara_Index++;
            }
        }
        xml = null;
    }

    //! エスパーズカードマスターデータのロード.
    public void LoadSPCardMasterData(string data)
    {
        // Same parse-and-fill path as the unit loader, for SPCardData elements.
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data);
        XmlNodeList root_nodeList = xml.GetElementsByTagName("SPCardData");

        // Replaces SPCardMasterDataList; a Parse failure partway leaves the new list partly
        // filled.
        SPCardMasterDataList = new SPCardMasterData[root_nodeList.Count];
        int chara_Index = 0;
        for (int i = 0; i < root_nodeList.Count; i++)
        {
            XmlNode node = root_nodeList[i];
            if (node != null && node.Name == "SPCardData")
            {
                SPCardMasterDataList[chara_Index] = new SPCardMasterData();

                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    XmlNode childNode = node.ChildNodes[j];
                    if (childNode != null)
                    {
                        if (childNode.Name == "SPCardID")//! カードID.
                        {
                            SPCardMasterDataList[chara_Index].Identification = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "SPCardName")//! カード名.
                        {
                            SPCardMasterDataList[chara_Index].Name = childNode.InnerText;
                        }
                        else if (childNode.Name == "SPCardNameKana")//! カード名カナ.
                        {
                            SPCardMasterDataList[chara_Index].NameKana = childNode.InnerText;
                        }
                        else if (childNode.Name == "Rarity")//! レアリティ.
                        {
                            SPCardMasterDataList[chara_Index].Rarity = sbyte.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "NeedCP")//! 必要CP.
                        {
                            // Rarity and NeedCP are sbyte, so values above 127 throw
                            // OverflowException.
                            SPCardMasterDataList[chara_Index].NeedCP = sbyte.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "SpecialAttackText")//! 必殺技説明界.
                        {
                            SPCardMasterDataList[chara_Index].SpecialAttackText = childNode.InnerText;
                        }
                        else if (childNode.Name == "FlavorText")//! フレーバーテキスト.
                        {
                            SPCardMasterDataList[chara_Index].FlavorText = childNode.InnerText;
                        }
                        else if (childNode.Name == "IllustratorName")//! イラストレーター名.
                        {
                            SPCardMasterDataList[chara_Index].IllustratorName = childNode.InnerText;
                        }
                        else if (childNode.Name == "Version")//! バージョン.
                        {
                            SPCardMasterDataList[chara_Index].Version = childNode.InnerText;
                        }
                        else if (childNode.Name == "EvolutionFlag")//! 進化フラグ.
                        {
                            // Same exact circle-character test as the unit flags.
                            SPCardMasterDataList[chara_Index].IsEvolution = (childNode.InnerText == "○");
                        }
                        else if (childNode.Name == "ParallelFlag")//! 限定フラグ.
                        {
                            SPCardMasterDataList[chara_Index].IsParallel = (childNode.InnerText == "○");
                        }
                        else if (childNode.Name == "CardAlbumCategory")//! アルバムカテゴリ.
                        {
                            SPCardMasterDataList[chara_Index].CardAlbumCategory = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "ReleaseFlag")//! リリースフラグ.
                        {
                            // Any non-zero integer gives true; 0 gives false.
                            SPCardMasterDataList[chara_Index].IsRelease = (int.Parse(childNode.InnerText) == 0) ? false : true;
                        }
                        else if (childNode.Name == "Priority")//! 表示優先度.
                        {
                            // Priority is stored as parsed; no ordering is applied to the list
                            // here.
                            SPCardMasterDataList[chara_Index].Priority = int.Parse(childNode.InnerText);
                        }
                    }
                }
                chara_Index++;
            }
        }
        xml = null;
    }

    //! エスパーズカードレベルマスターデータのロード.
    public void LoadSPCardLevelMasterData(string data)
    {
        // Same path for SPCardLevelData, with one extra step per record: its effect text is also
        // written into GameUtil.SPECIAL_ATTACK_TEXT.
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data);
        XmlNodeList root_nodeList = xml.GetElementsByTagName("SPCardLevelData");

        // Replaces the previous list, while the GameUtil table is only overwritten at the
        // positions this data names.
        SPCardLevelMasterDataList = new SPCardLevelMasterData[root_nodeList.Count];
        int chara_Index = 0;
        for (int i = 0; i < root_nodeList.Count; i++)
        {
            XmlNode node = root_nodeList[i];
            if (node != null && node.Name == "SPCardLevelData")
            {
                SPCardLevelMasterDataList[chara_Index] = new SPCardLevelMasterData();

                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    XmlNode childNode = node.ChildNodes[j];
                    if (childNode != null)
                    {
                        if (childNode.Name == "SPCardID")//! カードID.
                        {
                            SPCardLevelMasterDataList[chara_Index].SPCardID = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "SPCardLevel")//! レベル.
                        {
                            SPCardLevelMasterDataList[chara_Index].SPCardLevel = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "SPCardText")//! 効果説明文.
                        {
                            SPCardLevelMasterDataList[chara_Index].SPCardText = childNode.InnerText;
                        }
                        else if (childNode.Name == "SPCardLogText1")//! ログ効果説明文1.
                        {
                            SPCardLevelMasterDataList[chara_Index].SPCardLogText1 = childNode.InnerText;
                        }
                        else if (childNode.Name == "SPCardLogText2")//! ログ効果説明文2.
                        {
                            SPCardLevelMasterDataList[chara_Index].SPCardLogText2 = childNode.InnerText;
                        }
                    }
                }
                // Runs after all children are read, so it uses this record's own ID and level.
                // Both are treated as 1-based: SPCardID 3 at SPCardLevel 2 lands at [2, 1]. IDs
                // and levels must therefore be at least 1 and within the table's size. A later
                // record with the same ID and level overwrites the earlier text.
                GameUtil.SPECIAL_ATTACK_TEXT[SPCardLevelMasterDataList[chara_Index].SPCardID - 1, SPCardLevelMasterDataList[chara_Index].SPCardLevel - 1] = SPCardLevelMasterDataList[chara_Index].SPCardText;
                chara_Index++;
            }
        }
        xml = null;
    }

    //! ブースターマスターデータのロード.
    public void LoadBoosterMasterData(string data)
    {
        // Same parse-and-fill path, for BoosterData elements.
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data);
        XmlNodeList nodeList = xml.GetElementsByTagName("BoosterData");

        // Replaces BoosterMasterDataList; a Parse failure partway leaves the new list partly
        // filled.
        BoosterMasterDataList = new BoosterMasterData[nodeList.Count];
        int chara_Index = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList[i];
            if (node != null && node.Name == "BoosterData") {

                BoosterMasterDataList[chara_Index] = new BoosterMasterData();

                for (int j = 0; j < node.ChildNodes.Count; j++) {
                    XmlNode childNode = node.ChildNodes[j];
                    if (childNode != null) {
                        if (childNode.Name == "BoosterID") {//! ブースターID.
                            BoosterMasterDataList[chara_Index].Identification = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "BoosterName") {//! ブースター名.
                            BoosterMasterDataList[chara_Index].Name = childNode.InnerText;
                        } else if (childNode.Name == "BoosterNameKana") {//! ブースター名カナ.
                            BoosterMasterDataList[chara_Index].NameKana = childNode.InnerText;
                        } else if (childNode.Name == "AttributeType") {//! 属性タイプ.
                            BoosterMasterDataList[chara_Index].AttributeType = sbyte.Parse(childNode.InnerText);
                        } else if (childNode.Name == "BoosterText") {//! ブースター効果説明言語.
                            BoosterMasterDataList[chara_Index].BoosterText = childNode.InnerText;
                        } else if (childNode.Name == "BoosterLogText") {//! ブースター効果ログ説明文.
                            BoosterMasterDataList[chara_Index].BoosterLogText = childNode.InnerText;
                        } else if (childNode.Name == "FlavorText") {//! フレーバーテキスト.
                            BoosterMasterDataList[chara_Index].FlavorText = childNode.InnerText;
                        } else if (childNode.Name == "SpecialAttackID") {//! 効果ID.
                            // Same comma-separated int list format as the unit SpecialAttackID.
                            string[] ids = childNode.InnerText.Split(',');
                            BoosterMasterDataList[chara_Index].SpecialAttackID = new int[ids.Length];
                            for (int n = 0; n < ids.Length; n++) {
                                BoosterMasterDataList[chara_Index].SpecialAttackID[n] = int.Parse(ids[n]);
                            }
                        } else if (childNode.Name == "SpecialEfficacyParam") {//! 効果パラメーター.
                            // Same comma and colon format as the unit SpecialEfficacyParam:
                            // "3:1,7" gives [[3, 1], [7]].
                            string[] cols = childNode.InnerText.Split(',');
                            BoosterMasterDataList[chara_Index].SpecialEfficacyParam = new short[cols.Length][];
                            for (int n = 0; n < cols.Length; n++) {
                                string[] cols2 = cols[n].Split(':');
                                BoosterMasterDataList[chara_Index].SpecialEfficacyParam[n] = new short[cols2.Length];
                                for (int m = 0; m < cols2.Length; m++) {
                                    BoosterMasterDataList[chara_Index].SpecialEfficacyParam[n][m] = short.Parse(cols2[m]);
                                }
                            }
                        } else if (childNode.Name == "SpecialEffectID") {//! 常時効果ID.
                            BoosterMasterDataList[chara_Index].SpecialEffectID = short.Parse(childNode.InnerText);
                        }
                    }
                }
                chara_Index++;
            }
        }
        xml = null;
    }

    //! 進化メダルマスターデータのロード.
    public void LoadEvolutionChipMasterData(string data)
    {
        // Same path for EvolutionChipData. Each record holds a chip number, a base card ID and the
        // ID of the card it evolves into.
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data);
        XmlNodeList nodeList = xml.GetElementsByTagName("EvolutionChipData");

        // Replaces EvolutionChipMasterDataList; records stay in document order with no index by
        // chip number or card ID.
        EvolutionChipMasterDataList = new EvolutionChipMasterData[nodeList.Count];
        int chara_Index = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList[i];
            if (node != null && node.Name == "EvolutionChipData")
            {

                EvolutionChipMasterDataList[chara_Index] = new EvolutionChipMasterData();

                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    XmlNode childNode = node.ChildNodes[j];
                    if (childNode != null)
                    {
                        if (childNode.Name == "EvolutionChipNo")//! 進化メダルNo.
                        {
                            EvolutionChipMasterDataList[chara_Index].Identification = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "EvolutionChipName")//! 進化メダル名.
                        {
                            EvolutionChipMasterDataList[chara_Index].Name = childNode.InnerText;
                        }
                        else if (childNode.Name == "BaseCardID")//! ベースカードID.
                        {
                            EvolutionChipMasterDataList[chara_Index].BaseCardIdentification = int.Parse(childNode.InnerText);
                        }
                        else if (childNode.Name == "EvolutionCardID")//! 進化カードID.
                        {
                            EvolutionChipMasterDataList[chara_Index].EvolutionCardIdentification = int.Parse(childNode.InnerText);
                        }
                    }
                }
                chara_Index++;
            }
        }
        xml = null;
    }

    //! ゲームアバターマスターデータのロード.
    public void LoadAvatarPartsMasterData(string data)
    {
        // Same path for AvatarPartsData elements.
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data);
        XmlNodeList nodeList = xml.GetElementsByTagName("AvatarPartsData");

        AvatarPartsMasterDataList = new AvatarPartsMasterData[nodeList.Count];
        int chara_Index = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList[i];
            if (node != null && node.Name == "AvatarPartsData") {
                AvatarPartsMasterDataList[chara_Index] = new AvatarPartsMasterData();
                for (int j = 0; j < node.ChildNodes.Count; j++) {
                    XmlNode childNode = node.ChildNodes[j];
                    if (childNode != null) {
                        if (childNode.Name == "PartsTypeID") {//! パーツタイプID.
                            AvatarPartsMasterDataList[chara_Index].PartsTypeID = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "PartsID") {//! パーツID.
                            // PartsID is parsed as long, unlike the int IDs of the other master
                            // lists.
                            AvatarPartsMasterDataList[chara_Index].PartsID = long.Parse(childNode.InnerText);
                        } else if (childNode.Name == "PartsName") {//! パーツ名.
                            AvatarPartsMasterDataList[chara_Index].PartsName = childNode.InnerText;
                        } else if (childNode.Name == "EquippedSex") {//! 装備性別.
                            AvatarPartsMasterDataList[chara_Index].EquippedSex = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "EquippedPlace") {//! 装備場所.
                            AvatarPartsMasterDataList[chara_Index].EquippedPlace = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "PartsColor") {//! パーツカラー.
                            // A single space is stored as 0; only that exact text is
                            // special-cased.
                            if (childNode.InnerText == " ")
                            {
                                AvatarPartsMasterDataList[chara_Index].PartsColor = 0;
                            }
                            else
                            {
                                // Any other text is read as hexadecimal: "FF8800" gives 16746496.
                                // Up to eight hex digits fit, and "FFFFFFFF" becomes -1 because
                                // the bits are taken as a signed int.
                                AvatarPartsMasterDataList[chara_Index].PartsColor = Convert.ToInt32(childNode.InnerText, 16);
                            }
                        } else if (childNode.Name == "OuterFlag") {//! 外フラグ.
                            // OuterFlag and UnderFlag are stored as raw ints, not converted to
                            // bool.
                            AvatarPartsMasterDataList[chara_Index].OuterFlag = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "UnderFlag") {//! 中フラグ.
                            AvatarPartsMasterDataList[chara_Index].UnderFlag = int.Parse(childNode.InnerText);
                        } else if (childNode.Name == "AddDefense") {//! 追加防御力.
                            AvatarPartsMasterDataList[chara_Index].AddDefense = int.Parse(childNode.InnerText);
                        }
                    }
                }
                chara_Index++;
            }
        }
        xml = null;
    }
}
