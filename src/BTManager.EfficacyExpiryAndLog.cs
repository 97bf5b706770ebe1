/*
 * Part of BTManager that counts down timed special efficacies, resolves one side's attack into
 * damage and log lines, decides whether the battle has ended, and queues log text for readers.
 * runningCheckSpecialEfficacy counts down every trigger list and the all-side efficacy list, drops
 * entries that reach zero, then calls procSpecialEfficacyTurnEnd. procAttack and battleResultCheck
 * append coded lines to the per-phase battle log strings and plain text to the app log queue. The
 * app log is two parallel lists, text and side, filled together by setAppBattleLog and emptied
 * from the front by the getters, so readers keep them paired only by draining the same count from
 * each.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
public partial class BTManager : MonoBehaviour {
	void runningCheckSpecialEfficacy () {
		//------------------------------------
		// 特効の有効ターン更新
		//------------------------------------
		// 特効発動条件01　//ターンINT：ターン開始時に発動する特効
		if (btSpecialTriggerTurnStart != null) {
			int btSpecialTriggerTurnStart_cnt = btSpecialTriggerTurnStart.Count;
			// Walks backward so RemoveAt only shifts entries already visited; a forward walk would
			// skip the entry that follows each removal.
			for (int btSpecialTriggerTurnStart_i = ( btSpecialTriggerTurnStart_cnt-1 ); 0 <= btSpecialTriggerTurnStart_i; btSpecialTriggerTurnStart_i--) {
				// 特効
				Int16[] spEff = btSpecialTriggerTurnStart[btSpecialTriggerTurnStart_i];
				// Index 1 holds the remaining count: 2 becomes 1 and the entry stays, 1 becomes 0
				// and the entry is removed in this same call. A count already at 0 is removed
				// without a decrement, while a negative count is never changed or removed.
				if (spEff != null) {
					// 発動可能なら
					if (0 < spEff[1]) {
						// 発動回数を減算
						spEff[1]--;
					}
					// 発動回数が消滅したなら
					if (spEff[1] == 0) {
						// 配列から削除
						btSpecialTriggerTurnStart.RemoveAt(btSpecialTriggerTurnStart_i);
					}
				}
			}
		}
		// Trigger lists 02 to 07 are kept per side, indexed 0 and 1, and each side's list is
		// skipped when null.
		for(int ptid = 0;ptid < 2; ptid ++)  {
			// 特効発動条件02　//クリIN：クリティカル直前に発動する特効
			if (btSpecialTriggerCritical[ptid] != null) {
				int btSpecialTriggerCritical_cnt = btSpecialTriggerCritical[ptid].Count;
				for (int btSpecialTriggerCritical_i = ( btSpecialTriggerCritical_cnt-1 ); 0 <= btSpecialTriggerCritical_i; btSpecialTriggerCritical_i--) {
					// 特効
					Int16[] spEff = btSpecialTriggerCritical[ptid][btSpecialTriggerCritical_i];
					if (spEff != null) {
						// 発動可能なら
						if (0 < spEff[1]) {
							// 発動回数を減算
							spEff[1]--;
						}
						// 発動回数が消滅したなら
						if (spEff[1] == 0) {
							// 配列から削除
							btSpecialTriggerCritical[ptid].RemoveAt(btSpecialTriggerCritical_i);
						}
					}
				}
			}
			// 特効発動条件03　//アタIN：ダメージ計算直前に発動する特効
			if (btSpecialTriggerAttack[ptid] != null) {
				int btSpecialTriggerAttack_cnt = btSpecialTriggerAttack[ptid].Count;
				for (int btSpecialTriggerAttack_i = ( btSpecialTriggerAttack_cnt-1 ); 0 <= btSpecialTriggerAttack_i; btSpecialTriggerAttack_i--) {
					// 特効
					Int16[] spEff = btSpecialTriggerAttack[ptid][btSpecialTriggerAttack_i];
					if (spEff != null) {
						// 発動可能なら
						if (0 < spEff[1]) {
							// 発動回数を減算
							spEff[1]--;
						}
						// 発動回数が消滅したなら
						if (spEff[1] == 0) {
							// 配列から削除
							btSpecialTriggerAttack[ptid].RemoveAt(btSpecialTriggerAttack_i);
						}
					}
				}
			}
			// 特効発動条件04　//アタOUT：アタックフェイズ終了時に発動する特効
			if (btSpecialTriggerAttackEnd[ptid] != null) {
				int btSpecialTriggerAttackEnd_cnt = btSpecialTriggerAttackEnd[ptid].Count;
				for (int btSpecialTriggerAttackEnd_i = ( btSpecialTriggerAttackEnd_cnt-1 ); 0 <= btSpecialTriggerAttackEnd_i; btSpecialTriggerAttackEnd_i--) {
					// 特効
					Int16[] spEff = btSpecialTriggerAttackEnd[ptid][btSpecialTriggerAttackEnd_i];
					if (spEff != null) {
						// 発動可能なら
						if (0 < spEff[1]) {
							// 発動回数を減算
							spEff[1]--;
						}
						// 発動回数が消滅したなら
						if (spEff[1] == 0) {
							// 配列から削除
							btSpecialTriggerAttackEnd[ptid].RemoveAt(btSpecialTriggerAttackEnd_i);
						}
					}
				}
			}
			// 特効発動条件05　//ダメIN：ダメージ計算後で防御側ブースターHPを減らす前に発動する特効
			if (btSpecialTriggerDamage[ptid] != null) {
				int btSpecialTriggerDamage_cnt = btSpecialTriggerDamage[ptid].Count;
				for (int btSpecialTriggerDamage_i = ( btSpecialTriggerDamage_cnt-1 ); 0 <= btSpecialTriggerDamage_i; btSpecialTriggerDamage_i--) {
					// 特効
					Int16[] spEff = btSpecialTriggerDamage[ptid][btSpecialTriggerDamage_i];
					if (spEff != null) {
						// 発動可能なら
						if (0 < spEff[1]) {
							// 発動回数を減算
							spEff[1]--;
						}
						// 発動回数が消滅したなら
						if (spEff[1] == 0) {
							// 配列から削除
							btSpecialTriggerDamage[ptid].RemoveAt(btSpecialTriggerDamage_i);
						}
					}
				}
			}
			// 特効発動条件06　//スペIN：スペシャルフェイズ突入時に発動する特効
			if (btSpecialTriggerSpecial[ptid] != null) {
				int btSpecialTriggerSpecial_cnt = btSpecialTriggerSpecial[ptid].Count;
				for (int btSpecialTriggerSpecial_i = ( btSpecialTriggerSpecial_cnt-1 ); 0 <= btSpecialTriggerSpecial_i; btSpecialTriggerSpecial_i--) {
					// 特効
					Int16[] spEff = btSpecialTriggerSpecial[ptid][btSpecialTriggerSpecial_i];
					if (spEff != null) {
						// 発動可能なら
						if (0 < spEff[1]) {
							// 発動回数を減算
							spEff[1]--;
						}
						// 発動回数が消滅したなら
						if (spEff[1] == 0) {
							// 配列から削除
							btSpecialTriggerSpecial[ptid].RemoveAt(btSpecialTriggerSpecial_i);
						}
					}
				}
			}
			// 特効発動条件07　//バトログ：特効ログを表示させたい時に発動する特効
			if (btSpecialTriggerLog[ptid] != null) {
				int btSpecialTriggerLog_cnt = btSpecialTriggerLog[ptid].Count;
				for (int btSpecialTriggerLog_i = ( btSpecialTriggerLog_cnt-1 ); 0 <= btSpecialTriggerLog_i; btSpecialTriggerLog_i--) {
					// 特効
					String[] spEff = btSpecialTriggerLog[ptid][btSpecialTriggerLog_i];
					// Log entries are string arrays whose element 0 is text that ConvertUtil turns
					// into a number array and back; only its first number is counted down, and the
					// rebuilt text is written back so the other numbers are kept.
					if (spEff != null) {
						// 発動回数を数値配列変換する
						Int16[] spEffText = ConvertUtil.ToShortArray(spEff[0]);
						// 発動可能なら
						if (0 < spEffText[0]) {
							// 発動回数を減算
							spEffText[0]--;
						}
						// 発動回数が消滅したなら
						if (spEffText[0] == 0) {
							// 配列から削除
							btSpecialTriggerLog[ptid].RemoveAt(btSpecialTriggerLog_i);
						}
						// 減算した発動回数を書き戻す
						spEff[0] = ConvertUtil.ToCSVString(spEffText);
					}
				}
			}
		}
		//------------------------------------
		// 全体効果の発動回数更新
		//------------------------------------
		int btAllSpecialEfficacy_cnt = (btAllSpecialEfficacy == null)? 0: btAllSpecialEfficacy.Count;
		// A null btAllSpecialEfficacy gives a count of 0, so the loop is skipped; for each entry
		// the counter is the first number in element 3, handled like the log entries above.
		for (int i = ( btAllSpecialEfficacy_cnt-1 ); 0 <= i; i--) {
			// 全体効果の配列
			String[] spAll = btAllSpecialEfficacy[i];
			if (spAll != null) {
				// 発動可トリガーを数値配列変換する
				Int16[] spAllTrigger = ConvertUtil.ToShortArray(spAll[3]);
				// 発動可能なら
				if (0 < spAllTrigger[0]) {
					// 発動回数を減算
					spAllTrigger[0]--;
				}
				// 発動回数が消滅したなら
				if (spAllTrigger[0] == 0) {
					// 配列から削除
					btAllSpecialEfficacy.RemoveAt(i);
				}
				spAll[3] = ConvertUtil.ToCSVString(spAllTrigger);
				spAllTrigger = null;
				spAll = null;
			}
		}
		//------------------------------------
		// ターン終了時に発動する特効の発動
		procSpecialEfficacyTurnEnd();	// 効果発動処理
	}

	/// <summary>
	/// Resolves one attack by side pID: if its front or rear unit can attack, the opponent takes
	/// damage equal to pID's current power through attackDamageHitPoint, whose return is the
	/// result; otherwise the result is 0. The result is also stored in phaseReturnValue, and the
	/// attack is written to both the app log and pID's attack-phase log.
	/// </summary>
	Int16 procAttack(Int16 pID) {
		Int16 returnValue = 0;
		Int16 pID1 = pID;				// 攻撃側プレイヤー
		// XOR with PLAYER_ID_YOU turns the attacker's ID into the opponent's.
		Int16 pID2 = (Int16)(pID^BTManager.PLAYER_ID_YOU);	// 対戦プレイヤー
		// 攻撃可能なユニットがいるなら
		if (battleUnitCards[pID1, BTManager.POSITION_ID_FRONT].IsAttack || battleUnitCards[pID1, BTManager.POSITION_ID_REAR].IsAttack) {
			// アタックフェイズにて攻撃可能なら、戦闘力分ダメージ
			returnValue = attackDamageHitPoint(pID2, (Int16)getNowPower(pID1));
		}
		else {
			returnValue = 0;
		}
		// Overwritten on every call with a one-element array holding this attack's damage.
		phaseReturnValue = new Int16[] { returnValue };
		//------------------------------------
		// バトルログを記録
		String str = string.Empty;
		// 有効なユニットが存在しないなら
		if (!battleUnitCards[pID1, BTManager.POSITION_ID_FRONT].IsAttack && !battleUnitCards[pID1, BTManager.POSITION_ID_REAR].IsAttack) {
			// Attack-phase lines take the form &t<turn>n<side>c<line>=<message>;<side>;0, with
			// that side's line counter pre-incremented so each line gets the next number.
			str += "$p" + pID1 + "$のユニットはアタック不可！";
			// バトルログを記録
			battleLogAttackPhase[pID1] += ("&t"+nowTurnNum+"n"+pID1+"c"+(++battleLogLineNoAttackPhase[pID1])+"="+BATTLE_LOG_MESSAGE_ATTACK[BATTLE_LOG_MESSAGE_ID_ATTACK_NOT_ATTACK]+";"+pID1+";0");
			//処理終了
			setAppBattleLog(pID1, str);
		}
		else {
			str += "$p" + pID1 + "$の攻撃\n";
			// 攻撃ログメッセージを取得する
			str += ((battleUnitCards[pID1, BTManager.POSITION_ID_FRONT].IsAttack)? battleUnitCards[pID1, BTManager.POSITION_ID_FRONT].AttackLogText: battleUnitCards[pID1, BTManager.POSITION_ID_REAR].AttackLogText);
			// As with the log text above, the front unit is chosen whenever it can attack, so the
			// rear unit's name appears only when the front cannot attack.
			String unitName = string.Empty;
			if (battleUnitCards[pID1, BTManager.POSITION_ID_FRONT].IsAttack) {
				unitName = battleUnitCards[pID1, BTManager.POSITION_ID_FRONT].Name;
			}
			else {
				unitName = battleUnitCards[pID1, BTManager.POSITION_ID_REAR].Name;
			}
			// Every $unit$ in the attack text becomes that name before the text is queued for side
			// pID1.
			str = str.Replace("$unit$", unitName);
			setAppBattleLog(pID1, str);
			// The critical line is appended before the damage line, so it comes first in the
			// attack log.
			if (paramIsCritical[pID1]) {
				battleLogAttackPhase[pID1] += ("&t"+nowTurnNum+"n"+pID1+"c"+(++battleLogLineNoAttackPhase[pID1])+"="+BATTLE_LOG_MESSAGE_CRITICAL_HIT[BATTLE_LOG_MESSAGE_ID_CRITICAL_HIT]+";"+pID1+";0");
			}
			// バトルログを記録
			battleLogAttackPhase[pID1] += ("&t"+nowTurnNum+"n"+pID1+"c"+(++battleLogLineNoAttackPhase[pID1])+"="+BATTLE_LOG_MESSAGE_ATTACK[BATTLE_LOG_MESSAGE_ID_ATTACK]+";"+pID1+";0;dmg-"+Integer.toHexstring(returnValue));
		}
		return returnValue;
	}
	/// <summary>
	/// Returns 0 while both sides have HP above 0; otherwise writes an end line for each side at 0
	/// or below and returns 3 when both are down, 1 when only the CPU is down and 2 when only the
	/// user is. Example: user HP 5 and CPU HP -2 give one end line for the CPU side and a result of
	/// 1.
	/// </summary>
	int battleResultCheck(int cpPhaseID) {
		// バトル終了判定する
		if ((0 < paramHP[PLAYER_ID_USER]) && (0 < paramHP[PLAYER_ID_CPU])) {
			// 続行
			return 0;	//バトル:アタックフェイズ：継続
		}
		// HP０なら敗北はバトル終了
		for (int i = 0; i < 2; i++) {
			// The end line is written for each side whose HP is 0 or below.
			if (paramHP[i] <= 0) {
				// バトルログ記録
				switch (cpPhaseID) {
					// The phase picks the log: SP and booster phases use the shared log, special
					// and attack phases use the current player's special or attack log. Any other
					// phase ID writes no end line but still returns the result.
					case PHASE_ID_POST_1ST_USE_SP:
					case PHASE_ID_POST_2ND_USE_SP:
					case PHASE_ID_POST_1ST_USE_BOOSTER_01:
					case PHASE_ID_POST_1ST_USE_BOOSTER_02:
					case PHASE_ID_POST_2ND_USE_BOOSTER_01:
					case PHASE_ID_POST_2ND_USE_BOOSTER_02:
					case PHASE_ID_POST_SET_ATK_ODR:
						// ブースター修練フェイズのログ
						battleLogSPBoosterExercisePhase += ("&t"+nowTurnNum+"s0c"+(++battleLogLineNoSPBoosterExercisePhase)+"="+BATTLE_LOG_MESSAGE_END[BATTLE_LOG_MESSAGE_ID_END]+";"+i+";0");
						break;
					case PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL:
					case PHASE_ID_TRIGGER_1ST_FRONT_SPECIAL:
					case PHASE_ID_POST_ATK_ODR_1ST_FRONT_SPECIAL:
					case PHASE_ID_ATK_ODR_1ST_REAR_SPECIAL:
					case PHASE_ID_TRIGGER_1ST_REAR_SPECIAL:
					case PHASE_ID_POST_ATK_ODR_1ST_REAR_SPECIAL:
					case PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL:
					case PHASE_ID_TRIGGER_2ND_FRONT_SPECIAL:
					case PHASE_ID_POST_ATK_ODR_2ND_FRONT_SPECIAL:
					case PHASE_ID_ATK_ODR_2ND_REAR_SPECIAL:
					case PHASE_ID_TRIGGER_2ND_REAR_SPECIAL:
					case PHASE_ID_POST_ATK_ODR_2ND_REAR_SPECIAL:
					case PHASE_ID_POST_ATTRIBUTE_JUDGE:
						// スペシャルフェイズのログ
						battleLogSpecialPhase[nowPlayerID] += ("&t"+nowTurnNum+"a"+nowPlayerID+"c"+(++battleLogLineNoSpecialPhase[nowPlayerID])+"="+BATTLE_LOG_MESSAGE_END[BATTLE_LOG_MESSAGE_ID_END]+";"+i+";0");
						break;
					case PHASE_ID_TRIGGER_CRITICAL:
					case PHASE_ID_TRIGGER_ATTACK:
					case PHASE_ID_ATTACK:
					case PHASE_ID_POST_ATTACK:
					case PHASE_ID_NOT_ATTACK:
					case PHASE_ID_POST_NOT_ATTACK:
					case PHASE_ID_RUNNING_CHECK_SPECIAL_EFFICACY:
						// アタックフェイズのログ
						battleLogAttackPhase[nowPlayerID] += ("&t"+nowTurnNum+"n"+nowPlayerID+"c"+(++battleLogLineNoAttackPhase[nowPlayerID])+"="+BATTLE_LOG_MESSAGE_END[BATTLE_LOG_MESSAGE_ID_END]+";"+i+";0");
						break;
				}
			}
		}
		//------------------------------------
		// バトル結果を返す
		if ((paramHP[PLAYER_ID_USER] <= 0) && (paramHP[PLAYER_ID_CPU] <= 0)) {
			// 引き分け
			return 3;	//引き分け：
		}
		else {
			// Reached only when exactly one side is at 0 or below, so positive user HP means the
			// CPU side is the one down.
			if (0 < paramHP[PLAYER_ID_USER]) {
				// ユーザーの勝利
				return 1;
			}
			else {
				// CPUの勝利
				return 2;
			}
		}
	}
	/// <summary>
	/// Joins and removes every queued entry in order, leaving the list empty; returns null rather
	/// than an empty string when nothing is queued.
	/// </summary>
	public String getBattleLog() {	// バトルログ取得
		if ((battleLog == null) || (battleLog.Count == 0)) {
			return null;
		}
		int battleLog_cnt = battleLog.Count;
		String str = string.Empty;
		for (int i = 0; i < battleLog_cnt; i++) {
			// Always reads index 0 because each RemoveAt shifts the next entry to the front.
			str += battleLog[0];
			battleLog.RemoveAt(0);
		}
		return str;
	}
	/// <summary>
	/// Creates the list on first use, so callers need no setup.
	/// </summary>
	void setBattleLog(String log) {	// バトルログ記録
		if (battleLog == null) {
			battleLog = new System.Collections.Generic.List<string>();
		}
		battleLog.Add(log);
	}
	/// <summary>
	/// Drains every text entry but leaves appBattleLogSide unchanged.
	/// </summary>
	public String getAppBattleLog() {	// バトログ取得
		if ((appBattleLog == null) || (appBattleLog.Count == 0)) {
			return null;
		}
		int appBattleLog_cnt = appBattleLog.Count;
		String str = string.Empty;
		for (int i = 0; i < appBattleLog_cnt; i++) {
			str += appBattleLog[0];
			appBattleLog.RemoveAt(0);
		}
		return str;
	}
	/// <summary>
	/// Drains at most count entries from the front; a count of 0 or less removes nothing and
	/// returns an empty string, not null.
	/// </summary>
	public String getAppBattleLog(int count) {	// バトログ取得
		if ((appBattleLog == null) || (appBattleLog.Count == 0)) {
			return null;
		}
		int appBattleLog_cnt = Mathf.Min(count, appBattleLog.Count);
		String str = string.Empty;
		for (int i = 0; i < appBattleLog_cnt; i++) {
			str += appBattleLog[0];
			appBattleLog.RemoveAt(0);
		}
		return str;
	}
	/// <summary>
	/// Removes up to count side entries and returns the side of the last one removed, so calling it
	/// with the same count as getAppBattleLog(count) gives the side of the last line read. Returns
	/// 0 when the list is empty or count is 0 or less.
	/// </summary>
	public Int32 getAppBattleLogSide(int count) {	// バトログサイド取得
		if ((appBattleLogSide == null) || (appBattleLogSide.Count == 0)) {
			return 0;
		}
		int appBattleLog_cnt = Mathf.Min(count, appBattleLogSide.Count);
		int side = 0;
		for (int i = 0; i < appBattleLog_cnt; i++) {
			side = appBattleLogSide[0];
			appBattleLogSide.RemoveAt(0);
		}
		return side;
	}
	/// <summary>
	/// Lines added without a side are recorded as side 0.
	/// </summary>
	public void setAppBattleLog(String log) {	// バトログ記録：追加
		setAppBattleLog(0, log);
	}
	/// <summary>
	/// Text and side are appended together, so the two lists stay paired as long as readers remove
	/// the same number of entries from each.
	/// </summary>
	public void setAppBattleLog(int side, String log) {	// バトログ記録：追加
		if (appBattleLog == null) {
			appBattleLog = new System.Collections.Generic.List<string>();
		}
		if (appBattleLogSide == null) {
			appBattleLogSide = new System.Collections.Generic.List<Int32>();
		}
		appBattleLog.Add(log);
		appBattleLogSide.Add(side);
	}
	public void setPlayerName(int pID, String name){
		paramPlayerName[pID] = name;
	}
	public String getPlayerName(int pID){
		return paramPlayerName[pID];
	}
	/// <summary>
	/// Stored as Int16, so hp must lie within -32768..32767 to be kept as given.
	/// </summary>
	public void setHp(int pID, int hp){
		paramHP[pID] = (Int16)hp;
	}
	public int GetCriticalBaseRate (int pID) {
		return btMagCriticalDamage[pID];
	}
	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, hence max+1: getRandom(1, 6) returns
	/// a value from 1 to 6.
	/// </summary>
	public int getRandom(int min, int max) {
		// min以上max以下の整数値を返す
		return UnityEngine.Random.Range(min,max+1);
	}
	/// <summary>
	/// Seeds Unity's shared generator, so the same seed replays the same getRandom sequence unless
	/// something else draws from it in between.
	/// </summary>
	public void initRandom(Int32 seed){
		UnityEngine.Random.InitState(seed);
	}
	/// <summary>
	/// Fixed order with side 0 first; the CPU side is played by the bot.
	/// </summary>
	public void setCpuBattle() {
		battleOrder[0] = 0;
		battleOrder[1] = 1;
		paramPlayerType[BTManager.PLAYER_ID_USER] = BTManager.PLAYER_TYPE_ID_HUMAN;
		paramPlayerType[BTManager.PLAYER_ID_CPU] = BTManager.PLAYER_TYPE_ID_BOT;
	}
	/// <summary>
	/// my_order 0 gives the order {0, 1} and 1 gives {1, 0}; both sides are human.
	/// </summary>
	public void setNetworkBattle(Int16 my_order) {
		battleOrder[0] = my_order;
		battleOrder[1] = (Int16)(1 - my_order);
		paramPlayerType[BTManager.PLAYER_ID_USER] = BTManager.PLAYER_TYPE_ID_HUMAN;
		paramPlayerType[BTManager.PLAYER_ID_CPU] = BTManager.PLAYER_TYPE_ID_HUMAN;
	}
}
