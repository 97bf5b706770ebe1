/*
 * Merges pending batches into the GameManager's parallel arrays for SP cards, boosters, avatar
 * parts, items and titles, where one position across a group's arrays describes one entry. Each
 * Update method first builds an is_new_data mask by comparing every incoming id with the stored
 * ids. It then rebuilds each stored array from its old contents plus the unmasked incoming
 * positions, and nulls the add_ arrays so the same batch is not merged twice. SP cards, boosters
 * and items then apply pending value updates and removals matched by uniq id. These run after the
 * merge, so they can reach entries that were just appended, while avatar parts and titles are only
 * merged.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Networking;


public partial class GameManager {
	/// <summary>
	/// Folds the add_sp_info_* batch into the stored sp_info_* arrays, then applies level, exp,
	/// card-count and use-count updates and finally removals, each matched on sp_info_sp_uniq_id.
	/// Every pending input array it consumes is set to null afterwards, so a second call with
	/// nothing new pending leaves the stored contents as they were.
	/// </summary>
	public void UpdateSPCardInfo()
	{
		// リストにまとめ直す
		List<int> temp_int = new List<int>();
		// Both scratch lists are reused for every field: each block copies into one, converts it
		// with ToArray and clears it before the next block of the same element type.
		List<long> temp_long = new List<long>();

		// 重複確認
		bool[] is_new_data = null;

		// When add_sp_info_sp_id is null, is_new_data stays null, so the other add_sp_info_*
		// arrays must then be null as well, because each append loop below indexes is_new_data by
		// its own positions.
		if (add_sp_info_sp_id != null) {
			// is_new_data is sized to the incoming id batch and starts all true, meaning every
			// incoming entry is appended unless the next step finds its sp_id already stored.
			is_new_data = new bool[add_sp_info_sp_id.Length];
			
			for (int i = 0; i < is_new_data.Length; ++i) {
				is_new_data[i] = true;
			}
		}
		// Deduplication is by sp_id, not by uniq id: an incoming entry whose sp_id already appears
		// anywhere in sp_info_sp_id is dropped from all fields. For example, stored ids [10, 20]
		// and incoming [20, 30] give is_new_data [false, true], so only the entry for 30 is
		// appended. Incoming ids are only compared with stored ones, so two incoming entries
		// sharing an unstored sp_id are both kept.
		if (sp_info_sp_id != null && add_sp_info_sp_id != null) {
			for (int j = 0; j < add_sp_info_sp_id.Length; ++j) {
				for (int k = 0; k < sp_info_sp_id.Length; ++k) {
					if (add_sp_info_sp_id[j] == sp_info_sp_id[k]) {
						is_new_data[j] = false;
						break;
					}        
				}
			}
		}

		// Stored values are copied first, so existing entries keep their positions and new ones
		// follow them; a null stored array is treated as empty.
		if (sp_info_sp_uniq_id != null) {
			for (int i = 0; i < sp_info_sp_uniq_id.Length; ++i) {
				temp_long.Add(sp_info_sp_uniq_id[i]);
			}    
		}

		sp_info_sp_uniq_id = null;

		if (add_sp_info_sp_uniq_id != null) {
			for (int i = 0; i < add_sp_info_sp_uniq_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_sp_info_sp_uniq_id[i]);
				}
			}
		}
		// Nulling the consumed batch keeps the next call from appending it again; every add_ array
		// below is cleared the same way.
		add_sp_info_sp_uniq_id = null;

		// ToArray returns an array even when the list is empty, so from here on sp_info_sp_uniq_id
		// is not null and the lookup loops further down can read its Length without a check.
		sp_info_sp_uniq_id = temp_long.ToArray();
		temp_long.Clear();

		

		// Each following block repeats the copy-then-append pattern with the same is_new_data
		// mask, which keeps every sp_info_* array aligned by position with sp_info_sp_uniq_id. Any
		// add_sp_info_* array must be no longer than add_sp_info_sp_id, since is_new_data is
		// indexed by its positions.
		if (sp_info_sp_id != null) {
			for (int i = 0; i < sp_info_sp_id.Length; ++i) {
				temp_int.Add(sp_info_sp_id[i]);
			}    
		}

		sp_info_sp_id = null;

		if (add_sp_info_sp_id != null) {
			for (int i = 0; i < add_sp_info_sp_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_sp_id[i]);
				}
			}
		}
		add_sp_info_sp_id = null;

		sp_info_sp_id = temp_int.ToArray();
		temp_int.Clear();



		if (sp_info_level != null) {
			for (int i = 0; i < sp_info_level.Length; ++i) {
				temp_int.Add(sp_info_level[i]);
			}    
		}

		sp_info_level = null;

		if (add_sp_info_level != null) {
			for (int i = 0; i < add_sp_info_level.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_level[i]);
				}
			}
		}
		add_sp_info_level = null;

		sp_info_level = temp_int.ToArray();
		temp_int.Clear();



		// exp, like uniq id and create_time, holds long values and so goes through temp_long
		// rather than temp_int.
		if (sp_info_exp != null) {
			for (int i = 0; i < sp_info_exp.Length; ++i) {
				temp_long.Add(sp_info_exp[i]);
			}    
		}

		sp_info_exp = null;

		if (add_sp_info_exp != null) {
			for (int i = 0; i < add_sp_info_exp.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_sp_info_exp[i]);
				}
			}
		}
		add_sp_info_exp = null;

		sp_info_exp = temp_long.ToArray();
		temp_long.Clear();

		

		if (sp_info_is_locked != null) {
			for (int i = 0; i < sp_info_is_locked.Length; ++i) {
				temp_int.Add(sp_info_is_locked[i]);
			}    
		}

		sp_info_is_locked = null;

		if (add_sp_info_is_locked != null) {
			for (int i = 0; i < add_sp_info_is_locked.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_is_locked[i]);
				}
			}
		}
		add_sp_info_is_locked = null;

		sp_info_is_locked = temp_int.ToArray();
		temp_int.Clear();



		if (sp_info_is_new != null) {
			for (int i = 0; i < sp_info_is_new.Length; ++i) {
				temp_int.Add(sp_info_is_new[i]);
			}    
		}

		sp_info_is_new = null;

		if (add_sp_info_is_new != null) {
			for (int i = 0; i < add_sp_info_is_new.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_is_new[i]);
				}
			}
		}
		add_sp_info_is_new = null;

		sp_info_is_new = temp_int.ToArray();
		temp_int.Clear();



		if (sp_info_number_of_cards != null) {
			for (int i = 0; i < sp_info_number_of_cards.Length; ++i) {
				temp_int.Add(sp_info_number_of_cards[i]);
			}    
		}

		sp_info_number_of_cards = null;

		if (add_sp_info_number_of_cards != null) {
			for (int i = 0; i < add_sp_info_number_of_cards.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_number_of_cards[i]);
				}
			}
		}
		add_sp_info_number_of_cards = null;

		sp_info_number_of_cards = temp_int.ToArray();
		temp_int.Clear();



		if (sp_info_number_of_use != null) {
			for (int i = 0; i < sp_info_number_of_use.Length; ++i) {
				temp_int.Add(sp_info_number_of_use[i]);
			}    
		}

		sp_info_number_of_use = null;

		if (add_sp_info_number_of_use != null) {
			for (int i = 0; i < add_sp_info_number_of_use.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_number_of_use[i]);
				}
			}
		}
		add_sp_info_number_of_use = null;
		
		sp_info_number_of_use = temp_int.ToArray();
		temp_int.Clear();


		
		if (sp_info_rarity != null) {
			for (int i = 0; i < sp_info_rarity.Length; ++i) {
				temp_int.Add(sp_info_rarity[i]);
			}    
		}

		sp_info_rarity = null;

		if (add_sp_info_rarity != null) {
			for (int i = 0; i < add_sp_info_rarity.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_sp_info_rarity[i]);
				}
			}
		}
		add_sp_info_rarity = null;

		sp_info_rarity = temp_int.ToArray();
		temp_int.Clear();



		// create_time is the last per-field merge; after it all ten sp_info_* arrays have been
		// rebuilt with the same mask.
		if (sp_info_create_time != null) {
			for (int i = 0; i < sp_info_create_time.Length; ++i) {
				temp_long.Add(sp_info_create_time[i]);
			}    
		}

		sp_info_create_time = null;

		if (add_sp_info_create_time != null) {
			for (int i = 0; i < add_sp_info_create_time.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_sp_info_create_time[i]);
				}
			}
		}
		add_sp_info_create_time = null;

		sp_info_create_time = temp_long.ToArray();
		temp_long.Clear();



		// 更新されたデータを反映する
		if (level_update_sp_info_sp_uniq_id != null) {
			// Each level update is found by a linear scan on uniq id; the break stops at the first
			// stored match, and an update whose uniq id is not stored is ignored. All
			// level_update_sp_info_* arrays are read at the same index i, so they must match
			// level_update_sp_info_sp_uniq_id in length.
			for (int i = 0; i < level_update_sp_info_sp_uniq_id.Length; ++i) {
				for (int j = 0; j < sp_info_sp_uniq_id.Length; ++j) {
					if (level_update_sp_info_sp_uniq_id[i] == sp_info_sp_uniq_id[j]) {
						// sp_id, is_locked and is_new are replaced outright, while every other
						// field keeps the larger of the stored and incoming values. A stale update
						// therefore never lowers a value: for example, a stored level 7 against an
						// incoming 5 stays 7.
						sp_info_sp_id[j]			= level_update_sp_info_sp_id[i];
						// Mathf.Max has int and float overloads, so the long fields exp and
						// create_time use an explicit comparison instead of it.
						sp_info_level[j]			= Mathf.Max(sp_info_level[j], level_update_sp_info_level[i]);
						sp_info_exp[j]        		= (sp_info_exp[j] < level_update_sp_info_exp[i])			? level_update_sp_info_exp[i]			: sp_info_exp[j];
						sp_info_is_locked[j]        = level_update_sp_info_is_locked[i];
						sp_info_is_new[j]			= level_update_sp_info_is_new[i];
						sp_info_number_of_cards[j]	= Mathf.Max(sp_info_number_of_cards[j], level_update_sp_info_number_of_cards[i]);
						sp_info_number_of_use[j]	= Mathf.Max(sp_info_number_of_use[j], level_update_sp_info_number_of_use[i]);
						sp_info_rarity[j]			= Mathf.Max(sp_info_rarity[j], level_update_sp_info_rarity[i]);
						sp_info_create_time[j]    	= (sp_info_create_time[j] < level_update_sp_info_create_time[i])	? level_update_sp_info_create_time[i]	: sp_info_create_time[j];
						break;
					}
				}
			}

			// The whole update batch is cleared only after all of its entries have been applied.
			level_update_sp_info_sp_uniq_id 		= null;
			level_update_sp_info_sp_id				= null;
			level_update_sp_info_level				= null;
			level_update_sp_info_exp        		= null;
			level_update_sp_info_is_locked          = null;
			level_update_sp_info_is_new				= null;
			level_update_sp_info_number_of_cards	= null;
			level_update_sp_info_number_of_use		= null;
			level_update_sp_info_rarity				= null;
			level_update_sp_info_create_time        = null;
		}
		// SPC経験値更新
		if (sp_exp_sp_uniq_id != null) {
			// Exp updates also keep the larger value: a stored exp of 500 with an incoming 300
			// stays 500, while an incoming 800 replaces it. Because this runs after the level
			// update, it can still raise an exp set there.
			for (int i = 0; i < sp_exp_sp_uniq_id.Length; ++i) {
				for (int j = 0; j < sp_info_sp_uniq_id.Length; ++j) {
					if (sp_exp_sp_uniq_id[i] == sp_info_sp_uniq_id[j]) {
						sp_info_exp[j] = (sp_info_exp[j] < sp_exp_exp[i])		? sp_exp_exp[i]		: sp_info_exp[j];
						break;
					}
				}
			}

			sp_exp_sp_uniq_id	= null;
			sp_exp_exp			= null;
		}

		// 所持数更新
		if (sp_number_of_cards_sp_uniq_id != null) {
			// Card counts only grow through this path; a lower incoming count, such as 2 against a
			// stored 4, leaves 4.
			for (int i = 0; i < sp_number_of_cards_sp_uniq_id.Length; ++i) {
				for (int j = 0; j < sp_info_sp_uniq_id.Length; ++j) {
					if (sp_number_of_cards_sp_uniq_id[i] == sp_info_sp_uniq_id[j]) {
						sp_info_number_of_cards[j] = Mathf.Max(sp_info_number_of_cards[j], sp_number_of_cards_number_of_cards[i]);
						break;
					}
				}
			}

			sp_number_of_cards_sp_uniq_id		= null;
			sp_number_of_cards_number_of_cards	= null;
		}

		// 使用数更新
		if (sp_number_of_use_sp_uniq_id != null) {
			// Use counts follow the same keep-the-larger rule as card counts, matched on uniq id.
			for (int i = 0; i < sp_number_of_use_sp_uniq_id.Length; ++i) {
				for (int j = 0; j < sp_info_sp_uniq_id.Length; ++j) {
					if (sp_number_of_use_sp_uniq_id[i] == sp_info_sp_uniq_id[j]) {
						sp_info_number_of_use[j] = Mathf.Max(sp_info_number_of_use[j], sp_number_of_use_number_of_use[i]);
						break;
					}
				}
			}

			sp_number_of_use_sp_uniq_id		= null;
			sp_number_of_use_number_of_use	= null;
		}


		// 削除を反映する
		if (remove_sp_uniq_id_list != null) {
			// Removals run last, so an entry appended or updated earlier in this same call can
			// still be removed. For each listed uniq id only the first stored match is removed,
			// and ids that are not stored are skipped.
			for (int i = 0; i < remove_sp_uniq_id_list.Length; ++i) {
				for (int j = 0; j < sp_info_sp_uniq_id.Length; ++j) {
					if (remove_sp_uniq_id_list[i] == sp_info_sp_uniq_id[j]) {
						// Each field is copied into a List, loses position j and is converted
						// back, so all ten arrays drop the same position and stay aligned. Every
						// removed entry rebuilds all ten arrays.
						List<long> list_sp_info_sp_uniq_id = new List<long>(sp_info_sp_uniq_id);
						list_sp_info_sp_uniq_id.RemoveAt(j);
						sp_info_sp_uniq_id = list_sp_info_sp_uniq_id.ToArray();
						list_sp_info_sp_uniq_id.Clear();
						list_sp_info_sp_uniq_id = null;


						List<int> list_sp_info_sp_id = new List<int>(sp_info_sp_id);
						list_sp_info_sp_id.RemoveAt(j);
						sp_info_sp_id = list_sp_info_sp_id.ToArray();
						list_sp_info_sp_id.Clear();
						list_sp_info_sp_id = null;


						List<int> list_sp_info_level = new List<int>(sp_info_level);
						list_sp_info_level.RemoveAt(j);
						sp_info_level = list_sp_info_level.ToArray();
						list_sp_info_level.Clear();
						list_sp_info_level = null;


						List<long> list_sp_info_exp = new List<long>(sp_info_exp);
						list_sp_info_exp.RemoveAt(j);
						sp_info_exp = list_sp_info_exp.ToArray();
						list_sp_info_exp.Clear();
						list_sp_info_exp = null;


						List<int> list_sp_info_is_locked = new List<int>(sp_info_is_locked);
						list_sp_info_is_locked.RemoveAt(j);
						sp_info_is_locked = list_sp_info_is_locked.ToArray();
						list_sp_info_is_locked.Clear();
						list_sp_info_is_locked = null;


						List<int> list_sp_info_is_new = new List<int>(sp_info_is_new);
						list_sp_info_is_new.RemoveAt(j);
						sp_info_is_new = list_sp_info_is_new.ToArray();
						list_sp_info_is_new.Clear();
						list_sp_info_is_new = null;


						List<int> list_sp_info_number_of_cards = new List<int>(sp_info_number_of_cards);
						list_sp_info_number_of_cards.RemoveAt(j);
						sp_info_number_of_cards = list_sp_info_number_of_cards.ToArray();
						list_sp_info_number_of_cards.Clear();
						list_sp_info_number_of_cards = null;


						List<int> list_sp_info_number_of_use = new List<int>(sp_info_number_of_use);
						list_sp_info_number_of_use.RemoveAt(j);
						sp_info_number_of_use = list_sp_info_number_of_use.ToArray();
						list_sp_info_number_of_use.Clear();
						list_sp_info_number_of_use = null;


						List<int> list_sp_info_rarity = new List<int>(sp_info_rarity);
						list_sp_info_rarity.RemoveAt(j);
						sp_info_rarity = list_sp_info_rarity.ToArray();
						list_sp_info_rarity.Clear();
						list_sp_info_rarity = null;


						List<long> list_sp_info_create_time = new List<long>(sp_info_create_time);
						list_sp_info_create_time.RemoveAt(j);
						sp_info_create_time = list_sp_info_create_time.ToArray();
						list_sp_info_create_time.Clear();
						list_sp_info_create_time = null;
						// The scan for this uniq id must stop here because the arrays have just
						// shrunk and position j now holds the entry that shifted into the removed
						// slot.
						break;
					}
				}
			}

			remove_sp_uniq_id_list = null;
		}

        // duplicate_sp_id_list is reset together with the local scratch lists once all pending
        // work is done.
        duplicate_sp_id_list = null;
        temp_int = null;
		temp_long = null;	
	}
	/// <summary>
	/// Applies the same merge as the SP card method to the four booster arrays, deduplicated by
	/// booster_id, then amount updates and removals matched on booster_info_booster_uniq_id.
	/// </summary>
	public void UpdateBoosterInfo()
	{
		// リストにまとめ直す
		List<int> temp_int = new List<int>();
		List<long> temp_long = new List<long>();

		// 重複確認
		bool[] is_new_data = null;

		if (add_booster_info_booster_id != null) {
			is_new_data = new bool[add_booster_info_booster_id.Length];
			
			for (int i = 0; i < is_new_data.Length; ++i) {
				is_new_data[i] = true;
			}
		}
		// An incoming booster whose booster_id is already stored is dropped from every field, even
		// when its uniq id differs from the stored one.
		if (booster_info_booster_id != null && add_booster_info_booster_id != null) {
			for (int j = 0; j < add_booster_info_booster_id.Length; ++j) {
				for (int k = 0; k < booster_info_booster_id.Length; ++k) {
					if (add_booster_info_booster_id[j] == booster_info_booster_id[k]) {
						is_new_data[j] = false;
						break;
					}        
				}
			}
		}

		if (booster_info_booster_uniq_id != null) {
			for (int i = 0; i < booster_info_booster_uniq_id.Length; ++i) {
				temp_long.Add(booster_info_booster_uniq_id[i]);
			}    
		}

		booster_info_booster_uniq_id = null;

		if (add_booster_info_booster_uniq_id != null) {
			for (int i = 0; i < add_booster_info_booster_uniq_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_booster_info_booster_uniq_id[i]);
				}
			}
		}
		add_booster_info_booster_uniq_id = null;

		// From here booster_info_booster_uniq_id is not null, which the amount and removal loops
		// rely on when reading its Length.
		booster_info_booster_uniq_id = temp_long.ToArray();
		temp_long.Clear();


		if (booster_info_booster_id != null) {
			for (int i = 0; i < booster_info_booster_id.Length; ++i) {
				temp_int.Add(booster_info_booster_id[i]);
			}    
		}

		booster_info_booster_id = null;

		if (add_booster_info_booster_id != null) {
			for (int i = 0; i < add_booster_info_booster_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_booster_info_booster_id[i]);
				}
			}
		}
		add_booster_info_booster_id = null;

		booster_info_booster_id = temp_int.ToArray();
		temp_int.Clear();



		// Amounts are long and share temp_long, which the uniq id block cleared before this one.
		if (booster_info_amount != null) {
			for (int i = 0; i < booster_info_amount.Length; ++i) {
				temp_long.Add(booster_info_amount[i]);
			}    
		}

		booster_info_amount = null;

		if (add_booster_info_amount != null) {
			for (int i = 0; i < add_booster_info_amount.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_booster_info_amount[i]);
				}
			}
		}
		add_booster_info_amount = null;

		booster_info_amount = temp_long.ToArray();
		temp_long.Clear();


		if (booster_info_is_new != null) {
			for (int i = 0; i < booster_info_is_new.Length; ++i) {
				temp_int.Add(booster_info_is_new[i]);
			}    
		}

		booster_info_is_new = null;

		if (add_booster_info_is_new != null) {
			for (int i = 0; i < add_booster_info_is_new.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_booster_info_is_new[i]);
				}
			}
		}
		add_booster_info_is_new = null;

		booster_info_is_new = temp_int.ToArray();
		temp_int.Clear();

		// 更新されたデータを反映する
		if (booster_amount_booster_uniq_id != null) {
			// Unlike SP card counts, a booster amount is overwritten rather than kept at the
			// larger value, so it can go down. If one uniq id appears twice in the batch, the
			// later entry wins.
			for (int i = 0; i < booster_amount_booster_uniq_id.Length; ++i) {
				for (int j = 0; j < booster_info_booster_uniq_id.Length; ++j) {
					if (booster_amount_booster_uniq_id[i] == booster_info_booster_uniq_id[j]) {
						booster_info_amount[j]      = booster_amount_amount[i];
						break;
					}
				}
			}

			// Both amount arrays are cleared together so a later call does not reapply them.
			booster_amount_booster_uniq_id          = null;
			booster_amount_amount                   = null;
		}

		// 削除を反映する
		if (remove_booster_uniq_id_list != null) {
			// Removal rebuilds the four booster arrays at the same position j, keeping them
			// aligned; only the first stored match for each listed uniq id is removed, and the
			// break is needed because the arrays have just shrunk.
			for (int i = 0; i < remove_booster_uniq_id_list.Length; ++i) {
				for (int j = 0; j < booster_info_booster_uniq_id.Length; ++j) {
					if (remove_booster_uniq_id_list[i] == booster_info_booster_uniq_id[j]) {
						List<long> list_booster_info_booster_uniq_id = new List<long>(booster_info_booster_uniq_id);
						list_booster_info_booster_uniq_id.RemoveAt(j);
						booster_info_booster_uniq_id = list_booster_info_booster_uniq_id.ToArray();
						list_booster_info_booster_uniq_id.Clear();
						list_booster_info_booster_uniq_id = null;


						List<int> list_booster_info_booster_id = new List<int>(booster_info_booster_id);
						list_booster_info_booster_id.RemoveAt(j);
						booster_info_booster_id = list_booster_info_booster_id.ToArray();
						list_booster_info_booster_id.Clear();
						list_booster_info_booster_id = null;

						List<long> list_booster_info_amount = new List<long>(booster_info_amount);
						list_booster_info_amount.RemoveAt(j);
						booster_info_amount = list_booster_info_amount.ToArray();
						list_booster_info_amount.Clear();
						list_booster_info_amount = null;

						List<int> list_booster_info_is_new = new List<int>(booster_info_is_new);
						list_booster_info_is_new.RemoveAt(j);
						booster_info_is_new = list_booster_info_is_new.ToArray();
						list_booster_info_is_new.Clear();
						list_booster_info_is_new = null;
						break;
					}
				}
			}

			remove_booster_uniq_id_list = null;
		}

		temp_int = null;
		temp_long = null;	
	}

	/// <summary>
	/// Merges the add_avatar_parts_info_* batch into the four stored arrays, deduplicated by
	/// avatar_parts_id. There is no update or removal step, so stored avatar parts change only by
	/// having entries appended.
	/// </summary>
	public void UpdateAvatarPartsInfo()
	{
		// リストにまとめ直す
		List<int> temp_int = new List<int>();
		List<long> temp_long = new List<long>();

		// 重複確認
		bool[] is_new_data = null;

		if (add_avatar_parts_info_avatar_parts_id != null) {
			is_new_data = new bool[add_avatar_parts_info_avatar_parts_id.Length];
			
			for (int i = 0; i < is_new_data.Length; ++i) {
				is_new_data[i] = true;
			}
		}
		// An incoming part whose avatar_parts_id is already stored is skipped in all four arrays,
		// whatever its uniq id.
		if (avatar_parts_info_avatar_parts_id != null && add_avatar_parts_info_avatar_parts_id != null) {
			for (int j = 0; j < add_avatar_parts_info_avatar_parts_id.Length; ++j) {
				for (int k = 0; k < avatar_parts_info_avatar_parts_id.Length; ++k) {
					if (add_avatar_parts_info_avatar_parts_id[j] == avatar_parts_info_avatar_parts_id[k]) {
						is_new_data[j] = false;
						break;
					}        
				}
			}
		}

		if (avatar_parts_info_avatar_parts_uniq_id != null) {
			for (int i = 0; i < avatar_parts_info_avatar_parts_uniq_id.Length; ++i) {
				temp_long.Add(avatar_parts_info_avatar_parts_uniq_id[i]);
			}    
		}

		avatar_parts_info_avatar_parts_uniq_id = null;

		if (add_avatar_parts_info_avatar_parts_uniq_id != null) {
			for (int i = 0; i < add_avatar_parts_info_avatar_parts_uniq_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_avatar_parts_info_avatar_parts_uniq_id[i]);
				}
			}
		}
		add_avatar_parts_info_avatar_parts_uniq_id = null;

		// temp_long is used only for the uniq ids here; the other three avatar part fields are
		// int.
		avatar_parts_info_avatar_parts_uniq_id = temp_long.ToArray();
		temp_long.Clear();



		if (avatar_parts_info_avatar_parts_id != null) {
			for (int i = 0; i < avatar_parts_info_avatar_parts_id.Length; ++i) {
				temp_int.Add(avatar_parts_info_avatar_parts_id[i]);
			}    
		}

		avatar_parts_info_avatar_parts_id = null;

		if (add_avatar_parts_info_avatar_parts_id != null) {
			for (int i = 0; i < add_avatar_parts_info_avatar_parts_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_avatar_parts_info_avatar_parts_id[i]);
				}
			}
		}
		add_avatar_parts_info_avatar_parts_id = null;

		avatar_parts_info_avatar_parts_id = temp_int.ToArray();
		temp_int.Clear();


		
		if (avatar_parts_info_is_locked != null) {
			for (int i = 0; i < avatar_parts_info_is_locked.Length; ++i) {
				temp_int.Add(avatar_parts_info_is_locked[i]);
			}    
		}

		avatar_parts_info_is_locked = null;

		if (add_avatar_parts_info_is_locked != null) {
			for (int i = 0; i < add_avatar_parts_info_is_locked.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_avatar_parts_info_is_locked[i]);
				}
			}
		}
		add_avatar_parts_info_is_locked = null;

		avatar_parts_info_is_locked = temp_int.ToArray();
		temp_int.Clear();



		if (avatar_parts_info_is_new != null) {
			for (int i = 0; i < avatar_parts_info_is_new.Length; ++i) {
				temp_int.Add(avatar_parts_info_is_new[i]);
			}    
		}

		avatar_parts_info_is_new = null;

		if (add_avatar_parts_info_is_new != null) {
			for (int i = 0; i < add_avatar_parts_info_is_new.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_avatar_parts_info_is_new[i]);
				}
			}
		}
		add_avatar_parts_info_is_new = null;

		// After this block the four avatar_parts_info_* arrays are non-null and have all been
		// rebuilt with the same mask.
		avatar_parts_info_is_new = temp_int.ToArray();
		temp_int.Clear();
		
		temp_int = null;
		temp_long = null;	
	}

	/// <summary>
	/// Mirrors the booster method for items: a merge deduplicated by item_id, then amount
	/// overwrites and removals matched on item_info_item_uniq_id.
	/// </summary>
	public void UpdateItemInfo()
	{
		// リストにまとめ直す
		List<int> temp_int = new List<int>();
		List<long> temp_long = new List<long>();

		// 重複確認
		bool[] is_new_data = null;

		if (add_item_info_item_id != null) {
			is_new_data = new bool[add_item_info_item_id.Length];
			
			for (int i = 0; i < is_new_data.Length; ++i) {
				is_new_data[i] = true;
			}
		}
		// An incoming item whose item_id is already stored is dropped from all four fields, so a
		// second stack of a known item_id is never appended.
		if (item_info_item_id != null && add_item_info_item_id != null) {
			for (int j = 0; j < add_item_info_item_id.Length; ++j) {
				for (int k = 0; k < item_info_item_id.Length; ++k) {
					if (add_item_info_item_id[j] == item_info_item_id[k]) {
						is_new_data[j] = false;
						break;
					}        
				}
			}
		}

		if (item_info_item_uniq_id != null) {
			for (int i = 0; i < item_info_item_uniq_id.Length; ++i) {
				temp_long.Add(item_info_item_uniq_id[i]);
			}    
		}

		item_info_item_uniq_id = null;

		if (add_item_info_item_uniq_id != null) {
			for (int i = 0; i < add_item_info_item_uniq_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_item_info_item_uniq_id[i]);
				}
			}
		}
		add_item_info_item_uniq_id = null;

		// item_info_item_uniq_id is non-null from here, which the amount and removal scans below
		// depend on.
		item_info_item_uniq_id = temp_long.ToArray();
		temp_long.Clear();


		if (item_info_item_id != null) {
			for (int i = 0; i < item_info_item_id.Length; ++i) {
				temp_int.Add(item_info_item_id[i]);
			}    
		}

		item_info_item_id = null;

		if (add_item_info_item_id != null) {
			for (int i = 0; i < add_item_info_item_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_item_info_item_id[i]);
				}
			}
		}
		add_item_info_item_id = null;

		item_info_item_id = temp_int.ToArray();
		temp_int.Clear();



		if (item_info_amount != null) {
			for (int i = 0; i < item_info_amount.Length; ++i) {
				temp_long.Add(item_info_amount[i]);
			}    
		}

		item_info_amount = null;

		if (add_item_info_amount != null) {
			for (int i = 0; i < add_item_info_amount.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_item_info_amount[i]);
				}
			}
		}
		add_item_info_amount = null;

		item_info_amount = temp_long.ToArray();
		temp_long.Clear();



		if (item_info_is_new != null) {
			for (int i = 0; i < item_info_is_new.Length; ++i) {
				temp_int.Add(item_info_is_new[i]);
			}    
		}

		item_info_is_new = null;

		if (add_item_info_is_new != null) {
			for (int i = 0; i < add_item_info_is_new.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_item_info_is_new[i]);
				}
			}
		}
		add_item_info_is_new = null;

		item_info_is_new = temp_int.ToArray();
		temp_int.Clear();

		// 更新されたデータを反映する
		if (item_amount_item_uniq_id != null) {
			// A stored item amount is replaced outright, including by a smaller value; updates
			// whose uniq id is not stored are ignored, and the last duplicate in the batch wins.
			for (int i = 0; i < item_amount_item_uniq_id.Length; ++i) {
				for (int j = 0; j < item_info_item_uniq_id.Length; ++j) {
					if (item_amount_item_uniq_id[i] == item_info_item_uniq_id[j]) {
						item_info_amount[j]      = item_amount_amount[i];
						break;
					}
				}
			}

			item_amount_item_uniq_id          = null;
			item_amount_amount                = null;
		}
		
		// 削除を反映する
		if (remove_item_uniq_id_list != null) {
			// Each listed uniq id removes its first stored match from all four item arrays at the
			// same position, and the break stops the scan once the arrays have shrunk.
			for (int i = 0; i < remove_item_uniq_id_list.Length; ++i) {
				for (int j = 0; j < item_info_item_uniq_id.Length; ++j) {
					if (remove_item_uniq_id_list[i] == item_info_item_uniq_id[j]) {
						List<long> list_item_info_item_uniq_id = new List<long>(item_info_item_uniq_id);
						list_item_info_item_uniq_id.RemoveAt(j);
						item_info_item_uniq_id = list_item_info_item_uniq_id.ToArray();
						list_item_info_item_uniq_id.Clear();
						list_item_info_item_uniq_id = null;


						List<int> list_item_info_item_id = new List<int>(item_info_item_id);
						list_item_info_item_id.RemoveAt(j);
						item_info_item_id = list_item_info_item_id.ToArray();
						list_item_info_item_id.Clear();
						list_item_info_item_id = null;

						List<long> list_item_info_amount = new List<long>(item_info_amount);
						list_item_info_amount.RemoveAt(j);
						item_info_amount = list_item_info_amount.ToArray();
						list_item_info_amount.Clear();
						list_item_info_amount = null;

						List<int> list_item_info_is_new = new List<int>(item_info_is_new);
						list_item_info_is_new.RemoveAt(j);
						item_info_is_new = list_item_info_is_new.ToArray();
						list_item_info_is_new.Clear();
						list_item_info_is_new = null;
						break;
					}
				}
			}

			// Cleared after the loop so the same removals are not applied by a later call.
			remove_item_uniq_id_list = null;
		}
		
		temp_int = null;
		temp_long = null;	
	}
	
	/// <summary>
	/// Merges the add_title_info_* batch into the three title arrays, deduplicated by title_id,
	/// with no update or removal step.
	/// </summary>
	public void UpdateTitleInfo()
	{
		// リストにまとめ直す
		List<int> temp_int = new List<int>();
		List<long> temp_long = new List<long>();

		// 重複確認
		bool[] is_new_data = null;

		if (add_title_info_title_id != null) {
			is_new_data = new bool[add_title_info_title_id.Length];
			
			for (int i = 0; i < is_new_data.Length; ++i) {
				is_new_data[i] = true;
			}
		}
		// A title whose title_id is already stored is skipped in all three arrays, even when its
		// uniq id is new.
		if (title_info_title_id != null && add_title_info_title_id != null) {
			for (int j = 0; j < add_title_info_title_id.Length; ++j) {
				for (int k = 0; k < title_info_title_id.Length; ++k) {
					if (add_title_info_title_id[j] == title_info_title_id[k]) {
						is_new_data[j] = false;
						break;
					}        
				}
			}
		}

		if (title_info_title_uniq_id != null) {
			for (int i = 0; i < title_info_title_uniq_id.Length; ++i) {
				temp_long.Add(title_info_title_uniq_id[i]);
			}    
		}

		title_info_title_uniq_id = null;

		if (add_title_info_title_uniq_id != null) {
			for (int i = 0; i < add_title_info_title_uniq_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_long.Add(add_title_info_title_uniq_id[i]);
				}
			}
		}
		add_title_info_title_uniq_id = null;

		// Title uniq ids are the only long field, so this is the only block that uses temp_long.
		title_info_title_uniq_id = temp_long.ToArray();
		temp_long.Clear();


		
		if (title_info_title_id != null) {
			for (int i = 0; i < title_info_title_id.Length; ++i) {
				temp_int.Add(title_info_title_id[i]);
			}    
		}

		title_info_title_id = null;

		if (add_title_info_title_id != null) {
			for (int i = 0; i < add_title_info_title_id.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_title_info_title_id[i]);
				}
			}
		}
		add_title_info_title_id = null;

		title_info_title_id = temp_int.ToArray();
		temp_int.Clear();


		
		if (title_info_is_new != null) {
			for (int i = 0; i < title_info_is_new.Length; ++i) {
				temp_int.Add(title_info_is_new[i]);
			}    
		}

		title_info_is_new = null;

		if (add_title_info_is_new != null) {
			for (int i = 0; i < add_title_info_is_new.Length; ++i) {
				if (is_new_data[i] == true) {
					temp_int.Add(add_title_info_is_new[i]);
				}
			}
		}
		add_title_info_is_new = null;

		// After this the three title arrays are non-null and share the same length whenever the
		// stored and incoming arrays did.
		title_info_is_new = temp_int.ToArray();
		temp_int.Clear();
		
		temp_int = null;
		temp_long = null;	
	}
}
