using UnityEngine;
using System;
using System.Collections.Generic;

public partial class BTManager : MonoBehaviour {

	/// <summary>
	/// Number of lasting efficacies listed when the turn started. Only these are run again at
	/// PHASE_ID_TRIGGER_SPECIAL_EFFICACY; the ones added later in the turn were applied when they
	/// were registered.
	/// </summary>
	private static int btTurnStartEfficacyNum;

	/// <summary>
	/// The card setting of the turn: {user SP, user booster 0, user booster 1, CPU SP, CPU booster
	/// 0, CPU booster 1}, 1 for a card that is used this turn and 0 for one that is not.
	/// </summary>
	private static int[] btSelectCardSetting;

	/// <summary>
	/// 現在のフェイズの次のフェイズを実行し、そのフェイズIDを返す.
	/// nextPhaseID becomes nowPhaseID, its body runs, phaseReturnValue holds what the phase
	/// decided (null when nothing) and nextPhaseID is picked. After each phase from
	/// PHASE_ID_POST_SELECT_CARD on, battleResultCheck ends the battle (battleResult 1 user win,
	/// 2 CPU win, 3 draw) by going to PHASE_ID_PRE_END_OF_BATTLE; a phase that dealt damage while
	/// damage triggers wait pushes its next phase on stackPhaseID and runs the trigger-damage
	/// phases first. The battle is over once PHASE_ID_POST_END_OF_BATTLE has run, and stops at
	/// PHASE_ID_THROW_EXCEPTION (phaseReturnValue holds the exception) when a phase throws.
	/// </summary>
	/// <param name="param">
	/// The players' input, read before PHASE_ID_POST_SELECT_CARD: {user front, user rear, CPU
	/// front, CPU rear} unit indexes 0-3. A null param or a -1 front lets the engine choose for
	/// that side with the CPU's rule.
	/// </param>
	public int procPhase(int[] param) {
		if (nowPhaseID == PHASE_ID_POST_END_OF_BATTLE || nowPhaseID == PHASE_ID_THROW_EXCEPTION) {
			return nowPhaseID;
		}
		nowPhaseID = nextPhaseID;
		nextPhaseID = nowPhaseID + 1;
		phaseReturnValue = null;
		try {
			runPhase(param);
		} catch (Exception e) {
			Debug.LogError("BTManager phase " + nowPhaseID + ": " + e);
			phaseReturnValue = e;
			nowPhaseID = PHASE_ID_THROW_EXCEPTION;
			nextPhaseID = PHASE_ID_THROW_EXCEPTION;
			return nowPhaseID;
		}

		// バトル終了判定.
		if ((PHASE_ID_POST_SELECT_CARD <= nowPhaseID && nowPhaseID <= PHASE_ID_POST_AP_CP_CHARGE) || PHASE_ID_PRE_TRIGGER_DAMAGE <= nowPhaseID) {
			int result = battleResultCheck(nowPhaseID);
			if (result != 0) {
				battleResult = result;
				stackPhaseID.Clear();
				nextPhaseID = PHASE_ID_PRE_END_OF_BATTLE;
				return nowPhaseID;
			}
		}

		// ダメージを受けた時に発動する特効があれば、割り込む.
		if (nowPhaseID < PHASE_ID_PRE_END_OF_BATTLE && btTriggerDamageOrder.Count != 0) {
			if (btSpecialTriggerDamage[PLAYER_ID_USER].Count + btSpecialTriggerDamage[PLAYER_ID_CPU].Count == 0) {
				btTriggerDamageOrder.Clear();
			} else {
				stackPhaseID.Add(new int[] { nextPhaseID, nowPlayerID });
				nextPhaseID = PHASE_ID_PRE_TRIGGER_DAMAGE;
			}
		}
		return nowPhaseID;
	}

