/*
 * Turns decoded JSON, held as Dictionary<string, object> objects with IList arrays, into state on
 * gameManagerComponent, with a few values also pushed to mainFrameComponent and PlayerPrefs. The
 * getElement overloads read one key with a fallback, and the type of the fallback argument chooses
 * the overload and so the result type: 0L gives long and 0 gives int. Each set method takes one
 * section of the data. Scalar sections are copied field by field. List sections reallocate a group
 * of parallel arrays sized to the list, where index i across the group describes the list's i-th
 * entry. The add_ and level_update_ setters first call an Update method on gameManagerComponent
 * when their arrays already hold an earlier batch, then replace that batch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class HttpConnectionManager : Singleton<HttpConnectionManager> {

	//Jsonデータを取る用便利関数
	static long getElement(Dictionary<string, object> _dict, string _name, long _default)
	{
		// Shared guard for every typed overload: the key must exist, and the value, turned into a
		// string by concatenation, must not be empty. A stored null also becomes "" this way, so a
		// JSON null yields the fallback rather than reaching the cast.
		if(_dict.ContainsKey(_name) 
			&& ( ""+_dict[_name] != "" )
			&& (_dict[_name] != (object)"null")
		)
		{
			// Unboxing requires the value to be exactly a boxed long; a boxed int, double or
			// string here throws InvalidCastException instead of falling back to the default.
			long n = (long)_dict[_name];
			return n;
		}
		return _default;
	}
	
	/// <summary>
	/// Reads the value as a long and narrows it to int, so JSON integers must arrive boxed as long,
	/// just as for the long overload.
	/// </summary>
	static int getElement(Dictionary<string, object> _dict, string _name, int _default)
	{
		if(_dict.ContainsKey(_name) 
			&& ( ""+_dict[_name] != "" )
			&& (_dict[_name] != (object)"null")
		)
		{
			long n = (long)_dict[_name];
			// In an unchecked context the narrowing keeps only the low 32 bits: 4294967297 (2^32 +
			// 1) comes back as 1, and 2147483648 comes back as -2147483648.
			return (int)n;
		}
		return _default;
	}
	
	/// <summary>
	/// Unlike the integer overloads, this one does not unbox. It formats the value by string
	/// concatenation and parses the text, so a boxed long 3 becomes "3" and then 3f, and a boxed
	/// double works as well.
	/// </summary>
	static float getElement(Dictionary<string, object> _dict, string _name, float _default)
	{
		if(_dict.ContainsKey(_name) 
			&& ( ""+_dict[_name] != "" )
			&& (_dict[_name] != (object)"null")
		)
		{
			// float.Parse follows the current culture's number format and throws FormatException
			// when the text is not a number, for example a boolean that formats as "True".
			float n = float.Parse(""+_dict[_name] );
			return n;
		}
		return _default;
	}
	
	/// <summary>
	/// Uses the same format-then-parse path as the float overload, keeping double precision.
	/// </summary>
	static double getElement(Dictionary<string, object> _dict, string _name, double _default)
	{
		if(_dict.ContainsKey(_name) 
			&& ( ""+_dict[_name] != "" )
			&& (_dict[_name] != (object)"null")
		)
		{
			double n = double.Parse(""+_dict[_name] );
			return n;
		}
		return _default;
	}

	/// <summary>
	/// Requires a boxed bool; a 0 or 1 sent as a number would make the unbox throw. Flags such as
	/// is_level_plus in this file are instead read as int and compared with 0.
	/// </summary>
	static bool getElement(Dictionary<string, object> _dict, string _name, bool _default)
	{
		if(_dict.ContainsKey(_name) 
			&& ( ""+_dict[_name] != "" )
			&& (_dict[_name] != (object)"null")
		)
		{
			bool n = (bool)_dict[_name];
			return n;
		}
		return _default;
	}
	/// <summary>
	/// Requires the value to be a string; because of the shared guard, an empty string in the data
	/// also yields the fallback.
	/// </summary>
	static string getElement(Dictionary<string, object> _dict, string _name, string _default)
	{
		if(_dict.ContainsKey(_name) 
			&& ( ""+_dict[_name] != "" )
			&& (_dict[_name] != (object)"null")
		)
		{
			string n = (string)_dict[_name];
			return n;
		}
		return _default;
	}
	
	/// <summary>
	/// Has no fallback and none of the empty checks: a missing key gives null, and a present value,
	/// null included, is cast and returned as it is.
	/// </summary>
	static Object getElement(Dictionary<string, object> _dict, string _name)
	{
		if(_dict.ContainsKey(_name))
		{
			return (Object)_dict[_name];
		}
		return null;	
	}

	/// <summary>
	/// Fetches a nested JSON object. A missing key gives null, while a present value that is not a
	/// dictionary makes the cast throw.
	/// </summary>
	static Dictionary <string,object> getJsonData(Dictionary<string, object> _dict, string _name)
	{
		if(_dict.ContainsKey(_name))
		{
			return (Dictionary<string,object>)_dict[_name];
		}
		return null;
	}
	
	/// <summary>
	/// Returns the receiveProtocolIDList object itself, not a copy, so a caller that changes the
	/// list changes this manager's list.
	/// </summary>
	public List<int> GetReceiveProtocolIDList()
	{
		return receiveProtocolIDList;
	}

	/// <summary>
	/// Copies the player section into gameManagerComponent and refreshes the main frame's exp,
	/// level and coin displays; a null argument leaves everything unchanged.
	/// </summary>
	void setPlayerInfo(Dictionary <string,object> player_info)
	{
		if(player_info != null){
			// The id is read as a long and formatted with "D" as plain decimal digits, so 12345
			// becomes "12345" and a missing id becomes "0". The string is kept in MyNativeUserId
			// and also passed to SetMyNativeUserId.
			MyNativeUserId = getElement (player_info, "native_user_id", 0L).ToString("D");
			SetMyNativeUserId (MyNativeUserId);
			// The (string)null fallback selects the string overload. The resulting id is also
			// written to PlayerPrefs under "PlayerId" and saved at once, so it is stored on the
			// device.
			gameManagerComponent.player_id = getElement (player_info, "player_id", (string)null);
			PlayerPrefs.SetString ("PlayerId", gameManagerComponent.player_id);
			PlayerPrefs.Save ();
			// The name is read as a string and passed through EncodeAes.DecryptURLString before
			// storage.
			gameManagerComponent.player_name = EncodeAes.DecryptURLString (getElement (player_info, "name", (string)null));
			
			// Level falls back to 1 and exp falls back to 0 when absent, and the exp is pushed to
			// the main frame before the level. A key absent from this response resets its field to
			// the fallback rather than keeping the old value.
			gameManagerComponent.player_level = getElement (player_info, "level", 1);
			gameManagerComponent.player_exp = getElement (player_info, "exp", 0);
			mainFrameComponent.SetPlayerExp (gameManagerComponent.player_exp);
			gameManagerComponent.is_level_plus = getElement (player_info, "is_level_plus", 0);
			// is_level_plus is an int flag turned into a bool for SetPlayerLevel: 0 gives false,
			// and any other value, such as 1 or 2, gives true.
			mainFrameComponent.SetPlayerLevel (gameManagerComponent.player_level, (gameManagerComponent.is_level_plus == 0 ?false:true));
			
			gameManagerComponent.title_uniq_id = getElement (player_info, "title_uniq_id", 0);

			// Unlike getElement, the dictionary indexer requires the key to be present. When the
			// value is null, the previous player_skill_uniq_ids array is kept rather than cleared,
			// and each element must be a boxed long.
			IList player_skill_uniq_ids = (IList)player_info [ "player_skill_uniq_ids" ];
			if( player_skill_uniq_ids != null ){
				gameManagerComponent.player_skill_uniq_ids = new long[player_skill_uniq_ids.Count];
				for(int i=0; i<player_skill_uniq_ids.Count; i++){
					gameManagerComponent.player_skill_uniq_ids [i] = (long)player_skill_uniq_ids [i];
				}
			}

			// Follows the same pattern as the skill ids: a null list keeps the earlier
			// avatar_parts_uniq_ids array, and any other list replaces it with an array of the
			// list's length.
			IList avatar_parts_uniq_ids = (IList)player_info [ "avatar_parts_uniq_ids" ];
			if( avatar_parts_uniq_ids != null ){
				gameManagerComponent.avatar_parts_uniq_ids = new long[avatar_parts_uniq_ids.Count];
				for(int i=0; i<avatar_parts_uniq_ids.Count; i++){
					gameManagerComponent.avatar_parts_uniq_ids [i] = (long)avatar_parts_uniq_ids [i];
				}
			}
			
			gameManagerComponent.main_deck_no = getElement (player_info, "main_deck_no", 1);

			// Fills two parallel arrays, so entry i of the list becomes
			// player_max_variable_type[i] and player_max_variable_amount[i]. An empty list gives
			// two zero-length arrays.
			IList player_max_variable_list = (IList)player_info [ "player_max_variable_list" ];
			if( player_max_variable_list != null ){
				int _c = player_max_variable_list.Count;
				gameManagerComponent.player_max_variable_type = new int[_c];
				gameManagerComponent.player_max_variable_amount = new long[_c];
				for(int i=0; i<_c; i++){
					Dictionary <string,object> _dict= (Dictionary <string,object>) player_max_variable_list [ i ];	
					gameManagerComponent.player_max_variable_type [i] =  getElement(_dict,"type",0);
					gameManagerComponent.player_max_variable_amount [i] =  getElement(_dict,"amount",0L);
				}
			}			
			
			// Three parallel arrays share index i. An entry with type 2, amount 150 and no
			// update_time fills slot i with 2, 150 and 0.
			IList player_point_list = (IList)player_info [ "player_point_list" ];
			if( player_point_list != null ){
				int _c = player_point_list.Count;
				gameManagerComponent.player_point_type = new int[_c];
				gameManagerComponent.player_point_amount = new long[_c];
				gameManagerComponent.player_point_update_time = new long[_c];
				for(int i=0; i<_c; i++){
					Dictionary <string,object> _dict= (Dictionary <string,object>) player_point_list [ i ];	
					gameManagerComponent.player_point_type [i] =  getElement(_dict,"type",0);
					gameManagerComponent.player_point_amount [i] =  getElement(_dict,"amount",0L);
					gameManagerComponent.player_point_update_time [i] =  getElement(_dict,"update_time",0L);
				}
			}

			// The flag list is handed over exactly as read, so a null value is passed on as null.
			setPlayerFlagList((IList)player_info [ "player_flag_list" ]);

			// The three coin counts are replaced only when coin_info is present. The main frame is
			// then given the total has_coins, not the paid or free split.
			Dictionary <string,object> coin_info = (Dictionary <string,object>)player_info [ "coin_info" ];
			if( coin_info != null ){
				gameManagerComponent.coin_info_has_coins = getElement(coin_info,"has_coins",0);
				gameManagerComponent.coin_info_has_paid_coins = getElement(coin_info,"has_paid_coins",0);
				gameManagerComponent.coin_info_has_free_coins = getElement(coin_info,"has_free_coins",0);
				mainFrameComponent.SetPlayerHasCoin(gameManagerComponent.coin_info_has_coins);
			}
		}
	}

	/// <summary>
	/// Copies the player's result statistics, each read as long with 0 as the fallback, and
	/// refreshes the native user id the same way setPlayerInfo does; a null argument changes
	/// nothing.
	/// </summary>
	void setPlayerResult(Dictionary <string,object> player_result)
	{

		if ( player_result != null ) {
			MyNativeUserId = getElement(player_result,"native_user_id",0L).ToString("D");
			SetMyNativeUserId (MyNativeUserId);
			// Each counter is read independently: a key absent from this response resets its
			// stored value to 0 instead of keeping the earlier one.
			gameManagerComponent.player_result_score = getElement(player_result,"score",0L);
			gameManagerComponent.player_result_win = getElement(player_result,"win",0L);
			gameManagerComponent.player_result_lose = getElement(player_result,"lose",0L);
			gameManagerComponent.player_result_match = getElement(player_result,"match",0L);
			gameManagerComponent.player_result_c_win = getElement(player_result,"c_win",0L);
			gameManagerComponent.player_result_best_c_win = getElement(player_result,"best_c_win",0L);
			gameManagerComponent.player_result_best_hp = getElement(player_result,"best_hp",0L);
			gameManagerComponent.player_result_best_ap = getElement(player_result,"best_ap",0L);
			gameManagerComponent.player_result_best_damage = getElement(player_result,"best_damage",0L);
			gameManagerComponent.player_result_best_sp_win = getElement(player_result,"best_sp_win",0L);
			gameManagerComponent.player_result_best_1st_win = getElement(player_result,"best_1st_win",0L);
			gameManagerComponent.player_result_best_attack = getElement(player_result,"best_attack",0L);
			gameManagerComponent.player_result_best_critical = getElement(player_result,"best_critical",0L);
			gameManagerComponent.player_result_best_turn = getElement(player_result,"best_turn",0L);
			gameManagerComponent.player_result_best_match_score = getElement(player_result,"best_match_score",0L);
		}
	}
	
	/// <summary>
	/// Reads only push_notification, as an int with 0 as the fallback; a null section leaves the
	/// stored setting untouched.
	/// </summary>
	void setPlayerSettingInfo(Dictionary <string,object> player_setting_info)
	{
		if ( player_setting_info != null ) {
			gameManagerComponent.player_setting_info_push_notification = getElement(player_setting_info,"push_notification",0);
		}
	}
	
	/// <summary>
	/// Replaces the whole unit table with 18 parallel arrays sized to the list, so index i across
	/// all of them describes the list's i-th unit. A null list keeps the old table, and an empty
	/// list leaves zero-length arrays.
	/// </summary>
	void setUnitInfoList(IList unit_info_list)
	{
		if( unit_info_list != null ){
			int _c = unit_info_list.Count;
			// Every array is reallocated before any entry is read, so their lengths always match.
			// Fields absent from an entry stay at the new array's zero.
			gameManagerComponent.unit_info_unit_uniq_id = new long[_c];
			gameManagerComponent.unit_info_unit_id = new int[_c];
			gameManagerComponent.unit_info_level = new int[_c];
			gameManagerComponent.unit_info_exp = new long[_c];
			gameManagerComponent.unit_info_is_locked = new int[_c];
			gameManagerComponent.unit_info_is_new = new int[_c];
			gameManagerComponent.unit_info_number_of_cards = new int[_c];
			gameManagerComponent.unit_info_number_of_use = new int[_c];
			gameManagerComponent.unit_info_rarity = new int[_c];
			gameManagerComponent.unit_info_attr_id = new int[_c];
			gameManagerComponent.unit_info_race_id = new int[_c];
			gameManagerComponent.unit_info_level_up_type = new int[_c];
			gameManagerComponent.unit_info_ap = new int[_c];
			gameManagerComponent.unit_info_hp = new int[_c];
			gameManagerComponent.unit_info_front_atp = new int[_c];
			gameManagerComponent.unit_info_rear_atp = new int[_c];
			gameManagerComponent.unit_info_agility = new int[_c];
			gameManagerComponent.unit_info_create_time = new long[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) unit_info_list [ i ];
				// A null entry is skipped, leaving slot i at 0 in every array, so that slot reads
				// as a unit whose uniq id is 0.
				if( _dict != null ){
					gameManagerComponent.unit_info_unit_uniq_id [i] =  getElement(_dict,"unit_uniq_id",0L);
					gameManagerComponent.unit_info_unit_id [i] =  getElement(_dict,"unit_id",0);
					gameManagerComponent.unit_info_level [i] =  getElement(_dict,"level",0);
					gameManagerComponent.unit_info_exp [i] =  getElement(_dict,"exp",0L);
					gameManagerComponent.unit_info_is_locked [i] =  getElement(_dict,"is_locked",0);
					gameManagerComponent.unit_info_is_new [i] =  getElement(_dict,"is_new",0);
					gameManagerComponent.unit_info_number_of_cards [i] =  getElement(_dict,"number_of_cards",0);
					gameManagerComponent.unit_info_number_of_use [i] =  getElement(_dict,"number_of_use",0);
					gameManagerComponent.unit_info_rarity [i] =  getElement(_dict,"rarity",0);
					gameManagerComponent.unit_info_attr_id [i] =  getElement(_dict,"attr_id",0);
					gameManagerComponent.unit_info_race_id [i] =  getElement(_dict,"race_id",0);
					gameManagerComponent.unit_info_level_up_type [i] =  getElement(_dict,"level_up_type",0);
					gameManagerComponent.unit_info_ap [i] =  getElement(_dict,"ap",0);
					gameManagerComponent.unit_info_hp [i] =  getElement(_dict,"hp",0);
					gameManagerComponent.unit_info_front_atp [i] =  getElement(_dict,"front_atp",0);
					gameManagerComponent.unit_info_rear_atp [i] =  getElement(_dict,"rear_atp",0);
					gameManagerComponent.unit_info_agility [i] =  getElement(_dict,"agility",0);
					gameManagerComponent.unit_info_create_time [i] =  getElement(_dict,"create_time",0L);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Holds a batch of units apart from the main table in the add_ arrays, with the same 18 fields
	/// and the same parsing as setUnitInfoList.
	/// </summary>
	void setAddUnitInfoList(IList unit_info_list)
	{
		if( unit_info_list != null ){
			// UpdateUnitInfo is called while the earlier batch is still in the add_ arrays,
			// because the reallocation below discards that batch. On the first call the arrays are
			// null, so the call is skipped.
			if( gameManagerComponent.add_unit_info_unit_uniq_id != null ){
				gameManagerComponent.UpdateUnitInfo();
			}
			int _c = unit_info_list.Count;
			gameManagerComponent.add_unit_info_unit_uniq_id = new long[_c];
			gameManagerComponent.add_unit_info_unit_id = new int[_c];
			gameManagerComponent.add_unit_info_level = new int[_c];
			gameManagerComponent.add_unit_info_exp = new long[_c];
			gameManagerComponent.add_unit_info_is_locked = new int[_c];
			gameManagerComponent.add_unit_info_is_new = new int[_c];
			gameManagerComponent.add_unit_info_number_of_cards = new int[_c];
			gameManagerComponent.add_unit_info_number_of_use = new int[_c];
			gameManagerComponent.add_unit_info_rarity = new int[_c];
			gameManagerComponent.add_unit_info_attr_id = new int[_c];
			gameManagerComponent.add_unit_info_race_id = new int[_c];
			gameManagerComponent.add_unit_info_level_up_type = new int[_c];
			gameManagerComponent.add_unit_info_ap = new int[_c];
			gameManagerComponent.add_unit_info_hp = new int[_c];
			gameManagerComponent.add_unit_info_front_atp = new int[_c];
			gameManagerComponent.add_unit_info_rear_atp = new int[_c];
			gameManagerComponent.add_unit_info_agility = new int[_c];
			gameManagerComponent.add_unit_info_create_time = new long[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) unit_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.add_unit_info_unit_uniq_id [i] =  getElement(_dict,"unit_uniq_id",0L);
					gameManagerComponent.add_unit_info_unit_id [i] =  getElement(_dict,"unit_id",0);
					gameManagerComponent.add_unit_info_level [i] =  getElement(_dict,"level",0);
					gameManagerComponent.add_unit_info_exp [i] =  getElement(_dict,"exp",0L);
					gameManagerComponent.add_unit_info_is_locked [i] =  getElement(_dict,"is_locked",0);
					gameManagerComponent.add_unit_info_is_new [i] =  getElement(_dict,"is_new",0);
					gameManagerComponent.add_unit_info_number_of_cards [i] =  getElement(_dict,"number_of_cards",0);
					gameManagerComponent.add_unit_info_number_of_use [i] =  getElement(_dict,"number_of_use",0);
					gameManagerComponent.add_unit_info_rarity [i] =  getElement(_dict,"rarity",0);
					gameManagerComponent.add_unit_info_attr_id [i] =  getElement(_dict,"attr_id",0);
					gameManagerComponent.add_unit_info_race_id [i] =  getElement(_dict,"race_id",0);
					gameManagerComponent.add_unit_info_level_up_type [i] =  getElement(_dict,"level_up_type",0);
					gameManagerComponent.add_unit_info_ap [i] =  getElement(_dict,"ap",0);
					gameManagerComponent.add_unit_info_hp [i] =  getElement(_dict,"hp",0);
					gameManagerComponent.add_unit_info_front_atp [i] =  getElement(_dict,"front_atp",0);
					gameManagerComponent.add_unit_info_rear_atp [i] =  getElement(_dict,"rear_atp",0);
					gameManagerComponent.add_unit_info_agility [i] =  getElement(_dict,"agility",0);
					gameManagerComponent.add_unit_info_create_time [i] =  getElement(_dict,"create_time",0L);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Works like setAddUnitInfoList but fills the level_update_ arrays. It calls the same
	/// UpdateUnitInfo first when an earlier level_update_ batch is held.
	/// </summary>
	void setLevelUpdateUnitInfoList(IList unit_info_list)
	{
		if( unit_info_list != null ){
			if( gameManagerComponent.level_update_unit_info_unit_uniq_id != null ){
				gameManagerComponent.UpdateUnitInfo();
			}
			int _c = unit_info_list.Count;
			gameManagerComponent.level_update_unit_info_unit_uniq_id = new long[_c];
			gameManagerComponent.level_update_unit_info_unit_id = new int[_c];
			gameManagerComponent.level_update_unit_info_level = new int[_c];
			gameManagerComponent.level_update_unit_info_exp = new long[_c];
			gameManagerComponent.level_update_unit_info_is_locked = new int[_c];
			gameManagerComponent.level_update_unit_info_is_new = new int[_c];
			gameManagerComponent.level_update_unit_info_number_of_cards = new int[_c];
			gameManagerComponent.level_update_unit_info_number_of_use = new int[_c];
			gameManagerComponent.level_update_unit_info_rarity = new int[_c];
			gameManagerComponent.level_update_unit_info_attr_id = new int[_c];
			gameManagerComponent.level_update_unit_info_race_id = new int[_c];
			gameManagerComponent.level_update_unit_info_level_up_type = new int[_c];
			gameManagerComponent.level_update_unit_info_ap = new int[_c];
			gameManagerComponent.level_update_unit_info_hp = new int[_c];
			gameManagerComponent.level_update_unit_info_front_atp = new int[_c];
			gameManagerComponent.level_update_unit_info_rear_atp = new int[_c];
			gameManagerComponent.level_update_unit_info_agility = new int[_c];
			gameManagerComponent.level_update_unit_info_create_time = new long[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) unit_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.level_update_unit_info_unit_uniq_id [i] =  getElement(_dict,"unit_uniq_id",0L);
					gameManagerComponent.level_update_unit_info_unit_id [i] =  getElement(_dict,"unit_id",0);
					gameManagerComponent.level_update_unit_info_level [i] =  getElement(_dict,"level",0);
					gameManagerComponent.level_update_unit_info_exp [i] =  getElement(_dict,"exp",0L);
					gameManagerComponent.level_update_unit_info_is_locked [i] =  getElement(_dict,"is_locked",0);
					gameManagerComponent.level_update_unit_info_is_new [i] =  getElement(_dict,"is_new",0);
					gameManagerComponent.level_update_unit_info_number_of_cards [i] =  getElement(_dict,"number_of_cards",0);
					gameManagerComponent.level_update_unit_info_number_of_use [i] =  getElement(_dict,"number_of_use",0);
					gameManagerComponent.level_update_unit_info_rarity [i] =  getElement(_dict,"rarity",0);
					gameManagerComponent.level_update_unit_info_attr_id [i] =  getElement(_dict,"attr_id",0);
					gameManagerComponent.level_update_unit_info_race_id [i] =  getElement(_dict,"race_id",0);
					gameManagerComponent.level_update_unit_info_level_up_type [i] =  getElement(_dict,"level_up_type",0);
					gameManagerComponent.level_update_unit_info_ap [i] =  getElement(_dict,"ap",0);
					gameManagerComponent.level_update_unit_info_hp [i] =  getElement(_dict,"hp",0);
					gameManagerComponent.level_update_unit_info_front_atp [i] =  getElement(_dict,"front_atp",0);
					gameManagerComponent.level_update_unit_info_rear_atp [i] =  getElement(_dict,"rear_atp",0);
					gameManagerComponent.level_update_unit_info_agility [i] =  getElement(_dict,"agility",0);
					gameManagerComponent.level_update_unit_info_create_time [i] =  getElement(_dict,"create_time",0L);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Replaces the sp card table with 10 parallel arrays. Unlike units, sp entries carry no
	/// attribute, race or battle stats, only ids, level, exp, flags, counts, rarity and
	/// create_time.
	/// </summary>
	void setSpInfoList(IList sp_info_list)
	{
		if( sp_info_list != null ){
			int _c = sp_info_list.Count;
			gameManagerComponent.sp_info_sp_uniq_id = new long[_c];
			gameManagerComponent.sp_info_sp_id = new int[_c];
			gameManagerComponent.sp_info_level = new int[_c];
			gameManagerComponent.sp_info_exp = new long[_c];
			gameManagerComponent.sp_info_is_locked = new int[_c];
			gameManagerComponent.sp_info_is_new = new int[_c];
			gameManagerComponent.sp_info_number_of_cards = new int[_c];
			gameManagerComponent.sp_info_number_of_use = new int[_c];
			gameManagerComponent.sp_info_rarity = new int[_c];
			gameManagerComponent.sp_info_create_time = new long[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) sp_info_list [ i ];
				// As in setUnitInfoList, a null entry leaves slot i zeroed across all 10 arrays.
				if( _dict != null ){
					gameManagerComponent.sp_info_sp_uniq_id [i] =  getElement(_dict,"sp_uniq_id",0L);
					gameManagerComponent.sp_info_sp_id [i] =  getElement(_dict,"sp_id",0);
					gameManagerComponent.sp_info_level [i] =  getElement(_dict,"level",0);
					gameManagerComponent.sp_info_exp [i] =  getElement(_dict,"exp",0L);
					gameManagerComponent.sp_info_is_locked [i] =  getElement(_dict,"is_locked",0);
					gameManagerComponent.sp_info_is_new [i] =  getElement(_dict,"is_new",0);
					gameManagerComponent.sp_info_number_of_cards [i] =  getElement(_dict,"number_of_cards",0);
					gameManagerComponent.sp_info_number_of_use [i] =  getElement(_dict,"number_of_use",0);
					gameManagerComponent.sp_info_rarity [i] =  getElement(_dict,"rarity",0);
					gameManagerComponent.sp_info_create_time [i] =  getElement(_dict,"create_time",0L);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Batch counterpart of setSpInfoList that fills the add_sp_info arrays.
	/// </summary>
	void setAddSpInfoList(IList sp_info_list)
	{
		if( sp_info_list != null ){
			// UpdateSPCardInfo runs only when an earlier add_sp_info batch exists, and always
			// before that batch is overwritten.
			if( gameManagerComponent.add_sp_info_sp_uniq_id != null ){
				gameManagerComponent.UpdateSPCardInfo();
			}
			int _c = sp_info_list.Count;
			gameManagerComponent.add_sp_info_sp_uniq_id = new long[_c];
			gameManagerComponent.add_sp_info_sp_id = new int[_c];
			gameManagerComponent.add_sp_info_level = new int[_c];
			gameManagerComponent.add_sp_info_exp = new long[_c];
			gameManagerComponent.add_sp_info_is_locked = new int[_c];
			gameManagerComponent.add_sp_info_is_new = new int[_c];
			gameManagerComponent.add_sp_info_number_of_cards = new int[_c];
			gameManagerComponent.add_sp_info_number_of_use = new int[_c];
			gameManagerComponent.add_sp_info_rarity = new int[_c];
			gameManagerComponent.add_sp_info_create_time = new long[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) sp_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.add_sp_info_sp_uniq_id [i] =  getElement(_dict,"sp_uniq_id",0L);
					gameManagerComponent.add_sp_info_sp_id [i] =  getElement(_dict,"sp_id",0);
					gameManagerComponent.add_sp_info_level [i] =  getElement(_dict,"level",0);
					gameManagerComponent.add_sp_info_exp [i] =  getElement(_dict,"exp",0L);
					gameManagerComponent.add_sp_info_is_locked [i] =  getElement(_dict,"is_locked",0);
					gameManagerComponent.add_sp_info_is_new [i] =  getElement(_dict,"is_new",0);
					gameManagerComponent.add_sp_info_number_of_cards [i] =  getElement(_dict,"number_of_cards",0);
					gameManagerComponent.add_sp_info_number_of_use [i] =  getElement(_dict,"number_of_use",0);
					gameManagerComponent.add_sp_info_rarity [i] =  getElement(_dict,"rarity",0);
					gameManagerComponent.add_sp_info_create_time [i] =  getElement(_dict,"create_time",0L);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Works like setAddSpInfoList but fills the level_update_sp_info arrays, calling
	/// UpdateSPCardInfo first when a batch is already held.
	/// </summary>
	void setLevelUpdateSpInfoList(IList sp_info_list)
	{
		if( sp_info_list != null ){
			if( gameManagerComponent.level_update_sp_info_sp_uniq_id != null ){
				gameManagerComponent.UpdateSPCardInfo();
			}
			int _c = sp_info_list.Count;
			gameManagerComponent.level_update_sp_info_sp_uniq_id = new long[_c];
			gameManagerComponent.level_update_sp_info_sp_id = new int[_c];
			gameManagerComponent.level_update_sp_info_level = new int[_c];
			gameManagerComponent.level_update_sp_info_exp = new long[_c];
			gameManagerComponent.level_update_sp_info_is_locked = new int[_c];
			gameManagerComponent.level_update_sp_info_is_new = new int[_c];
			gameManagerComponent.level_update_sp_info_number_of_cards = new int[_c];
			gameManagerComponent.level_update_sp_info_number_of_use = new int[_c];
			gameManagerComponent.level_update_sp_info_rarity = new int[_c];
			gameManagerComponent.level_update_sp_info_create_time = new long[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) sp_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.level_update_sp_info_sp_uniq_id [i] =  getElement(_dict,"sp_uniq_id",0L);
					gameManagerComponent.level_update_sp_info_sp_id [i] =  getElement(_dict,"sp_id",0);
					gameManagerComponent.level_update_sp_info_level [i] =  getElement(_dict,"level",0);
					gameManagerComponent.level_update_sp_info_exp [i] =  getElement(_dict,"exp",0L);
					gameManagerComponent.level_update_sp_info_is_locked [i] =  getElement(_dict,"is_locked",0);
					gameManagerComponent.level_update_sp_info_is_new [i] =  getElement(_dict,"is_new",0);
					gameManagerComponent.level_update_sp_info_number_of_cards [i] =  getElement(_dict,"number_of_cards",0);
					gameManagerComponent.level_update_sp_info_number_of_use [i] =  getElement(_dict,"number_of_use",0);
					gameManagerComponent.level_update_sp_info_rarity [i] =  getElement(_dict,"rarity",0);
					gameManagerComponent.level_update_sp_info_create_time [i] =  getElement(_dict,"create_time",0L);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Replaces the booster table with four parallel arrays. booster_uniq_id and amount are read as
	/// long, while booster_id and is_new are read as int.
	/// </summary>
	void setBoosterInfoList(IList booster_info_list)
	{
		if( booster_info_list != null ){
			int _c = booster_info_list.Count;
			gameManagerComponent.booster_info_booster_uniq_id = new long[_c];
			gameManagerComponent.booster_info_booster_id = new int[_c];
			gameManagerComponent.booster_info_amount = new long[_c];
			gameManagerComponent.booster_info_is_new = new int[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) booster_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.booster_info_booster_uniq_id [i] =  getElement(_dict,"booster_uniq_id",0L);
					gameManagerComponent.booster_info_booster_id [i] =  getElement(_dict,"booster_id",0);
					gameManagerComponent.booster_info_amount [i] =  getElement(_dict,"amount",0L);
					gameManagerComponent.booster_info_is_new [i] =  getElement(_dict,"is_new",0);
				}			
			}			
		}
	}
	
	/// <summary>
	/// Batch counterpart of setBoosterInfoList that fills the add_booster_info arrays.
	/// </summary>
	void setAddBoosterInfoList(IList booster_info_list)
	{
		if( booster_info_list != null ){
			// UpdateBoosterInfo is called only when an earlier batch exists, and before the four
			// arrays are replaced.
			if( gameManagerComponent.add_booster_info_booster_uniq_id != null ){
				gameManagerComponent.UpdateBoosterInfo();
			}
			int _c = booster_info_list.Count;
			gameManagerComponent.add_booster_info_booster_uniq_id = new long[_c];
			gameManagerComponent.add_booster_info_booster_id = new int[_c];
			gameManagerComponent.add_booster_info_amount = new long[_c];
			gameManagerComponent.add_booster_info_is_new = new int[_c];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) booster_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.add_booster_info_booster_uniq_id [i] =  getElement(_dict,"booster_uniq_id",0L);
					gameManagerComponent.add_booster_info_booster_id [i] =  getElement(_dict,"booster_id",0);
					gameManagerComponent.add_booster_info_amount [i] =  getElement(_dict,"amount",0L);
					gameManagerComponent.add_booster_info_is_new [i] =  getElement(_dict,"is_new",0);
				}			
			}			
		}
	}

	/// <summary>
	/// Replaces the deck table. Deck number and name are flat arrays, while the unit and sp id
	/// lists are jagged, with one inner long array per deck.
	/// </summary>
	void setDeckInfoList(IList deck_info_list)
	{
		if( deck_info_list != null ){
			int _c = deck_info_list.Count;
			gameManagerComponent.deck_info_deck_no = new int[_c];
			gameManagerComponent.deck_info_name = new string[_c];
			// Only the outer arrays are allocated here; each inner array stays null until its deck
			// entry supplies that list.
			gameManagerComponent.deck_info_unit_uniq_id_list = new long[_c][];
			gameManagerComponent.deck_info_sp_uniq_id_list = new long[_c][];
			for(int i=0; i<_c; i++){
				Dictionary <string,object> _dict= (Dictionary <string,object>) deck_info_list [ i ];
				if( _dict != null ){
					gameManagerComponent.deck_info_deck_no [i] =  getElement(_dict,"deck_no",0);
					// Deck names go through EncodeAes.DecryptURLString, as the player name does; a
					// missing name reaches that call as null.
					gameManagerComponent.deck_info_name [i] =  EncodeAes.DecryptURLString(getElement(_dict,"name",(string)null));
					// The key must exist in each deck entry, and a null value leaves
					// deck_info_unit_uniq_id_list[i] null, so readers must check each inner array.
					// A deck with ids [101, 102] gets a two-element inner array holding 101 and
					// 102.
					IList unit_uniq_id_list = (IList)_dict [ "unit_uniq_id_list" ];
					if( unit_uniq_id_list != null ){
						gameManagerComponent.deck_info_unit_uniq_id_list[i] = new long[unit_uniq_id_list.Count];
						for(int j=0; j<unit_uniq_id_list.Count; j++){
							gameManagerComponent.deck_info_unit_uniq_id_list[i][j] = (long)unit_uniq_id_list[j];
						}
					}
					// Filled the same way as the unit ids: a list of three sp ids gives deck i a
					// three-element inner array, with each element unboxed as long.
					IList sp_uniq_id_list = (IList)_dict [ "sp_uniq_id_list" ];
					if( sp_uniq_id_list != null ){
						gameManagerComponent.deck_info_sp_uniq_id_list[i] = new long[sp_uniq_id_list.Count];
						for(int j=0; j<sp_uniq_id_list.Count; j++){
							gameManagerComponent.deck_info_sp_uniq_id_list[i][j] = (long)sp_uniq_id_list[j];
						}
					}
				}			
			}			
		}
	}
}
