/*
 * Copies parts of a server response into fields on gameManagerComponent, and reports connection
 * state and the native user id saved on the device. Each set method takes one section of a
 * response, already parsed into IList and Dictionary<string, object> values. When that section is
 * non-null, the method replaces either a group of parallel arrays (one array per field, indexed by
 * list position) or a set of scalar fields. A null section leaves the earlier values untouched.
 * All arrays in a group are reallocated together and share one length, so readers should index
 * them as a unit. The connection methods at the end read flags kept elsewhere in the class, and
 * the native user id is stored through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
	/// <summary>
	/// 検索結果をセット
	/// </summary>
	/// <param name="friend_info_list">Friend_info_list.</param>
	private void setFriendInfoSearchList(IList friend_info_list)
	{
		// A null list returns without touching gameManagerComponent, so the earlier search results
		// stay. An empty list instead replaces every search_friend_info_* array with a zero-length
		// one.
		if(friend_info_list != null)
		{
			// The count is read once and every array below is sized to it, so index i in any
			// search_friend_info_* array refers to the same list element. For example, three
			// results give three-slot arrays throughout.
			int friend_info_listCount = friend_info_list.Count;
			gameManagerComponent.search_friend_info_player_summary_info_native_user_id = new long[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_player_id = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_name = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_level = new int[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_is_level_plus = new int[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_title_id = new int[friend_info_listCount];
			// Jagged array: only the outer level is allocated here. Each inner array is created
			// per entry further down and stays null for an entry that has no avatar_parts_id_list.
			gameManagerComponent.search_friend_info_player_summary_info_avatar_parts_id_list = new int[friend_info_listCount][];
			gameManagerComponent.search_friend_info_player_summary_info_is_npc = new int[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_last_play_time = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3 = new string[friend_info_listCount];
			gameManagerComponent.search_friend_info_friend_status = new int[friend_info_listCount];
			gameManagerComponent.search_friend_info_create_date = new string[friend_info_listCount];
			// Entries are written at their own list index. A skipped entry leaves its slots at the
			// element default (0 or null), not at the previous response's value, because every
			// array was just reallocated.
			for(int i=0; i<friend_info_listCount; i++)
			{
				// The cast needs each element to be a Dictionary<string, object> or null. Any
				// other element type throws InvalidCastException.
				Dictionary<string, object> item1 = (Dictionary<string, object>)friend_info_list[i];
				if (item1 != null) {
					// Read with the dictionary indexer, so the key player_summary_info must exist
					// in every non-null entry. The check below only tolerates a null value.
					Dictionary<string, object> item2 = (Dictionary<string, object>)item1 ["player_summary_info"];
					if (item2 != null) {
						// The default is written as (long)0 so that the value type matches the
						// long[] target.
						gameManagerComponent.search_friend_info_player_summary_info_native_user_id[i] = getElement (item2, "native_user_id", (long)0);
						gameManagerComponent.search_friend_info_player_summary_info_player_id[i] = getElement (item2, "player_id", null);
						// name is passed through EncodeAes.DecryptURLString before it is stored,
						// while player_id is stored exactly as received.
						gameManagerComponent.search_friend_info_player_summary_info_name[i] = EncodeAes.DecryptURLString(getElement (item2, "name", null));
						gameManagerComponent.search_friend_info_player_summary_info_level[i] = getElement (item2, "level", 0);
						gameManagerComponent.search_friend_info_player_summary_info_is_level_plus[i] = getElement (item2, "is_level_plus", 0);
						gameManagerComponent.search_friend_info_player_summary_info_title_id[i] = getElement (item2, "title_id", 0);
						IList item3 = (IList)item2 ["avatar_parts_id_list"];
						if (item3 != null) {
							{
								// The inner length follows the server list, so different entries
								// may hold different numbers of part ids.
								int avatar_parts_id_listCount = item3.Count;
								gameManagerComponent.search_friend_info_player_summary_info_avatar_parts_id_list [i] = new int[avatar_parts_id_listCount];
								for(int j=0; j<avatar_parts_id_listCount; j++)
								{
									// Each element is unboxed as long and then narrowed to int.
									// Unboxing works only on a boxed long, so an element held as
									// int or double would throw InvalidCastException. For example,
									// a boxed 1234L is stored as 1234.
									gameManagerComponent.search_friend_info_player_summary_info_avatar_parts_id_list[i][j] = (int)((long)item3[j]);
								}
							}
						}
						gameManagerComponent.search_friend_info_player_summary_info_is_npc[i] = getElement (item2, "is_npc", 0);
						// last_play_time is decoded through EncodeAes.DecryptURLString, the same
						// way as name.
						gameManagerComponent.search_friend_info_player_summary_info_last_play_time[i] = EncodeAes.DecryptURLString(getElement (item2, "last_play_time", null));
						// Also read with the indexer, so avatar_image_path_info must be present.
						// When its value is null, all nine image path slots for this entry stay
						// null.
						Dictionary<string, object> item4 = (Dictionary<string, object>)item2 ["avatar_image_path_info"];
						if (item4 != null) {
							// The nine image paths are copied as received, with no decoding step.
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_1[i] = getElement (item4, "avatar_image_path_full_1", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_2[i] = getElement (item4, "avatar_image_path_full_2", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_full_3[i] = getElement (item4, "avatar_image_path_full_3", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1[i] = getElement (item4, "avatar_image_path_duel_1", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2[i] = getElement (item4, "avatar_image_path_duel_2", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3[i] = getElement (item4, "avatar_image_path_duel_3", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_1[i] = getElement (item4, "avatar_image_path_list_1", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_2[i] = getElement (item4, "avatar_image_path_list_2", null);
							gameManagerComponent.search_friend_info_player_summary_info_avatar_image_path_info_avatar_image_path_list_3[i] = getElement (item4, "avatar_image_path_list_3", null);
						}
						// status and create_date come from the outer entry, item1, yet they are
						// written inside the item2 check. So an entry whose player_summary_info is
						// null also ends up with 0 and null here.
						gameManagerComponent.search_friend_info_friend_status[i] = getElement (item1, "status", 0);
						// create_date is decoded, unlike status, which is read as a plain int.
						gameManagerComponent.search_friend_info_create_date[i] = EncodeAes.DecryptURLString(getElement (item1, "create_date", null));
					}
				}
			}
		}
	}

	/// <summary>
	/// 解析傭兵出会い情報リストをセット
	/// </summary>
	/// <param name="analyze_encount_info_list">Analyze_encount_info_list.</param>
	private void setAnalyzeEncountInfoList(IList analyze_encount_info_list)
	{
		// As with the search list, a null list keeps the earlier analyze_encount_info_* arrays,
		// and a non-null list replaces all six together.
		if(analyze_encount_info_list != null)
		{
			// Six parallel arrays indexed by list position. For example, two encounters give six
			// arrays of length two, and index 1 in each describes the second encounter.
			int analyze_encount_info_listCount = analyze_encount_info_list.Count;
			gameManagerComponent.analyze_encount_info_analyze_encount_uniq_id = new long[analyze_encount_info_listCount];
			gameManagerComponent.analyze_encount_info_encount_date = new string[analyze_encount_info_listCount];
			gameManagerComponent.analyze_encount_info_end_time = new long[analyze_encount_info_listCount];
			gameManagerComponent.analyze_encount_info_analyze_id = new int[analyze_encount_info_listCount];
			gameManagerComponent.analyze_encount_info_npc_id = new int[analyze_encount_info_listCount];
			gameManagerComponent.analyze_encount_info_npc_level = new int[analyze_encount_info_listCount];
			for(int i=0; i<analyze_encount_info_listCount; i++)
			{
				// A null element is skipped, leaving 0 or null at its index in every array.
				Dictionary<string, object> item1 = (Dictionary<string, object>)analyze_encount_info_list[i];
				if (item1 != null) {
					// Fields kept in long arrays pass (long)0 so that the value type matches; the
					// int fields below pass a plain 0.
					gameManagerComponent.analyze_encount_info_analyze_encount_uniq_id[i] = getElement (item1, "analyze_encount_uniq_id", (long)0);
					// encount_date is decoded through EncodeAes.DecryptURLString, while end_time
					// is stored as the raw long from the response.
					gameManagerComponent.analyze_encount_info_encount_date[i] = EncodeAes.DecryptURLString(getElement (item1, "encount_date", null));
					gameManagerComponent.analyze_encount_info_end_time[i] = getElement (item1, "end_time", (long)0);
					gameManagerComponent.analyze_encount_info_analyze_id[i] = getElement (item1, "analyze_id", 0);
					gameManagerComponent.analyze_encount_info_npc_id[i] = getElement (item1, "npc_id", 0);
					gameManagerComponent.analyze_encount_info_npc_level[i] = getElement (item1, "npc_level", 0);
				}
			}
		}
	}

	/// <summary>
	/// 解析傭兵出会い情報リストの追加リクエストをセット
	/// </summary>
	/// <param name="analyze_encount_info_list">Analyze_encount_info_list.</param>
	private void setAddAnalyzeEncountInfoList(IList analyze_encount_info_list)
	{
		// Uses the same element layout as setAnalyzeEncountInfoList but writes the separate
		// add_analyze_encount_info_* arrays. Storing the full list and this added list never
		// overwrites the other one.
		if(analyze_encount_info_list != null)
		{
			// The six add_ arrays are reallocated together and share this length. A null list
			// keeps whatever the previous call stored.
			int analyze_encount_info_listCount = analyze_encount_info_list.Count;
			gameManagerComponent.add_analyze_encount_info_analyze_encount_uniq_id = new long[analyze_encount_info_listCount];
			gameManagerComponent.add_analyze_encount_info_encount_date = new string[analyze_encount_info_listCount];
			gameManagerComponent.add_analyze_encount_info_end_time = new long[analyze_encount_info_listCount];
			gameManagerComponent.add_analyze_encount_info_analyze_id = new int[analyze_encount_info_listCount];
			gameManagerComponent.add_analyze_encount_info_npc_id = new int[analyze_encount_info_listCount];
			gameManagerComponent.add_analyze_encount_info_npc_level = new int[analyze_encount_info_listCount];
			for(int i=0; i<analyze_encount_info_listCount; i++)
			{
				// As in the full list, a null element leaves 0 or null at its index.
				Dictionary<string, object> item1 = (Dictionary<string, object>)analyze_encount_info_list[i];
				if(item1 != null)
				{
					gameManagerComponent.add_analyze_encount_info_analyze_encount_uniq_id[i] = getElement(item1, "analyze_encount_uniq_id", (long)0);
					// The date is decoded the same way as in the full encounter list, so both
					// lists hold comparable strings.
					gameManagerComponent.add_analyze_encount_info_encount_date[i] = EncodeAes.DecryptURLString(getElement(item1, "encount_date", null));
					gameManagerComponent.add_analyze_encount_info_end_time[i] = getElement(item1, "end_time", (long)0);
					gameManagerComponent.add_analyze_encount_info_analyze_id[i] = getElement(item1, "analyze_id", 0);
					gameManagerComponent.add_analyze_encount_info_npc_id[i] = getElement(item1, "npc_id", 0);
					gameManagerComponent.add_analyze_encount_info_npc_level[i] = getElement(item1, "npc_level", 0);
				}
			}
		}
	}

	/// <summary>
	/// 解析傭兵出会い情報リストの削除リクエストをセット
	/// </summary>
	/// <param name="analyze_encount_info_list">Analyze_encount_info_list.</param>
	private void setRemoveAnalyzeEncountInfoList(IList analyze_encount_info_list)
	{
		// A null list keeps the earlier remove_analyze_encount_uniq_id_list.
		if(analyze_encount_info_list != null)
		{
			int analyze_encount_info_listCount = analyze_encount_info_list.Count;
			// This list carries only bare uniq ids rather than dictionaries. They are the values
			// found under analyze_encount_uniq_id in the other encounter lists.
			gameManagerComponent.remove_analyze_encount_uniq_id_list = new long[analyze_encount_info_listCount];
			for(int i=0; i<analyze_encount_info_listCount; i++)
			{
				// The element is unboxed directly with no null check, so every element must be a
				// boxed long. A null element throws NullReferenceException, and any other boxed
				// type throws InvalidCastException.
				gameManagerComponent.remove_analyze_encount_uniq_id_list[i] = (long)analyze_encount_info_list[i];
			}
		}
	}

	/// <summary>
	/// 解析完了情報リストをセット
	/// </summary>
	/// <param name="analyze_receive_info_list">Analyze_receive_info_list.</param>
	private void setAnalyzeReceiveInfoList(IList analyze_receive_info_list)
	{
		// A null list keeps the earlier analyze_receive_info_* arrays. A non-null one replaces
		// every one of them at once, encounter fields and encountered-player fields alike.
		if(analyze_receive_info_list != null)
		{
			// Each index pairs one finished encounter with the summary of the player tied to it,
			// so both halves of a record share one position.
			int analyze_receive_info_listCount = analyze_receive_info_list.Count;
			gameManagerComponent.analyze_receive_info_analyze_encount_uniq_id = new long[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_date = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_end_time = new long[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_analyze_id = new int[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_npc_id = new int[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_npc_level = new int[analyze_receive_info_listCount];
			// The encount_player_summary_info arrays are filled from the JSON key
			// player_summary_info, even though their field names carry an extra encount prefix.
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_native_user_id = new long[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_player_id = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_name = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_level = new int[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_is_level_plus = new int[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_title_id = new int[analyze_receive_info_listCount];
			// Jagged array: inner arrays are built per entry below and remain null when
			// avatar_parts_id_list is null.
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_parts_id_list = new int[analyze_receive_info_listCount][];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_is_npc = new int[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_last_play_time = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_1 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_2 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_3 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_1 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_2 = new string[analyze_receive_info_listCount];
			gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_3 = new string[analyze_receive_info_listCount];
			for(int i=0; i<analyze_receive_info_listCount; i++)
			{
				// A null element is skipped and leaves defaults at its index.
				Dictionary<string, object> item1 = (Dictionary<string, object>)analyze_receive_info_list[i];
				if (item1 != null) {
					gameManagerComponent.analyze_receive_info_analyze_encount_uniq_id[i] = getElement (item1, "analyze_encount_uniq_id", (long)0);
					// encount_date is decoded, matching the other encounter lists.
					gameManagerComponent.analyze_receive_info_encount_date[i] = EncodeAes.DecryptURLString(getElement (item1, "encount_date", null));
					gameManagerComponent.analyze_receive_info_end_time[i] = getElement (item1, "end_time", (long)0);
					gameManagerComponent.analyze_receive_info_analyze_id[i] = getElement (item1, "analyze_id", 0);
					gameManagerComponent.analyze_receive_info_npc_id[i] = getElement (item1, "npc_id", 0);
					gameManagerComponent.analyze_receive_info_npc_level[i] = getElement (item1, "npc_level", 0);
					// Read with the indexer, so the key must be present. Unlike the friend search,
					// the six encounter fields above are already stored before this check, so a
					// null player summary still leaves a usable encounter record.
					Dictionary<string, object> item2 = (Dictionary<string, object>)item1 ["player_summary_info"];
					if (item2 != null) {
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_native_user_id[i] = getElement (item2, "native_user_id", (long)0);
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_player_id[i] = getElement (item2, "player_id", null);
						// The player name is decoded, while player_id is kept as received.
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_name[i] = EncodeAes.DecryptURLString(getElement (item2, "name", null));
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_level[i] = getElement (item2, "level", 0);
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_is_level_plus[i] = getElement (item2, "is_level_plus", 0);
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_title_id[i] = getElement (item2, "title_id", 0);
						IList item3 = (IList)item2 ["avatar_parts_id_list"];
						if (item3 != null) {
							{
								int avatar_parts_id_listCount = item3.Count;
								// Inner length matches the server's part list for this entry
								// alone.
								gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_parts_id_list [i] = new int[avatar_parts_id_listCount];
								for(int j=0; j<avatar_parts_id_listCount; j++)
								{
									// Same unboxing rule as the friend search: each part id must
									// be a boxed long before it is narrowed to int.
									gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_parts_id_list[i][j] = (int)((long)item3[j]);
								}
							}
						}
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_is_npc[i] = getElement (item2, "is_npc", 0);
						// Decoded the same way as the name.
						gameManagerComponent.analyze_receive_info_encount_player_summary_info_last_play_time[i] = EncodeAes.DecryptURLString(getElement (item2, "last_play_time", null));
						// The key avatar_image_path_info must exist. A null value leaves this
						// entry's nine image path slots null.
						Dictionary<string, object> item4 = (Dictionary<string, object>)item2 ["avatar_image_path_info"];
						if (item4 != null) {
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_1[i] = getElement (item4, "avatar_image_path_full_1", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_2[i] = getElement (item4, "avatar_image_path_full_2", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_full_3[i] = getElement (item4, "avatar_image_path_full_3", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_1[i] = getElement (item4, "avatar_image_path_duel_1", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_2[i] = getElement (item4, "avatar_image_path_duel_2", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_duel_3[i] = getElement (item4, "avatar_image_path_duel_3", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_1[i] = getElement (item4, "avatar_image_path_list_1", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_2[i] = getElement (item4, "avatar_image_path_list_2", null);
							gameManagerComponent.analyze_receive_info_encount_player_summary_info_avatar_image_path_info_avatar_image_path_list_3[i] = getElement (item4, "avatar_image_path_list_3", null);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// プレイヤーポイント一覧をセット
	/// </summary>
	private void setUpdatePlayerPointList(IList player_point_list)
	{
		// A null list skips both the UpdatePlayerPoint call and the reallocation, so the arrays
		// held now remain as they are.
		if(player_point_list != null)
		{
			// A non-null update_player_point_type is taken as the sign that an earlier batch is
			// still stored. UpdatePlayerPoint is called while those old arrays are still assigned,
			// before the reassignment just below replaces them.
			if(gameManagerComponent.update_player_point_type != null)
			{
				gameManagerComponent.UpdatePlayerPoint();
			}
			// Three parallel arrays, one slot per point entry. For example, four entries give
			// type, amount and update_time arrays of length four.
			int player_point_listCount = player_point_list.Count;
			gameManagerComponent.update_player_point_type = new int[player_point_listCount];
			gameManagerComponent.update_player_point_amount = new long[player_point_listCount];
			gameManagerComponent.update_player_point_update_time = new long[player_point_listCount];
			for(int i=0; i<player_point_listCount; i++)
			{
				// There is no per-element null check here, unlike the encounter lists. Each
				// element is cast and passed straight to getElement, so every entry must be a
				// dictionary.
				Dictionary<string, object> item = (Dictionary<string, object>)player_point_list[i];
				// type is read as int, while amount and update_time are read as long with a
				// (long)0 default.
				gameManagerComponent.update_player_point_type[i] = getElement(item, "type", 0);
				gameManagerComponent.update_player_point_amount[i] = getElement(item, "amount", (long)0);
				gameManagerComponent.update_player_point_update_time[i] = getElement(item, "update_time", (long)0);
			}
		}
	}

	/// <summary>
	/// アプリ内購入一覧をセット
	/// </summary>
	private void setBillingProductInfoList(IList billing_product_info_list)
	{
		// A null list keeps the earlier product arrays; a non-null one replaces all seven.
		if(billing_product_info_list != null)
		{
			// Index i across the seven billing_product_info_* arrays describes one product, in the
			// order the server sent them.
			int billing_product_info_listCount = billing_product_info_list.Count;
			gameManagerComponent.billing_product_info_billing_device_type = new int[billing_product_info_listCount];
			gameManagerComponent.billing_product_info_product_id = new string[billing_product_info_listCount];
			gameManagerComponent.billing_product_info_price = new int[billing_product_info_listCount];
			gameManagerComponent.billing_product_info_paid_coins = new int[billing_product_info_listCount];
			gameManagerComponent.billing_product_info_free_coins = new int[billing_product_info_listCount];
			gameManagerComponent.billing_product_info_name = new string[billing_product_info_listCount];
			gameManagerComponent.billing_product_info_explain = new string[billing_product_info_listCount];
			for(int i=0; i<billing_product_info_listCount; i++)
			{
				// As with the point list, there is no null check per element, so each entry must
				// be a dictionary.
				Dictionary<string, object> item = (Dictionary<string, object>)billing_product_info_list[i];
				gameManagerComponent.billing_product_info_billing_device_type[i] = getElement(item, "billing_device_type", 0);
				// product_id is stored as received; no EncodeAes decoding is applied anywhere in
				// this method.
				gameManagerComponent.billing_product_info_product_id[i] = getElement(item, "product_id", null);
				// price and both coin counts are read as int, unlike the long amounts used for
				// player points.
				gameManagerComponent.billing_product_info_price[i] = getElement(item, "price", 0);
				gameManagerComponent.billing_product_info_paid_coins[i] = getElement(item, "paid_coins", 0);
				gameManagerComponent.billing_product_info_free_coins[i] = getElement(item, "free_coins", 0);
				// name and explain are plain strings here, not decoded as player names are.
				gameManagerComponent.billing_product_info_name[i] = getElement(item, "name", null);
				gameManagerComponent.billing_product_info_explain[i] = getElement(item, "explain", null);
			}
		}
	}

	/// <summary>
	/// ポップアップ情報一覧をセット
	/// </summary>
	private void setInfoPopupInfoList(IList info_popup_info_list)
	{
		// A null list keeps the earlier popup arrays.
		if(info_popup_info_list != null)
		{
			// Two parallel arrays: index i pairs an info_id with its url.
			int info_popup_info_listCount = info_popup_info_list.Count;
			gameManagerComponent.info_popup_info_info_id = new int[info_popup_info_listCount];
			gameManagerComponent.info_popup_info_url = new string[info_popup_info_listCount];
			for(int i=0; i<info_popup_info_listCount; i++)
			{
				// Elements are cast without a null check, so each must be a dictionary.
				Dictionary<string, object> item = (Dictionary<string, object>)info_popup_info_list[i];
				gameManagerComponent.info_popup_info_info_id[i] = getElement(item, "info_id", 0);
				gameManagerComponent.info_popup_info_url[i] = getElement(item, "url", null);
			}
		}
	}

	/// <summary>
	/// バナー情報一覧をセット
	/// </summary>
	private void setInfoBannerInfoList(IList info_banner_info_list)
	{
		// A null list keeps the earlier banner arrays.
		if(info_banner_info_list != null)
		{
			// Three parallel arrays sharing one index per banner.
			int info_banner_info_listCount = info_banner_info_list.Count;
			gameManagerComponent.info_banner_info_info_id = new int[info_banner_info_listCount];
			gameManagerComponent.info_banner_info_banner_url = new string[info_banner_info_listCount];
			gameManagerComponent.info_banner_info_url = new string[info_banner_info_listCount];
			for(int i=0; i<info_banner_info_listCount; i++)
			{
				// No null check per element; each entry must be a dictionary.
				Dictionary<string, object> item = (Dictionary<string, object>)info_banner_info_list[i];
				gameManagerComponent.info_banner_info_info_id[i] = getElement(item, "info_id", 0);
				// banner_url and url are separate keys, and both are stored as received.
				gameManagerComponent.info_banner_info_banner_url[i] = getElement(item, "banner_url", null);
				gameManagerComponent.info_banner_info_url[i] = getElement(item, "url", null);
			}
		}
	}

	/// <summary>
	/// ソウルカードショップ商品リストをセット
	/// </summary>
	private void setSoulCardShopProductInfoList(IList soul_card_shop_product_info_list)
	{
		// A null list keeps the earlier shop arrays.
		if(soul_card_shop_product_info_list != null)
		{
			// Three parallel arrays per product, sized to the list.
			int soul_card_shop_product_info_listCount = soul_card_shop_product_info_list.Count;
			gameManagerComponent.soul_card_shop_product_info_uniq_id = new long[soul_card_shop_product_info_listCount];
			gameManagerComponent.soul_card_shop_product_info_amount = new long[soul_card_shop_product_info_listCount];
			gameManagerComponent.soul_card_shop_product_info_price = new int[soul_card_shop_product_info_listCount];
			for(int i=0; i<soul_card_shop_product_info_listCount; i++)
			{
				// Each element must be a dictionary, since no null check precedes getElement.
				Dictionary<string, object> item = (Dictionary<string, object>)soul_card_shop_product_info_list[i];
				// uniq_id and amount are read as long, while price uses the int form.
				gameManagerComponent.soul_card_shop_product_info_uniq_id[i] = getElement(item, "uniq_id", (long)0);
				gameManagerComponent.soul_card_shop_product_info_amount[i] = getElement(item, "amount", (long)0);
				gameManagerComponent.soul_card_shop_product_info_price[i] = getElement(item, "price", 0);
			}
		}
	}

	/// <summary>
	/// オープン中イベント情報をセット
	/// </summary>
	private void setOpenEventInfo(Dictionary<string, object> open_event_info)
	{
		// Writes scalar fields, not arrays. A null argument keeps all five event groups as they
		// were.
		if(open_event_info != null)
		{
			// Each of the five sub-objects is read with the indexer, so all five keys must be
			// present. A null value skips only that one group, and the group keeps its previous
			// values rather than being reset.
			Dictionary<string, object> story_event_info = (Dictionary<string, object>)open_event_info["story_event_info"];
			if(story_event_info != null)
			{
				// Every group stores the same five fields: event_type, is_open, event_id,
				// image_url and end_time. is_open is kept as the int the server sent.
				gameManagerComponent.open_event_info_story_event_info_event_type = getElement(story_event_info, "event_type", 0);
				gameManagerComponent.open_event_info_story_event_info_is_open = getElement(story_event_info, "is_open", 0);
				gameManagerComponent.open_event_info_story_event_info_event_id = getElement(story_event_info, "event_id", 0);
				gameManagerComponent.open_event_info_story_event_info_image_url = getElement(story_event_info, "image_url", null);
				// end_time is read as long with a (long)0 default, matching the long fields used
				// for end times elsewhere.
				gameManagerComponent.open_event_info_story_event_info_end_time = getElement(story_event_info, "end_time", (long)0);
			}
			// Same pattern for the duel group, which is handled independently of the story group.
			Dictionary<string, object> duel_event_info = (Dictionary<string, object>)open_event_info["duel_event_info"];
			if(duel_event_info != null)
			{
				gameManagerComponent.open_event_info_duel_event_info_event_type = getElement(duel_event_info, "event_type", 0);
				gameManagerComponent.open_event_info_duel_event_info_is_open = getElement(duel_event_info, "is_open", 0);
				gameManagerComponent.open_event_info_duel_event_info_event_id = getElement(duel_event_info, "event_id", 0);
				gameManagerComponent.open_event_info_duel_event_info_image_url = getElement(duel_event_info, "image_url", null);
				gameManagerComponent.open_event_info_duel_event_info_end_time = getElement(duel_event_info, "end_time", (long)0);
			}
			// Same pattern for the card group.
			Dictionary<string, object> card_event_info = (Dictionary<string, object>)open_event_info["card_event_info"];
			if(card_event_info != null)
			{
				gameManagerComponent.open_event_info_card_event_info_event_type = getElement(card_event_info, "event_type", 0);
				gameManagerComponent.open_event_info_card_event_info_is_open = getElement(card_event_info, "is_open", 0);
				gameManagerComponent.open_event_info_card_event_info_event_id = getElement(card_event_info, "event_id", 0);
				gameManagerComponent.open_event_info_card_event_info_image_url = getElement(card_event_info, "image_url", null);
				gameManagerComponent.open_event_info_card_event_info_end_time = getElement(card_event_info, "end_time", (long)0);
			}
			// Same pattern for the gacha group.
			Dictionary<string, object> gacha_event_info = (Dictionary<string, object>)open_event_info["gacha_event_info"];
			if(gacha_event_info != null)
			{
				gameManagerComponent.open_event_info_gacha_event_info_event_type = getElement(gacha_event_info, "event_type", 0);
				gameManagerComponent.open_event_info_gacha_event_info_is_open = getElement(gacha_event_info, "is_open", 0);
				gameManagerComponent.open_event_info_gacha_event_info_event_id = getElement(gacha_event_info, "event_id", 0);
				gameManagerComponent.open_event_info_gacha_event_info_image_url = getElement(gacha_event_info, "image_url", null);
				gameManagerComponent.open_event_info_gacha_event_info_end_time = getElement(gacha_event_info, "end_time", (long)0);
			}
			// Same pattern for the shop group.
			Dictionary<string, object> shop_event_info = (Dictionary<string, object>)open_event_info["shop_event_info"];
			if(shop_event_info != null)
			{
				gameManagerComponent.open_event_info_shop_event_info_event_type = getElement(shop_event_info, "event_type", 0);
				gameManagerComponent.open_event_info_shop_event_info_is_open = getElement(shop_event_info, "is_open", 0);
				gameManagerComponent.open_event_info_shop_event_info_event_id = getElement(shop_event_info, "event_id", 0);
				gameManagerComponent.open_event_info_shop_event_info_image_url = getElement(shop_event_info, "image_url", null);
				gameManagerComponent.open_event_info_shop_event_info_end_time = getElement(shop_event_info, "end_time", (long)0);
			}
		}
	}

	/// <summary>
	/// 倍率情報をセット
	/// </summary>
	private void setMagnificationtInfo(Dictionary<string, object> magnificationt_info)
	{
		// A null argument leaves all three multiplier fields at their previous values.
		if(magnificationt_info != null)
		{
			// All three values are read as int with a 0 default.
			gameManagerComponent.magnificationt_info_duplicate_enhance_point = getElement(magnificationt_info, "duplicate_enhance_point", 0);
			gameManagerComponent.magnificationt_info_enhance_exp = getElement(magnificationt_info, "enhance_exp", 0);
			gameManagerComponent.magnificationt_info_player_exp = getElement(magnificationt_info, "player_exp", 0);
		}
	}

	/// <summary>
	/// 画像URL情報をセット
	/// </summary>
	private void setImageUrlInfo(Dictionary<string, object> image_url_info)
	{
		// A null argument keeps the earlier duel title image url.
		if(image_url_info != null)
		{
			// Stored as received, with no decoding.
			gameManagerComponent.image_url_info_duel_title_image_url = getElement(image_url_info, "duel_title_image_url", null);
		}
	}

	/// <summary>
	/// ランクマッチ交換ラインナップ情報一覧をセット
	/// </summary>
	private void setPvpArenaPointExchangeLineupInfoList(IList pvp_arena_point_exchange_lineup_info_list)
	{
		// A null list keeps the earlier lineup arrays; a non-null one replaces all ten together.
		if(pvp_arena_point_exchange_lineup_info_list != null)
		{
			// Ten parallel arrays, one index per lineup item, in list order.
			int pvp_arena_point_exchange_lineup_info_listCount = pvp_arena_point_exchange_lineup_info_list.Count;
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_lineup_uniq_id = new long[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_type = new int[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_id = new int[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_level = new int[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_amount = new long[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_price = new int[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_limit_type = new int[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_total_buyable_count = new long[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_remain_buyable_count = new long[pvp_arena_point_exchange_lineup_info_listCount];
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_sold_out_flag = new int[pvp_arena_point_exchange_lineup_info_listCount];
			for(int i=0; i<pvp_arena_point_exchange_lineup_info_listCount; i++)
			{
				// There is no null check per element, so every entry must be a dictionary.
				Dictionary<string, object> item = (Dictionary<string, object>)pvp_arena_point_exchange_lineup_info_list[i];
				// The lineup uniq id, amount and both buyable counts are read as long; the rest
				// are read as int.
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_lineup_uniq_id[i] = getElement(item, "pvp_arena_point_exchange_lineup_uniq_id", (long)0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_type[i] = getElement(item, "asset_type", 0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_asset_id[i] = getElement(item, "asset_id", 0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_level[i] = getElement(item, "level", 0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_amount[i] = getElement(item, "amount", (long)0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_price[i] = getElement(item, "price", 0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_limit_type[i] = getElement(item, "pvp_arena_point_exchange_limit_type", 0);
				// total_buyable_count and remain_buyable_count are stored side by side for each
				// item and are not compared or checked against each other here.
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_total_buyable_count[i] = getElement(item, "total_buyable_count", (long)0);
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_remain_buyable_count[i] = getElement(item, "remain_buyable_count", (long)0);
				// sold_out_flag is kept as the int the server sent, not turned into a bool.
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_sold_out_flag[i] = getElement(item, "sold_out_flag", 0);
			}
		}
	}

	#region 接続管理処理
	/// <summary>
	/// Returns true only when the isEndOfConnection flag is set and cid is absent from
	/// connectionIDList. For example, with the list {A, B} and the flag true, B gives false and C
	/// gives true. With the flag false, every cid gives false.
	/// </summary>
	public bool IsEndOfConnection(ConnectionID cid)
	{
		// Starts true and becomes false at the first matching entry. The break is safe because
		// later entries cannot change the result.
		bool bConnector = true;
		for(int i=0;i<this.connectionIDList.Length;i++)
		{
			if(this.connectionIDList[i] == cid)
			{
				bConnector = false;
				break;
			}
		}
		// Both conditions must hold, so a connection still listed counts as unfinished whatever
		// the flag says.
		return (this.isEndOfConnection && bConnector);
	}

	public bool IsConnectionSuccess()
	{
		// Returns the stored flag as is, with no check of its own.
		return this.isConnectionSuccess;
	}

	public int GetResultCode()
	{
		// Returns the stored resultCode unchanged; this method does not interpret it.
		return this.resultCode;
	}

	/// <summary>
	/// Writes only to PlayerPrefs and does not update the MyNativeUserId field. GetMyNativeUserId
	/// therefore keeps returning the field's value whenever that field is non-empty.
	/// </summary>
	public void SetMyNativeUserId(string userId)
	{
		PlayerPrefs.SetString("MyNativeUserId", userId);
		// Save writes PlayerPrefs to storage right away instead of waiting for the application to
		// quit.
		PlayerPrefs.Save();

		return;
	}

	/// <summary>
	/// Checks the in-memory MyNativeUserId first and falls back to the id saved in PlayerPrefs.
	/// </summary>
	public string GetMyNativeUserId()
    {
		string ret = null;
		// An empty string is treated like null, so it falls through to the PlayerPrefs lookup.
		if(MyNativeUserId != null && MyNativeUserId.Length > 0)
		{
			ret = MyNativeUserId;
		}
		else
		{
			// The literal string "null" is the default for a missing key. A missing key and a
			// stored "null" string both end with the method returning null.
			string userId = PlayerPrefs.GetString("MyNativeUserId", "null");
			if(userId != "null")
			{
				ret = userId;
			}
		}

		// May return null when neither source holds an id, so callers must check the result.
		return ret;
	}
	#endregion
}