	/// <summary>
	/// Runs the body of nowPhaseID; nextPhaseID already holds nowPhaseID + 1 and is changed here
	/// where the battle skips or loops.
	/// </summary>
	void runPhase(int[] param) {
		switch (nowPhaseID) {

		case PHASE_ID_PRE_START_OF_BATTLE:
			battleUnitCards			= new UnitCardStruct[2, 2];
			reserveUnitCards		= new UnitCardStruct[2, 2];
			btIsUseSPCardArray		= new int[] { -1, -1 };
			btIsUseBoosterCardArray	= new int[] { -1, -1, -1, -1 };
			btSelectCardSetting		= new int[6];
			battleResult			= 0;
			attackOrder1stPlayerID	= battleOrder[0];
			attackOrder2ndPlayerID	= battleOrder[1];
			phasePreStartOfBattle();
			break;

		case PHASE_ID_START_OF_TURN:
			initParam();
			phaseStartOfTurn();
			btTurnStartEfficacyNum = btAllSpecialEfficacy.Count;
			for (int i = 0; i < btIsUseBoosterCardArray.Length; i++) {
				btIsUseBoosterCardArray[i] = -1;
			}
			break;

		case PHASE_ID_POST_SELECT_CARD: {
			int[] select = getSelectUnit(param);
			phasePostSelectUnit(select);
			phaseReturnValue = select;
			break;
		}

		case PHASE_ID_CARD_SETTING:
			for (short pID = 0; pID < 2; pID++) {
				for (int k = 0; k < 3; k++) {
					bool isUsable = (k == 0) ? isUsableCard(spCard[pID, 0]) : isUsableCard(boosterCard[pID, k - 1]);
					btSelectCardSetting[pID * 3 + k] = isUsable ? 1 : 0;
					if (k != 0 && isUsable) {
						btIsUseBoosterCardArray[pID * 2 + k - 1] = k - 1;
					}
				}
			}
			phaseReturnValue = btSelectCardSetting;
			break;

		case PHASE_ID_TRIGGER_SPECIAL_EFFICACY:
			for (int i = 0; i < btTurnStartEfficacyNum && i < btAllSpecialEfficacy.Count; i++) {
				procSpecialEfficacyTurnStart(i);
			}
			procSpecialTrigger(btSpecialTriggerTurnStart);
			break;

		case PHASE_ID_EXERCISE_SPECIAL_EFFICACY:
			exerciseSpecialEfficacy();
			break;

		// SPカードは優先度の高い方から使う(同じなら行動順).
		case PHASE_ID_SP_USE_ORDER_JUDGE: {
			short p0 = battleOrder[0];
			short p1 = battleOrder[1];
			if (btSelectCardSetting[p0 * 3] != 0 && btSelectCardSetting[p1 * 3] != 0 && spCard[p0, 0].Priority < spCard[p1, 0].Priority) {
				p0 = battleOrder[1];
				p1 = battleOrder[0];
			}
			use1stPlayerID = (btSelectCardSetting[p0 * 3] != 0) ? p0 : ((btSelectCardSetting[p1 * 3] != 0) ? p1 : PLAYER_ID_NONE);
			use2ndPlayerID = (use1stPlayerID == p0 && btSelectCardSetting[p1 * 3] != 0) ? p1 : PLAYER_ID_NONE;
			phaseReturnValue = new short[] { use1stPlayerID, use2ndPlayerID };
			nextPhaseID = (use1stPlayerID != PLAYER_ID_NONE) ? PHASE_ID_PRE_1ST_USE_SP : PHASE_ID_BOOSTER_USE_ORDER_JUDGE;
			break;
		}
		case PHASE_ID_PRE_1ST_USE_SP:
			nowPlayerID = use1stPlayerID;
			break;
		case PHASE_ID_PRE_2ND_USE_SP:
			nowPlayerID = use2ndPlayerID;
			break;
		case PHASE_ID_1ST_USE_SP:
		case PHASE_ID_2ND_USE_SP:
			btIsUseSPCardArray[nowPlayerID] = 0;
			spCard[nowPlayerID, 0].IsEnable = false;
			phaseReturnValue = new bool[] { useCardSpecial(nowPlayerID, spCard[nowPlayerID, 0]) };
			break;
		case PHASE_ID_POST_1ST_USE_SP:
			nextPhaseID = (use2ndPlayerID != PLAYER_ID_NONE) ? PHASE_ID_PRE_2ND_USE_SP : PHASE_ID_BOOSTER_USE_ORDER_JUDGE;
			break;

		// ブースターは行動順に、1枚目、2枚目の順で使う.
		case PHASE_ID_BOOSTER_USE_ORDER_JUDGE:
			use1stPlayerID = battleOrder[0];
			use2ndPlayerID = battleOrder[1];
			phaseReturnValue = new short[] { use1stPlayerID, use2ndPlayerID };
			nextPhaseID = getBoosterPhase(PHASE_ID_PRE_1ST_USE_BOOSTER_01);
			break;
		case PHASE_ID_PRE_1ST_USE_BOOSTER_01:
		case PHASE_ID_PRE_1ST_USE_BOOSTER_02:
		case PHASE_ID_PRE_2ND_USE_BOOSTER_01:
		case PHASE_ID_PRE_2ND_USE_BOOSTER_02:
			nowPlayerID = (nowPhaseID < PHASE_ID_PRE_2ND_USE_BOOSTER_01) ? use1stPlayerID : use2ndPlayerID;
			break;
		case PHASE_ID_1ST_USE_BOOSTER_01:
		case PHASE_ID_1ST_USE_BOOSTER_02:
		case PHASE_ID_2ND_USE_BOOSTER_01:
		case PHASE_ID_2ND_USE_BOOSTER_02: {
			BoosterCardStruct booster = boosterCard[nowPlayerID, ((nowPhaseID - PHASE_ID_1ST_USE_BOOSTER_01) / 3) % 2];
			booster.IsEnable = false;
			phaseReturnValue = new bool[] { useCardSpecial(nowPlayerID, booster) };
			break;
		}
		case PHASE_ID_POST_1ST_USE_BOOSTER_01:
		case PHASE_ID_POST_1ST_USE_BOOSTER_02:
		case PHASE_ID_POST_2ND_USE_BOOSTER_01:
		case PHASE_ID_POST_2ND_USE_BOOSTER_02:
			nextPhaseID = getBoosterPhase(nowPhaseID + 1);
			break;

		// 速度判定: 速さ + 速度ダイスの合計の高い方が先攻(同じなら行動順). 先攻はクリティカルコアを2個もらう.
		case PHASE_ID_SET_ATK_ODR: {
			int[] speed = new int[2];
			for (int b = 0; b < 2; b++) {
				short pID = battleOrder[b];
				speed[pID] = getNowSpeed(pID);
				for (int i = 0; i < btSpeedDiceNum[pID]; i++) {
					speed[pID] += getRandom(1, 6);
				}
			}
			attackOrder1stPlayerID = (speed[battleOrder[1]] > speed[battleOrder[0]]) ? battleOrder[1] : battleOrder[0];
			attackOrder2ndPlayerID = (short)(attackOrder1stPlayerID ^ PLAYER_ID_YOU);
			param1stAttackNum[attackOrder1stPlayerID]++;
			changeCriticalDice(attackOrder1stPlayerID, 2);
			phaseReturnValue = new int[] { attackOrder1stPlayerID, speed[PLAYER_ID_USER], speed[PLAYER_ID_CPU] };
			break;
		}
		case PHASE_ID_POST_SET_ATK_ODR:
			nextPhaseID = getSpecialPhase(PHASE_ID_PRE_ATK_ODR_1ST_FRONT_SPECIAL);
			break;

		// 攻撃順にフロント、リアの順で、APのたまったユニットのアビリティを発動する.
		case PHASE_ID_PRE_ATK_ODR_1ST_FRONT_SPECIAL:
		case PHASE_ID_PRE_ATK_ODR_1ST_REAR_SPECIAL:
		case PHASE_ID_PRE_ATK_ODR_2ND_FRONT_SPECIAL:
		case PHASE_ID_PRE_ATK_ODR_2ND_REAR_SPECIAL:
			nowPlayerID = (nowPhaseID < PHASE_ID_PRE_ATK_ODR_2ND_FRONT_SPECIAL) ? attackOrder1stPlayerID : attackOrder2ndPlayerID;
			break;
		case PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL:
		case PHASE_ID_ATK_ODR_1ST_REAR_SPECIAL:
		case PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL:
		case PHASE_ID_ATK_ODR_2ND_REAR_SPECIAL: {
			UnitCardStruct unit = battleUnitCards[nowPlayerID, ((nowPhaseID - PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL) / 4) % 2];
			paramUseAP[nowPlayerID] += unit.NeedAP;
			phaseReturnValue = new bool[] { useCardSpecial(nowPlayerID, unit) };
			changeAbirityPointReplace(nowPlayerID, unit.Index, 0);
			break;
		}
		case PHASE_ID_TRIGGER_1ST_FRONT_SPECIAL:
		case PHASE_ID_TRIGGER_1ST_REAR_SPECIAL:
		case PHASE_ID_TRIGGER_2ND_FRONT_SPECIAL:
		case PHASE_ID_TRIGGER_2ND_REAR_SPECIAL:
			procSpecialTrigger(btSpecialTriggerSpecial[nowPlayerID]);
			break;
		case PHASE_ID_POST_ATK_ODR_1ST_FRONT_SPECIAL:
		case PHASE_ID_POST_ATK_ODR_1ST_REAR_SPECIAL:
		case PHASE_ID_POST_ATK_ODR_2ND_FRONT_SPECIAL:
		case PHASE_ID_POST_ATK_ODR_2ND_REAR_SPECIAL:
			nextPhaseID = getSpecialPhase(nowPhaseID + 1);
			break;

		// 属性判定: フロントの属性が有利な方(0は1に、1は2に、2は0に勝つ)がクリティカルコアを4個もらう.
		case PHASE_ID_ATTRIBUTE_JUDGE: {
			int a0 = battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].AttributeID;
			int a1 = battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].AttributeID;
			short winner = PLAYER_ID_NONE;
			if (a0 < 3 && a1 < 3 && (a0 + 1) % 3 == a1) {
				winner = PLAYER_ID_USER;
			} else if (a0 < 3 && a1 < 3 && (a1 + 1) % 3 == a0) {
				winner = PLAYER_ID_CPU;
			}
			if (winner != PLAYER_ID_NONE) {
				paramAttributeWinNum[winner]++;
				changeCriticalDice(winner, 4);
			}
			phaseReturnValue = new short[] { winner };
			break;
		}
		case PHASE_ID_POST_ATTRIBUTE_JUDGE:
			nextPlayerID = attackOrder1stPlayerID;
			nextPhaseID = isAttack(nextPlayerID) ? PHASE_ID_PRE_CRITICAL_JUDGE : PHASE_ID_PRE_NOT_ATTACK;
			break;

