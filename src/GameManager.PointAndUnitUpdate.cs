/*
 * Merges pending server data into the single GameManager's held lists of player points, gacha
 * points and units. Each Update method reads its pending arrays (update_*, add_*, level_update_*,
 * unit_exp_*, remove_* and similar), folds them into the held arrays, and then sets the pending
 * arrays to null so a second call does not apply the same data again. Held unit data is a set of
 * parallel arrays where one index means one unit in every array, so each append and each removal
 * touches all of them at the same position. Instance builds the object on first read and returns
 * it afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// シングルトンクラス
/// </summary>
public partial class GameManager
{
    /// <summary>
    /// The one shared object; stays null until Instance is first read.
    /// </summary>
    static GameManager singletonInstance = null;
    /// <summary>
    /// Private, so Instance is the only way to get an object of this class.
    /// </summary>
    private GameManager(){}
    public static GameManager Instance{
        get {
            // ReferenceEquals tests for null without going through any == operator. The first read
            // creates the object, and every later read returns that same object.
            if (object.ReferenceEquals(null, singletonInstance))
            {
                singletonInstance = new GameManager();
            }
            return singletonInstance;
        }
    }
    /// <summary>
    /// HideInInspector keeps each marked public field out of the Unity Inspector while leaving it
    /// public to code.
    /// </summary>
    [HideInInspector]
    public static string APP_VER = "1.0.0";
    [HideInInspector]
    public static float GameTimer = 0.0f;
    [HideInInspector]
    public string AppDownloadUrl = "https://play.google.com/store/apps/details?id=com.example.periodzero";
    [HideInInspector]
    public int SelectedDeckNo = 1;
    [HideInInspector]
    public int OptionPushNotification = 1;
    [HideInInspector]
    public int SelectStoryCategoryID = 1;
    [HideInInspector]
    public int IsStoryRewardDisp = -1;
    [HideInInspector]
    public int main_deck_no = 1;
    [HideInInspector]
    public int[] BattleResultParam = new int[8];
	/// <summary>
	/// Ten thresholds that rise through the ninth entry, with 0 as the last entry.
	/// </summary>
	[HideInInspector] public static int[] UnitCardLevelUpNeedEXP = new int[] { 200, 500, 1200, 2300, 3800, 5700, 8000 ,10700, 13800, 0 };
	/// <summary>
	/// Works in two passes over player_point_type, player_point_amount and
	/// player_point_update_time. The first pass appends each update type not yet held. The second
	/// pass overwrites amount and time for every held type that the update lists. Example: held
	/// types [1,2] with amounts [10,20], and update types [2,3] with amounts [5,7]. The first pass
	/// gives types [1,2,3] and amounts [10,20,7]. The second pass sets index 1 to 5, giving
	/// [10,5,7]. If update_player_point_type is null, nothing changes.
	/// </summary>
	public void UpdatePlayerPoint()
	{
		// Appends go into copies, so the loops below keep scanning the original held arrays, and
		// the three lists stay the same length.
		List<int> tempPlayerPointType = new List<int>(player_point_type);
		List<long> tempPlayerPointAmount = new List<long>(player_point_amount);
		List<long> tempPlayerPointUpdateTime = new List<long>(player_point_update_time);
		if (update_player_point_type != null) {
			for (int i_new = 0; i_new < update_player_point_type.Length; i_new++) {
				// With nothing held yet, every update entry is appended as is.
				if (player_point_type.Length == 0) {
					tempPlayerPointType.Add (update_player_point_type [i_new]);
					tempPlayerPointAmount.Add (update_player_point_amount [i_new]);
					tempPlayerPointUpdateTime.Add (update_player_point_update_time [i_new]);
					continue;
				}
				// A type is appended only when the scan reaches the last held slot with no match.
				// A match breaks out first, so a type that is already held is never added twice
				// from this pass.
				for (int i_cur = 0; i_cur < player_point_type.Length; i_cur++) {
					if (update_player_point_type [i_new] == player_point_type [i_cur]) {
						break;
					} else if(i_cur == player_point_type.Length - 1){
						tempPlayerPointType.Add (update_player_point_type [i_new]);
						tempPlayerPointAmount.Add (update_player_point_amount [i_new]);
						tempPlayerPointUpdateTime.Add (update_player_point_update_time [i_new]);
					}
				}
			}
			// The held arrays are replaced together so that index i still means the same type in
			// all three.
			player_point_type = tempPlayerPointType.ToArray ();
			player_point_amount = tempPlayerPointAmount.ToArray ();
			player_point_update_time = tempPlayerPointUpdateTime.ToArray ();
			// No break in the inner loop, so if the update lists one type more than once, its last
			// entry's amount and time win.
			for (int i = 0; i < player_point_type.Length; i++) {
				for (int j = 0; j < update_player_point_type.Length; j ++) {
					if (update_player_point_type [j] == player_point_type [i]) {
						player_point_amount [i] = update_player_point_amount [j];
						player_point_update_time [i] = update_player_point_update_time [j];
					}
				}
			}
			// Cleared after use so that calling the method again without new data changes nothing.
			update_player_point_type = null;
			update_player_point_amount = null;
			update_player_point_update_time = null;
		}
		tempPlayerPointType = null;
		tempPlayerPointAmount = null;
		tempPlayerPointUpdateTime = null;
	}

	/// <summary>
	/// Applies additions first and then value updates, both keyed by gacha point id. A null held
	/// array is treated as empty. Example: held ids [1] with points [100], add ids [1,2] with
	/// points [50,30] gives ids [1,2] and points [100,30], because id 1 is already held and its add
	/// entry is skipped. An update of id 1 to 80 then gives [80,30]. Update ids with no held match
	/// are dropped.
	/// </summary>
	public void UpdateGachaPoint()
	{
		List<int> tempGachaPointId;
		List<long> tempGachaPoint;
		if (gacha_point_info_gacha_point_id != null) {
			// The held arrays may be null, so empty lists stand in and the appends below still
			// work.
			tempGachaPointId = new List<int> (gacha_point_info_gacha_point_id);
		} else {
			tempGachaPointId = new List<int> ();
		}if (gacha_point_info_point != null) {
			tempGachaPoint = new List<long> (gacha_point_info_point);
		} else {
			tempGachaPoint = new List<long> ();
		}
		if (add_gacha_point_info_gacha_point_id != null) {
			for (int i_new = 0; i_new < add_gacha_point_info_gacha_point_id.Length; i_new++) {
				// With nothing held there is nothing to compare against, so each add entry is
				// appended as it comes.
				if (gacha_point_info_gacha_point_id == null || gacha_point_info_gacha_point_id.Length == 0) {
					tempGachaPointId.Add (add_gacha_point_info_gacha_point_id [i_new]);
					tempGachaPoint.Add (add_gacha_point_info_point [i_new]);
					continue;
				}
				// Appends only after the scan passes the last held id without a match; a match
				// breaks out and leaves the held point as it was.
				for (int i_cur = 0; i_cur < gacha_point_info_gacha_point_id.Length; i_cur++) {
					if (add_gacha_point_info_gacha_point_id [i_new] == gacha_point_info_gacha_point_id [i_cur]) {
						break;
					} else if(i_cur == gacha_point_info_gacha_point_id.Length - 1){
						tempGachaPointId.Add (add_gacha_point_info_gacha_point_id [i_new]);
						tempGachaPoint.Add (add_gacha_point_info_point [i_new]);
					}
				}
			}
			// The add arrays are cleared only after the held arrays are replaced, so ids and
			// points stay paired.
			gacha_point_info_gacha_point_id = tempGachaPointId.ToArray ();
			gacha_point_info_point = tempGachaPoint.ToArray ();
			add_gacha_point_info_gacha_point_id = null;
			add_gacha_point_info_point = null;
		}
		// This runs after the add phase, so an id added in this same call can also be updated
		// here.
		if (update_gacha_point_info_gacha_point_id != null) {
			for(int updateGachaPoint = 0; updateGachaPoint < update_gacha_point_info_gacha_point_id.Length; updateGachaPoint++){
				// Stops at the first held slot with a matching id. An id that is not held is
				// ignored, and no new entry is created for it.
				for(int allGachaPoint = 0; allGachaPoint < gacha_point_info_gacha_point_id.Length; allGachaPoint++){
					if(update_gacha_point_info_gacha_point_id[updateGachaPoint] == gacha_point_info_gacha_point_id[allGachaPoint]){
						gacha_point_info_gacha_point_id[allGachaPoint] = update_gacha_point_info_gacha_point_id[updateGachaPoint];
						gacha_point_info_point[allGachaPoint] = update_gacha_point_info_point[updateGachaPoint];
						break;
					}
				}
			}
			update_gacha_point_info_gacha_point_id = null;
			update_gacha_point_info_point = null;
		}
		tempGachaPointId = null;
		tempGachaPoint = null;
	}

	/// <summary>
	/// Updates the held per-unit arrays in four steps: append new units, apply level updates, apply
	/// exp, card-count and use-count deltas, and then remove units. The appends keep every
	/// unit_info_* array aligned. Each array is rebuilt as its held values followed by the add
	/// values whose addArr flag is true. tempUnitId collects the int fields and tempUnitUniqId
	/// collects the long fields (uniq_id, exp, create_time). Each list is cleared after every field
	/// so that it can be reused for the next one.
	/// </summary>
	public void UpdateUnitInfo()
	{
		List<int> tempUnitId = new List<int>();
		List<long> tempUnitUniqId = new List<long>();
		
		// One flag per add entry. true means the entry will be appended, and false means its
		// unit_id is already held.
		bool[] addArr = null;
		if (add_unit_info_unit_id != null) {
			// Every add_unit_info_* array is read through these flags by index, so each one needs
			// the same length as add_unit_info_unit_id.
			addArr = new bool[ add_unit_info_unit_id.Length];
			for (int addIndex = 0; addIndex < addArr.Length; addIndex++)
			{
				addArr [addIndex] = true;
			}
		}
		// New units are matched by unit_id, not by uniq_id. Example: held unit ids [10,20] and add
		// ids [20,30] give flags [false,true]. unit_id then becomes [10,20,30], and every other
		// field appends only its second add entry. When nothing is held, all flags stay true and
		// every add entry is appended.
		if (unit_info_unit_id != null && add_unit_info_unit_id != null) {
			for (int addUnitIndex = 0; addUnitIndex < add_unit_info_unit_id.Length; addUnitIndex ++) {
				for (int currentUnitIndex = 0; currentUnitIndex  < unit_info_unit_id.Length; currentUnitIndex++) {
					if (add_unit_info_unit_id [addUnitIndex] == unit_info_unit_id [currentUnitIndex]) {
						addArr[addUnitIndex] = false;
						break;
					}
				}
			}
		}
		if (unit_info_unit_uniq_id != null) {
			for (int index = 0; index < unit_info_unit_uniq_id.Length; index++) {
				tempUnitUniqId.Add (unit_info_unit_uniq_id [index]);
			}
		}
		// Nulled before the rebuild and set again from the list below, after the held values and
		// the flagged add values have both been collected.
		unit_info_unit_uniq_id = null;
		if (add_unit_info_unit_uniq_id != null) {
			for (int index = 0; index < add_unit_info_unit_uniq_id.Length; index++) {
				if (addArr [index] == true) {
					tempUnitUniqId.Add (add_unit_info_unit_uniq_id [index]);
					}
			}
		}
		add_unit_info_unit_uniq_id = null;
		unit_info_unit_uniq_id = tempUnitUniqId.ToArray ();
		// ToArray has already copied the values into a new array, so clearing the list does not
		// change the stored array.
		tempUnitUniqId.Clear ();
		if (unit_info_unit_id != null) {
			for (int index = 0; index < unit_info_unit_id.Length; index++) {
				tempUnitId.Add (unit_info_unit_id [index]);
			}
		}
		unit_info_unit_id = null;
		if (add_unit_info_unit_id != null) {
			for (int index = 0; index < add_unit_info_unit_id.Length; index++) {
				if (addArr [index] == true) {
					tempUnitId.Add (add_unit_info_unit_id [index]);
					}
			}
		}
		add_unit_info_unit_id = null;
		unit_info_unit_id = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		// The int fields reuse tempUnitId whatever their meaning; only the element type decides
		// which list is used.
		if (unit_info_level != null) {
			for (int index = 0; index < unit_info_level.Length; index++) {
				tempUnitId.Add (unit_info_level [index]);
			}
		}
		unit_info_level = null;
		if (add_unit_info_level != null) {
			for (int index = 0; index < add_unit_info_level.Length; index++) {
				if (addArr [index] == true) {
					tempUnitId.Add (add_unit_info_level [index]);
				}
			}
		}
		add_unit_info_level = null;
        unit_info_level = tempUnitId.ToArray();
        tempUnitId.Clear();
        // exp is a long, so it is collected in tempUnitUniqId.
        if (unit_info_exp != null) {
            for (int index = 0; index < unit_info_exp.Length; index++) {
                tempUnitUniqId.Add(unit_info_exp[index]);
            }
        }
        unit_info_exp = null;
        if (add_unit_info_exp != null) {
            for (int index = 0; index < add_unit_info_exp.Length; index++) {
                if (addArr[index] == true) {
                    tempUnitUniqId.Add(add_unit_info_exp[index]);
                }
            }
        }
        add_unit_info_exp = null;
        unit_info_exp = tempUnitUniqId.ToArray();
        tempUnitUniqId.Clear();
		if (unit_info_is_locked != null) {
			for (int index = 0; index < unit_info_is_locked.Length; index++) {
				tempUnitId.Add (unit_info_is_locked [index]);
			}
		}
		unit_info_is_locked = null;
		if (add_unit_info_is_locked != null) {
			for (int index = 0; index < add_unit_info_is_locked.Length; index++) {
				if (addArr [index] == true) {
					tempUnitId.Add (add_unit_info_is_locked [index]);
					}
			}
		}
		add_unit_info_is_locked = null;
		unit_info_is_locked = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_is_new != null) {
			for (int index = 0; index < unit_info_is_new.Length; index++) {
				tempUnitId.Add (unit_info_is_new [index]);
			}
		}
		unit_info_is_new = null;
		if (add_unit_info_is_new != null) {
			for (int index = 0; index < add_unit_info_is_new.Length; index++) {
				if (addArr [index] == true) {
					tempUnitId.Add (add_unit_info_is_new [index]);
					}
			}
		}
		add_unit_info_is_new = null;
        unit_info_is_new = tempUnitId.ToArray();
		tempUnitId.Clear ();
		if (unit_info_number_of_cards != null) {
			for (int index = 0; index < unit_info_number_of_cards.Length; index++) {
				tempUnitId.Add (unit_info_number_of_cards [index]);
			}
		}
		unit_info_number_of_cards = null;
		if (add_unit_info_number_of_cards != null) {
			for (int index = 0; index < add_unit_info_number_of_cards.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_number_of_cards[index]);
				}
			}
		}
		add_unit_info_number_of_cards = null;
		unit_info_number_of_cards = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_number_of_use != null) {
			for (int index = 0; index < unit_info_number_of_use.Length; index++) {
				tempUnitId.Add (unit_info_number_of_use [index]);
			}
		}
		unit_info_number_of_use = null;
		if (add_unit_info_number_of_use != null) {
			for (int index = 0; index < add_unit_info_number_of_use.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_number_of_use[index]);
				}
			}
		}
		add_unit_info_number_of_use  = null;
		unit_info_number_of_use = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_rarity != null) {
			for (int index = 0; index < unit_info_rarity.Length; index++) {
				tempUnitId.Add (unit_info_rarity [index]);
			}
		}
		unit_info_rarity = null;
		if (add_unit_info_rarity != null) {
			for (int index = 0; index < add_unit_info_rarity.Length; index++) {
				if (addArr [index] == true) {
					tempUnitId.Add (add_unit_info_rarity [index]);
				}
			}
		}
		add_unit_info_rarity  = null;
		unit_info_rarity = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_attr_id != null) {
			for (int index = 0; index < unit_info_attr_id.Length; index++) {
				tempUnitId.Add (unit_info_attr_id [index]);
			}
		}
		unit_info_attr_id = null;
		if (add_unit_info_attr_id != null) {
			for (int index = 0; index < add_unit_info_attr_id.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_attr_id[index]);
				}
			}
		}
		add_unit_info_attr_id  = null;
		unit_info_attr_id = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_race_id != null) {
			for (int index = 0; index < unit_info_race_id.Length; index++) {
				tempUnitId.Add (unit_info_race_id [index]);
			}
		}
		unit_info_race_id = null;
		if (add_unit_info_race_id != null) {
			for (int index = 0; index < add_unit_info_race_id.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_race_id[index]);
				}
			}
		}
		add_unit_info_race_id = null;
		unit_info_race_id = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_level_up_type != null) {
			for (int index = 0; index < unit_info_level_up_type.Length; index++) {
				tempUnitId.Add (unit_info_level_up_type [index]);
			}
		}
		unit_info_level_up_type = null;
		if (add_unit_info_level_up_type != null) {
			for (int index = 0; index < add_unit_info_level_up_type.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_level_up_type[index]);
				}
			}
		}
		add_unit_info_level_up_type  = null;
		unit_info_level_up_type = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_ap != null) {
			for (int index = 0; index < unit_info_ap.Length; index++) {
				tempUnitId.Add (unit_info_ap [index]);
			}
		}
		unit_info_ap = null;
		if (add_unit_info_ap != null) {
			for (int index = 0; index < add_unit_info_ap.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_ap[index]);
				}
			}
		}
		add_unit_info_ap  = null;
		unit_info_ap = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_hp != null) {
			for (int index = 0; index < unit_info_hp.Length; index++) {
				tempUnitId.Add (unit_info_hp [index]);
			}
		}
		unit_info_hp = null;
		if (add_unit_info_hp != null) {
			for (int index = 0; index < add_unit_info_hp.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_hp[index]);
				}
			}
		}
		add_unit_info_hp  = null;
		unit_info_hp = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_front_atp != null) {
			for (int index = 0; index < unit_info_front_atp.Length; index++) {
				tempUnitId.Add (unit_info_front_atp [index]);
			}
		}
		unit_info_front_atp = null;
		if (add_unit_info_front_atp != null) {
			for (int index = 0; index < add_unit_info_front_atp.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_front_atp[index]);
				}
			}
		}
		add_unit_info_front_atp  = null;
		unit_info_front_atp = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_rear_atp != null) {
			for (int index = 0; index < unit_info_rear_atp.Length; index++) {
				tempUnitId.Add (unit_info_rear_atp [index]);
			}
		}
		unit_info_rear_atp = null;
		if (add_unit_info_rear_atp != null) {
			for (int index = 0; index < add_unit_info_rear_atp.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_rear_atp[index]);
				}
			}
		}
		add_unit_info_rear_atp  = null;
		unit_info_rear_atp = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		if (unit_info_agility != null) {
			for (int index = 0; index < unit_info_agility.Length; index++) {
				tempUnitId.Add (unit_info_agility [index]);
			}
		}
		unit_info_agility = null;
		if (add_unit_info_agility != null) {
			for (int index = 0; index < add_unit_info_agility.Length; index++) {
				if(addArr[index] == true){
					tempUnitId.Add(add_unit_info_agility[index]);
				}
			}
		}
		add_unit_info_agility  = null;
		unit_info_agility = tempUnitId.ToArray ();
		tempUnitId.Clear ();
		// create_time is the other long field, and it also goes through tempUnitUniqId.
		if (unit_info_create_time != null) {
			for (int index = 0; index < unit_info_create_time.Length; index++) {
				tempUnitUniqId.Add (unit_info_create_time [index]);
			}
		}
		unit_info_create_time = null;
		if (add_unit_info_create_time != null) {
			for (int index = 0; index < add_unit_info_create_time.Length; index++) {
				if(addArr[index] == true){
					tempUnitUniqId.Add(add_unit_info_create_time[index]);
				}
			}
		}
		add_unit_info_create_time  = null;
		unit_info_create_time = tempUnitUniqId.ToArray ();
		tempUnitUniqId.Clear ();
		// Every field has been rebuilt by now, so all unit_info_* arrays have the same length
		// again before the updates below index into them.
		addArr = null;

		// Each level update finds its unit by uniq_id and changes only the first matching slot. An
		// update whose uniq_id is not held is dropped. This runs after the append step, so a unit
		// added in this same call can already be updated here.
		if (level_update_unit_info_unit_uniq_id != null) {
			for (int index = 0; index < level_update_unit_info_unit_uniq_id.Length; index++) {
				for(int index1 = 0; index1 < unit_info_unit_uniq_id.Length; index1++){
					if(level_update_unit_info_unit_uniq_id[index] == unit_info_unit_uniq_id[index1]){
						// unit_id and the is_locked and is_new flags are taken as sent, so an update
						// can unlock a card or clear its new mark. Every other field keeps the
						// larger of the held and incoming values, so a stale or reordered update
						// never lowers a value. For example, held level 5 with incoming 3 stays 5,
						// and held exp 800 with incoming 1200 becomes 1200.
						unit_info_unit_id[index1] = level_update_unit_info_unit_id[index];
						unit_info_level[index1] = Mathf.Max(unit_info_level[index1],level_update_unit_info_level[index]);
						// The same larger-value rule as the Max calls, written as a conditional on
						// the long values.
						unit_info_exp[index1] = unit_info_exp[index1] < level_update_unit_info_exp[index] ? level_update_unit_info_exp[index] : unit_info_exp[index1];
						unit_info_is_locked[index1] = level_update_unit_info_is_locked[index];
						unit_info_is_new[index1] = level_update_unit_info_is_new[index];
						unit_info_number_of_cards[index1] = Mathf.Max(unit_info_number_of_cards[index1],level_update_unit_info_number_of_cards[index]);
						unit_info_number_of_use[index1] = Mathf.Max(unit_info_number_of_use[index1],level_update_unit_info_number_of_use[index]);
						unit_info_rarity[index1] = Mathf.Max(unit_info_rarity[index1],level_update_unit_info_rarity[index]);
						unit_info_attr_id[index1] = Mathf.Max(unit_info_attr_id[index1],level_update_unit_info_attr_id[index]);
						unit_info_race_id[index1] = Mathf.Max(unit_info_race_id[index1],level_update_unit_info_race_id[index]);
						unit_info_level_up_type[index1] = Mathf.Max(unit_info_level_up_type[index1],level_update_unit_info_level_up_type[index]);
						unit_info_ap[index1] = Mathf.Max(unit_info_ap[index1],level_update_unit_info_ap[index]);
						unit_info_hp[index1] = Mathf.Max(unit_info_hp[index1],level_update_unit_info_hp[index]);
						unit_info_front_atp[index1] = Mathf.Max(unit_info_front_atp[index1],level_update_unit_info_front_atp[index]);
						unit_info_rear_atp[index1] = Mathf.Max(unit_info_rear_atp[index1],level_update_unit_info_rear_atp[index]);
						unit_info_agility[index1] = Mathf.Max(unit_info_agility[index1],level_update_unit_info_agility[index]);
						// create_time also keeps the later of the two values, by the same
						// conditional used for exp.
						unit_info_create_time[index1] = unit_info_create_time[index1] < level_update_unit_info_create_time[index] ? level_update_unit_info_create_time[index] : unit_info_create_time[index1];
						break;
					}
				}			
			}
			// All eighteen level update arrays are cleared together, so a later call never reads a
			// partial set.
			level_update_unit_info_unit_uniq_id = null;
			level_update_unit_info_unit_id = null;
			level_update_unit_info_level = null;
			level_update_unit_info_exp = null;
			level_update_unit_info_is_locked = null;
			level_update_unit_info_is_new = null;
			level_update_unit_info_number_of_cards = null;
			level_update_unit_info_number_of_use = null;
			level_update_unit_info_rarity = null;
			level_update_unit_info_attr_id = null;
			level_update_unit_info_race_id = null;
			level_update_unit_info_level_up_type = null;
			level_update_unit_info_ap = null;
			level_update_unit_info_hp = null;
			level_update_unit_info_front_atp = null;
			level_update_unit_info_rear_atp = null;
			level_update_unit_info_agility = null;
			level_update_unit_info_create_time = null;		
		}
		// Exp deltas keep the larger value. For example, held 800 with incoming 600 stays at 800,
		// and held 800 with incoming 950 becomes 950. A uniq_id that is not held is ignored.
		if (unit_exp_unit_uniq_id != null) {
			for(int index = 0; index <unit_exp_unit_uniq_id.Length; index ++){
				for(int index1 = 0; index1 < unit_info_unit_uniq_id.Length; index1++){
					if(unit_exp_unit_uniq_id[index] == unit_info_unit_uniq_id[index1]){
						unit_info_exp[index1] = unit_info_exp[index1] < unit_exp_exp[index] ? unit_exp_exp[index] : unit_info_exp[index1];
						break;
					}
				}
			}
			unit_exp_unit_uniq_id = null;
			unit_exp_exp = null;
		}
		// Card counts follow the same rule: the held count becomes the larger of the held and
		// incoming counts, matched by uniq_id.
		if (unit_number_of_cards_unit_uniq_id != null) {
			for (int index = 0; index < unit_number_of_cards_unit_uniq_id.Length; index ++) {
				for(int index1 = 0; index1 < unit_info_unit_uniq_id.Length; index1 ++){
					if(unit_number_of_cards_unit_uniq_id[index] == unit_info_unit_uniq_id[index1]){
						unit_info_number_of_cards[index1] = Mathf.Max(unit_info_number_of_cards[index1],unit_number_of_cards_number_of_cards[index]);
						break;
					}
				}
			}
			unit_number_of_cards_unit_uniq_id = null;
			unit_number_of_cards_number_of_cards = null;
		}
		// Use counts keep the larger of the held and incoming values in the same way.
		if (unit_number_of_use_unit_uniq_id != null) {
			for(int index = 0; index < unit_number_of_use_unit_uniq_id.Length; index ++){
				for(int index1 = 0; index1 < unit_info_unit_uniq_id.Length; index1 ++){
					if(unit_number_of_use_unit_uniq_id[index] == unit_info_unit_uniq_id[index1]){
						unit_info_number_of_use[index1] = Mathf.Max(unit_info_number_of_use[index1],unit_number_of_use_number_of_use[index]);
						break;
					}
				}
			}
			unit_number_of_use_unit_uniq_id = null;
			unit_number_of_use_number_of_use = null;
		}
		// For each uniq_id listed, removes the first matching slot at the same index from all
		// eighteen parallel arrays. Removing from only some of them would shift the later units
		// out of line with their other fields. The break means one listed id removes one unit. Ids
		// that are not held are ignored.
		if (remove_unit_uniq_id_list != null) {
			for(int index = 0; index < remove_unit_uniq_id_list.Length; index ++){
				for(int index1 = 0; index1 < unit_info_unit_uniq_id.Length; index1 ++){
					if(remove_unit_uniq_id_list[index] == unit_info_unit_uniq_id[index1]){
                        // Each array gets a new list built from its current contents, because the
                        // temp variables are set to null after every field.
                        tempUnitUniqId = new List<long>(unit_info_unit_uniq_id);
                        // The next pass of the inner loop scans the shortened
                        // unit_info_unit_uniq_id, since the loop reads its Length again each time.
                        tempUnitUniqId.RemoveAt(index1);
                        unit_info_unit_uniq_id = tempUnitUniqId.ToArray();
                        tempUnitUniqId.Clear();
                        tempUnitUniqId = null;
                        tempUnitId = new List<int>(unit_info_unit_id);
                        tempUnitId.RemoveAt(index1);
                        unit_info_unit_id = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_level);
                        tempUnitId.RemoveAt(index1);
                        unit_info_level = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitUniqId = new List<long>(unit_info_exp);
                        tempUnitUniqId.RemoveAt(index1);
                        unit_info_exp = tempUnitUniqId.ToArray();
                        tempUnitUniqId.Clear();
                        tempUnitUniqId = null;
                        tempUnitId = new List<int>(unit_info_is_locked);
                        tempUnitId.RemoveAt(index1);
                        unit_info_is_locked = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_is_new);
                        tempUnitId.RemoveAt(index1);
                        unit_info_is_new = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_number_of_cards);
                        tempUnitId.RemoveAt(index1);
                        unit_info_number_of_cards = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_number_of_use);
                        tempUnitId.RemoveAt(index1);
                        unit_info_number_of_use = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_rarity);
                        tempUnitId.RemoveAt(index1);
                        unit_info_rarity = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_attr_id);
                        tempUnitId.RemoveAt(index1);
                        unit_info_attr_id = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_race_id);
                        tempUnitId.RemoveAt(index1);
                        unit_info_race_id = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_level_up_type);
                        tempUnitId.RemoveAt(index1);
                        unit_info_level_up_type = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_ap);
                        tempUnitId.RemoveAt(index1);
                        unit_info_ap = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_hp);
                        tempUnitId.RemoveAt(index1);
                        unit_info_hp = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_front_atp);
                        tempUnitId.RemoveAt(index1);
                        unit_info_front_atp = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_rear_atp);
                        tempUnitId.RemoveAt(index1);
                        unit_info_rear_atp = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitId = new List<int>(unit_info_agility);
                        tempUnitId.RemoveAt(index1);
                        unit_info_agility = tempUnitId.ToArray();
                        tempUnitId.Clear();
                        tempUnitId = null;
                        tempUnitUniqId = new List<long>(unit_info_create_time);
                        tempUnitUniqId.RemoveAt(index1);
                        unit_info_create_time = tempUnitUniqId.ToArray();
                        tempUnitUniqId.Clear();
						tempUnitUniqId = null;
						break;
					}
				}
			}
			// Cleared so that a repeat call does not try to remove the same ids again.
			remove_unit_uniq_id_list = null;
		}		
		// duplicate_unit_id_list is cleared here without being read anywhere in this method.
		duplicate_unit_id_list = null;
		// The lists are dropped only at the end, because the remove step above replaces them with
		// new lists for each array.
		tempUnitId = null;
		tempUnitUniqId = null;
	}
}
