/*
 * Copies battle data from parsed dictionaries, whose values arrive as objects with whole numbers
 * boxed as long, into flat fields on gameManagerComponent. Each method handles one section: the
 * opponent-style player summary, a result record, and lists of units, sp entries, boosters and
 * player skills. Each list becomes a set of parallel arrays, where index i in every array comes
 * from list entry i. The methods do not call each other and share only gameManagerComponent as
 * their target, so they can run in any order. A null section leaves earlier values in place,
 * except the player skill list, which clears its arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
	/// <summary>
	/// Scalar fields are read through getElement, where the type of the third argument (0L, 0 or a
	/// null string) selects the field's type. The name and last_play_time strings pass through
	/// EncodeAes.DecryptURLString before being stored.
	/// </summary>
	private void setBattlePlayerInfo(Dictionary<string, object> battle_player_info)
	{
		if(battle_player_info != null)
		{
			gameManagerComponent.player_summary_info_native_user_id = getElement(battle_player_info, "native_user_id", 0L);
			gameManagerComponent.player_summary_info_player_id = getElement(battle_player_info, "player_id", (string) null);
			gameManagerComponent.player_summary_info_name = EncodeAes.DecryptURLString(getElement(battle_player_info, "name", (string) null));
			gameManagerComponent.player_summary_info_level = getElement(battle_player_info, "level", 1);
			gameManagerComponent.player_summary_info_is_level_plus = getElement(battle_player_info, "is_level_plus", 0);
			gameManagerComponent.player_summary_info_title_id = getElement(battle_player_info, "title_id", 0);
			// The dictionary indexer is used here instead of getElement, so a missing
			// "avatar_parts_id_list" key throws KeyNotFoundException; a key present with a null
			// value only skips the block.
			IList avatar_parts_id_list = (IList) battle_player_info["avatar_parts_id_list"];
			// When the list is null the previous avatar parts array stays as it was.
			if(avatar_parts_id_list != null)
			{
				gameManagerComponent.player_summary_info_avatar_parts_id_list = new int[avatar_parts_id_list.Count];
				for(int i = 0; i < avatar_parts_id_list.Count; i++)
				{
					// Unboxing needs the stored object to be exactly a long; a boxed int or double
					// throws InvalidCastException. The narrowing to int is unchecked by default,
					// so 4294967297 becomes 1.
					gameManagerComponent.player_summary_info_avatar_parts_id_list[i] = (int) (long) avatar_parts_id_list[i];
				}
			}
			gameManagerComponent.player_summary_info_is_npc = getElement(battle_player_info, "is_npc", 0);
			gameManagerComponent.player_summary_info_last_play_time = EncodeAes.DecryptURLString(getElement(battle_player_info, "last_play_time", (string) null));
			// Same indexer rule as the avatar parts list: a missing key throws, while a null value
			// leaves all nine image path fields unchanged.
			Dictionary<string, object> avatar_image_path_info = (Dictionary<string, object>) battle_player_info["avatar_image_path_info"];
			if(avatar_image_path_info != null)
			{
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_full_1 = getElement(avatar_image_path_info, "avatar_image_path_full_1", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_full_2 = getElement(avatar_image_path_info, "avatar_image_path_full_2", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_full_3 = getElement(avatar_image_path_info, "avatar_image_path_full_3", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_duel_1 = getElement(avatar_image_path_info, "avatar_image_path_duel_1", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_duel_2 = getElement(avatar_image_path_info, "avatar_image_path_duel_2", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_duel_3 = getElement(avatar_image_path_info, "avatar_image_path_duel_3", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_list_1 = getElement(avatar_image_path_info, "avatar_image_path_list_1", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_list_2 = getElement(avatar_image_path_info, "avatar_image_path_list_2", (string) null);
				gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_list_3 = getElement(avatar_image_path_info, "avatar_image_path_list_3", (string) null);
			}
		}
	}

	/// <summary>
	/// A null result leaves the five counters from any earlier call in place.
	/// </summary>
	private void setBattlePlayerResult(Dictionary<string, object> battle_player_result)
	{
		if(battle_player_result != null)
		{
			gameManagerComponent.battle_player_result_native_user_id = getElement(battle_player_result, "native_user_id", 0L);
			gameManagerComponent.battle_player_result_score = getElement(battle_player_result, "score", 0L);
			gameManagerComponent.battle_player_result_win = getElement(battle_player_result, "win", 0L);
			gameManagerComponent.battle_player_result_lose = getElement(battle_player_result, "lose", 0L);
			gameManagerComponent.battle_player_result_match = getElement(battle_player_result, "match", 0L);
		}
	}

	/// <summary>
	/// The twelve arrays are reallocated on every call at the list's length. An empty list
	/// therefore yields zero-length arrays, replacing any earlier battle's data.
	/// </summary>
	private void setBattleUnitInfoList(IList battle_unit_info_list)
	{
		if(battle_unit_info_list != null)
		{
			int for_count = battle_unit_info_list.Count;
			gameManagerComponent.battle_unit_info_unit_uniq_id = new long[for_count];
			gameManagerComponent.battle_unit_info_unit_id = new int[for_count];
			gameManagerComponent.battle_unit_info_level = new int[for_count];
			gameManagerComponent.battle_unit_info_rarity = new int[for_count];
			gameManagerComponent.battle_unit_info_attr_id = new int[for_count];
			gameManagerComponent.battle_unit_info_race_id = new int[for_count];
			gameManagerComponent.battle_unit_info_level_up_type = new int[for_count];
			gameManagerComponent.battle_unit_info_ap = new int[for_count];
			gameManagerComponent.battle_unit_info_hp = new int[for_count];
			gameManagerComponent.battle_unit_info_front_atp = new int[for_count];
			gameManagerComponent.battle_unit_info_rear_atp = new int[for_count];
			gameManagerComponent.battle_unit_info_agility = new int[for_count];
			for(int i = 0; i < for_count; i++)
			{
				// The cast throws InvalidCastException if an entry is not a Dictionary<string,
				// object>.
				Dictionary<string, object> battle_unit_info = (Dictionary<string, object>) battle_unit_info_list[i];
				// A null entry leaves slot i at 0 in all twelve arrays, so a consumer cannot tell
				// it apart from a unit whose fields are all zero.
				if(battle_unit_info != null)
				{
					gameManagerComponent.battle_unit_info_unit_uniq_id[i] = getElement(battle_unit_info, "unit_uniq_id", 0L);
					gameManagerComponent.battle_unit_info_unit_id[i] = getElement(battle_unit_info, "unit_id", 0);
					gameManagerComponent.battle_unit_info_level[i] = getElement(battle_unit_info, "level", 0);
					gameManagerComponent.battle_unit_info_rarity[i] = getElement(battle_unit_info, "rarity", 0);
					gameManagerComponent.battle_unit_info_attr_id[i] = getElement(battle_unit_info, "attr_id", 0);
					gameManagerComponent.battle_unit_info_race_id[i] = getElement(battle_unit_info, "race_id", 0);
					gameManagerComponent.battle_unit_info_level_up_type[i] = getElement(battle_unit_info, "level_up_type", 0);
					gameManagerComponent.battle_unit_info_ap[i] = getElement(battle_unit_info, "ap", 0);
					gameManagerComponent.battle_unit_info_hp[i] = getElement(battle_unit_info, "hp", 0);
					gameManagerComponent.battle_unit_info_front_atp[i] = getElement(battle_unit_info, "front_atp", 0);
					gameManagerComponent.battle_unit_info_rear_atp[i] = getElement(battle_unit_info, "rear_atp", 0);
					gameManagerComponent.battle_unit_info_agility[i] = getElement(battle_unit_info, "agility", 0);
				}
			}
		}
	}

	/// <summary>
	/// Follows the same pattern as the unit list, with four parallel arrays instead of twelve.
	/// </summary>
	private void setBattleSpInfoList(IList battle_sp_info_list)
	{
		if(battle_sp_info_list != null)
		{
			int for_count = battle_sp_info_list.Count;
			gameManagerComponent.battle_sp_info_sp_uniq_id = new long[for_count];
			gameManagerComponent.battle_sp_info_sp_id = new int[for_count];
			gameManagerComponent.battle_sp_info_level = new int[for_count];
			gameManagerComponent.battle_sp_info_rarity = new int[for_count];
			for(int i = 0; i < for_count; i++)
			{
				// A non-dictionary entry throws here; a null entry leaves its slot at 0 in all
				// four arrays.
				Dictionary<string, object> battle_sp_info = (Dictionary<string, object>) battle_sp_info_list[i];
				if(battle_sp_info != null)
				{
					gameManagerComponent.battle_sp_info_sp_uniq_id[i] = getElement(battle_sp_info, "sp_uniq_id", 0L);
					gameManagerComponent.battle_sp_info_sp_id[i] = getElement(battle_sp_info, "sp_id", 0);
					gameManagerComponent.battle_sp_info_level[i] = getElement(battle_sp_info, "level", 0);
					gameManagerComponent.battle_sp_info_rarity[i] = getElement(battle_sp_info, "rarity", 0);
				}
			}
		}
	}

	/// <summary>
	/// Same pattern again; amount is stored as long while booster_id is narrowed to int.
	/// </summary>
	private void setBattleBoosterInfoList(IList battle_booster_info_list)
	{
		if(battle_booster_info_list != null)
		{
			int for_count = battle_booster_info_list.Count;
			gameManagerComponent.battle_booster_info_booster_uniq_id = new long[for_count];
			gameManagerComponent.battle_booster_info_booster_id = new int[for_count];
			gameManagerComponent.battle_booster_info_amount = new long[for_count];
			for(int i = 0; i < for_count; i++)
			{
				// A null entry leaves slot i at 0 in all three arrays.
				Dictionary<string, object> battle_booster_info = (Dictionary<string, object>) battle_booster_info_list[i];
				if(battle_booster_info != null)
				{
					gameManagerComponent.battle_booster_info_booster_uniq_id[i] = getElement(battle_booster_info, "booster_uniq_id", 0L);
					gameManagerComponent.battle_booster_info_booster_id[i] = getElement(battle_booster_info, "booster_id", 0);
					gameManagerComponent.battle_booster_info_amount[i] = getElement(battle_booster_info, "amount", 0L);
				}
			}
		}
	}

	/// <summary>
	/// Unlike the other list methods, a null list clears the skill arrays to null instead of
	/// keeping the previous values.
	/// </summary>
	private void setBattlePlayerSkillInfoList(IList battle_player_skill_info_list)
	{
		if(battle_player_skill_info_list != null)
		{
			int for_count = battle_player_skill_info_list.Count;
			gameManagerComponent.battle_player_skill_info_player_skill_uniq_id = new long[for_count];
			gameManagerComponent.battle_player_skill_info_player_skill_id = new int[for_count];
			// The outer array is jagged. Each row starts as null and is only filled when that
			// skill has a non-null "parameters" list, so consumers must check rows for null.
			gameManagerComponent.battle_player_skill_info_parameters = new int[for_count][];
			gameManagerComponent.battle_player_skill_info_evaluation = new int[for_count];
			gameManagerComponent.battle_player_skill_info_level = new int[for_count];
			for(int i = 0; i < for_count; i++)
			{
				Dictionary<string, object> battle_player_skill_info = (Dictionary<string, object>) battle_player_skill_info_list[i];
				if(battle_player_skill_info != null)
				{
					gameManagerComponent.battle_player_skill_info_player_skill_uniq_id[i] = getElement(battle_player_skill_info, "player_skill_uniq_id", 0L);
					gameManagerComponent.battle_player_skill_info_player_skill_id[i] = getElement(battle_player_skill_info, "player_skill_id", 0);
					// The indexer throws KeyNotFoundException if a skill entry has no "parameters"
					// key at all.
					IList parameters = (IList) battle_player_skill_info["parameters"];
					if(parameters != null)
					{
						gameManagerComponent.battle_player_skill_info_parameters[i] = new int[parameters.Count];
						for(int j = 0; j < parameters.Count; j++)
						{
							// The same exact-long unboxing and unchecked narrowing apply as for
							// the avatar parts.
							gameManagerComponent.battle_player_skill_info_parameters[i][j] = (int) (long) parameters[j];
						}
					}
					// A skill with a null "parameters" value still gets its evaluation and level
					// read, so its other slots are filled while its parameters row stays null.
					gameManagerComponent.battle_player_skill_info_evaluation[i] = getElement(battle_player_skill_info, "evaluation", 0);
					gameManagerComponent.battle_player_skill_info_level[i] = getElement(battle_player_skill_info, "level", 0);
				}
			}
		}
		else
		{
			// Readers of these arrays must handle null here, whereas an empty but non-null list
			// gives zero-length arrays.
			gameManagerComponent.battle_player_skill_info_player_skill_uniq_id = null;
			gameManagerComponent.battle_player_skill_info_player_skill_id = null;
			gameManagerComponent.battle_player_skill_info_parameters = null;
			gameManagerComponent.battle_player_skill_info_evaluation = null;
			gameManagerComponent.battle_player_skill_info_level = null;
		}
	}
}