		// クリティカル判定: クリティカルコアの数だけダイスを振り、6が出ればクリティカル.
		case PHASE_ID_PRE_CRITICAL_JUDGE:
		case PHASE_ID_PRE_NOT_ATTACK:
			nowPlayerID = nextPlayerID;
			break;
		case PHASE_ID_CRITICAL_JUDGE: {
			short[] dice = new short[1 + getNowCriticalDice(nowPlayerID)];
			bool isCritical = btCritical[nowPlayerID];
			for (int i = 1; i < dice.Length; i++) {
				dice[i] = (short)getRandom(1, 6);
				isCritical |= (dice[i] == 6);
			}
			paramIsCritical[nowPlayerID] = isCritical;
			if (isCritical) {
				paramCriticalNum[nowPlayerID]++;
			}
			dice[0] = (short)(isCritical ? 1 : 0);
			phaseReturnValue = dice;
			break;
		}
		case PHASE_ID_TRIGGER_CRITICAL:
			if (paramIsCritical[nowPlayerID]) {
				procSpecialTrigger(btSpecialTriggerCritical[nowPlayerID]);
			}
			break;
		case PHASE_ID_TRIGGER_ATTACK:
			procSpecialTrigger(btSpecialTriggerAttack[nowPlayerID]);
			break;
		case PHASE_ID_ATTACK:
		case PHASE_ID_NOT_ATTACK:
			lastAttackDamage[nowPlayerID] = procAttack(nowPlayerID);
			break;
		case PHASE_ID_POST_ATTACK:
		case PHASE_ID_POST_NOT_ATTACK:
			if (nowPhaseID == PHASE_ID_POST_ATTACK) {
				procSpecialTrigger(btSpecialTriggerAttackEnd[nowPlayerID]);
			}
			if (nowPlayerID == attackOrder1stPlayerID) {
				nextPlayerID = attackOrder2ndPlayerID;
				nextPhaseID = isAttack(nextPlayerID) ? PHASE_ID_PRE_CRITICAL_JUDGE : PHASE_ID_PRE_NOT_ATTACK;
			} else {
				nextPhaseID = PHASE_ID_RUNNING_CHECK_SPECIAL_EFFICACY;
			}
			break;

