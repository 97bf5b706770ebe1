/*
 * Copies a battle history list, already parsed into nested dictionaries and lists, onto
 * gameManagerComponent as parallel arrays, one per field, so that index i of every outer array
 * describes the same history entry. setBattleHistoryInfoList first replaces each outer array with
 * a fresh one sized to the entry count. It then walks the entries and fills a result block, a
 * player block and two deck blocks, the second read from the matching_ keys. Nested lists become
 * jagged arrays indexed [i][j], and skill parameters add a third level [i][j][k]. Slots whose
 * source is null keep their array defaults.
 */
using System.Collections;
using System.Collections.Generic;

public partial class HttpConnectionManager     : Singleton<HttpConnectionManager>
{
	/// <summary>対戦履歴情報リストのセット</summary>
	/// <param name="battle_history_info_list">対戦履歴情報リストのリスト</param>
	private void setBattleHistoryInfoList(IList battle_history_info_list) {
		// A null list leaves every battle_history_info_list_ array on gameManagerComponent
		// untouched, so readers then see whatever an earlier call stored. An empty list instead
		// replaces them all with zero-length arrays.
		if (null != battle_history_info_list) {
			// num fixes the length of every outer array below. Loop index i from 0 to num-1 writes
			// the same slot in all of them, so the arrays stay aligned only while they share this
			// length.
			int num = battle_history_info_list.Count;
			// Each assignment swaps in a new zero-filled array and drops the previous contents in
			// full. An entry whose sub-block is null keeps 0 in numeric arrays and null in string
			// arrays, not a value from an earlier call.
			gameManagerComponent.battle_history_info_list_battle_uniq_id = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_battle_result = new int[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_hp = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_damage = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_ap = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_sp_win = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_first = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_attack = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_critical = new long[num];
			gameManagerComponent.battle_history_info_list_battle_history_result_info_turn = new long[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_native_user_id = new long[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_player_id = new string[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_name = new string[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_level = new int[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_is_level_plus = new int[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_title_id = new int[num];
			// For jagged arrays only the outer level is allocated here. Each inner slot stays null
			// until the entry's list is read, and stays null if that list value is null.
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_avatar_parts_id_list = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_is_npc = new int[num];
			gameManagerComponent.battle_history_info_list_matching_battle_player_info_last_play_time = new string[num];
			// The deck unit fields are twelve parallel jagged arrays. For entry i, unit j, they
			// all hold that unit's value at [i][j], and their inner arrays are created together
			// from the same count.
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_id = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rarity = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_attr_id = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_race_id = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level_up_type = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_ap = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_hp = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_front_atp = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rear_atp = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_agility = new int[num][];
			// The sp, booster and player skill groups follow the unit group's pattern, with each
			// group sharing one inner length per entry.
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_id = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_level = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_rarity = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_id = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_amount = new long[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_id = new int[num][];
			// Player skill parameters need a third level: [i] is the entry, [j] the skill and [k]
			// the parameter. Only the first level is allocated here, and the rest is built inside
			// the loop.
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_parameters = new int[num][][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_evaluation = new int[num][];
			gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_level = new int[num][];
			// The matching_ arrays repeat the deck arrays above one for one and are filled from
			// matching_battle_history_deck_info with identical code. A change to one deck group
			// needs the same change to its matching_ twin to keep both shapes alike.
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_id = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rarity = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_attr_id = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_race_id = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level_up_type = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_ap = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_hp = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_front_atp = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rear_atp = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_agility = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_id = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_level = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_rarity = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_id = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_amount = new long[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id = new long[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_id = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_parameters = new int[num][][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_evaluation = new int[num][];
			gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_level = new int[num][];
			// The entry loop writes slot i of every outer array, reading the result, player, deck
			// and matching deck blocks in that order. Each block touches only its own arrays, so
			// the order matters only if a cast or lookup throws partway. That exception leaves the
			// later blocks of this entry, and all later entries, at their defaults.
			for (int i = 0; i < num; i++) {
				// The explicit cast throws InvalidCastException if an element is not a
				// Dictionary<string,object>. A null element passes the cast and is skipped by the
				// check below, leaving every slot i at its default.
				Dictionary<string,object> dictionary = (Dictionary<string,object>)battle_history_info_list[i];
				if (null != dictionary) {
					// The (long)0 default is typed to match this long array. Int fields pass 0 and
					// string fields pass (string)null in the same way.
					gameManagerComponent.battle_history_info_list_battle_uniq_id[i] = getElement(dictionary, "battle_uniq_id", (long)0);
					// Unlike getElement, the Dictionary indexer throws KeyNotFoundException when
					// the key is absent. Every entry must therefore carry
					// battle_history_result_info, even with a null value, and the same holds for
					// the other block keys read with [] below.
					Dictionary<string,object> resultInfo = (Dictionary<string,object>)dictionary["battle_history_result_info"];
					// A null result block leaves index i at 0 in all nine result arrays, which
					// readers cannot tell apart from a real zero.
					if (null != resultInfo) {
						gameManagerComponent.battle_history_info_list_battle_history_result_info_battle_result[i] = getElement(resultInfo, "battle_result", 0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_hp[i] = getElement(resultInfo, "hp", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_damage[i] = getElement(resultInfo, "damage", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_ap[i] = getElement(resultInfo, "ap", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_sp_win[i] = getElement(resultInfo, "sp_win", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_first[i] = getElement(resultInfo, "first", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_attack[i] = getElement(resultInfo, "attack", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_critical[i] = getElement(resultInfo, "critical", (long)0);
						gameManagerComponent.battle_history_info_list_battle_history_result_info_turn[i] = getElement(resultInfo, "turn", (long)0);
					}
					// The player block fills the matching_battle_player_info arrays for slot i. As
					// with the result block, a null value leaves numbers at 0, strings at null and
					// the avatar parts inner array at null.
					Dictionary<string,object> playerInfo = (Dictionary<string,object>)dictionary["matching_battle_player_info"];
					if (null != playerInfo) {
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_native_user_id[i] = getElement(playerInfo, "native_user_id", (long)0);
						// The string fields default to null, so readers of player_id, name and
						// last_play_time must allow null.
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_player_id[i] = getElement(playerInfo, "player_id", (string)null);
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_name[i] = getElement(playerInfo, "name", (string)null);
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_level[i] = getElement(playerInfo, "level", 0);
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_is_level_plus[i] = getElement(playerInfo, "is_level_plus", 0);
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_title_id[i] = getElement(playerInfo, "title_id", 0);
						// This value is read through the indexer, so the key must be present. The
						// IList cast accepts null but throws if the value is some other non-list
						// type.
						IList avatarPartsIdList = (IList)playerInfo["avatar_parts_id_list"];
						if (null != avatarPartsIdList) {
							// The inner length follows the list in the data, so avatar part arrays
							// may differ in length from one entry to the next.
							gameManagerComponent.battle_history_info_list_matching_battle_player_info_avatar_parts_id_list[i] = new int[avatarPartsIdList.Count];
							for (int j = 0; j < avatarPartsIdList.Count; j++) {
								// Each element is unboxed as long and then narrowed to int. The
								// unbox throws InvalidCastException unless the boxed value is
								// exactly a long, and NullReferenceException on a null element. In
								// an unchecked context the narrowing keeps the low 32 bits, so
								// 4294967297 becomes 1 and 2147483648 becomes -2147483648.
								gameManagerComponent.battle_history_info_list_matching_battle_player_info_avatar_parts_id_list[i][j] = (int)(long)avatarPartsIdList[j];
							}
						}
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_is_npc[i] = getElement(playerInfo, "is_npc", 0);
						gameManagerComponent.battle_history_info_list_matching_battle_player_info_last_play_time[i] = getElement(playerInfo, "last_play_time", (string)null);
					}
					// The deck block holds four independent lists, and each is checked for null on
					// its own. One null list leaves only its own inner arrays null for entry i.
					Dictionary<string,object> deckInfo = (Dictionary<string,object>)dictionary["battle_history_deck_info"];
					if (null != deckInfo) {
						// The unit count here sets the inner length of all twelve unit arrays at
						// [i], keeping unit j aligned across them.
						IList unitInfoList = (IList)deckInfo["battle_unit_info_list"];
						if (null != unitInfoList) {
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_uniq_id[i] = new long[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_id[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rarity[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_attr_id[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_race_id[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level_up_type[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_ap[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_hp[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_front_atp[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rear_atp[i] = new int[unitInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_agility[i] = new int[unitInfoList.Count];
							// A null unit element leaves position j at 0 in all twelve arrays
							// while later units still fill their positions. The inner length
							// therefore equals the list count, not the number of non-null units.
							for (int j = 0; j < unitInfoList.Count; j++) {
								Dictionary<string,object> unitInfo = (Dictionary<string,object>)unitInfoList[j];
								if (null != unitInfo) {
									// Unit uniq ids are read with a long default and the other
									// unit fields with int defaults, in line with the element
									// types of their arrays.
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_uniq_id[i][j] = getElement(unitInfo, "unit_uniq_id", (long)0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_unit_id[i][j] = getElement(unitInfo, "unit_id", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level[i][j] = getElement(unitInfo, "level", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rarity[i][j] = getElement(unitInfo, "rarity", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_attr_id[i][j] = getElement(unitInfo, "attr_id", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_race_id[i][j] = getElement(unitInfo, "race_id", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_level_up_type[i][j] = getElement(unitInfo, "level_up_type", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_ap[i][j] = getElement(unitInfo, "ap", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_hp[i][j] = getElement(unitInfo, "hp", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_front_atp[i][j] = getElement(unitInfo, "front_atp", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_rear_atp[i][j] = getElement(unitInfo, "rear_atp", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_unit_info_list_agility[i][j] = getElement(unitInfo, "agility", 0);
								}
							}
						}
						// The sp list is sized and filled like the unit list, with four arrays
						// sharing its count at [i].
						IList spInfoList = (IList)deckInfo["battle_sp_info_list"];
						if (null != spInfoList) {
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_uniq_id[i] = new long[spInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_id[i] = new int[spInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_level[i] = new int[spInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_rarity[i] = new int[spInfoList.Count];
							for (int j = 0; j < spInfoList.Count; j++) {
								Dictionary<string,object> spInfo = (Dictionary<string,object>)spInfoList[j];
								if (null != spInfo) {
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_uniq_id[i][j] = getElement(spInfo, "sp_uniq_id", (long)0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_sp_id[i][j] = getElement(spInfo, "sp_id", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_level[i][j] = getElement(spInfo, "level", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_sp_info_list_rarity[i][j] = getElement(spInfo, "rarity", 0);
								}
							}
						}
						// Booster uniq ids and amounts are read with long defaults and booster ids
						// with an int default, matching the element types of their target arrays.
						IList boosterInfoList = (IList)deckInfo["battle_booster_info_list"];
						if (null != boosterInfoList) {
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_uniq_id[i] = new long[boosterInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_id[i] = new int[boosterInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_amount[i] = new long[boosterInfoList.Count];
							for (int j = 0; j < boosterInfoList.Count; j++) {
								Dictionary<string,object> boosterInfo = (Dictionary<string,object>)boosterInfoList[j];
								if (null != boosterInfo) {
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_uniq_id[i][j] = getElement(boosterInfo, "booster_uniq_id", (long)0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_booster_id[i][j] = getElement(boosterInfo, "booster_id", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_booster_info_list_amount[i][j] = getElement(boosterInfo, "amount", (long)0);
								}
							}
						}
						// Player skills carry a nested parameter list, so besides the four flat
						// arrays at [i] this block allocates a row of per-skill parameter arrays.
						IList playerSkillInfoList = (IList)deckInfo["battle_player_skill_info_list"];
						if (null != playerSkillInfoList) {
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id[i] = new long[playerSkillInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_id[i] = new int[playerSkillInfoList.Count];
							// new int[count][] makes one null slot per skill. A slot gets an array
							// only when that skill's parameters value is a non-null list.
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_parameters[i] = new int[playerSkillInfoList.Count][];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_evaluation[i] = new int[playerSkillInfoList.Count];
							gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_level[i] = new int[playerSkillInfoList.Count];
							for (int j = 0; j < playerSkillInfoList.Count; j++) {
								Dictionary<string,object> playerSkillInfo = (Dictionary<string,object>)playerSkillInfoList[j];
								if (null != playerSkillInfo) {
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id[i][j] = getElement(playerSkillInfo, "player_skill_uniq_id", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_player_skill_id[i][j] = getElement(playerSkillInfo, "player_skill_id", 0);
									// The parameters key is read with the indexer, so a skill
									// dictionary without it throws KeyNotFoundException. The
									// exception leaves the method here, with the outer arrays
									// already replaced and later entries unfilled.
									IList parameterList = (IList)playerSkillInfo["parameters"];
									if (null != parameterList) {
										gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_parameters[i][j] = new int[parameterList.Count];
										for (int k = 0; k < parameterList.Count; k++) {
											// This uses the same unbox-then-narrow as the avatar
											// parts, so elements must be boxed longs. A parameter
											// list [3, 10] for skill j of entry i ends up as
											// parameters[i][j] = {3, 10}.
											gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_parameters[i][j][k] = (int)(long)parameterList[k];
										}
									}
									// Evaluation and level do not depend on the parameters, so a
									// null parameters list still leaves these two set for skill j.
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_evaluation[i][j] = getElement(playerSkillInfo, "evaluation", 0);
									gameManagerComponent.battle_history_info_list_battle_history_deck_info_battle_player_skill_info_list_level[i][j] = getElement(playerSkillInfo, "level", 0);
								}
							}
						}
					}
					// The matching deck block mirrors the deck block above, with the matching_
					// arrays as targets. The key matching_battle_history_deck_info must be present
					// even when its value is null.
					Dictionary<string,object> matchingDeckInfo = (Dictionary<string,object>)dictionary["matching_battle_history_deck_info"];
					if (null != matchingDeckInfo) {
						// Units for the matching deck use the same twelve-array layout as the deck
						// units, aligned by j within entry i.
						IList matchingUnitInfoList = (IList)matchingDeckInfo["battle_unit_info_list"];
						if (null != matchingUnitInfoList) {
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_uniq_id[i] = new long[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_id[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rarity[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_attr_id[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_race_id[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level_up_type[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_ap[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_hp[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_front_atp[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rear_atp[i] = new int[matchingUnitInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_agility[i] = new int[matchingUnitInfoList.Count];
							// A null matching unit leaves its position j at 0 across the twelve
							// arrays, as in the deck loop.
							for (int j = 0; j < matchingUnitInfoList.Count; j++) {
								Dictionary<string,object> matchingUnitInfo = (Dictionary<string,object>)matchingUnitInfoList[j];
								if (null != matchingUnitInfo) {
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_uniq_id[i][j] = getElement(matchingUnitInfo, "unit_uniq_id", (long)0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_unit_id[i][j] = getElement(matchingUnitInfo, "unit_id", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level[i][j] = getElement(matchingUnitInfo, "level", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rarity[i][j] = getElement(matchingUnitInfo, "rarity", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_attr_id[i][j] = getElement(matchingUnitInfo, "attr_id", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_race_id[i][j] = getElement(matchingUnitInfo, "race_id", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_level_up_type[i][j] = getElement(matchingUnitInfo, "level_up_type", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_ap[i][j] = getElement(matchingUnitInfo, "ap", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_hp[i][j] = getElement(matchingUnitInfo, "hp", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_front_atp[i][j] = getElement(matchingUnitInfo, "front_atp", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_rear_atp[i][j] = getElement(matchingUnitInfo, "rear_atp", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_unit_info_list_agility[i][j] = getElement(matchingUnitInfo, "agility", 0);
								}
							}
						}
						// The matching sp list is sized and filled like the deck sp list, four
						// arrays sharing one count at [i].
						IList matchingSpInfoList = (IList)matchingDeckInfo["battle_sp_info_list"];
						if (null != matchingSpInfoList) {
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_uniq_id[i] = new long[matchingSpInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_id[i] = new int[matchingSpInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_level[i] = new int[matchingSpInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_rarity[i] = new int[matchingSpInfoList.Count];
							for (int j = 0; j < matchingSpInfoList.Count; j++) {
								Dictionary<string,object> matchingSpInfo = (Dictionary<string,object>)matchingSpInfoList[j];
								if (null != matchingSpInfo) {
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_uniq_id[i][j] = getElement(matchingSpInfo, "sp_uniq_id", (long)0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_sp_id[i][j] = getElement(matchingSpInfo, "sp_id", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_level[i][j] = getElement(matchingSpInfo, "level", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_sp_info_list_rarity[i][j] = getElement(matchingSpInfo, "rarity", 0);
								}
							}
						}
						// Matching boosters use the same long and int element types as the deck
						// booster arrays.
						IList matchingBoosterInfoList = (IList)matchingDeckInfo["battle_booster_info_list"];
						if (null != matchingBoosterInfoList) {
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_uniq_id[i] = new long[matchingBoosterInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_id[i] = new int[matchingBoosterInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_amount[i] = new long[matchingBoosterInfoList.Count];
							for (int j = 0; j < matchingBoosterInfoList.Count; j++) {
								Dictionary<string,object> matchingBoosterInfo = (Dictionary<string,object>)matchingBoosterInfoList[j];
								if (null != matchingBoosterInfo) {
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_uniq_id[i][j] = getElement(matchingBoosterInfo, "booster_uniq_id", (long)0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_booster_id[i][j] = getElement(matchingBoosterInfo, "booster_id", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_booster_info_list_amount[i][j] = getElement(matchingBoosterInfo, "amount", (long)0);
								}
							}
						}
						// Matching player skills, including the third-level parameter arrays, are
						// built the same way as the deck player skills.
						IList matchingPlayerSkillInfoList = (IList)matchingDeckInfo["battle_player_skill_info_list"];
						if (null != matchingPlayerSkillInfoList) {
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id[i] = new long[matchingPlayerSkillInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_id[i] = new int[matchingPlayerSkillInfoList.Count];
							// As in the deck skill block, each per-skill parameter slot stays null
							// unless that skill supplies a non-null parameters list.
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_parameters[i] = new int[matchingPlayerSkillInfoList.Count][];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_evaluation[i] = new int[matchingPlayerSkillInfoList.Count];
							gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_level[i] = new int[matchingPlayerSkillInfoList.Count];
							for (int j = 0; j < matchingPlayerSkillInfoList.Count; j++) {
								Dictionary<string,object> matchingPlayerSkillInfo = (Dictionary<string,object>)matchingPlayerSkillInfoList[j];
								if (null != matchingPlayerSkillInfo) {
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_uniq_id[i][j] = getElement(matchingPlayerSkillInfo, "player_skill_uniq_id", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_player_skill_id[i][j] = getElement(matchingPlayerSkillInfo, "player_skill_id", 0);
									IList matchingParameterList = (IList)matchingPlayerSkillInfo["parameters"];
									if (null != matchingParameterList) {
										gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_parameters[i][j] = new int[matchingParameterList.Count];
										for (int k = 0; k < matchingParameterList.Count; k++) {
											// Elements must be boxed longs. Narrowing to int keeps
											// the low 32 bits in an unchecked context, as for the
											// deck skill parameters.
											gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_parameters[i][j][k] = (int)(long)matchingParameterList[k];
										}
									}
									// These two reads come after the parameters. If the parameters
									// step throws, evaluation and level stay 0 for this skill and
									// every later one.
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_evaluation[i][j] = getElement(matchingPlayerSkillInfo, "evaluation", 0);
									gameManagerComponent.battle_history_info_list_matching_battle_history_deck_info_battle_player_skill_info_list_level[i][j] = getElement(matchingPlayerSkillInfo, "level", 0);
								}
							}
						}
					}
				}
			}
		}
	}
}
