/*
 * Copies ranking and story progress data from parsed response lists into parallel arrays held on
 * gameManagerComponent. Each setter takes an IList whose entries are cast to Dictionary<string,
 * object>. If the list is null, the setter does nothing and the previous arrays stay as they were.
 * Otherwise it allocates fresh arrays sized to the list's Count and fills slot i from entry i
 * through getElement. Ranking player entries also carry nested lists, which are stored as jagged
 * arrays indexed by player and then by entry. The add and update variants for chapters and
 * sections first call a game manager update method when an earlier batch is still held, and only
 * then replace it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
	/// <summary>
	/// Fills three parallel arrays, one slot per list entry, so index i in each array describes the
	/// same high-score update. A null list leaves the old arrays in place, while an empty list
	/// replaces them with zero-length arrays.
	/// </summary>
	private void setRankingHighScoreUpdateInfoList(IList ranking_high_score_update_info_list)
	{
		if(ranking_high_score_update_info_list != null)
		{
			// Count is read once here, and the loop below relies on it, so the arrays are sized
			// exactly to the incoming list; for example, 3 entries give three arrays of length 3.
			int size = ranking_high_score_update_info_list.Count;
			gameManagerComponent.ranking_high_score_update_info_ranking_period_type = new int[size];
			gameManagerComponent.ranking_high_score_update_info_ranking_id = new int[size];
			gameManagerComponent.ranking_high_score_update_info_score = new long[size];
			

			for(int list_index=0;list_index<size;list_index++)
			{
				// A direct cast, so an entry that is not a Dictionary<string, object> throws
				// InvalidCastException here; only null entries get past it.
				Dictionary<string, object> element = (Dictionary<string, object>)ranking_high_score_update_info_list[list_index];

				if(element==null)
				{
					// A skipped entry keeps the new array's default of 0 in every array, and later
					// entries still land at their own index, so slots never shift.
					continue;
				}
				
				// The default literal passed to getElement (0, 0L, 0.0 or a null string) has the
				// same type as the destination array's elements.
				gameManagerComponent.ranking_high_score_update_info_ranking_period_type[list_index] = getElement(element, "ranking_period_type", 0);
				gameManagerComponent.ranking_high_score_update_info_ranking_id[list_index] = getElement(element, "ranking_id", 0);
				gameManagerComponent.ranking_high_score_update_info_score[list_index] = getElement(element, "score", 0L);
			}
		}
	}

	/// <summary>
	/// Rebuilds the full high-score table, one slot per ranked player, across many parallel arrays.
	/// Flat arrays hold the summary fields, score and rank. Jagged arrays hold the per-player unit,
	/// sp, booster and player-skill lists. Every outer array is allocated with the same size, so
	/// one list_index addresses the same player in all of them.
	/// </summary>
	private void setRankingPlayerInfoList(IList ranking_player_info_list)
	{
		if(ranking_player_info_list != null)
		{
			int size = ranking_player_info_list.Count;
			gameManagerComponent.ranking_high_score_info_native_user_id = new long[size];
			gameManagerComponent.ranking_high_score_info_player_id = new string[size];
			gameManagerComponent.ranking_high_score_info_name = new string[size];
			gameManagerComponent.ranking_high_score_info_level = new int[size];
			gameManagerComponent.ranking_high_score_info_is_level_plus = new int[size];
			gameManagerComponent.ranking_high_score_info_title_id = new int[size];
			// Only the outer level of each jagged array is created here. Inner arrays are created
			// later, and only for players whose matching list is present, so a reader must expect
			// null inner arrays.
			gameManagerComponent.ranking_high_score_info_avatar_parts_id_list = new int[size][];
			gameManagerComponent.ranking_high_score_info_is_npc = new int[size];
			gameManagerComponent.ranking_high_score_info_last_play_time = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_1 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_2 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_3 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_1 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_2 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_3 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_1 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_2 = new string[size];
			gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_3 = new string[size];
			gameManagerComponent.ranking_high_score_info_score = new long[size];
			gameManagerComponent.ranking_high_score_info_rank = new int[size];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_uniq_id = new long[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_level = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_rarity = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_attr_id = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_race_id = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_level_up_type = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_ap = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_hp = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_front_atp = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_rear_atp = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_unit_info_agility = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_uniq_id = new long[size][];
			gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_id = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_sp_info_level = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_sp_info_rarity = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_booster_info_booster_uniq_id = new long[size][];
			gameManagerComponent.ranking_high_score_info_battle_booster_info_booster_id = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_booster_info_amount = new long[size][];
			gameManagerComponent.ranking_high_score_info_battle_player_skill_info_player_skill_uniq_id = new long[size][];
			gameManagerComponent.ranking_high_score_info_battle_player_skill_info_player_skill_id = new int[size][];
			// Three levels deep: player, then skill entry, then that skill's parameter values.
			gameManagerComponent.ranking_high_score_info_battle_player_skill_info_parameters = new int[size][][];
			gameManagerComponent.ranking_high_score_info_battle_player_skill_info_evaluation = new int[size][];
			gameManagerComponent.ranking_high_score_info_battle_player_skill_info_level = new int[size][];

			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)ranking_player_info_list[list_index];

				if(element==null)
				{
					continue;
				}

				// Unlike the battle lists further down, this uses the dictionary indexer without a
				// ContainsKey check, so the key must exist in every non-null entry. A key with a
				// null value is allowed and skips the summary block.
				Dictionary<string, object> player_summary_info_element = (Dictionary<string, object>)element["player_summary_info"];

				// When the summary is null, the summary slots for this player keep their defaults
				// (0 or null), but score, rank and the battle lists below are still read.
				if(player_summary_info_element!=null)
				{
					gameManagerComponent.ranking_high_score_info_native_user_id[list_index] = getElement(player_summary_info_element, "native_user_id", 0L);
					gameManagerComponent.ranking_high_score_info_player_id[list_index] = getElement(player_summary_info_element, "player_id", (string)null);
					// Name and last_play_time are the only strings here passed through
					// EncodeAes.DecryptURLString before storage; player_id and the image paths are
					// stored as received.
					gameManagerComponent.ranking_high_score_info_name[list_index] = EncodeAes.DecryptURLString(getElement(player_summary_info_element, "name", (string)null));
					gameManagerComponent.ranking_high_score_info_level[list_index] = getElement(player_summary_info_element, "level", 0);
					gameManagerComponent.ranking_high_score_info_is_level_plus[list_index] = getElement(player_summary_info_element, "is_level_plus", 0);
					gameManagerComponent.ranking_high_score_info_title_id[list_index] = getElement(player_summary_info_element, "title_id", 0);
					// Read through the indexer, so the key must exist in the summary. A null value
					// leaves this player's inner array null rather than empty.
					IList avatar_parts_id_list = (IList)player_summary_info_element["avatar_parts_id_list"];
					if(avatar_parts_id_list!=null)
					{
						gameManagerComponent.ranking_high_score_info_avatar_parts_id_list[list_index] = new int[avatar_parts_id_list.Count];
						
						for (int avatar_parts_id_list_index=0; avatar_parts_id_list_index<avatar_parts_id_list.Count; avatar_parts_id_list_index++)
						{
							// Each boxed value is unboxed as long and then narrowed to int. The
							// boxed object must be a long exactly, or the unbox throws
							// InvalidCastException. In the default unchecked context, a value
							// above int range wraps; for example, 4294967297 becomes 1.
							gameManagerComponent.ranking_high_score_info_avatar_parts_id_list[list_index][avatar_parts_id_list_index] = (int)(long)avatar_parts_id_list[avatar_parts_id_list_index];
						}
					}
					gameManagerComponent.ranking_high_score_info_is_npc[list_index] = getElement(player_summary_info_element, "is_npc", 0);
					gameManagerComponent.ranking_high_score_info_last_play_time[list_index] = EncodeAes.DecryptURLString(getElement(player_summary_info_element, "last_play_time", (string)null));
					
					// Also read through the indexer, so the key must be present. A null value
					// leaves all nine image path slots for this player null.
					Dictionary<string, object> avatar_image_path_info_element = (Dictionary<string, object>)player_summary_info_element["avatar_image_path_info"];
					
					if(avatar_image_path_info_element!=null)
					{
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_1[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_full_1", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_2[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_full_2", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_full_3[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_full_3", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_1[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_duel_1", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_2[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_duel_2", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_duel_3[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_duel_3", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_1[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_list_1", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_2[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_list_2", (string)null);
						gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_3[list_index] = getElement(avatar_image_path_info_element, "avatar_image_path_list_3", (string)null);
					}
				}

				// Read from the player entry itself, not the summary, so these two are filled even
				// when player_summary_info is null.
				gameManagerComponent.ranking_high_score_info_score[list_index] = getElement(element, "score", 0L);
				gameManagerComponent.ranking_high_score_info_rank[list_index] = getElement(element, "rank", 0);

				// Each battle list is optional. When the key is missing or its value is null,
				// every inner array for that category stays null for this player.
				if(element.ContainsKey("battle_unit_info_list"))
				{
					IList battle_unit_info_list = (IList)element["battle_unit_info_list"];
					if(battle_unit_info_list!=null)
					{
						// All twelve unit arrays for this player get the same length, so index j
						// in each refers to the same unit entry.
						gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_uniq_id[list_index] = new long[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_level[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_rarity[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_attr_id[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_race_id[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_level_up_type[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_ap[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_hp[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_front_atp[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_rear_atp[list_index] = new int[battle_unit_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_unit_info_agility[list_index] = new int[battle_unit_info_list.Count];

						for(int battle_unit_info_list_index=0;battle_unit_info_list_index<battle_unit_info_list.Count;battle_unit_info_list_index++)
						{
							Dictionary<string, object> battle_unit_info = (Dictionary<string, object>)battle_unit_info_list[battle_unit_info_list_index];
							
							// A null unit entry is skipped, so its slots keep 0 in all twelve
							// arrays, and later units keep their own index.
							if(battle_unit_info!=null)
							{
								gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_uniq_id[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "unit_uniq_id", 0L);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "unit_id", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_level[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "level", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_rarity[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "rarity", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_attr_id[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "attr_id", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_race_id[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "race_id", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_level_up_type[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "level_up_type", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_ap[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "ap", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_hp[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "hp", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_front_atp[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "front_atp", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_rear_atp[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "rear_atp", 0);
								gameManagerComponent.ranking_high_score_info_battle_unit_info_agility[list_index][battle_unit_info_list_index] = getElement(battle_unit_info, "agility", 0);
							}
						}
					}
				}

				// Same pattern as the unit block: four parallel inner arrays sized to the sp list,
				// with null entries left as zeros.
				if(element.ContainsKey("battle_sp_info_list"))
				{
					IList battle_sp_info_list = (IList)element["battle_sp_info_list"];
					if(battle_sp_info_list!=null)
					{
						gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_uniq_id[list_index] = new long[battle_sp_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_id[list_index] = new int[battle_sp_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_sp_info_level[list_index] = new int[battle_sp_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_sp_info_rarity[list_index] = new int[battle_sp_info_list.Count];

						for(int battle_sp_info_list_index=0;battle_sp_info_list_index<battle_sp_info_list.Count;battle_sp_info_list_index++)
						{
							Dictionary<string, object> battle_sp_info = (Dictionary<string, object>)battle_sp_info_list[battle_sp_info_list_index];
							
							if(battle_sp_info!=null)
							{
								gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_uniq_id[list_index][battle_sp_info_list_index] = getElement(battle_sp_info, "sp_uniq_id", 0L);
								gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_id[list_index][battle_sp_info_list_index] = getElement(battle_sp_info, "sp_id", 0);
								gameManagerComponent.ranking_high_score_info_battle_sp_info_level[list_index][battle_sp_info_list_index] = getElement(battle_sp_info, "level", 0);
								gameManagerComponent.ranking_high_score_info_battle_sp_info_rarity[list_index][battle_sp_info_list_index] = getElement(battle_sp_info, "rarity", 0);
							}
						}
					}
				}

				// Booster ids are stored as int, while uniq ids and amounts are stored as long,
				// each matched by the default passed to getElement.
				if(element.ContainsKey("battle_booster_info_list"))
				{
					IList battle_booster_info_list = (IList)element["battle_booster_info_list"];
					if(battle_booster_info_list!=null)
					{
						gameManagerComponent.ranking_high_score_info_battle_booster_info_booster_uniq_id[list_index] = new long[battle_booster_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_booster_info_booster_id[list_index] = new int[battle_booster_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_booster_info_amount[list_index] = new long[battle_booster_info_list.Count];

						for(int battle_booster_info_list_index=0;battle_booster_info_list_index<battle_booster_info_list.Count;battle_booster_info_list_index++)
						{
							Dictionary<string, object> battle_booster_info = (Dictionary<string, object>)battle_booster_info_list[battle_booster_info_list_index];
							if(battle_booster_info!=null)
							{
								gameManagerComponent.ranking_high_score_info_battle_booster_info_booster_uniq_id[list_index][battle_booster_info_list_index] = getElement(battle_booster_info, "booster_uniq_id", 0L);
								gameManagerComponent.ranking_high_score_info_battle_booster_info_booster_id[list_index][battle_booster_info_list_index] = getElement(battle_booster_info, "booster_id", 0);
								gameManagerComponent.ranking_high_score_info_battle_booster_info_amount[list_index][battle_booster_info_list_index] = getElement(battle_booster_info, "amount", 0L);
							}
						}
					}
				}

				// Player skills add one nested level: each skill's parameters become their own int
				// array inside the per-player array of arrays.
				if(element.ContainsKey("battle_player_skill_info_list"))
				{
					IList battle_player_skill_info_list = (IList)element["battle_player_skill_info_list"];
					if(battle_player_skill_info_list!=null)
					{
						gameManagerComponent.ranking_high_score_info_battle_player_skill_info_player_skill_uniq_id[list_index] = new long[battle_player_skill_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_player_skill_info_player_skill_id[list_index] = new int[battle_player_skill_info_list.Count];
						// Creates one slot per skill for its parameter array; each slot stays null
						// until a non-null parameters list is read for it.
						gameManagerComponent.ranking_high_score_info_battle_player_skill_info_parameters[list_index] = new int[battle_player_skill_info_list.Count][];
						gameManagerComponent.ranking_high_score_info_battle_player_skill_info_evaluation[list_index] = new int[battle_player_skill_info_list.Count];
						gameManagerComponent.ranking_high_score_info_battle_player_skill_info_level[list_index] = new int[battle_player_skill_info_list.Count];
						
						for(int battle_player_skill_info_list_index=0;battle_player_skill_info_list_index<battle_player_skill_info_list.Count;battle_player_skill_info_list_index++)
						{
							Dictionary<string, object> battle_player_skill_info = (Dictionary<string, object>)battle_player_skill_info_list[battle_player_skill_info_list_index];
							
							if(battle_player_skill_info!=null)
							{
								gameManagerComponent.ranking_high_score_info_battle_player_skill_info_player_skill_uniq_id[list_index][battle_player_skill_info_list_index] = getElement(battle_player_skill_info, "player_skill_uniq_id", 0L);
								gameManagerComponent.ranking_high_score_info_battle_player_skill_info_player_skill_id[list_index][battle_player_skill_info_list_index] = getElement(battle_player_skill_info, "player_skill_id", 0);
								// Uses the indexer, so every non-null skill entry must contain the
								// parameters key. A null value leaves that skill's parameter array
								// null.
								IList parameters = (IList)battle_player_skill_info["parameters"];
								if(parameters!=null)
								{
									gameManagerComponent.ranking_high_score_info_battle_player_skill_info_parameters[list_index][battle_player_skill_info_list_index] =  new int[parameters.Count];
									
									for (int parameters_index=0; parameters_index<parameters.Count; parameters_index++)
									{
										// Same long-to-int unboxing as the avatar parts, so each
										// parameter must be boxed as a long.
										gameManagerComponent.ranking_high_score_info_battle_player_skill_info_parameters[list_index][battle_player_skill_info_list_index][parameters_index] = (int)(long)parameters[parameters_index];
									}
								}
								// Read after the parameters block, so they are still filled when
								// parameters is null.
								gameManagerComponent.ranking_high_score_info_battle_player_skill_info_evaluation[list_index][battle_player_skill_info_list_index] = getElement(battle_player_skill_info, "evaluation", 0);
								gameManagerComponent.ranking_high_score_info_battle_player_skill_info_level[list_index][battle_player_skill_info_list_index] = getElement(battle_player_skill_info, "level", 0);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Fills four parallel arrays from a unit usage list. A null list keeps the previous arrays,
	/// and a null entry leaves 0 in its slot of every array.
	/// </summary>
	private void setRankingUserUseUnitInfoList(IList ranking_unit_info_list)
	{
		if(ranking_unit_info_list != null)
		{
			int size = ranking_unit_info_list.Count;
			gameManagerComponent.ranking_user_use_unit_info_unit_id = new int[size];
			gameManagerComponent.ranking_user_use_unit_info_number_of_use = new long[size];
			gameManagerComponent.ranking_user_use_unit_info_ratio_of_use = new double[size];
			gameManagerComponent.ranking_user_use_unit_info_rank = new int[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)ranking_unit_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}
				
				gameManagerComponent.ranking_user_use_unit_info_unit_id[list_index] = getElement(element, "unit_id", 0);
				gameManagerComponent.ranking_user_use_unit_info_number_of_use[list_index] = getElement(element, "number_of_use", 0L);
				// The double default makes this slot 0.0 when nothing is filled in, which includes
				// every skipped null entry.
				gameManagerComponent.ranking_user_use_unit_info_ratio_of_use[list_index] = getElement(element, "ratio_of_use", 0.0);
				gameManagerComponent.ranking_user_use_unit_info_rank[list_index] = getElement(element, "rank", 0);
			}
		}
	}
	
	/// <summary>
	/// Same layout and keys as setRankingUserUseUnitInfoList, but it writes to the
	/// ranking_use_unit_info arrays, so the two result sets are held side by side and neither
	/// overwrites the other.
	/// </summary>
	private void setRankingUseUnitInfoList(IList ranking_unit_info_list)
	{
		if(ranking_unit_info_list != null)
		{
			int size = ranking_unit_info_list.Count;
			gameManagerComponent.ranking_use_unit_info_unit_id = new int[size];
			gameManagerComponent.ranking_use_unit_info_number_of_use = new long[size];
			gameManagerComponent.ranking_use_unit_info_ratio_of_use = new double[size];
			gameManagerComponent.ranking_use_unit_info_rank = new int[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)ranking_unit_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}

				gameManagerComponent.ranking_use_unit_info_unit_id[list_index] = getElement(element, "unit_id", 0);
				gameManagerComponent.ranking_use_unit_info_number_of_use[list_index] = getElement(element, "number_of_use", 0L);
				gameManagerComponent.ranking_use_unit_info_ratio_of_use[list_index] = getElement(element, "ratio_of_use", 0.0);
				gameManagerComponent.ranking_use_unit_info_rank[list_index] = getElement(element, "rank", 0);
			}
		}
	}

	/// <summary>
	/// Fills three parallel arrays keyed by list position, one per rank entry. A null list leaves
	/// the previous arrays unchanged.
	/// </summary>
	private void setRankingHighScoreRankInfoList(IList ranking_high_score_rank_info_list)
	{
		if(ranking_high_score_rank_info_list != null)
		{
			int size = ranking_high_score_rank_info_list.Count;
			gameManagerComponent.ranking_high_score_rank_info_ranking_period_type = new int[size];
			gameManagerComponent.ranking_high_score_rank_info_ranking_id = new int[size];
			gameManagerComponent.ranking_high_score_rank_info_rank = new int[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)ranking_high_score_rank_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}
				
				gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[list_index] = getElement(element, "ranking_period_type", 0);
				gameManagerComponent.ranking_high_score_rank_info_ranking_id[list_index] = getElement(element, "ranking_id", 0);
				gameManagerComponent.ranking_high_score_rank_info_rank[list_index] = getElement(element, "rank", 0);
			}
		}
	}

	/// <summary>
	/// Replaces the whole chapter table with fresh arrays sized to the list. Unlike the add and
	/// update variants, it makes no update call first, so the previous arrays are simply dropped.
	/// </summary>
	private void setStoryChapterInfoList(IList story_chapter_info_list)
	{
		if(story_chapter_info_list != null)
		{
			int size = story_chapter_info_list.Count;

			gameManagerComponent.story_chapter_info_chapter_id = new int[size];
			gameManagerComponent.story_chapter_info_is_new = new int[size];
			gameManagerComponent.story_chapter_info_chapter_type = new int[size];
			gameManagerComponent.story_chapter_info_is_explain_page = new int[size];
			// The URL array defaults to null per slot, so skipped entries and entries lacking a
			// URL both read as null.
			gameManagerComponent.story_chapter_info_explain_page_url = new string[size];

			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)story_chapter_info_list[list_index];

				if(element==null)
				{
					continue;
				}

				gameManagerComponent.story_chapter_info_chapter_id[list_index] = getElement(element, "chapter_id", 0);
				gameManagerComponent.story_chapter_info_is_new[list_index] = getElement(element, "is_new", 0);
				// This full-list setter reads the key chapter_type, whereas the add and update
				// setters fill the same kind of field from story_chapter_type.
				gameManagerComponent.story_chapter_info_chapter_type[list_index] = getElement(element, "chapter_type", 0);
				gameManagerComponent.story_chapter_info_is_explain_page[list_index] = getElement(element, "is_explain_page", 0);
				gameManagerComponent.story_chapter_info_explain_page_url[list_index] = getElement(element, "explain_page_url", (string)null);
			}

		}
	}

	/// <summary>
	/// Stores a batch of added chapters in the add_story_chapter_info arrays. A null list neither
	/// triggers the update call nor replaces the held batch.
	/// </summary>
	private void setAddStoryChapterInfoList(IList story_chapter_info_list)
	{
		if(story_chapter_info_list != null)
		{
			// The call runs only when an earlier add batch is held, and it runs before that batch
			// is replaced, so the game manager still holds the earlier batch during the call.
			// Moving it below the allocations would make the non-null check always pass and expose
			// the new batch instead.
			if (gameManagerComponent.add_story_chapter_info_chapter_id != null)
			{
				gameManagerComponent.UpdateChapterInfo();
			}

			// Counted only after the update call, so the new arrays match the incoming list
			// whatever the call did with the old ones.
			int size = story_chapter_info_list.Count;
			
			gameManagerComponent.add_story_chapter_info_chapter_id = new int[size];
			gameManagerComponent.add_story_chapter_info_is_new = new int[size];
			gameManagerComponent.add_story_chapter_info_chapter_type = new int[size];
			gameManagerComponent.add_story_chapter_info_is_explain_page = new int[size];
			gameManagerComponent.add_story_chapter_info_explain_page_url = new string[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)story_chapter_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}
				
				gameManagerComponent.add_story_chapter_info_chapter_id[list_index] = getElement(element, "chapter_id", 0);
				gameManagerComponent.add_story_chapter_info_is_new[list_index] = getElement(element, "is_new", 0);
				// Reads story_chapter_type rather than chapter_type, as the update variant does
				// too.
				gameManagerComponent.add_story_chapter_info_chapter_type[list_index] = getElement(element, "story_chapter_type", 0);
				gameManagerComponent.add_story_chapter_info_is_explain_page[list_index] = getElement(element, "is_explain_page", 0);
				gameManagerComponent.add_story_chapter_info_explain_page_url[list_index] = getElement(element, "explain_page_url", (string)null);
			}
		}
	}

	/// <summary>
	/// Mirrors setAddStoryChapterInfoList for the update_story_chapter_info arrays. Both call
	/// UpdateChapterInfo, each gated on its own held batch.
	/// </summary>
	private void setUpdateStoryChapterInfoList(IList story_chapter_info_list)
	{
		if(story_chapter_info_list != null)
		{
			// Runs before the reassignment below, for the same reason as in the add variant: the
			// earlier update batch is still in place when UpdateChapterInfo is called.
			if (gameManagerComponent.update_story_chapter_info_chapter_id != null)
			{
				gameManagerComponent.UpdateChapterInfo();
			}

			int size = story_chapter_info_list.Count;
			
			gameManagerComponent.update_story_chapter_info_chapter_id = new int[size];
			gameManagerComponent.update_story_chapter_info_is_new = new int[size];
			gameManagerComponent.update_story_chapter_info_chapter_type = new int[size];
			gameManagerComponent.update_story_chapter_info_is_explain_page = new int[size];
			gameManagerComponent.update_story_chapter_info_explain_page_url = new string[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)story_chapter_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}
				
				gameManagerComponent.update_story_chapter_info_chapter_id[list_index] = getElement(element, "chapter_id", 0);
				gameManagerComponent.update_story_chapter_info_is_new[list_index] = getElement(element, "is_new", 0);
				// Same key choice as the add variant, story_chapter_type, stored into
				// update_story_chapter_info_chapter_type.
				gameManagerComponent.update_story_chapter_info_chapter_type[list_index] = getElement(element, "story_chapter_type", 0);
				gameManagerComponent.update_story_chapter_info_is_explain_page[list_index] = getElement(element, "is_explain_page", 0);
				gameManagerComponent.update_story_chapter_info_explain_page_url[list_index] = getElement(element, "explain_page_url", (string)null);
			}
		}
	}

	/// <summary>
	/// Replaces the whole section table with four parallel arrays. A chapter_id and section_id pair
	/// at index i identifies a section, and the flags at the same index belong to it.
	/// </summary>
	private void setStorySectionInfoList(IList story_section_info_list)
	{
		if(story_section_info_list != null)
		{
			int size = story_section_info_list.Count;

			gameManagerComponent.story_section_info_chapter_id = new int[size];
			gameManagerComponent.story_section_info_section_id = new int[size];
			gameManagerComponent.story_section_info_is_new = new int[size];
			gameManagerComponent.story_section_info_is_cleared = new int[size];

			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)story_section_info_list[list_index];

				if(element==null)
				{
					continue;
				}

				gameManagerComponent.story_section_info_chapter_id[list_index] = getElement(element, "chapter_id", 0);
				gameManagerComponent.story_section_info_section_id[list_index] = getElement(element, "section_id", 0);
				gameManagerComponent.story_section_info_is_new[list_index] = getElement(element, "is_new", 0);
				// Default 0 also marks skipped null entries, so a 0 here cannot be told apart from
				// a missing entry.
				gameManagerComponent.story_section_info_is_cleared[list_index] = getElement(element, "is_cleared", 0);
			}

		}
	}

	/// <summary>
	/// Stores a batch of added sections, with the same ordering rule as the chapter variants but
	/// calling UpdateSectionInfo instead.
	/// </summary>
	private void setAddStorySectionInfoList(IList story_section_info_list)
	{
		if(story_section_info_list != null)
		{
			// Gated on the held add batch and called before it is replaced, so the earlier
			// add_story_section_info arrays are still in place during the call.
			if (gameManagerComponent.add_story_section_info_chapter_id != null)
			{
				gameManagerComponent.UpdateSectionInfo();
			}

			// The new arrays always match the incoming list's length, so an empty list replaces
			// the held batch with zero-length arrays rather than keeping it.
			int size = story_section_info_list.Count;
			
			gameManagerComponent.add_story_section_info_chapter_id = new int[size];
			gameManagerComponent.add_story_section_info_section_id = new int[size];
			gameManagerComponent.add_story_section_info_is_new = new int[size];
			gameManagerComponent.add_story_section_info_is_cleared = new int[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)story_section_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}
				
				gameManagerComponent.add_story_section_info_chapter_id[list_index] = getElement(element, "chapter_id", 0);
				gameManagerComponent.add_story_section_info_section_id[list_index] = getElement(element, "section_id", 0);
				gameManagerComponent.add_story_section_info_is_new[list_index] = getElement(element, "is_new", 0);
				gameManagerComponent.add_story_section_info_is_cleared[list_index] = getElement(element, "is_cleared", 0);
			}
		}
	}

	/// <summary>
	/// Mirrors setAddStorySectionInfoList for the update_story_section_info arrays, so add and
	/// update batches are held separately.
	/// </summary>
	private void setUpdateStorySectionInfoList(IList story_section_info_list)
	{
		if(story_section_info_list != null)
		{
			// The update batch is checked separately from the add batch, so each setter calls
			// UpdateSectionInfo only when its own earlier batch exists, and always before
			// replacing it.
			if (gameManagerComponent.update_story_section_info_chapter_id != null)
			{
				gameManagerComponent.UpdateSectionInfo();
			}

			int size = story_section_info_list.Count;
			
			gameManagerComponent.update_story_section_info_chapter_id = new int[size];
			gameManagerComponent.update_story_section_info_section_id = new int[size];
			gameManagerComponent.update_story_section_info_is_new = new int[size];
			gameManagerComponent.update_story_section_info_is_cleared = new int[size];
			
			for(int list_index=0;list_index<size;list_index++)
			{
				Dictionary<string, object> element = (Dictionary<string, object>)story_section_info_list[list_index];
				
				if(element==null)
				{
					continue;
				}
				
				// Slots follow the incoming list order; nothing here sorts or looks up sections by
				// id, so a reader must match them by chapter_id and section_id itself.
				gameManagerComponent.update_story_section_info_chapter_id[list_index] = getElement(element, "chapter_id", 0);
				gameManagerComponent.update_story_section_info_section_id[list_index] = getElement(element, "section_id", 0);
				gameManagerComponent.update_story_section_info_is_new[list_index] = getElement(element, "is_new", 0);
				gameManagerComponent.update_story_section_info_is_cleared[list_index] = getElement(element, "is_cleared", 0);
			}
		}
	}
}