		case PHASE_ID_RUNNING_CHECK_SPECIAL_EFFICACY:
			runningCheckSpecialEfficacy();
			break;

		// APチャージ: フロント、リアは+1、リザーブは+2. 使っていないSPカードは+1.
		case PHASE_ID_AP_CP_CHARGE:
			for (short pID = 0; pID < 2; pID++) {
				for (int i = 0; i < 4; i++) {
					changeAbirityPoint(pID, i, (short)((unitCards[pID, i].PositionID == POSITION_ID_RESERVE) ? 2 : 1));
				}
				if (spCard[pID, 0] != null && spCard[pID, 0].IsEnable) {
					changeSpecialPoint(pID, 0, 1);
				}
			}
			break;

		case PHASE_ID_END_OF_TURN:
			setTurnBattleLog();
			nextPhaseID = PHASE_ID_START_OF_TURN;
			break;

		case PHASE_ID_PRE_END_OF_BATTLE:
			setTurnBattleLog();
			break;
		case PHASE_ID_END_OF_BATTLE:
			phaseReturnValue = battleResult;
			break;
		case PHASE_ID_POST_END_OF_BATTLE:
			nextPhaseID = PHASE_ID_POST_END_OF_BATTLE;
			break;

		// ダメージを受けた順に、受けたプレイヤーのダメージ時の特効を発動する.
		case PHASE_ID_TRIGGER_DAMAGE: {
			List<short[]> order = new List<short[]>(btTriggerDamageOrder);
			btTriggerDamageOrder.Clear();
			for (int i = 0; i < order.Count; i++) {
				procSpecialTrigger(btSpecialTriggerDamage[order[i][0]]);
			}
			break;
		}
		case PHASE_ID_POST_TRIGGER_DAMAGE:
			if (btTriggerDamageOrder.Count != 0) {
				nextPhaseID = PHASE_ID_TRIGGER_DAMAGE;
			} else {
				int[] stack = stackPhaseID[stackPhaseID.Count - 1];
				stackPhaseID.RemoveAt(stackPhaseID.Count - 1);
				nextPhaseID = stack[0];
				nowPlayerID = (short)stack[1];
			}
			break;
		}
	}

	/// <summary>
	/// The front and rear unit indexes of both players, {user front, user rear, CPU front, CPU
	/// rear}. A pair given in select is kept; for a side whose front is -1 (or no select) the pair
	/// with the most units whose ability is ready, then the highest front plus rear power, is
	/// chosen (the first such pair in index order).
	/// </summary>
	int[] getSelectUnit(int[] select) {
		int[] result = new int[4];
		for (short pID = 0; pID < 2; pID++) {
			if (select != null && select[pID * 2] >= 0) {
				result[pID * 2] = select[pID * 2];
				result[pID * 2 + 1] = select[pID * 2 + 1];
				continue;
			}
			int best = int.MinValue;
			for (int a = 0; a < 4; a++) {
				for (int b = 0; b < 4; b++) {
					if (a == b) {
						continue;
					}
					int score = ((isReadyUnit(unitCards[pID, a]) ? 1 : 0) + (isReadyUnit(unitCards[pID, b]) ? 1 : 0)) * 100000
							  + calcNowPower(pID, a, POSITION_ID_FRONT) + calcNowPower(pID, b, POSITION_ID_REAR);
					if (best < score) {
						best = score;
						result[pID * 2] = a;
						result[pID * 2 + 1] = b;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// True when the unit's ability fires this turn: it needs AP (NeedAP 0 or more, -1 marks an
	/// always-on ability) and has gathered at least that much.
	/// </summary>
	bool isReadyUnit(UnitCardStruct unit) {
		return 0 <= unit.NeedAP && unit.NeedAP <= unit.AP && isUsableCard(unit);
	}

	/// <summary>
	/// True when the card exists, is still enabled, has an efficacy and, for an SP card, has its
	/// charge.
	/// </summary>
	bool isUsableCard(CardStruct card) {
		if (card == null || !card.IsEnable || card.SpecialEfficacyID == null || !Array.Exists(card.SpecialEfficacyID, id => id != 0)) {
			return false;
		}
		return !(card is SPCardStruct sp) || sp.NeedCP <= sp.CP;
	}

	/// <summary>
	/// The first booster PRE phase from phaseID on whose booster is used this turn, or
	/// PHASE_ID_PRE_SET_ATK_ODR when none is left.
	/// </summary>
	int getBoosterPhase(int phaseID) {
		for (int f = PHASE_ID_PRE_1ST_USE_BOOSTER_01; f <= PHASE_ID_PRE_2ND_USE_BOOSTER_02; f += 3) {
			short pID = (f < PHASE_ID_PRE_2ND_USE_BOOSTER_01) ? use1stPlayerID : use2ndPlayerID;
			if (phaseID <= f && btIsUseBoosterCardArray[pID * 2 + ((f - PHASE_ID_PRE_1ST_USE_BOOSTER_01) / 3) % 2] != -1) {
				return f;
			}
		}
		return PHASE_ID_PRE_SET_ATK_ODR;
	}

	/// <summary>
	/// The first unit-ability PRE phase from phaseID on whose unit is ready, or
	/// PHASE_ID_PRE_ATTRIBUTE_JUDGE when none is left.
	/// </summary>
	int getSpecialPhase(int phaseID) {
		for (int f = PHASE_ID_PRE_ATK_ODR_1ST_FRONT_SPECIAL; f <= PHASE_ID_PRE_ATK_ODR_2ND_REAR_SPECIAL; f += 4) {
			short pID = (f < PHASE_ID_PRE_ATK_ODR_2ND_FRONT_SPECIAL) ? attackOrder1stPlayerID : attackOrder2ndPlayerID;
			if (phaseID <= f && isReadyUnit(battleUnitCards[pID, ((f - PHASE_ID_PRE_ATK_ODR_1ST_FRONT_SPECIAL) / 4) % 2])) {
				return f;
			}
		}
		return PHASE_ID_PRE_ATTRIBUTE_JUDGE;
	}

	/// <summary>
	/// Sets IsAttack of the player's two battle units from NotAttack and tells whether either can
	/// attack.
	/// </summary>
	bool isAttack(short pID) {
		battleUnitCards[pID, POSITION_ID_FRONT].IsAttack = !battleUnitCards[pID, POSITION_ID_FRONT].NotAttack;
		battleUnitCards[pID, POSITION_ID_REAR].IsAttack  = !battleUnitCards[pID, POSITION_ID_REAR].NotAttack;
		return battleUnitCards[pID, POSITION_ID_FRONT].IsAttack || battleUnitCards[pID, POSITION_ID_REAR].IsAttack;
	}

	/// <summary>
	/// Adds the turn's log (both players' turn headers, SP/booster phase, then the special and
	/// attack phases in attack order) to the battle log.
	/// </summary>
	void setTurnBattleLog() {
		setBattleLog(battleLogTurnInitial[PLAYER_ID_USER] + battleLogTurnInitialSpecialEfficacyCard[PLAYER_ID_USER]
			+ battleLogTurnInitial[PLAYER_ID_CPU] + battleLogTurnInitialSpecialEfficacyCard[PLAYER_ID_CPU]
			+ battleLogSPBoosterExercisePhase
			+ battleLogSpecialPhase[attackOrder1stPlayerID] + battleLogSpecialPhase[attackOrder2ndPlayerID]
			+ battleLogAttackPhase[attackOrder1stPlayerID] + battleLogAttackPhase[attackOrder2ndPlayerID]);
	}

	/// <summary>
	/// カードの特殊効果を発動する.
	/// Each nonzero SpecialEfficacyID[i] goes with SpecialEfficacyParam[i] (read as 0 past its
	/// end) to the useCardSpecialSub* handler whose switch lists that id (ids 1-181, each in one
	/// handler). The handlers write effect codes to one stream and log values to appLogParam,
	/// row BATTLE_LOG_PARAM_ID_*, from index 0 on. Then the battle log line, the app battle log
	/// and the special info for the screen are written, and the card's SpecialUseNum counts the
	/// use. Returns true when any efficacy took effect.
	/// </summary>
	bool useCardSpecial(short pID, CardStruct card) {
		ByteArrayOutputStream baos	= new ByteArrayOutputStream();
		int[] appLogParamIndex		= new int[BATTLE_LOG_PARAM_ID_NUM];
		short[][] appLogParam		= new short[BATTLE_LOG_PARAM_ID_NUM][];
		for (int k = 0; k < BATTLE_LOG_PARAM_ID_NUM; k++) {
			appLogParamIndex[k]	= -1;
			appLogParam[k]		= new short[APP_BATTLE_LOG_PARAM[k].Length];
		}
		btLogID++;
		bool isUse = false;
		for (int i = 0; card.SpecialEfficacyID != null && i < card.SpecialEfficacyID.Length; i++) {
			int id = card.SpecialEfficacyID[i];
			if (id == 0) {
				continue;
			}
			short[] param = (card.SpecialEfficacyParam != null && i < card.SpecialEfficacyParam.Length && card.SpecialEfficacyParam[i] != null) ? card.SpecialEfficacyParam[i] : new short[0];
			if (param.Length < 16) {
				Array.Resize(ref param, 16);
			}
			isUse |= useCardSpecialSub(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		}
		paramUseSpecialNum[pID]++;
		if (card.Type == CARD_TYPE_ID_UNIT) {
			paramUseSpecialNumTribe[pID, Mathf.Min(((UnitCardStruct)card).TribeID, CARD_TRIBE_ID_NUM - 1)]++;
		}
		card.SpecialUseNum++;

		// バトルログ.
		string log = ";" + pID + ";" + Integer.toHexstring(card.Identification);
		string text = getCardLogText(pID, card);
		for (int k = 0; k < BATTLE_LOG_PARAM_ID_NUM; k++) {
			for (int j = 0; j <= appLogParamIndex[k] && j < appLogParam[k].Length; j++) {
				log += ";" + BATTLE_LOG_MESSAGE_PARAM[k][j] + Integer.toHexstring(appLogParam[k][j]);
				text = text.Replace(APP_BATTLE_LOG_PARAM[k][j], "" + appLogParam[k][j]);
			}
		}
		if (card.Type == CARD_TYPE_ID_UNIT) {
			battleLogSpecialPhase[pID] += "&t" + nowTurnNum + "a" + pID + "c" + (++battleLogLineNoSpecialPhase[pID]) + "=" + BATTLE_LOG_MESSAGE_UNIT_SPECIAL[isUse ? BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_EXERCISE : BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_EFFICACY_NO] + log;
		} else {
			string[] message = (card.Type == CARD_TYPE_ID_SP) ? BATTLE_LOG_MESSAGE_SP_SPECIAL : BATTLE_LOG_MESSAGE_BOOSTER_SPECIAL;
			battleLogSPBoosterExercisePhase += "&t" + nowTurnNum + "s0c" + (++battleLogLineNoSPBoosterExercisePhase) + "=" + message[isUse ? BATTLE_LOG_MESSAGE_ID_SP_SPECIAL_EXERCISE : BATTLE_LOG_MESSAGE_ID_SP_SPECIAL_EFFICACY_NO] + log;
		}
		string name = (card.Type == CARD_TYPE_ID_UNIT) ? card.SpecialName : card.Name;
		setAppBattleLog(pID, "$p" + pID + "$の" + name + "\n" + text);
		setSpecialInfo(baos.toByteArray(), "|p" + pID + name + "\n" + text, new int[] { pID, card.Type, card.Index });
		return isUse;
	}

	/// <summary>
	/// Hands one efficacy to its handler by id.
	/// </summary>
	bool useCardSpecialSub(short pID, CardStruct card, int id, short[] param, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
		switch (id) {
		case 1: case 2: case 3: case 4: case 5: case 6: case 7: case 117: case 120: case 121: case 172: case 173: case 176: case 180:
			return useCardSpecialSubAbilityPointChange(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 8: case 9: case 10: case 11: case 12: case 137: case 138: case 147: case 178:
			return useCardSpecialSubHitPointRecovery(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 13: case 14: case 15: case 16: case 17: case 18: case 19: case 20: case 21: case 116: case 140: case 141: case 142: case 155: case 161:
			return useCardSpecialSubCriticalDiceChange(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 22: case 23: case 139:
			return useCardSpecialSubAttackIsCritical(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 48: case 49: case 50: case 179:
			return useCardSpecialSubAttributeChange(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 51: case 52: case 53: case 54: case 55: case 56: case 57: case 58: case 118: case 132: case 133: case 145:
			return useCardSpecialSubSpeedChange(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 59: case 60: case 61: case 162: case 166: case 170:
			return useCardSpecialSubOthers(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 62: case 63: case 64: case 65: case 66: case 67: case 68: case 69: case 70: case 71: case 72: case 73: case 74: case 75: case 76: case 77:
		case 114: case 115: case 134: case 136: case 151: case 154: case 156: case 168: case 175: case 177:
			return useCardSpecialSubDamage(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		case 78: case 79: case 80: case 81: case 82: case 83: case 84: case 85: case 86: case 87: case 88: case 135: case 149: case 152: case 164: case 174:
			return useCardSpecialSubDamageChange(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		default:
			return useCardSpecialSubAttackChange(pID, card, id, param, baos, appLogParamIndex, appLogParam);
		}
	}

	/// <summary>
	/// The card's log text with $unit$ and the player names filled in ($p0$ is the owner, $p1$ the
	/// opponent), as setTriggerLog does.
	/// </summary>
	string getCardLogText(short pID, CardStruct card) {
		string s = (card.SpecialEfficacyLogText01 == null) ? string.Empty : card.SpecialEfficacyLogText01;
		return s.Replace("$unit$", card.Name).Replace("$p0$", paramPlayerName[pID]).Replace("$p1$", paramPlayerName[pID ^ PLAYER_ID_YOU]);
	}

	/// <summary>
	/// 誘発待機中の特効を発動する.
	/// Fires each armed entry of a trigger list ({log ID, count, efficacy type, ..., owner, card
	/// index, card type}; a count below 1 is spent or used this turn) whose type has no condition
	/// bits and is one of: HP recover {target, amount}, critical dice {sign, target, amount}, unit
	/// power {sign, player, unit, amount}, player power {1, player, amount}, field power {sign,
	/// player, position, amount}, damage and HP loss {target, amount}, critical {1, target}. A
	/// sign of -1 lowers instead of raising. The fired entry's count is negated, so it waits for
	/// exerciseSpecialEfficacy to arm it again next turn.
	/// </summary>
	void procSpecialTrigger(List<short[]> list) {
		for (int i = 0; i < list.Count; i++) {
			short[] t = list[i];
			if (t[1] <= 0) {
				continue;
			}
			short owner = t[t.Length - 3];
			CardStruct card = (t[t.Length - 1] == CARD_TYPE_ID_SP) ? (CardStruct)spCard[owner, t[t.Length - 2]]
							: (t[t.Length - 1] == CARD_TYPE_ID_BOOSTER) ? (CardStruct)boosterCard[owner, t[t.Length - 2]]
							: (CardStruct)unitCards[owner, t[t.Length - 2]];
			short sign = (short)((t[3] < 0) ? -1 : 1);
			ByteArrayOutputStream baos = new ByteArrayOutputStream();
			switch (t[2]) {
			case EFFICACY_TYPE_HP_RECOVER:
				recoverHitPoint(t[3], t[4]);
				baos.write(APP_EFFECT_POSITION[t[3]][3]);
				baos.write(APP_EFFECT_ID[4]);
				break;
			case EFFICACY_TYPE_CRITICAL_DICE:
				changeCriticalDice(t[4], (short)(sign * t[5]));
				break;
			case EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT:
				changeAttackPower(t[4], t[5], (short)(sign * t[6]));
				break;
			case EFFICACY_TYPE_ADD_ATTACK_POWER_PLAYER:
				btAddAttackPower[t[4]] += t[5];
				break;
			case EFFICACY_TYPE_ADD_ATTACK_POWER_FIELD:
				for (short pos = 0; pos < 2; pos++) {
					if (t[5] == pos || t[5] == POSITION_ID_BATTLE) {
						changeAttackPowerField((short)(sign * t[6]), t[4], pos);
					}
				}
				break;
			case EFFICACY_TYPE_DAMAGE:
				if (card.Type == CARD_TYPE_ID_SP) {
					spDamageHitPoint(t[3], t[4]);
				} else if (card.Type == CARD_TYPE_ID_BOOSTER) {
					boosterDamageHitPoint(t[3], t[4]);
				} else {
					specialDamageHitPoint(t[3], t[4]);
				}
				baos.write(APP_EFFECT_POSITION[t[3]][3]);
				baos.write(APP_EFFECT_ID[10]);
				break;
			case EFFICACY_TYPE_SUB_HP:
				subHitPoint(t[3], t[4]);
				baos.write(APP_EFFECT_POSITION[t[3]][3]);
				baos.write(APP_EFFECT_ID[10]);
				break;
			case EFFICACY_TYPE_IS_CRITICAL:
				changeAttackCritical(t[4]);
				paramIsCritical[t[4]] = true;
				break;
			default:
				continue;
			}
			t[1] = (short)-t[1];
			string name = (card.Type == CARD_TYPE_ID_UNIT) ? card.SpecialName : card.Name;
			string[] message = (card.Type == CARD_TYPE_ID_SP) ? BATTLE_LOG_MESSAGE_SP_SPECIAL : (card.Type == CARD_TYPE_ID_BOOSTER) ? BATTLE_LOG_MESSAGE_BOOSTER_SPECIAL : BATTLE_LOG_MESSAGE_UNIT_SPECIAL;
			battleLogSpecialPhase[nowPlayerID] += "&t" + nowTurnNum + "a" + nowPlayerID + "c" + (++battleLogLineNoSpecialPhase[nowPlayerID]) + "=" + message[BATTLE_LOG_MESSAGE_ID_UNIT_SPECIAL_TRIGGER] + ";" + owner + ";" + Integer.toHexstring(card.Identification);
			string text = getCardLogText(owner, card);
			setAppBattleLog(owner, "$p" + owner + "$の" + name + "\n" + text);
			setSpecialInfo(baos.toByteArray(), "|p" + owner + name + "\n" + text, new int[] { owner, card.Type, card.Index });
		}
	}

	/// <summary>
	/// The figures of the battle for BattleEnd, in its order: {HP left, damage dealt, AP used,
	/// attribute wins, first attacks, largest hit, criticals, turns}.
	/// </summary>
	public int[] getBattleResultParam(int pID) {
		int other = pID ^ PLAYER_ID_YOU;
		return new int[] {
			getNowHP(pID),
			paramAttackDamage[other] + paramSpecialDamage[other] + paramAllDamage[other],
			paramUseAP[pID],
			paramAttributeWinNum[pID],
			param1stAttackNum[pID],
			paramMaxDamage[pID],
			paramCriticalNum[pID],
			nowTurnNum
		};
	}
}
