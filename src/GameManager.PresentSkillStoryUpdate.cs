/*
 * Merges newly received entries into the game state's stored records for presents, player skills,
 * story chapters and story sections. Each record set is kept as parallel arrays, one array per
 * column, where index i in every column describes the same entry. Every Update method first flags
 * which pending add entries are new by comparing keys with the stored entries. It then rebuilds
 * each stored column as the old entries followed by the flagged new ones, applies any pending
 * removals or field updates by key, and sets the pending arrays to null so the same batch is not
 * merged twice.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;

/// <summary>
/// ゲーム情報のManager
/// </summary>
public partial class GameManager
{
	#region プレゼント情報

	/// <summary>
	/// リストを更新か追加を判断して生成
	/// </summary>
	public void UpdatePresentInfo ()
	{
		// Scratch buffers shared by all columns of the same element type; each is cleared after
		// its ToArray so the next column starts empty.
		List<int> listInt = new List<int> ();
		List<long> listLong = new List<long> ();
		List<string> listString = new List<string> ();

		// replaceFlg[i] true means add entry i has no match among stored ids and will be appended;
		// it stays null when there is no pending add id array.
		bool[] replaceFlg = null;
		
		if (add_present_info_present_uniq_id != null) {
			replaceFlg = new bool[add_present_info_present_uniq_id.Length];
			for (int i = 0; i < replaceFlg.Length; i++) {
				replaceFlg [i] = true;
			}
		}
		
		// Example: stored ids [10, 20] and add ids [20, 30] give flags [false, true], so the
		// merged ids become [10, 20, 30]. The stored entry for 20 keeps its old column values and
		// the add entry for 20 is dropped rather than replacing it.
		if (present_info_present_uniq_id != null && add_present_info_present_uniq_id != null) {
			for (int i = 0; i < add_present_info_present_uniq_id.Length; i++) {
				for (int j = 0; j < present_info_present_uniq_id.Length; j++) {
					// Only stored ids are compared, not other add entries, so an id repeated
					// inside one add batch is appended each time it appears.
					if (add_present_info_present_uniq_id [i] == present_info_present_uniq_id [j]) {
						replaceFlg [i] = false;
						break;
					}
				}
			}
		}

		// present_info_present_uniq_id
		if (present_info_present_uniq_id != null) {
			// Existing entries are copied first and new ones appended after, so stored entries
			// keep their indices and the columns stay aligned.
			for (int i = 0; i < present_info_present_uniq_id.Length; i++) {
				listLong.Add (present_info_present_uniq_id [i]);
			}
		}
		present_info_present_uniq_id = null;
		if (add_present_info_present_uniq_id != null) {
			for (int i = 0; i < add_present_info_present_uniq_id.Length; i++) {
				// Add columns are filtered with flags built from the add id array, so every add
				// column must have the same length and order as that id array.
				if (replaceFlg [i]) {
					listLong.Add (add_present_info_present_uniq_id [i]);
				}
			}
		}
		add_present_info_present_uniq_id = null;
		// ToArray on an empty list yields an empty array, so after this step the column is never
		// null even if both sources were null. The removal loop below depends on that.
		present_info_present_uniq_id = listLong.ToArray ();
		listLong.Clear ();

		// present_info_asset_type
		if (present_info_asset_type != null) {
			for (int i = 0; i < present_info_asset_type.Length; i++) {
				listInt.Add (present_info_asset_type [i]);
			}
		}
		present_info_asset_type = null;
		if (add_present_info_asset_type != null) {
			for (int i = 0; i < add_present_info_asset_type.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_present_info_asset_type [i]);
				}
			}
		}
		add_present_info_asset_type = null;
		present_info_asset_type = listInt.ToArray ();
		listInt.Clear ();

		// present_info_asset_id
		if (present_info_asset_id != null) {
			for (int i = 0; i < present_info_asset_id.Length; i++) {
				listLong.Add (present_info_asset_id [i]);
			}
		}
		present_info_asset_id = null;
		if (add_present_info_asset_id != null) {
			for (int i = 0; i < add_present_info_asset_id.Length; i++) {
				if (replaceFlg [i]) {
					listLong.Add (add_present_info_asset_id [i]);
				}
			}
		}
		add_present_info_asset_id = null;
		present_info_asset_id = listLong.ToArray ();
		listLong.Clear ();

		// present_info_level
		if (present_info_level != null) {
			for (int i = 0; i < present_info_level.Length; i++) {
				listInt.Add (present_info_level [i]);
			}
		}
		present_info_level = null;
		if (add_present_info_level != null) {
			for (int i = 0; i < add_present_info_level.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_present_info_level [i]);
				}
			}
		}
		add_present_info_level = null;
		present_info_level = listInt.ToArray ();
		listInt.Clear ();

		// present_info_asset_amount
		if (present_info_asset_amount != null) {
			for (int i = 0; i < present_info_asset_amount.Length; i++) {
				listLong.Add (present_info_asset_amount [i]);
			}
		}
		present_info_asset_amount = null;
		if (add_present_info_asset_amount != null) {
			for (int i = 0; i < add_present_info_asset_amount.Length; i++) {
				if (replaceFlg [i]) {
					listLong.Add (add_present_info_asset_amount [i]);
				}
			}
		}
		add_present_info_asset_amount = null;
		present_info_asset_amount = listLong.ToArray ();
		listLong.Clear ();

		// present_info_message
		if (present_info_message != null) {
			for (int i = 0; i < present_info_message.Length; i++) {
				listString.Add (present_info_message [i]);
			}
		}
		present_info_message = null;
		if (add_present_info_message != null) {
			for (int i = 0; i < add_present_info_message.Length; i++) {
				if (replaceFlg [i]) {
					listString.Add (add_present_info_message [i]);
				}
			}
		}
		add_present_info_message = null;
		present_info_message = listString.ToArray ();
		listString.Clear ();

		// present_info_sender_name
		if (present_info_sender_name != null) {
			for (int i = 0; i < present_info_sender_name.Length; i++) {
				listString.Add (present_info_sender_name [i]);
			}
		}
		present_info_sender_name = null;
		if (add_present_info_sender_name != null) {
			for (int i = 0; i < add_present_info_sender_name.Length; i++) {
				if (replaceFlg [i]) {
					listString.Add (add_present_info_sender_name [i]);
				}
			}
		}
		add_present_info_sender_name = null;
		present_info_sender_name = listString.ToArray ();
		listString.Clear ();

		// present_info_send_date
		if (present_info_send_date != null) {
			for (int i = 0; i < present_info_send_date.Length; i++) {
				listString.Add (present_info_send_date [i]);
			}
		}
		present_info_send_date = null;
		if (add_present_info_send_date != null) {
			for (int i = 0; i < add_present_info_send_date.Length; i++) {
				if (replaceFlg [i]) {
					listString.Add (add_present_info_send_date [i]);
				}
			}
		}
		add_present_info_send_date = null;
		present_info_send_date = listString.ToArray ();
		listString.Clear ();
		
		// present_info_expire_date
		if (present_info_expire_date != null) {
			for (int i = 0; i < present_info_expire_date.Length; i++) {
				listString.Add (present_info_expire_date [i]);
			}
		}
		present_info_expire_date = null;
		if (add_present_info_expire_date != null) {
			for (int i = 0; i < add_present_info_expire_date.Length; i++) {
				if (replaceFlg [i]) {
					listString.Add (add_present_info_expire_date [i]);
				}
			}
		}
		add_present_info_expire_date = null;
		present_info_expire_date = listString.ToArray ();
		listString.Clear ();
		
		// present_info_expire_time
		if (present_info_expire_time != null) {
			for (int i = 0; i < present_info_expire_time.Length; i++) {
				listLong.Add (present_info_expire_time [i]);
			}
		}
		present_info_expire_time = null;
		if (add_present_info_expire_time != null) {
			for (int i = 0; i < add_present_info_expire_time.Length; i++) {
				if (replaceFlg [i]) {
					listLong.Add (add_present_info_expire_time [i]);
				}
			}
		}
		add_present_info_expire_time = null;
		present_info_expire_time = listLong.ToArray ();
		listLong.Clear ();

		// プレゼント受取更新
		if (remove_present_uniq_id_list != null) {
			for (int i = 0; i < remove_present_uniq_id_list.Length; i++) {
				// The search runs over the arrays as shrunk by earlier removals, so j always
				// indexes the current columns.
				for (int j = 0; j < present_info_present_uniq_id.Length; j++) {
					if (remove_present_uniq_id_list [i] == present_info_present_uniq_id [j]) {
						// A column is rebuilt without index j by copying it into a list, removing
						// j and converting back; all ten columns must drop the same j.
						listLong = new List<long> (present_info_present_uniq_id);
						listLong.RemoveAt (j);
						present_info_present_uniq_id = listLong.ToArray ();
						listLong.Clear ();
						listLong = null;
					
						listInt = new List<int> (present_info_asset_type);
						listInt.RemoveAt (j);
						present_info_asset_type = listInt.ToArray ();
						listInt.Clear ();
						listInt = null;
					
						listLong = new List<long> (present_info_asset_id);
						listLong.RemoveAt (j);
						present_info_asset_id = listLong.ToArray ();
						listLong.Clear ();
						listLong = null;
					
						listInt = new List<int> (present_info_level);
						listInt.RemoveAt (j);
						present_info_level = listInt.ToArray ();
						listInt.Clear ();
						listInt = null;
					
						listLong = new List<long> (present_info_asset_amount);
						listLong.RemoveAt (j);
						present_info_asset_amount = listLong.ToArray ();
						listLong.Clear ();
						listLong = null;
					
						listString = new List<string> (present_info_message);
						listString.RemoveAt (j);
						present_info_message = listString.ToArray ();
						listString.Clear ();
						listString = null;
					
						listString = new List<string> (present_info_sender_name);
						listString.RemoveAt (j);
						present_info_sender_name = listString.ToArray ();
						listString.Clear ();
						listString = null;
					
						listString = new List<string> (present_info_send_date);
						listString.RemoveAt (j);
						present_info_send_date = listString.ToArray ();
						listString.Clear ();
						listString = null;
					
						listString = new List<string> (present_info_expire_date);
						listString.RemoveAt (j);
						present_info_expire_date = listString.ToArray ();
						listString.Clear ();
						listString = null;
					
						listLong = new List<long> (present_info_expire_time);
						listLong.RemoveAt (j);
						present_info_expire_time = listLong.ToArray ();
						listLong.Clear ();
						listLong = null;
						
						// Only the first entry with this id is removed; an id with no match leaves
						// every column unchanged.
						break;
					}
				}
			}
			// The removal list is cleared only inside this branch, after all its ids have been
			// processed.
			remove_present_uniq_id_list = null;
		}
				
		// The receive arrays are not read here; they are only set to null, together with the
		// merged add arrays.
		receive_present_info_present_uniq_id = null;
		receive_present_info_asset_type = null;
		receive_present_info_asset_id = null;
		receive_present_info_level = null;
		receive_present_info_asset_amount = null;
		receive_present_info_message = null;
		receive_present_info_sender_name = null;
		receive_present_info_send_date = null;
		receive_present_info_expire_date = null;
		receive_present_info_expire_time = null;
		
		listInt = null;
		listLong = null;
		listString = null;
	}

	#endregion
	#region スキル獲得情報

	/// <summary>
	/// スキルリストを更新か追加を判断して生成
	/// </summary>
	public void UpdatePlayerSkillInfo ()
	{
		// listInt2 collects the per-skill int[] parameter rows; the rows are stored by reference,
		// not copied element by element.
		List<int> listInt = new List<int> ();
		List<int[]> listInt2 = new List<int[]> ();
		List<long> listLong = new List<long> ();

		bool[] replaceFlg = null;
		
		if (add_player_skill_info_player_skill_id != null) {
			replaceFlg = new bool[add_player_skill_info_player_skill_id.Length];
			for (int i = 0; i < replaceFlg.Length; i++) {
				replaceFlg [i] = true;
			}
		}

		// New skills are detected by skill id, not by the unique id column. Example: stored skill
		// ids [5] and add skill ids [5, 7] give flags [false, true], so only the second add
		// entry's uniq id, level, parameters, evaluation and is_new are appended.
		if (player_skill_info_player_skill_id != null && add_player_skill_info_player_skill_id != null) {
			for (int i = 0; i < add_player_skill_info_player_skill_id.Length; i++) {
				for (int j = 0; j < player_skill_info_player_skill_id.Length; j++) {
					if (add_player_skill_info_player_skill_id [i] == player_skill_info_player_skill_id [j]) {
						replaceFlg [i] = false;
						break;
					}
				}
			}
		}

		// player_skill_info_player_skill_uniq_id
		if (player_skill_info_player_skill_uniq_id != null) {
			// The uniq id column is filtered with flags derived from skill ids, so its add array
			// must line up index by index with the add skill id array.
			for (int i = 0; i < player_skill_info_player_skill_uniq_id.Length; i++) {
				listLong.Add (player_skill_info_player_skill_uniq_id [i]);
			}
		}
		player_skill_info_player_skill_uniq_id = null;
		if (add_player_skill_info_player_skill_uniq_id != null) {
			for (int i = 0; i < add_player_skill_info_player_skill_uniq_id.Length; i++) {
				if (replaceFlg [i]) {
					listLong.Add (add_player_skill_info_player_skill_uniq_id [i]);
				}
			}
		}
		add_player_skill_info_player_skill_uniq_id = null;
		player_skill_info_player_skill_uniq_id = listLong.ToArray ();
		listLong.Clear ();

		// player_skill_info_player_skill_id
		if (player_skill_info_player_skill_id != null) {
			for (int i = 0; i < player_skill_info_player_skill_id.Length; i++) {
				listInt.Add (player_skill_info_player_skill_id [i]);
			}
		}
		player_skill_info_player_skill_id = null;
		if (add_player_skill_info_player_skill_id != null) {
			for (int i = 0; i < add_player_skill_info_player_skill_id.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_player_skill_info_player_skill_id [i]);
				}
			}
		}
		add_player_skill_info_player_skill_id = null;
		player_skill_info_player_skill_id = listInt.ToArray ();
		listInt.Clear ();

		// player_skill_info_level
		if (player_skill_info_level != null) {
			for (int i = 0; i < player_skill_info_level.Length; i++) {
				listInt.Add (player_skill_info_level [i]);
			}
		}
		player_skill_info_level = null;
		if (add_player_skill_info_level != null) {
			for (int i = 0; i < add_player_skill_info_level.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_player_skill_info_level [i]);
				}
			}
		}
		add_player_skill_info_level = null;
		player_skill_info_level = listInt.ToArray ();
		listInt.Clear ();
		
		// player_skill_info_parameters
		if (player_skill_info_parameters != null) {
			// Parameter rows of existing skills are kept as they are; only rows for flagged new
			// skills are added.
			for (int i = 0; i < player_skill_info_parameters.Length; i++) {
				listInt2.Add (player_skill_info_parameters [i]);
			}
		}
		player_skill_info_parameters = null;
		if (add_player_skill_info_parameters != null) {
			for (int i = 0; i < add_player_skill_info_parameters.Length; i++) {
				if (replaceFlg [i]) {
					listInt2.Add (add_player_skill_info_parameters [i]);
				}
			}
		}
		add_player_skill_info_parameters = null;
		player_skill_info_parameters = listInt2.ToArray ();
		listInt2.Clear ();
		
		// player_skill_info_evaluation
		if (player_skill_info_evaluation != null) {
			for (int i = 0; i < player_skill_info_evaluation.Length; i++) {
				listInt.Add (player_skill_info_evaluation [i]);
			}
		}
		player_skill_info_evaluation = null;
		if (add_player_skill_info_evaluation != null) {
			for (int i = 0; i < add_player_skill_info_evaluation.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_player_skill_info_evaluation [i]);
				}
			}
		}
		add_player_skill_info_evaluation = null;
		player_skill_info_evaluation = listInt.ToArray ();
		listInt.Clear ();

		// player_skill_info_is_new
		if (player_skill_info_is_new != null) {
			for (int i = 0; i < player_skill_info_is_new.Length; i++) {
				listInt.Add (player_skill_info_is_new [i]);
			}
		}
		player_skill_info_is_new = null;
		if (add_player_skill_info_is_new != null) {
			for (int i = 0; i < add_player_skill_info_is_new.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_player_skill_info_is_new [i]);
				}
			}
		}
		add_player_skill_info_is_new = null;
		player_skill_info_is_new = listInt.ToArray ();
		listInt.Clear ();

		//レベル更新
		if(player_skill_level_player_skill_uniq_id != null){
			for(int i = 0;i < player_skill_level_player_skill_uniq_id.Length;i++){
				for(int j = 0;j < player_skill_info_player_skill_uniq_id.Length;j++){
					if(player_skill_level_player_skill_uniq_id[i] == player_skill_info_player_skill_uniq_id[j]){
						// Only the level at the first matching index is overwritten; an unknown
						// unique id is ignored.
						player_skill_info_level[j] = player_skill_level_level[i];
						break;
					}
				}
			}

			player_skill_level_player_skill_uniq_id = null;
			player_skill_level_level = null;
		}

		//重複分の処理
		duplicate_player_skill_id_list = null;

		listInt = null;
		listInt2 = null;
		listLong = null;
	}

	#endregion
	#region ストーリーチャプター情報

	/// <summary>
	/// チャプターリストを更新か追加を判断して生成
	/// </summary>
	public void UpdateChapterInfo ()
	{
		List<int> listInt = new List<int> ();
		List<string> listString = new List<string> ();
		
		// 入れ替えフラグ
		bool[] replaceFlg = null;
		// Flags start true, so every add chapter is treated as new unless its chapter id is
		// already stored.
		if (add_story_chapter_info_chapter_id != null) {
			replaceFlg = new bool[add_story_chapter_info_chapter_id.Length];
			for (int i = 0; i < replaceFlg.Length; i++) {
				replaceFlg [i] = true;
			}
		}
		
		// Chapters are matched on chapter id alone; a matching add entry is dropped and the stored
		// chapter's fields stay as they were.
		if (story_chapter_info_chapter_id != null && add_story_chapter_info_chapter_id != null) {
			for (int i = 0; i < add_story_chapter_info_chapter_id.Length; i++) {
				for (int j = 0; j < story_chapter_info_chapter_id.Length; j++) {
					if (add_story_chapter_info_chapter_id [i] == story_chapter_info_chapter_id [j]) {
						replaceFlg [i] = false;
						break;
					}
				}
			}
		}


		// story_chapter_info_chapter_id	
		if (story_chapter_info_chapter_id != null) {
			for (int i = 0; i < story_chapter_info_chapter_id.Length; i++) {
				listInt.Add (story_chapter_info_chapter_id [i]);
			}
		}
		story_chapter_info_chapter_id = null;
		if (add_story_chapter_info_chapter_id != null) {
			for (int i = 0; i < add_story_chapter_info_chapter_id.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_chapter_info_chapter_id [i]);
				}
			}
		}
		add_story_chapter_info_chapter_id = null;
		story_chapter_info_chapter_id = listInt.ToArray ();
		listInt.Clear ();	

		// story_chapter_info_is_new
		if (story_chapter_info_is_new != null) {
			for (int i = 0; i < story_chapter_info_is_new.Length; i++) {
				listInt.Add (story_chapter_info_is_new [i]);
			}
		}
		story_chapter_info_is_new = null;
		if (add_story_chapter_info_is_new != null) {
			for (int i = 0; i < add_story_chapter_info_is_new.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_chapter_info_is_new [i]);
				}
			}
		}
		add_story_chapter_info_is_new = null;
		story_chapter_info_is_new = listInt.ToArray ();
		listInt.Clear ();	

		// story_chapter_info_chapter_type
		if (story_chapter_info_chapter_type != null) {
			for (int i = 0; i < story_chapter_info_chapter_type.Length; i++) {
				listInt.Add (story_chapter_info_chapter_type [i]);
			}
		}
		story_chapter_info_chapter_type = null;
		if (add_story_chapter_info_chapter_type != null) {
			for (int i = 0; i < add_story_chapter_info_chapter_type.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_chapter_info_chapter_type [i]);
				}
			}
		}
		add_story_chapter_info_chapter_type = null;
		story_chapter_info_chapter_type = listInt.ToArray ();
		listInt.Clear ();	

		// story_chapter_info_is_explain_page
		if (story_chapter_info_is_explain_page != null) {
			for (int i = 0; i < story_chapter_info_is_explain_page.Length; i++) {
				listInt.Add (story_chapter_info_is_explain_page [i]);
			}
		}
		story_chapter_info_is_explain_page = null;
		if (add_story_chapter_info_is_explain_page != null) {
			for (int i = 0; i < add_story_chapter_info_is_explain_page.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_chapter_info_is_explain_page [i]);
				}
			}
		}
		add_story_chapter_info_is_explain_page = null;

		// The explain page flag and the URL below are filtered with the same flags, keeping the
		// page flag and URL for one chapter at the same index.
		story_chapter_info_is_explain_page = listInt.ToArray ();
		listInt.Clear ();	

		// story_chapter_info_explain_page_url
		if (story_chapter_info_explain_page_url != null) {
			for (int i = 0; i < story_chapter_info_explain_page_url.Length; i++) {
				listString.Add (story_chapter_info_explain_page_url [i]);
			}
		}
		story_chapter_info_explain_page_url = null;
		if (add_story_chapter_info_explain_page_url != null) {
			for (int i = 0; i < add_story_chapter_info_explain_page_url.Length; i++) {
				if (replaceFlg [i]) {
					listString.Add (add_story_chapter_info_explain_page_url [i]);
				}
			}
		}
		add_story_chapter_info_explain_page_url = null;
		story_chapter_info_explain_page_url = listString.ToArray ();
		listString.Clear ();

		// 出現済みフラグ
		if (update_story_chapter_info_chapter_id != null) {
			for (int i = 0; i < update_story_chapter_info_chapter_id.Length; i++) {
				for (int j = 0; j < story_chapter_info_chapter_id.Length; j++) {
					if (update_story_chapter_info_chapter_id [i] == story_chapter_info_chapter_id [j]) {							
						// All four update columns are indexed by i, so they must line up with
						// update_story_chapter_info_chapter_id; the chapter id itself is never
						// changed.
						story_chapter_info_is_new [j] = update_story_chapter_info_is_new [i];//	int

						story_chapter_info_chapter_type [j] = update_story_chapter_info_chapter_type [i];//	int

						story_chapter_info_is_explain_page [j] = update_story_chapter_info_is_explain_page [i];//	int

						story_chapter_info_explain_page_url [j] = update_story_chapter_info_explain_page_url [i];//	string
								
						break;
					}
				}
			}
			
			// The update arrays are cleared only when an update id array was present.
			update_story_chapter_info_chapter_id = null;
			update_story_chapter_info_is_new = null;
			update_story_chapter_info_chapter_type = null;
			update_story_chapter_info_is_explain_page = null;
			update_story_chapter_info_explain_page_url = null;
		}

		listInt = null;
		listString = null;
	}

	#endregion
	#region ストーリーセクション情報

	/// <summary>
	/// Merges pending story sections into the stored section columns and then applies is_new and
	/// is_cleared updates, with each section keyed by chapter id plus section id.
	/// </summary>
	public void UpdateSectionInfo ()
	{
		List<int> listInt = new List<int> ();
		
		// 入れ替えフラグ
		bool[] replaceFlg = null;
		
		if (add_story_section_info_chapter_id != null) {
			replaceFlg = new bool[add_story_section_info_chapter_id.Length];
			for (int i = 0; i < replaceFlg.Length; i++) {
				replaceFlg [i] = true;
			}
		}
		
		if (story_section_info_chapter_id != null && add_story_section_info_chapter_id != null) {
			// Section ids are compared only when both the stored and the add section id arrays
			// exist; otherwise any section whose chapter id is already stored counts as a
			// duplicate.
			bool compareSection = add_story_section_info_section_id != null && story_section_info_section_id != null;
			for (int i = 0; i < add_story_section_info_chapter_id.Length; i++) {
				for (int j = 0; j < story_section_info_chapter_id.Length; j++) {
					// Example: stored pairs (1,1),(1,2) and add pairs (1,2),(1,3) with both
					// section arrays present give flags [false, true]; without section arrays,
					// both add entries would be dropped because chapter 1 exists.
					if (add_story_section_info_chapter_id [i] == story_section_info_chapter_id [j] && (!compareSection || add_story_section_info_section_id [i] == story_section_info_section_id [j])) {
						replaceFlg [i] = false;
						break;
					}
				}
			}
		}
		
		
		// story_section_info_chapter_id	
		if (story_section_info_chapter_id != null) {
			for (int i = 0; i < story_section_info_chapter_id.Length; i++) {
				listInt.Add (story_section_info_chapter_id [i]);
			}
		}
		story_section_info_chapter_id = null;
		if (add_story_section_info_chapter_id != null) {
			for (int i = 0; i < add_story_section_info_chapter_id.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_section_info_chapter_id [i]);
				}
			}
		}
		add_story_section_info_chapter_id = null;
		story_section_info_chapter_id = listInt.ToArray ();
		listInt.Clear ();	
		
		// story_section_info_section_id
		if (story_section_info_section_id != null) {
			for (int i = 0; i < story_section_info_section_id.Length; i++) {
				listInt.Add (story_section_info_section_id [i]);
			}
		}
		story_section_info_section_id = null;
		if (add_story_section_info_section_id != null) {
			for (int i = 0; i < add_story_section_info_section_id.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_section_info_section_id [i]);
				}
			}
		}
		add_story_section_info_section_id = null;
		story_section_info_section_id = listInt.ToArray ();
		listInt.Clear ();	
		
		// story_section_info_is_new
		if (story_section_info_is_new != null) {
			for (int i = 0; i < story_section_info_is_new.Length; i++) {
				listInt.Add (story_section_info_is_new [i]);
			}
		}
		story_section_info_is_new = null;
		if (add_story_section_info_is_new != null) {
			for (int i = 0; i < add_story_section_info_is_new.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_section_info_is_new [i]);
				}
			}
		}
		add_story_section_info_is_new = null;
		story_section_info_is_new = listInt.ToArray ();
		listInt.Clear ();	
		
		// story_section_info_is_cleared
		if (story_section_info_is_cleared != null) {
			for (int i = 0; i < story_section_info_is_cleared.Length; i++) {
				listInt.Add (story_section_info_is_cleared [i]);
			}
		}
		story_section_info_is_cleared = null;
		if (add_story_section_info_is_cleared != null) {
			for (int i = 0; i < add_story_section_info_is_cleared.Length; i++) {
				if (replaceFlg [i]) {
					listInt.Add (add_story_section_info_is_cleared [i]);
				}
			}
		}
		add_story_section_info_is_cleared = null;
		story_section_info_is_cleared = listInt.ToArray ();
		listInt.Clear ();	

		// 出現済みフラグ
		if (update_story_section_info_chapter_id != null) {
			for (int i = 0; i < update_story_section_info_chapter_id.Length; i++) {
				for (int j = 0; j < story_section_info_chapter_id.Length; j++) {
					// Unlike the duplicate check, an update always needs both chapter id and
					// section id to match, so update_story_section_info_section_id must be present
					// and aligned with the update chapter ids.
					if (update_story_section_info_chapter_id [i] == story_section_info_chapter_id [j] && update_story_section_info_section_id [i] == story_section_info_section_id [j]) {						

						story_section_info_is_new [j] = update_story_section_info_is_new [i];//	int

						story_section_info_is_cleared [j] = update_story_section_info_is_cleared [i];//	int
							
						break;
					}
				}
			}
			
			// Pending section updates are cleared only in this branch, after every update id has
			// been searched.
			update_story_section_info_chapter_id = null;
			update_story_section_info_section_id = null;
			update_story_section_info_is_new = null;
			update_story_section_info_is_cleared = null;
		}
		listInt = null;
	}

	#endregion
}
