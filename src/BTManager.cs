/*
 * Declares the shared state and numeric vocabulary of a turn-based two-player card battle: phase
 * IDs, effect and position IDs, bit-packed condition and efficacy codes, battle-log markers, and
 * per-battle parameter and card arrays. Nothing here runs except field initialisers, so every
 * other value is set by other parts of the partial class. Most fields are static, so every
 * BTManager instance shares them and they keep their values until reassigned. The player ID,
 * battle order, result, phase return value and card grids are per instance. In APP_EFFECT_ID each
 * entry equals its index, 0 to 12. APP_EFFECT_POSITION pairs a MY row with a matching YOUR row.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class BTManager : MonoBehaviour {
	/// <summary>
	/// Public and per instance, unlike the static next, 1st and 2nd player IDs that follow it.
	/// </summary>
	public short nowPlayerID;
	/// <summary>
	/// These static shorts start at 0, which is PLAYER_ID_USER, not PLAYER_ID_NONE (-1), until
	/// something assigns them.
	/// </summary>
	private static short nextPlayerID;
	private static short use1stPlayerID;
	private static short use2ndPlayerID;
	/// <summary>
	/// Per instance and initialised to the two values 0 and 1 in ascending order, so each BTManager
	/// starts with its own copy.
	/// </summary>
	private short[] battleOrder = {0, 1};
	private static short nowTurnNum;
	/// <summary>
	/// Static, so one battle's attack-order player IDs stay visible to any later instance until
	/// overwritten.
	/// </summary>
	private static short attackOrder1stPlayerID;
	private static short attackOrder2ndPlayerID;
	//バトルフェイズ
	public const int PHASE_ID_INIT = 0;
	/// <summary>
	/// Phase IDs run from 0 to 77 with no gaps, and within each PRE, main and POST group the IDs
	/// are adjacent, e.g. 1, 2, 3 for start of battle.
	/// </summary>
	public const int PHASE_ID_PRE_START_OF_BATTLE = 1;
	public const int PHASE_ID_START_OF_BATTLE = 2;
	public const int PHASE_ID_POST_START_OF_BATTLE = 3;
	public const int PHASE_ID_START_OF_TURN = 4;
	public const int PHASE_ID_PRE_SELECT_CARD = 5;
	public const int PHASE_ID_SELECT_CARD = 6;
	public const int PHASE_ID_POST_SELECT_CARD = 7;
	public const int PHASE_ID_PRE_CARD_SETTING = 8;
	public const int PHASE_ID_CARD_SETTING = 9;
	public const int PHASE_ID_POST_CARD_SETTING = 10;
	/// <summary>
	/// The trigger and exercise special-efficacy phases stand alone as 11 and 12, with no PRE or
	/// POST neighbours.
	/// </summary>
	public const int PHASE_ID_TRIGGER_SPECIAL_EFFICACY = 11;
	public const int PHASE_ID_EXERCISE_SPECIAL_EFFICACY = 12;
	public const int PHASE_ID_SP_USE_ORDER_JUDGE = 13;
	public const int PHASE_ID_PRE_1ST_USE_SP = 14;
	public const int PHASE_ID_1ST_USE_SP = 15;
	public const int PHASE_ID_POST_1ST_USE_SP = 16;
	public const int PHASE_ID_PRE_2ND_USE_SP = 17;
	public const int PHASE_ID_2ND_USE_SP = 18;
	public const int PHASE_ID_POST_2ND_USE_SP = 19;
	public const int PHASE_ID_BOOSTER_USE_ORDER_JUDGE = 20;
	public const int PHASE_ID_PRE_1ST_USE_BOOSTER_01 = 21;
	public const int PHASE_ID_1ST_USE_BOOSTER_01 = 22;
	/// <summary>
	/// Each special trigger phase sits between its main phase and its POST phase, e.g. 37, then 38,
	/// then 39 for the first front special.
	/// </summary>
	public const int PHASE_ID_POST_1ST_USE_BOOSTER_01 = 23;
	public const int PHASE_ID_PRE_1ST_USE_BOOSTER_02 = 24;
	public const int PHASE_ID_1ST_USE_BOOSTER_02 = 25;
	public const int PHASE_ID_POST_1ST_USE_BOOSTER_02 = 26;
	public const int PHASE_ID_PRE_2ND_USE_BOOSTER_01 = 27;
	public const int PHASE_ID_2ND_USE_BOOSTER_01 = 28;
	public const int PHASE_ID_POST_2ND_USE_BOOSTER_01 = 29;
	public const int PHASE_ID_PRE_2ND_USE_BOOSTER_02 = 30;
	public const int PHASE_ID_2ND_USE_BOOSTER_02 = 31;
	public const int PHASE_ID_POST_2ND_USE_BOOSTER_02 = 32;
	public const int PHASE_ID_PRE_SET_ATK_ODR = 33;
	public const int PHASE_ID_SET_ATK_ODR = 34;
	public const int PHASE_ID_POST_SET_ATK_ODR = 35;
	public const int PHASE_ID_PRE_ATK_ODR_1ST_FRONT_SPECIAL = 36;
	public const int PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL = 37;
	public const int PHASE_ID_TRIGGER_1ST_FRONT_SPECIAL = 38;
	public const int PHASE_ID_POST_ATK_ODR_1ST_FRONT_SPECIAL = 39;
	public const int PHASE_ID_PRE_ATK_ODR_1ST_REAR_SPECIAL = 40;
	public const int PHASE_ID_ATK_ODR_1ST_REAR_SPECIAL = 41;
	/// <summary>
	/// The critical group follows the same pattern: judge 56, trigger 57, post 58.
	/// </summary>
	public const int PHASE_ID_TRIGGER_1ST_REAR_SPECIAL = 42;
	public const int PHASE_ID_POST_ATK_ODR_1ST_REAR_SPECIAL = 43;
	public const int PHASE_ID_PRE_ATK_ODR_2ND_FRONT_SPECIAL = 44;
	/// <summary>
	/// Here the trigger ID 60 comes before the main attack ID 61, the reverse of the special and
	/// critical groups above.
	/// </summary>
	public const int PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL = 45;
	public const int PHASE_ID_TRIGGER_2ND_FRONT_SPECIAL = 46;
	public const int PHASE_ID_POST_ATK_ODR_2ND_FRONT_SPECIAL = 47;
	public const int PHASE_ID_PRE_ATK_ODR_2ND_REAR_SPECIAL = 48;
	public const int PHASE_ID_ATK_ODR_2ND_REAR_SPECIAL = 49;
	public const int PHASE_ID_TRIGGER_2ND_REAR_SPECIAL = 50;
	public const int PHASE_ID_POST_ATK_ODR_2ND_REAR_SPECIAL = 51;
	public const int PHASE_ID_PRE_ATTRIBUTE_JUDGE = 52;
	public const int PHASE_ID_ATTRIBUTE_JUDGE = 53;
	public const int PHASE_ID_POST_ATTRIBUTE_JUDGE = 54;
	public const int PHASE_ID_PRE_CRITICAL_JUDGE = 55;
	public const int PHASE_ID_CRITICAL_JUDGE = 56;
	public const int PHASE_ID_TRIGGER_CRITICAL = 57;
	public const int PHASE_ID_POST_CRITICAL_JUDGE = 58;
	/// <summary>
	/// The damage-trigger group is numbered 74 to 76, after the end-of-battle group rather than
	/// next to the attack phases.
	/// </summary>
	public const int PHASE_ID_PRE_ATTACK = 59;
	public const int PHASE_ID_TRIGGER_ATTACK = 60;
	public const int PHASE_ID_ATTACK = 61;
	public const int PHASE_ID_POST_ATTACK = 62;
	public const int PHASE_ID_PRE_NOT_ATTACK = 63;
	public const int PHASE_ID_NOT_ATTACK = 64;
	public const int PHASE_ID_POST_NOT_ATTACK = 65;
	public const int PHASE_ID_RUNNING_CHECK_SPECIAL_EFFICACY = 66;
	public const int PHASE_ID_PRE_AP_CP_CHARGE = 67;
	public const int PHASE_ID_AP_CP_CHARGE = 68;
	public const int PHASE_ID_POST_AP_CP_CHARGE = 69;
	public const int PHASE_ID_END_OF_TURN = 70;
	public const int PHASE_ID_PRE_END_OF_BATTLE = 71;
	public const int PHASE_ID_END_OF_BATTLE = 72;
	public const int PHASE_ID_POST_END_OF_BATTLE = 73;
	public const int PHASE_ID_PRE_TRIGGER_DAMAGE = 74;
	public const int PHASE_ID_TRIGGER_DAMAGE = 75;
	public const int PHASE_ID_POST_TRIGGER_DAMAGE = 76;
	/// <summary>
	/// 77 is the highest phase ID.
	/// </summary>
	public const int PHASE_ID_THROW_EXCEPTION = 77;
	//アプリ用エフェクトID
	private static byte[] APP_EFFECT_ID = new byte[]{
		BF_EFFECT_ID_POW_UP, BF_EFFECT_ID_SPD_UP, BF_EFFECT_ID_AP_UP, BF_EFFECT_ID_CRT_UP, BF_EFFECT_ID_HP_UP, BF_EFFECT_ID_DEF_UP,
		BF_EFFECT_ID_POW_DOWN, BF_EFFECT_ID_SPD_DOWN, BF_EFFECT_ID_AP_DOWN, BF_EFFECT_ID_CRT_DOWN, BF_EFFECT_ID_HP_DOWN,
		BF_EFFECT_ID_UP, BF_EFFECT_ID_CHANGE,
	};
	//アプリ用発動位置ID
	private static byte[][] APP_EFFECT_POSITION = new byte[][]{
		new byte[]{
			BF_EFFECT_POSITION_ID_MY_FRONT, BF_EFFECT_POSITION_ID_MY_BACK,
			BF_EFFECT_POSITION_ID_MY_STATUS_BOX,
			BF_EFFECT_POSITION_ID_MY_STATUS_BAR,
			BF_EFFECT_POSITION_ID_MY_ATTRIBUTE,
			BF_EFFECT_POSITION_ID_MY_STATUS_BOX, BF_EFFECT_POSITION_ID_MY_STATUS_BOX, BF_EFFECT_POSITION_ID_MY_STATUS_BOX
		},
		new byte[]{
			BF_EFFECT_POSITION_ID_YOUR_FRONT, BF_EFFECT_POSITION_ID_YOUR_BACK,
			BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX,
			BF_EFFECT_POSITION_ID_YOUR_STATUS_BAR,
			BF_EFFECT_POSITION_ID_YOUR_ATTRIBUTE,
			BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX, BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX, BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX
		}
	};
	//発動条件タイプ
	private static short CONDITIONAL_TYPE_MASK = -256;
	/// <summary>
	/// The mask -256 is 0xFF00 as a 16-bit value and keeps only bits 8 to 15, so a code with an
	/// empty high byte masks to this NONE value of 0.
	/// </summary>
	private static short CONDITIONAL_TYPE_NONE = 0;
	/// <summary>
	/// Each condition type is a single bit of the high byte, from 256 (bit 8) to 8192 (bit 13), so
	/// several can be OR-ed together without touching the low byte.
	/// </summary>
	private static short CONDITIONAL_TYPE_ATTACK = 256;
	private static short CONDITIONAL_TYPE_ATTRIBUTE = 512;
	private static short CONDITIONAL_TYPE_TRIBE = 1024;
	private static short CONDITIONAL_TYPE_NOT_ATTACK = 2048;
	private static short CONDITIONAL_TYPE_POSITION = 4096;
	private static short CONDITIONAL_TYPE_ATTACK_ORDER = 8192;
	//効果タイプ
	private const short EFFICACY_TYPE_MASK = 255;
	/// <summary>
	/// Efficacy types 0 to 27 fit in the low byte kept by mask 255, so one short can carry both
	/// parts: 256 | 2 = 258, then 258 &amp; -256 = 256 (ATTACK) and 258 &amp; 255 = 2
	/// (ADD_ATTACK_POWER).
	/// </summary>
	private const short EFFICACY_TYPE_HP_RECOVER = 0;
	private const short EFFICACY_TYPE_CRITICAL_DICE = 1;
	private const short EFFICACY_TYPE_ADD_ATTACK_POWER = 2;
	private const short EFFICACY_TYPE_ADD_FRONT_ATTACK_POWER = 3;
	private const short EFFICACY_TYPE_ADD_REAR_ATTACK_POWER = 4;
	private const short EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT = 5;
	private const short EFFICACY_TYPE_ADD_ATTACK_POWER_PLAYER = 6;
	private const short EFFICACY_TYPE_ADD_ATTACK_POWER_FIELD = 7;
	private const short EFFICACY_TYPE_MULTIPLY_ATTACK_POWER = 8;
	private const short EFFICACY_TYPE_DAMAGE = 9;
	private const short EFFICACY_TYPE_SUB_HP = 10;
	private const short EFFICACY_TYPE_ADD_DAMAGE_UNIT_ATTACK_POWER = 11;
	private const short EFFICACY_TYPE_ADD_DAMAGE = 12;
	private const short EFFICACY_TYPE_SUB_DAMAGE_UNIT_ATTACK_POWER = 13;
	private const short EFFICACY_TYPE_RE_ATTACK = 14;
	private const short EFFICACY_TYPE_AP_CHARGE = 15;
	private const short EFFICACY_TYPE_ADD_SPEED_PLAYER = 16;
	private const short EFFICACY_TYPE_ADD_SPEED_CARD = 17;
	private const short EFFICACY_TYPE_SPEED_DICE = 18;
	private const short EFFICACY_TYPE_IS_CRITICAL = 19;
	private const short EFFICACY_TYPE_SUB_DAMAGE = 20;
	private const short EFFICACY_TYPE_HP_RECOVER_DAMAGE_PER = 21;
	private const short EFFICACY_TYPE_DAMAGE_DICE = 22;
	private const short EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT_DICE = 23;
	private const short EFFICACY_TYPE_DAMAGE_USE_SPECIAL_NUM_TRIBE = 24;
	private const short EFFICACY_TYPE_ADD_NOT_ATTACK = 25;
	private const short EFFICACY_TYPE_CHANGE_ATTACK_POWER = 26;
	/// <summary>
	/// 27 is the highest efficacy type, well inside the 0 to 255 range the mask allows.
	/// </summary>
	private const short EFFICACY_TYPE_DAMAGE_CRITICAL_DICE = 27;
	//バフエフェクトID
	public const int BF_EFFECT_ID_POW_UP = 0;
	/// <summary>
	/// Effect IDs 0 to 12 are the values stored in APP_EFFECT_ID, where each sits at the index
	/// equal to its value.
	/// </summary>
	public const int BF_EFFECT_ID_SPD_UP = 1;
	public const int BF_EFFECT_ID_AP_UP = 2;
	public const int BF_EFFECT_ID_CRT_UP = 3;
	public const int BF_EFFECT_ID_HP_UP = 4;
	public const int BF_EFFECT_ID_DEF_UP = 5;
	public const int BF_EFFECT_ID_POW_DOWN = 6;
	public const int BF_EFFECT_ID_SPD_DOWN = 7;
	public const int BF_EFFECT_ID_AP_DOWN = 8;
	public const int BF_EFFECT_ID_CRT_DOWN = 9;
	public const int BF_EFFECT_ID_HP_DOWN = 10;
	public const int BF_EFFECT_ID_UP = 11;
	public const int BF_EFFECT_ID_CHANGE = 12;
	/// <summary>
	/// DAMAGE (13) and BIG_DAMAGE (14) are not in APP_EFFECT_ID.
	/// </summary>
	public const int BF_EFFECT_ID_DAMAGE = 13;
	public const int BF_EFFECT_ID_BIG_DAMAGE = 14;
	//バフエフェクト発動位置ID
	public const int BF_EFFECT_POSITION_ID_YOUR_FRONT = 0;
	/// <summary>
	/// IDs 0 to 2 are the YOUR side and 3 to 5 the matching MY side, so within these ranges the MY
	/// ID is the YOUR ID plus 3, e.g. YOUR_BACK 1 and MY_BACK 4.
	/// </summary>
	public const int BF_EFFECT_POSITION_ID_YOUR_BACK = 1;
	public const int BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX = 2;
	public const int BF_EFFECT_POSITION_ID_MY_FRONT = 3;
	public const int BF_EFFECT_POSITION_ID_MY_BACK = 4;
	public const int BF_EFFECT_POSITION_ID_MY_STATUS_BOX = 5;
	/// <summary>
	/// The bar and attribute pairs alternate instead: the YOUR ID is even (6, 8) and the MY ID is
	/// the next odd number (7, 9).
	/// </summary>
	public const int BF_EFFECT_POSITION_ID_YOUR_STATUS_BAR = 6;
	public const int BF_EFFECT_POSITION_ID_MY_STATUS_BAR = 7;
	public const int BF_EFFECT_POSITION_ID_YOUR_ATTRIBUTE = 8;
	public const int BF_EFFECT_POSITION_ID_MY_ATTRIBUTE = 9;
	/// <summary>
	/// The numbered status-box variants are 10 and 11 for YOUR and 12 and 13 for MY;
	/// APP_EFFECT_POSITION uses none of them.
	/// </summary>
	public const int BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX_02 = 10;
	public const int BF_EFFECT_POSITION_ID_YOUR_STATUS_BOX_03 = 11;
	public const int BF_EFFECT_POSITION_ID_MY_STATUS_BOX_02 = 12;
	public const int BF_EFFECT_POSITION_ID_MY_STATUS_BOX_03 = 13;
	public const int BF_EFFECT_POSITION_ID_SELECT_UNIT1 = 14;
	public const int BF_EFFECT_POSITION_ID_SELECT_UNIT2 = 15;
	public const int BF_EFFECT_POSITION_ID_SELECT_UNIT3 = 16;
	public const int BF_EFFECT_POSITION_ID_SELECT_UNIT4 = 17;
	public const int BF_EFFECT_POSITION_ID_SELECT_SP = 18;
	/// <summary>
	/// 19 is one past SELECT_SP (18), so it equals the number of position IDs 0 to 18.
	/// </summary>
	public const int BF_EFFECT_POSITION_NUM = 19;
	//現在のバトルフェイズ
	private static int nowPhaseID;
	/// <summary>
	/// Like nowPhaseID, this defaults to 0, which equals PHASE_ID_INIT.
	/// </summary>
	private static int nextPhaseID;
	/// <summary>
	/// No initialiser, so this list is null until another part of the class creates it.
	/// </summary>
	private static List<int[]> stackPhaseID;
	//バトルログパラメータID
	private const short BATTLE_LOG_PARAM_ID_ATTACK_POWER = 0;
	/// <summary>
	/// Parameter IDs 0 to 7 are row indices into both BATTLE_LOG_MESSAGE_PARAM and
	/// APP_BATTLE_LOG_PARAM. For example, ID 4 selects the dmg row, where column 0 is the plain
	/// marker and columns 1 to 7 are its variants numbered 2 to 8.
	/// </summary>
	private const short BATTLE_LOG_PARAM_ID_CRITICAL = 1;
	private const short BATTLE_LOG_PARAM_ID_HIT_POINT = 2;
	private const short BATTLE_LOG_PARAM_ID_DAMAGE_PROC = 3;
	private const short BATTLE_LOG_PARAM_ID_DAMAGE = 4;
	private const short BATTLE_LOG_PARAM_ID_ABILITY_POINT = 5;
	private const short BATTLE_LOG_PARAM_ID_SPEED = 6;
	private const short BATTLE_LOG_PARAM_ID_SP_CHARGE = 7;
	/// <summary>
	/// 8 equals both the row count and the column count of the two marker tables.
	/// </summary>
	private const short BATTLE_LOG_PARAM_ID_NUM = 8;
	//バトルログメッセージID
	private static int BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_EXERCISE = 0;
	/// <summary>
	/// Message IDs restart at 0 in each family and index that family's code array, e.g.
	/// UNIT_SPECIAL_TRIGGER 3 selects BATTLE_LOG_MESSAGE_UNIT_SPECIAL[3], which is "14".
	/// </summary>
	private static int BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_EFFICACY_YES = 1;
	private static int BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_EFFICACY_NO = 2;
	private static int BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_TRIGGER = 3;
	private static int BATTLE_LOG_MESSAGE_ID_SP_SPECIAL_EXERCISE = 0;
	private static int BATTLE_LOG_MESSAGE_ID_SP_SPECIAL_EFFICACY_YES = 1;
	private static int BATTLE_LOG_MESSAGE_ID_SP_SPECIAL_EFFICACY_NO = 2;
	private static int BATTLE_LOG_MESSAGE_ID_SP_SPECIAL_TRIGGER = 3;
	private static int BATTLE_LOG_MESSAGE_ID_BOOSTER_SPECIAL_EXERCISE = 0;
	private static int BATTLE_LOG_MESSAGE_ID_BOOSTER_SPECIAL_EFFICACY_YES = 1;
	private static int BATTLE_LOG_MESSAGE_ID_BOOSTER_SPECIAL_EFFICACY_NO = 2;
	private static int BATTLE_LOG_MESSAGE_ID_BOOSTER_SPECIAL_TRIGGER = 3;
	private static int BATTLE_LOG_MESSAGE_ID_PLAYER_SKILL_EXERCISE = 0;
	private static int BATTLE_LOG_MESSAGE_ID_PLAYER_SKILL_EFFICACY_YES = 1;
	private static int BATTLE_LOG_MESSAGE_ID_PLAYER_SKILL_EFFICACY_NO = 2;
	private static int BATTLE_LOG_MESSAGE_ID_PLAYER_SKILL_TRIGGER = 3;
	/// <summary>
	/// The attack family has two IDs, matching the two codes in BATTLE_LOG_MESSAGE_ATTACK.
	/// </summary>
	private static int BATTLE_LOG_MESSAGE_ID_ATTACK = 0;
	private static int BATTLE_LOG_MESSAGE_ID_ATTACK_NOT_ATTACK = 1;
	/// <summary>
	/// The critical-hit and end arrays each hold one code, so 0 is their only valid index.
	/// </summary>
	private static int BATTLE_LOG_MESSAGE_ID_CRITICAL_HIT = 0;
	private static int BATTLE_LOG_MESSAGE_ID_END = 0;
	//バトルログ変換文章
	private static string[][] BATTLE_LOG_MESSAGE_PARAM
		= new string[][]{
		new string[]{"atk-", "atk2-", "atk3-", "atk4-", "atk5-", "atk6-", "atk7-", "atk8-"},
		new string[]{"crt-", "crt2-", "crt3-", "crt4-", "crt5-", "crt6-", "crt7-", "crt8-"},
		new string[]{"vit-", "vit2-", "vit3-", "vit4-", "vit5-", "vit6-", "vit7-", "vit8-"},
		new string[]{"dpr-", "dpr2-", "dpr3-", "dpr4-", "dpr5-", "dpr6-", "dpr7-", "dpr8-"},
		new string[]{"dmg-", "dmg2-", "dmg3-", "dmg4-", "dmg5-", "dmg6-", "dmg7-", "dmg8-"},
		new string[]{"ap-", "ap2-", "ap3-", "ap4-", "ap5-", "ap6-", "ap7-", "ap8-"},
		new string[]{"spd-", "spd2-", "spd3-", "spd4-", "spd5-", "spd6-", "spd7-", "spd8-"},
		new string[]{"cp-", "cp2-", "cp3-", "cp4-", "cp5-", "cp6-", "cp7-", "cp8-"}
	};
	/// <summary>
	/// Each code is two digits: the first is the family (1 to 7) and the second is the message ID
	/// plus one, e.g. ID 0 gives "11".
	/// </summary>
	private static string[] BATTLE_LOG_MESSAGE_UNIT_SPECIAL
		= new string[]{"11", "12", "13", "14"};
	private static string[] BATTLE_LOG_MESSAGE_SP_SPECIAL
		= new string[]{"21", "22", "23", "24"};
	private static string[] BATTLE_LOG_MESSAGE_BOOSTER_SPECIAL
		= new string[]{"31", "32", "33", "34"};
	private static string[] BATTLE_LOG_MESSAGE_PLAYER_SKILL
		= new string[]{"41", "42", "43", "44"};
	private static string[] BATTLE_LOG_MESSAGE_ATTACK
		= new string[]{"51", "52"};
	private static string[] BATTLE_LOG_MESSAGE_CRITICAL_HIT
		= new string[]{"61"};
	private static string[] BATTLE_LOG_MESSAGE_END
		= new string[]{"71"};
	/// <summary>
	/// The log collections have no initialisers and stay null until assigned elsewhere.
	/// </summary>
	private static List<string> battleLog;
	private static string[] battleLogTurnInitial;
	private static string[] battleLogTurnInitialSpecialEfficacyCard;
	private static string battleLogSPBoosterExercisePhase;
	private static string[] battleLogSpecialPhase;
	private static string[] battleLogAttackPhase;
	/// <summary>
	/// These line-number fields are ints and start at 0; the per-phase ones are arrays that are
	/// null until allocated.
	/// </summary>
	private static int battleLogLineNoSPBoosterExercisePhase;
	private static int[] battleLogLineNoSpecialPhase;
	private static int[] battleLogLineNoAttackPhase;
	private static List<string> appBattleLog;
	private static List<int> appBattleLogSide;
	//アプリ用バトルログパラメータ
	private static string[][] APP_BATTLE_LOG_PARAM = new string[][]{
		new string[]{"$atk$", "$atk2$", "$atk3$", "$atk4$", "$atk5$", "$atk6$", "$atk7$", "$atk8$"},
		new string[]{"$crt$", "$crt2$", "$crt3$", "$crt4$", "$crt5$", "$crt6$", "$crt7$", "$crt8$"},
		new string[]{"$vit$", "$vit2$", "$vit3$", "$vit4$", "$vit5$", "$vit6$", "$vit7$", "$vit8$"},
		new string[]{"$dpr$", "$dpr2$", "$dpr3$", "$dpr4$", "$dpr5$", "$dpr6$", "$dpr7$", "$dpr8$"},
		new string[]{"$dmg$", "$dmg2$", "$dmg3$", "$dmg4$", "$dmg5$", "$dmg6$", "$dmg7$", "$dmg8$"},
		new string[]{"$ap$", "$ap2$", "$ap3$", "$ap4$", "$ap5$", "$ap6$", "$ap7$", "$ap8$"},
		new string[]{"$spd$", "$spd2$", "$spd3$", "$spd4$", "$spd5$", "$spd6$", "$spd7$", "$spd8$"},
		new string[]{"$cp$", "$cp2$", "$cp3$", "$cp4$", "$cp5$", "$cp6$", "$cp7$", "$cp8$"}
	};
	/// <summary>
	/// Stored as short, so each damage value is limited to -32768 to 32767.
	/// </summary>
	private static short[] lastAttackDamage;
	/// <summary>
	/// Public and per instance, with a default of 0 until set.
	/// </summary>
	public int battleResult;
	private static List<string[]> specialInfo;
	/// <summary>
	/// Typed as object, so a stored value type is boxed, and a reader must cast it back to the
	/// expected type.
	/// </summary>
	public object phaseReturnValue;
	//バトルパラメータ
	private static string[] paramPlayerName;
	private static byte[] paramPlayerType;
	/// <summary>
	/// HP values are shorts while damage totals are ints, so HP cannot exceed 32767 even where
	/// damage sums can.
	/// </summary>
	private static short[] paramInitHP;
	private static short[] paramHP;
	private static int[] paramSpeed;
	private static int[] paramAttackPower;
	private static short[] paramReAttackPlayerID;
	/// <summary>
	/// Unlike paramReAttackPlayerID, the re-attack flag and index are single values, not per-player
	/// arrays.
	/// </summary>
	private static bool paramIsReAttack;
	private static int paramReAttackIndex;
	private static int[] paramAllDamage;
	private static int[] paramAttackDamage;
	private static int[] paramSpecialDamage;
	private static int[] paramUseAP;
	private static int[] paramMaxDamage;
	private static int[] paramAttributeWinNum;
	private static int[] param1stAttackNum;
	private static int[] paramUseSpecialNum;
	private static int[,] paramUseSpecialNumTribe;
	private static int[] paramCriticalNum;
	private static bool[] paramIsCritical;
	private static int[] paramCriticalAddMagnification;
	private static byte[] paramBaseDefense;
	private static byte[] paramDefense;
	/// <summary>
	/// This is an array of lists, so allocating the array leaves each list slot null until a list
	/// is created for it.
	/// </summary>
	private static List<int[]>[] paramSkill;
	private static int[] paramFormerCriticalInfo;
	private static int[] paramSkillNo20State;
	private static int[] paramSkillNo24State;
	private static int[] paramSkillNo25State;
	private static int[] paramSkillNo28State;
	/// <summary>
	/// The skill attack-power tables are rectangular three-dimensional arrays, so one allocation
	/// fixes all three sizes.
	/// </summary>
	private static int[,,] skillParamAttackPower;
	private static int[,,] skillParamAttackPowerEternal;
	private static int[,,] skillParamAttackPowerBaseEternal;
	private static int[] skillParamSpeed;
	/// <summary>
	/// These three are compile-time constants, 0 to 2, unlike the static-field IDs further down.
	/// </summary>
	private const short EQUAL_CARD = 0;
	private const short EQUAL_PLAYER = 1;
	private const short EQUAL_FIELD = 2;
	/// <summary>
	/// The four card grids and the SP and booster grids are public per-instance fields, reachable
	/// from outside the class.
	/// </summary>
	public UnitCardStruct[,] unitCards;
	public UnitCardStruct[,] battleUnitCards;
	public UnitCardStruct[,] reserveUnitCards;
	public SPCardStruct[,] spCard;
	public BoosterCardStruct[,] boosterCard;
	private static int[] btIsUseSPCardArray;
	private static int[] btIsUseBoosterCardArray;
	private static int[] btSpeedDiceNum;
	private static int[] btCriticalDiceNum;
	private static short[] btSpeed;
	private static short[] btAddAttackPower;
	/// <summary>
	/// A four-level jagged array: each level must be allocated separately, and inner arrays stay
	/// null until assigned.
	/// </summary>
	private static short[][][][] btAddAttackPowerField;
	private static bool[] btCritical;
	private static short[] btAddDamage;
	private static short[] btAddAttackDamage;
	private static short[] btMagDamage;
	private static short[] btRedDamage;
	private static short[] btMagCriticalDamage;
	private static short[] btAddSpecialDamage;
	private static short[] btMagSpecialDamage;
	private static List<string[]> btAllSpecialEfficacy;
	private static List<short[]> btSpecialTriggerTurnStart;
	/// <summary>
	/// These arrays of lists, like paramSkill, need each list created after the array is allocated.
	/// </summary>
	private static List<short[]>[] btSpecialTriggerCritical;
	private static List<short[]>[] btSpecialTriggerAttack;
	private static List<short[]>[] btSpecialTriggerAttackEnd;
	private static List<short[]>[] btSpecialTriggerDamage;
	private static List<short[]> btTriggerDamageOrder;
	private static List<short[]>[] btSpecialTriggerSpecial;
	private static List<string[]>[] btSpecialTriggerLog;
	/// <summary>
	/// A short, so the ID range ends at 32767.
	/// </summary>
	private static short btLogID;
	//プレイヤータイプID
	public static byte PLAYER_TYPE_ID_HUMAN = 0;
	/// <summary>
	/// Player type IDs are static fields, not constants, so they cannot be used as switch case
	/// labels.
	/// </summary>
	public static byte PLAYER_TYPE_ID_BOT = 1;
	//プレイヤーID
	public static short PLAYER_ID_NONE = -1;
	/// <summary>
	/// USER and MY share 0, and CPU and YOU share 1, so the stored number alone does not show which
	/// naming applies. ALL (2) and MY_OR_YOU (3) are distinct from both, and NONE is -1.
	/// </summary>
	public static short PLAYER_ID_USER = 0;
	public static short PLAYER_ID_CPU = 1;
	public static short PLAYER_ID_MY = 0;
	public static short PLAYER_ID_YOU = 1;
	public static short PLAYER_ID_ALL = 2;
	public static short PLAYER_ID_MY_OR_YOU = 3;
	//攻撃順ID
	public static short ATTACK_ORDER_ID_1ST = 0;
	/// <summary>
	/// The attack-order IDs 0 and 1 are also static fields rather than constants.
	/// </summary>
	public static short ATTACK_ORDER_ID_2ND = 1;
	//位置ID
	public static short POSITION_ID_FRONT = 0;
	/// <summary>
	/// FRONT 0 and REAR 1 are followed by the group values BATTLE 2, RESERVE 3 and ALL 4.
	/// </summary>
	public static short POSITION_ID_REAR = 1;
	public static short POSITION_ID_BATTLE = 2;
	public static short POSITION_ID_RESERVE = 3;
	public static short POSITION_ID_ALL = 4;
	//カードタイプID
	public static short CARD_TYPE_ID_NOT_USE = 0;
	/// <summary>
	/// 0 marks a card type as not in use, and 1 to 3 are unit, SP and booster.
	/// </summary>
	public static short CARD_TYPE_ID_UNIT = 1;
	public static short CARD_TYPE_ID_SP = 2;
	public static short CARD_TYPE_ID_BOOSTER = 3;
	//カード属性ID
	public static byte CARD_ATTRIBUTE_ID_SKY = 0;
	/// <summary>
	/// The three attributes run 0 to 2: sky, ground, sea.
	/// </summary>
	public static byte CARD_ATTRIBUTE_ID_GROUND = 1;
	public static byte CARD_ATTRIBUTE_ID_SEA = 2;
	//カード種族ID
	public static byte CARD_TRIBE_ID_GOD = 0;
	public static byte CARD_TRIBE_ID_HOLY_BEAST = 1;
	public static byte CARD_TRIBE_ID_ANGEL = 2;
	public static byte CARD_TRIBE_ID_FAIRY = 3;
	public static byte CARD_TRIBE_ID_MAJIN = 4;
	public static byte CARD_TRIBE_ID_HERO = 5;
	public static byte CARD_TRIBE_ID_WICKED_BEAST = 6;
	/// <summary>
	/// 7 is one past WICKED_BEAST (6), so it equals the number of tribe IDs 0 to 6.
	/// </summary>
	public static byte CARD_TRIBE_ID_NUM = 7;
}
