/*
 * Copies pieces of a server response, already parsed into IList and Dictionary<string,object>
 * values by MiniJSON, into fields on gameManagerComponent, one private setter per response field.
 * Each setter does nothing when its argument is null, so the previous values stay. Otherwise it
 * allocates new arrays sized to the incoming list and fills them index by index, so arrays filled
 * by the same setter line up as parallel columns. Several setters first call an Update…Info method
 * on gameManagerComponent when their target array is already non-null, and only then overwrite
 * that array. Nested lists produce jagged arrays whose inner slots can stay null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// 通信に関する管理クラス
/// </summary>
public partial class HttpConnectionManager : Singleton<HttpConnectionManager>
{
	#region セットするデータを取得する関数群
	/// <summary>
	/// 重複SPID一覧を受け取ります
	/// </summary>
	private void setDuplicateSpIdList(IList duplicate_sp_id_list)
	{
		// A null list changes nothing, so duplicate_sp_id_list keeps whatever an earlier call
		// stored; an empty list instead replaces it with a zero-length array.
		if(duplicate_sp_id_list != null)
		{
			gameManagerComponent.duplicate_sp_id_list = new int[duplicate_sp_id_list.Count];
			for(int i = 0; i < duplicate_sp_id_list.Count; i++)
			{
				// Elements arrive boxed as long, and unboxing must name the exact boxed type, so a
				// direct (int) cast would throw InvalidCastException; the value is unboxed to long
				// and then narrowed. In an unchecked context a value such as 2147483648 wraps to
				// -2147483648.
				gameManagerComponent.duplicate_sp_id_list[i] = (int)(long)duplicate_sp_id_list[i];
			}
		}
	}

	/// <summary>
	/// 重複プレイヤースキルID一覧を受け取ります
	/// </summary>
	private void setDuplicatePlayerSkillIdList(IList duplicate_player_skill_id_list)
	{
		// Same handling as the SP duplicate list, with a null list leaving the previous array in
		// place.
		if(duplicate_player_skill_id_list != null)
		{
			gameManagerComponent.duplicate_player_skill_id_list = new int[duplicate_player_skill_id_list.Count];
			for(int i = 0; i < duplicate_player_skill_id_list.Count; i++)
			{
				// Unboxed to long first and then narrowed to int, for the same reason as the SP
				// duplicate list.
				gameManagerComponent.duplicate_player_skill_id_list[i] = (int)(long)duplicate_player_skill_id_list[i];
			}
		}
	}

	/// <summary>
	/// 削除したユニットユニークIDの一覧を取得する
	/// </summary>
	private void setRemoveUnitIdList(IList remove_unit_uniq_id_list)
	{
		if(remove_unit_uniq_id_list != null)
		{
			// UpdateUnitInfo runs while the earlier removal array is still assigned; swapping this
			// call with the assignment below would run it after the new list has already replaced
			// the old one. On the first call the field is null and the update is skipped.
			if(gameManagerComponent.remove_unit_uniq_id_list != null)
				gameManagerComponent.UpdateUnitInfo();
			gameManagerComponent.remove_unit_uniq_id_list = new long[remove_unit_uniq_id_list.Count];
			for(int i = 0; i < remove_unit_uniq_id_list.Count; i++)
			{
				// A plain unbox to long; an element that is not a boxed long throws
				// InvalidCastException midway, leaving the field pointing at a partly filled
				// array.
				gameManagerComponent.remove_unit_uniq_id_list[i] = (long)remove_unit_uniq_id_list[i];
			}
		}
	}

	/// <summary>
	/// 削除したサポートカードIDの一覧を取得する
	/// </summary>
	private void setRemoveSpIdList(IList remove_sp_uniq_id_list)
	{
		if(remove_sp_uniq_id_list != null)
		{
			// Same ordering as the unit removal list: UpdateSPCardInfo is called before the
			// previous array is replaced.
			if(gameManagerComponent.remove_sp_uniq_id_list != null)
				gameManagerComponent.UpdateSPCardInfo();
			gameManagerComponent.remove_sp_uniq_id_list = new long[remove_sp_uniq_id_list.Count];
			for(int i = 0; i < remove_sp_uniq_id_list.Count; i++)
			{
				gameManagerComponent.remove_sp_uniq_id_list[i] = (long)remove_sp_uniq_id_list[i];
			}
		}
	}

	/// <summary>
	/// 削除したブースターIDの一覧を取得する
	/// </summary>
	private void setRemoveBoosterIdList(IList remove_booster_uniq_id_list)
	{
		if(remove_booster_uniq_id_list != null)
		{
			// UpdateBoosterInfo runs first, while the previous booster removal array is still
			// assigned.
			if(gameManagerComponent.remove_booster_uniq_id_list != null)
				gameManagerComponent.UpdateBoosterInfo();
			gameManagerComponent.remove_booster_uniq_id_list = new long[remove_booster_uniq_id_list.Count];
			for(int i = 0; i < remove_booster_uniq_id_list.Count; i++)
			{
				gameManagerComponent.remove_booster_uniq_id_list[i] = (long)remove_booster_uniq_id_list[i];
			}
		}
	}

	/// <summary>
	/// 削除したアイテムIDの一覧を取得する
	/// </summary>
	private void setRemoveItemIdList(IList remove_item_uniq_id_list)
	{
		if(remove_item_uniq_id_list != null)
		{
			// UpdateItemInfo runs first, while the previous item removal array is still assigned.
			if(gameManagerComponent.remove_item_uniq_id_list != null)
				gameManagerComponent.UpdateItemInfo();
			gameManagerComponent.remove_item_uniq_id_list = new long[remove_item_uniq_id_list.Count];
			for(int i = 0; i < remove_item_uniq_id_list.Count; i++)
			{
				gameManagerComponent.remove_item_uniq_id_list[i] = (long)remove_item_uniq_id_list[i];
			}
		}
	}

	/// <summary>
	/// 削除したプレイヤースキルIDの一覧を取得する
	/// </summary>
	private void setRemovePlayerSkillIdList(IList remove_player_skill_uniq_id_list)
	{
		// Unlike the other removal setters, this one calls no update method, so a previous array
		// is replaced outright.
		if(remove_player_skill_uniq_id_list != null)
		{
			gameManagerComponent.remove_player_skill_uniq_id_list = new long[remove_player_skill_uniq_id_list.Count];
			for(int i = 0; i < remove_player_skill_uniq_id_list.Count; i++)
			{
				gameManagerComponent.remove_player_skill_uniq_id_list[i] = (long)remove_player_skill_uniq_id_list[i];
			}
		}
	}

	/// <summary>
	/// ユニットの経験値を取得する
	/// </summary>
	private void setUnitExpList(IList unit_exp_list)
	{
		if(unit_exp_list != null)
		{
			// 更新前のデータが無くならないように、ここで更新しておく
			if(gameManagerComponent.unit_exp_unit_uniq_id != null)
			{
				gameManagerComponent.UpdateUnitInfo();
			}
			// The two arrays below share this length, so unit_exp_unit_uniq_id[i] and
			// unit_exp_exp[i] always describe the same unit.
			int CarrySetNumber = unit_exp_list.Count;
			gameManagerComponent.unit_exp_unit_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.unit_exp_exp = new long[CarrySetNumber];
			for(int i=0;i<CarrySetNumber;i++){
				// Each entry must be a JSON object; a null entry passes the cast and is skipped,
				// leaving 0 at that index, while a non-object entry throws InvalidCastException.
				// Example: [{unit_uniq_id:10, exp:500}, null] gives ids [10, 0] and exp [500, 0].
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)unit_exp_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					// The 0L fallback passed here matches the long element type of both target
					// arrays.
					gameManagerComponent.unit_exp_unit_uniq_id[i] = getElement(CarryDataDictionaryTmp, "unit_uniq_id", 0L);
					gameManagerComponent.unit_exp_exp[i] = getElement(CarryDataDictionaryTmp, "exp", 0L);
				}
			}
		}
	}

	/// <summary>
	/// スキル　カード経験値を取得する
	/// </summary>
	private void setSpExpList(IList sp_exp_list)
	{
		if(sp_exp_list != null)
		{
			// 更新前のデータが無くならないように、ここで更新しておく
			if(gameManagerComponent.sp_exp_sp_uniq_id != null)
			{
				// UpdateSPCardInfo is called before the SP experience arrays are reallocated, in
				// the same order as the unit version.
				gameManagerComponent.UpdateSPCardInfo();
			}
			int CarrySetNumber = sp_exp_list.Count;
			gameManagerComponent.sp_exp_sp_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.sp_exp_exp = new long[CarrySetNumber];
			// The loop fills sp_exp_sp_uniq_id and sp_exp_exp in step; a null entry leaves both at
			// 0 for that index.
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)sp_exp_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.sp_exp_sp_uniq_id[i] = getElement(CarryDataDictionaryTmp, "sp_uniq_id", 0L);
					gameManagerComponent.sp_exp_exp[i] = getElement(CarryDataDictionaryTmp, "exp", 0L);
				}
			}
		}
	}

	/// <summary>
	/// ブースター個数を取得する
	/// </summary>
	private void setBoosterAmountList(IList booster_amount_list)
	{
		if(booster_amount_list != null)
		{
			// 更新前のデータが無くならないように、ここで更新しておく
			if(gameManagerComponent.booster_amount_booster_uniq_id != null)
			{
				// UpdateBoosterInfo is called before the booster amount arrays are reallocated.
				gameManagerComponent.UpdateBoosterInfo();
			}
			int CarrySetNumber = booster_amount_list.Count;
			gameManagerComponent.booster_amount_booster_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.booster_amount_amount = new long[CarrySetNumber];
			// Booster ids and amounts are filled as a parallel pair; for example,
			// [{booster_uniq_id:7, amount:3}] gives [7] and [3].
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)booster_amount_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.booster_amount_booster_uniq_id[i] = getElement(CarryDataDictionaryTmp, "booster_uniq_id", 0L);
					gameManagerComponent.booster_amount_amount[i] = getElement(CarryDataDictionaryTmp, "amount", 0L);
				}
			}
		}
	}

	/// <summary>
	/// アイテム個数を取得する
	/// </summary>
	private void setItemAmountList(IList item_amount_list)
	{
		if(item_amount_list != null)
		{
			// 更新前のデータが無くならないように、ここで更新しておく
			if(gameManagerComponent.item_amount_item_uniq_id != null)
			{
				// UpdateItemInfo is called before the item amount arrays are reallocated.
				gameManagerComponent.UpdateItemInfo();
			}
			int CarrySetNumber = item_amount_list.Count;
			gameManagerComponent.item_amount_item_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.item_amount_amount = new long[CarrySetNumber];
			// Item ids and amounts are filled as a parallel pair, with 0 left at any index whose
			// entry is null.
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)item_amount_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.item_amount_item_uniq_id[i] = getElement(CarryDataDictionaryTmp, "item_uniq_id", 0L);
					gameManagerComponent.item_amount_amount[i] = getElement(CarryDataDictionaryTmp, "amount", 0L);
				}
			}
		}
	}

	/// <summary>
	/// アイテム個数上限を取得する
	/// </summary>
	private void setOverflowItemAmountList(IList item_amount_list)
	{
		// No update method is called here, so the overflow arrays are simply replaced whenever a
		// list is present.
		if(item_amount_list != null)
		{
			int CarrySetNumber = item_amount_list.Count;
			gameManagerComponent.overflow_item_amount_item_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.overflow_item_amount_amount = new long[CarrySetNumber];
			// Reads the same item_uniq_id and amount keys as setItemAmountList, but writes them to
			// the separate overflow_item_amount arrays.
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)item_amount_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.overflow_item_amount_item_uniq_id[i] = getElement(CarryDataDictionaryTmp, "item_uniq_id", 0L);
					gameManagerComponent.overflow_item_amount_amount[i] = getElement(CarryDataDictionaryTmp, "amount", 0L);
				}
			}
		}
	}

	/// <summary>
	/// プレイヤースキルレベルを取得する
	/// </summary>
	private void setPlayerSkillLevelList(IList player_skill_level_list)
	{
		if(player_skill_level_list != null)
		{
			// 更新前のデータが無くならないように、ここで更新しておく
			if(gameManagerComponent.player_skill_level_player_skill_uniq_id != null)
			{
				// UpdatePlayerSkillInfo is called before the level arrays are reallocated.
				gameManagerComponent.UpdatePlayerSkillInfo();
			}
			int CarrySetNumber = player_skill_level_list.Count;
			gameManagerComponent.player_skill_level_player_skill_uniq_id = new long[CarrySetNumber];
			// Levels are stored as int while ids stay long, which is why the fallback passed below
			// for level is 0 rather than 0L.
			gameManagerComponent.player_skill_level_level = new int[CarrySetNumber];
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)player_skill_level_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.player_skill_level_player_skill_uniq_id[i] = getElement(CarryDataDictionaryTmp, "player_skill_uniq_id", 0L);
					gameManagerComponent.player_skill_level_level[i] = getElement(CarryDataDictionaryTmp, "level", 0);
				}
			}
		}
	}

	/// <summary>
	/// 限界突破によるプレイヤースキルのレベル最大値を取得する
	/// </summary>
	private void setPlayerSkillLevelMaxList(IList player_skill_level_list)
	{
		// The maximum-level arrays are replaced with no update call first.
		if(player_skill_level_list != null)
		{
			int CarrySetNumber = player_skill_level_list.Count;
			gameManagerComponent.player_skill_level_max_player_skill_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.player_skill_level_max_level = new int[CarrySetNumber];
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)player_skill_level_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					// Reads the same keys as setPlayerSkillLevelList but writes them to the
					// separate level_max arrays, with level stored as int.
					gameManagerComponent.player_skill_level_max_player_skill_uniq_id[i] = getElement(CarryDataDictionaryTmp, "player_skill_uniq_id", 0L);
					gameManagerComponent.player_skill_level_max_level[i] = getElement(CarryDataDictionaryTmp, "level", 0);
				}
			}
		}
	}

	/// <summary>
	/// アバター商品情報リストを取得する
	/// </summary>
	private void setAvatarShopProductInfoList(IList avatar_shop_product_info_list)
	{
		if(avatar_shop_product_info_list != null)
		{
			// Five parallel arrays share this length; category, parts id and price are int, while
			// sell limit and sold amount are long, matching the fallback types passed below.
			int CarrySetNumber = avatar_shop_product_info_list.Count;
			gameManagerComponent.avatar_shop_product_info_avatar_shop_category = new int[CarrySetNumber];
			gameManagerComponent.avatar_shop_product_info_avatar_parts_id = new int[CarrySetNumber];
			gameManagerComponent.avatar_shop_product_info_price = new int[CarrySetNumber];
			gameManagerComponent.avatar_shop_product_info_sell_limit_amount = new long[CarrySetNumber];
			gameManagerComponent.avatar_shop_product_info_sold_amount = new long[CarrySetNumber];
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)avatar_shop_product_info_list[i];
				// A null product entry leaves all five columns at 0 for that index.
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.avatar_shop_product_info_avatar_shop_category[i] = getElement(CarryDataDictionaryTmp, "avatar_shop_category", 0);
					gameManagerComponent.avatar_shop_product_info_avatar_parts_id[i] = getElement(CarryDataDictionaryTmp, "avatar_parts_id", 0);
					gameManagerComponent.avatar_shop_product_info_price[i] = getElement(CarryDataDictionaryTmp, "price", 0);
					gameManagerComponent.avatar_shop_product_info_sell_limit_amount[i] = getElement(CarryDataDictionaryTmp, "sell_limit_amount", 0L);
					gameManagerComponent.avatar_shop_product_info_sold_amount[i] = getElement(CarryDataDictionaryTmp, "sold_amount", 0L);
				}
			}
		}
	}

	/// <summary>
	/// バトル開始情報を取得する
	/// </summary>
	private void setBattleExecuteInfo(Dictionary<string,object> battle_execute_info)
	{
		// When the dictionary is null the previously stored battle id is kept.
		if(battle_execute_info != null)
		{
			// Only battle_uniq_id is read from this object.
			gameManagerComponent.battle_execute_info_battle_uniq_id = getElement(battle_execute_info, "battle_uniq_id", 0L);
		}
	}

	/// <summary>
	/// バトル終了情報を取得する
	/// </summary>
	private void setBattleEndInfo(Dictionary<string,object> battle_end_info)
	{
		// All fields are set together only when the dictionary is present; otherwise every
		// previous battle end value stays as it was.
		if(battle_end_info != null)
		{
			gameManagerComponent.battle_end_info_hp_score = getElement(battle_end_info, "hp_score", 0L);
			gameManagerComponent.battle_end_info_damage_score = getElement(battle_end_info, "damage_score", 0L);
			gameManagerComponent.battle_end_info_ap_score = getElement(battle_end_info, "ap_score", 0L);
			gameManagerComponent.battle_end_info_sp_win_score = getElement(battle_end_info, "sp_win_score", 0L);
			gameManagerComponent.battle_end_info_first_score = getElement(battle_end_info, "first_score", 0L);
			gameManagerComponent.battle_end_info_attack_score = getElement(battle_end_info, "attack_score", 0L);
			gameManagerComponent.battle_end_info_critical_score = getElement(battle_end_info, "critical_score", 0L);
			gameManagerComponent.battle_end_info_turn_score = getElement(battle_end_info, "turn_score", 0L);
			// The rank and soul fields are stored as int, so they take the int fallback 0 instead
			// of 0L.
			gameManagerComponent.battle_end_info_score_rank = getElement(battle_end_info, "score_rank", 0);
			gameManagerComponent.battle_end_info_soul_status = getElement(battle_end_info, "soul_status", 0);
			gameManagerComponent.battle_end_info_number_of_souls = getElement(battle_end_info, "number_of_souls", 0);
			// This fallback is null, so the URL field can end up null and readers must allow for
			// that.
			gameManagerComponent.battle_end_info_gacha_lineup_url = getElement(battle_end_info, "gacha_lineup_url", null);
		}
	}

	/// <summary>
	/// 進化アイテム交換情報を取得する
	/// </summary>
	private void setEvoluteItemExchangeInfo(Dictionary<string,object> evolute_item_exchange_info)
	{
		if(evolute_item_exchange_info != null)
		{
			// These three scalar fields are written before the nested list is examined, so they
			// change even if the list below is null.
			gameManagerComponent.evolute_item_exchange_info_date_id = getElement(evolute_item_exchange_info, "date_id", 0);
			gameManagerComponent.evolute_item_exchange_info_reset_count = getElement(evolute_item_exchange_info, "reset_count", 0L);
			gameManagerComponent.evolute_item_exchange_info_reset_price = getElement(evolute_item_exchange_info, "reset_price", 0);

			// This uses the dictionary indexer, not getElement, so a missing key throws
			// KeyNotFoundException. A JSON null casts to null and skips the block, leaving the
			// previous item arrays beside the new scalar values.
			var evolute_item_info_list = (IList)evolute_item_exchange_info["evolute_item_info_list"];
			if(evolute_item_info_list != null)
			{
				// Five parallel arrays are sized to the nested list; item id, rarity and
				// is_exchanged are int, while require_point and exchange_amount are long.
				int CarrySetNumber = evolute_item_info_list.Count;
				gameManagerComponent.evolute_item_exchange_info_evolute_item_info_item_id = new int[CarrySetNumber];
				gameManagerComponent.evolute_item_exchange_info_evolute_item_info_rarity = new int[CarrySetNumber];
				gameManagerComponent.evolute_item_exchange_info_evolute_item_info_require_point = new long[CarrySetNumber];
				gameManagerComponent.evolute_item_exchange_info_evolute_item_info_exchange_amount = new long[CarrySetNumber];
				gameManagerComponent.evolute_item_exchange_info_evolute_item_info_is_exchanged = new int[CarrySetNumber];
				for(int i=0;i<CarrySetNumber;i++){
					Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)evolute_item_info_list[i];
					// A null item entry is skipped, leaving 0 in all five columns at that index.
					if( CarryDataDictionaryTmp != null )
					{
						gameManagerComponent.evolute_item_exchange_info_evolute_item_info_item_id[i] = getElement(CarryDataDictionaryTmp, "item_id", 0);
						gameManagerComponent.evolute_item_exchange_info_evolute_item_info_rarity[i] = getElement(CarryDataDictionaryTmp, "rarity", 0);
						gameManagerComponent.evolute_item_exchange_info_evolute_item_info_require_point[i] = getElement(CarryDataDictionaryTmp, "require_point", 0L);
						gameManagerComponent.evolute_item_exchange_info_evolute_item_info_exchange_amount[i] = getElement(CarryDataDictionaryTmp, "exchange_amount", 0L);
						gameManagerComponent.evolute_item_exchange_info_evolute_item_info_is_exchanged[i] = getElement(CarryDataDictionaryTmp, "is_exchanged", 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// ユニット進化に使用したカード枚数を取得する
	/// </summary>
	private void setUnitNumberOfCardsList(IList unit_number_of_cards_list)
	{
		if(unit_number_of_cards_list != null)
		{
			// このデータはGetPlayerInfoで受け取ることはないので、ここで更新しておく
			if(gameManagerComponent.unit_number_of_cards_unit_uniq_id != null)
			{
				// UpdateUnitInfo runs before the arrays for cards used in unit evolution are
				// replaced.
				gameManagerComponent.UpdateUnitInfo();
			}
			int CarrySetNumber = unit_number_of_cards_list.Count;
			gameManagerComponent.unit_number_of_cards_unit_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.unit_number_of_cards_number_of_cards = new int[CarrySetNumber];
			// Three parallel arrays: a long unit id, followed by an int card count and an int
			// level-limit flag.
			gameManagerComponent.unit_number_of_cards_is_level_limit_update = new int[CarrySetNumber];
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)unit_number_of_cards_list[i];
				// A null entry leaves the id, count and flag at 0 for that index.
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.unit_number_of_cards_unit_uniq_id[i] = getElement(CarryDataDictionaryTmp, "unit_uniq_id", 0L);
					gameManagerComponent.unit_number_of_cards_number_of_cards[i] = getElement(CarryDataDictionaryTmp, "number_of_cards", 0);
					gameManagerComponent.unit_number_of_cards_is_level_limit_update[i] = getElement(CarryDataDictionaryTmp, "is_level_limit_update", 0);
				}
			}
		}
	}

	/// <summary>
	/// スキル　カード進化に使用したカード枚数を取得する
	/// </summary>
	private void setSpNumberOfCardsList(IList sp_number_of_cards_list)
	{
		if(sp_number_of_cards_list != null)
		{
			// このデータはGetPlayerInfoで受け取ることはないので、ここで更新しておく
			if(gameManagerComponent.sp_number_of_cards_sp_uniq_id != null)
			{
				// UpdateSPCardInfo runs before the arrays for cards used in SP evolution are
				// replaced.
				gameManagerComponent.UpdateSPCardInfo();
			}
			int CarrySetNumber = sp_number_of_cards_list.Count;
			gameManagerComponent.sp_number_of_cards_sp_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.sp_number_of_cards_number_of_cards = new int[CarrySetNumber];
			gameManagerComponent.sp_number_of_cards_is_level_limit_update = new int[CarrySetNumber];
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)sp_number_of_cards_list[i];
				// Fills the SP id, card count and level-limit flag in step, mirroring the unit
				// version.
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.sp_number_of_cards_sp_uniq_id[i] = getElement(CarryDataDictionaryTmp, "sp_uniq_id", 0L);
					gameManagerComponent.sp_number_of_cards_number_of_cards[i] = getElement(CarryDataDictionaryTmp, "number_of_cards", 0);
					gameManagerComponent.sp_number_of_cards_is_level_limit_update[i] = getElement(CarryDataDictionaryTmp, "is_level_limit_update", 0);
				}
			}
		}
	}

	/// <summary>
	/// ユニット使用数を取得する
	/// </summary>
	private void setUnitNumberOfUseList(IList unit_number_of_use_list)
	{
		if(unit_number_of_use_list != null)
		{
			// このデータはGetPlayerInfoで受け取ることはないので、ここで更新しておく
			if(gameManagerComponent.unit_number_of_use_unit_uniq_id != null)
			{
				// UpdateUnitInfo runs before the unit use-count arrays are replaced.
				gameManagerComponent.UpdateUnitInfo();
			}
			int CarrySetNumber = unit_number_of_use_list.Count;
			gameManagerComponent.unit_number_of_use_unit_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.unit_number_of_use_number_of_use = new int[CarrySetNumber];
			// Unit ids and use counts form a parallel pair; for example, [{unit_uniq_id:4,
			// number_of_use:2}] gives [4] and [2].
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)unit_number_of_use_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.unit_number_of_use_unit_uniq_id[i] = getElement(CarryDataDictionaryTmp, "unit_uniq_id", 0L);
					gameManagerComponent.unit_number_of_use_number_of_use[i] = getElement(CarryDataDictionaryTmp, "number_of_use", 0);
				}
			}
		}
	}

	/// <summary>
	/// スキルカード使用数を取得する
	/// </summary>
	private void setSpNumberOfUseList(IList sp_number_of_use_list)
	{
		if(sp_number_of_use_list != null)
		{
			// このデータはGetPlayerInfoで受け取ることはないので、ここで更新しておく
			if(gameManagerComponent.sp_number_of_use_sp_uniq_id != null)
			{
				// UpdateSPCardInfo runs before the SP use-count arrays are replaced.
				gameManagerComponent.UpdateSPCardInfo();
			}
			int CarrySetNumber = sp_number_of_use_list.Count;
			gameManagerComponent.sp_number_of_use_sp_uniq_id = new long[CarrySetNumber];
			gameManagerComponent.sp_number_of_use_number_of_use = new int[CarrySetNumber];
			// SP ids and use counts form a parallel pair, with 0 left at any index whose entry is
			// null.
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)sp_number_of_use_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.sp_number_of_use_sp_uniq_id[i] = getElement(CarryDataDictionaryTmp, "sp_uniq_id", 0L);
					gameManagerComponent.sp_number_of_use_number_of_use[i] = getElement(CarryDataDictionaryTmp, "number_of_use", 0);
				}
			}
		}
	}

	/// <summary>
	/// 更新されたアバター部品リストを取得する
	/// </summary>
	private void setUpdateAvatarPartsUniqIdsList(IList avatar_parts_uniq_ids)
	{
		// No update method is called; a present list simply replaces update_avatar_parts_uniq_ids.
		if(avatar_parts_uniq_ids != null)
		{
			gameManagerComponent.update_avatar_parts_uniq_ids = new long[avatar_parts_uniq_ids.Count];
			for(int i = 0; i < avatar_parts_uniq_ids.Count; i++)
			{
				// Each element is unboxed directly to long, so an element of any other boxed type
				// throws InvalidCastException.
				gameManagerComponent.update_avatar_parts_uniq_ids[i] = (long)avatar_parts_uniq_ids[i];
			}
		}
	}

	/// <summary>
	/// ガチャ情報リストを取得する
	/// </summary>
	private void setGachaInfoList(IList gacha_info_list)
	{
		if(gacha_info_list != null)
		{
			int CarrySetNumber = gacha_info_list.Count;
			gameManagerComponent.gacha_info_gacha_id = new int[CarrySetNumber];
			// The outer jagged arrays are sized to the gacha count, but an inner array is only
			// created when that gacha has a series list, so any outer slot can remain null.
			gameManagerComponent.gacha_series_info_series_id = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_price = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_paid_coin_flag = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_number_of_assets = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_commit_asset_amount = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_evolute_item_amount = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_loops = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_steps = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_ticket_execute_flag = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_recovery_ticket_execute_flag = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_current_count = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_total_count = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_step_end_flag = new int[CarrySetNumber][];
			gameManagerComponent.gacha_series_info_daily_reset_steps_flag = new int[CarrySetNumber][];
			// The two URL arrays are indexed by gacha, not by series.
			gameManagerComponent.gacha_info_gacha_lineup_url = new string[CarrySetNumber];
			gameManagerComponent.gacha_info_gacha_banner_url = new string[CarrySetNumber];
			// Example: two gachas, where the first has three series and the second is null, give
			// gacha_series_info_price[0] of length 3, gacha_series_info_price[1] null and
			// gacha_info_gacha_id[1] equal to 0.
			for(int i=0;i<CarrySetNumber;i++){
				Dictionary<string,object>CarryDataDictionaryTmp = (Dictionary<string,object>)gacha_info_list[i];
				if( CarryDataDictionaryTmp != null )
				{
					gameManagerComponent.gacha_info_gacha_id[i] = getElement(CarryDataDictionaryTmp, "gacha_id", 0);

					// This indexer throws KeyNotFoundException when gacha_series_info_list is
					// absent from an entry, and yields null when its value is JSON null.
					var gacha_series_info_list = (IList)CarryDataDictionaryTmp["gacha_series_info_list"];
					if(gacha_series_info_list != null)
					{
						// The fourteen inner arrays for gacha i all share the series count, so
						// index j refers to the same series in each of them.
						gameManagerComponent.gacha_series_info_series_id[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_price[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_paid_coin_flag[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_number_of_assets[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_commit_asset_amount[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_evolute_item_amount[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_loops[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_steps[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_ticket_execute_flag[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_recovery_ticket_execute_flag[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_current_count[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_total_count[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_step_end_flag[i] = new int[gacha_series_info_list.Count];
						gameManagerComponent.gacha_series_info_daily_reset_steps_flag[i] = new int[gacha_series_info_list.Count];
						for(int j = 0; j < gacha_series_info_list.Count; j++)
						{
							// A null series entry leaves 0 in every column at [i][j].
							Dictionary<string, object>CarryDataDictionaryTmp2 = (Dictionary<string, object>)gacha_series_info_list[j];
							if( CarryDataDictionaryTmp2 != null )
							{
								gameManagerComponent.gacha_series_info_series_id[i][j] = getElement(CarryDataDictionaryTmp2, "series_id", 0);
								gameManagerComponent.gacha_series_info_price[i][j] = getElement(CarryDataDictionaryTmp2, "price", 0);
								gameManagerComponent.gacha_series_info_paid_coin_flag[i][j] = getElement(CarryDataDictionaryTmp2, "paid_coin_flag", 0);
								gameManagerComponent.gacha_series_info_number_of_assets[i][j] = getElement(CarryDataDictionaryTmp2, "number_of_assets", 0);
								gameManagerComponent.gacha_series_info_commit_asset_amount[i][j] = getElement(CarryDataDictionaryTmp2, "commit_asset_amount", 0);
								gameManagerComponent.gacha_series_info_evolute_item_amount[i][j] = getElement(CarryDataDictionaryTmp2, "evolute_item_amount", 0);
								gameManagerComponent.gacha_series_info_loops[i][j] = getElement(CarryDataDictionaryTmp2, "loops", 0);
								gameManagerComponent.gacha_series_info_steps[i][j] = getElement(CarryDataDictionaryTmp2, "steps", 0);
								gameManagerComponent.gacha_series_info_ticket_execute_flag[i][j] = getElement(CarryDataDictionaryTmp2, "ticket_execute_flag", 0);
								gameManagerComponent.gacha_series_info_recovery_ticket_execute_flag[i][j] = getElement(CarryDataDictionaryTmp2, "recovery_ticket_execute_flag", 0);
								gameManagerComponent.gacha_series_info_current_count[i][j] = getElement(CarryDataDictionaryTmp2, "current_count", 0);
								gameManagerComponent.gacha_series_info_total_count[i][j] = getElement(CarryDataDictionaryTmp2, "total_count", 0);
								gameManagerComponent.gacha_series_info_step_end_flag[i][j] = getElement(CarryDataDictionaryTmp2, "step_end_flag", 0);
								gameManagerComponent.gacha_series_info_daily_reset_steps_flag[i][j] = getElement(CarryDataDictionaryTmp2, "daily_reset_steps_flag", 0);
							}
						}
					}
					// The URLs are read after the series block and outside its null check, so they
					// are set even when the series list is null; each can become null through its
					// fallback.
					gameManagerComponent.gacha_info_gacha_lineup_url[i] = getElement(CarryDataDictionaryTmp, "gacha_lineup_url", null);
					gameManagerComponent.gacha_info_gacha_banner_url[i] = getElement(CarryDataDictionaryTmp, "gacha_banner_url", null);
				}
			}
		}
	}

	/// <summary>
	/// ガチャチケットアイテム情報を取得する
	/// </summary>
	private void setTicketItemInfo(Dictionary<string,object> ticket_item_info)
	{
		if(ticket_item_info != null)
		{
			// The four ticket fields are overwritten together, and only when the dictionary is
			// present.
			gameManagerComponent.gacha_ticket_item_info_item_uniq_id = getElement(ticket_item_info, "item_uniq_id", 0L);
			gameManagerComponent.gacha_ticket_item_info_item_id = getElement(ticket_item_info, "item_id", 0);
			gameManagerComponent.gacha_ticket_item_info_amount = getElement(ticket_item_info, "amount", 0L);
			// is_new is stored as an int, taking the int fallback 0.
			gameManagerComponent.gacha_ticket_item_info_is_new = getElement(ticket_item_info, "is_new", 0);
		}
	}

	/// <summary>
	/// ガチャポイント交換情報リストを取得する
	/// </summary>
	private void setGachaPointExchangeInfoList(IList gacha_point_exchange_info_list)
	{
		if(gacha_point_exchange_info_list != null)
		{
			// The outer arrays are sized to the exchange count; the seven lineup arrays are
			// jagged, with each inner array created per exchange.
			int CarrySetNumber = gacha_point_exchange_info_list.Count;
			gameManagerComponent.gacha_point_exchange_info_gacha_point_exchange_id = new int[CarrySetNumber];
			gameManagerComponent.gacha_point_exchange_info_point = new long[CarrySetNumber];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_gacha_point_exchange_lineup_uniq_id = new long[CarrySetNumber][];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_asset_type = new int[CarrySetNumber][];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_asset_id = new int[CarrySetNumber][];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_level = new int[CarrySetNumber][];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_amount = new long[CarrySetNumber][];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_price = new int[CarrySetNumber][];
			gameManagerComponent.gacha_point_exchange_lineup_info_list_exchanged_flag = new int[CarrySetNumber][];
			for(int i = 0; i < CarrySetNumber; i++)
			{
				Dictionary<string,object> CarryDataDictionaryTmp = (Dictionary<string,object>)gacha_point_exchange_info_list[i];
				if(CarryDataDictionaryTmp != null)
				{
					// The exchange id is int and the point is long, matching their fallbacks.
					gameManagerComponent.gacha_point_exchange_info_gacha_point_exchange_id[i] = getElement(CarryDataDictionaryTmp, "gacha_point_exchange_id", 0);
					gameManagerComponent.gacha_point_exchange_info_point[i] = getElement(CarryDataDictionaryTmp, "point", 0L);

					// A missing key throws KeyNotFoundException; a JSON null value skips the
					// lineup block and leaves the inner slots for exchange i null.
					var lineup_info_list = (IList)CarryDataDictionaryTmp["gacha_point_exchange_lineup_info_list"];
					if(lineup_info_list != null)
					{
						// The seven inner arrays for exchange i share the lineup count, so [i][j]
						// refers to the same lineup entry in each of them.
						gameManagerComponent.gacha_point_exchange_lineup_info_list_gacha_point_exchange_lineup_uniq_id[i] = new long[lineup_info_list.Count];
						gameManagerComponent.gacha_point_exchange_lineup_info_list_asset_type[i] = new int[lineup_info_list.Count];
						gameManagerComponent.gacha_point_exchange_lineup_info_list_asset_id[i] = new int[lineup_info_list.Count];
						gameManagerComponent.gacha_point_exchange_lineup_info_list_level[i] = new int[lineup_info_list.Count];
						gameManagerComponent.gacha_point_exchange_lineup_info_list_amount[i] = new long[lineup_info_list.Count];
						gameManagerComponent.gacha_point_exchange_lineup_info_list_price[i] = new int[lineup_info_list.Count];
						gameManagerComponent.gacha_point_exchange_lineup_info_list_exchanged_flag[i] = new int[lineup_info_list.Count];
						for(int j = 0; j < lineup_info_list.Count; j++)
						{
							Dictionary<string,object>tmp_lineup_info_list = (Dictionary<string, object>)lineup_info_list[j];
							// A null lineup entry leaves 0 in every column at [i][j].
							if(tmp_lineup_info_list != null)
							{
								// The lineup uniq id and amount are long and the other five
								// columns are int, matching the fallback literals passed.
								gameManagerComponent.gacha_point_exchange_lineup_info_list_gacha_point_exchange_lineup_uniq_id[i][j] = getElement(tmp_lineup_info_list, "gacha_point_exchange_lineup_uniq_id", 0L);
								gameManagerComponent.gacha_point_exchange_lineup_info_list_asset_type[i][j] = getElement(tmp_lineup_info_list, "asset_type", 0);
								gameManagerComponent.gacha_point_exchange_lineup_info_list_asset_id[i][j] = getElement(tmp_lineup_info_list, "asset_id", 0);
								gameManagerComponent.gacha_point_exchange_lineup_info_list_level[i][j] = getElement(tmp_lineup_info_list, "level", 0);
								gameManagerComponent.gacha_point_exchange_lineup_info_list_amount[i][j] = getElement(tmp_lineup_info_list, "amount", 0L);
								gameManagerComponent.gacha_point_exchange_lineup_info_list_price[i][j] = getElement(tmp_lineup_info_list, "price", 0);
								gameManagerComponent.gacha_point_exchange_lineup_info_list_exchanged_flag[i][j] = getElement(tmp_lineup_info_list, "exchanged_flag", 0);
							}
						}
					}
				}
			}
		}
	}
	#endregion
}
