/*
 * Applies one card special effect, selected by specialEfficacyID, to the battle's per-side damage
 * state and reports whether it took effect. Most cases loop over the two side indices, skip every
 * side that the effect's player parameter excludes, then change that side's entry in a shared
 * array such as btAddDamage, btRedDamage or btMagCriticalDamage. For each affected side they also
 * write a position/effect byte pair to baos, and some cases append the applied amount to
 * appLogParam row 3. Declaration-type effects queue entries in btSpecialTriggerCritical or
 * btSpecialTriggerAttack and record them through setTriggerLog. Unknown IDs and failed conditions
 * return false.
 */
using UnityEngine;
using System;

public partial class BTManager : MonoBehaviour {
	/// <summary>
	/// Returns true only when the chosen effect was applied. The parameter layout in
	/// specialEfficacyParam differs per case. appLogParamIndex[3] is pre-incremented before each
	/// write, so it must hold the index just below the next free slot of appLogParam[3].
	/// </summary>
	bool useCardSpecialSubDamageChange(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
		bool ret = false;
		switch (specialEfficacyID) {
			case 78: { //[MEMO]宣言とともにダメージ減少（昂り前）
					short playerID = specialEfficacyParam[0];
					short targetID = specialEfficacyParam[1];
					for (int i = 0; i < 2; i++) {
						// Here PLAYER_ID_MY_OR_YOU selects both sides. Any other playerID selects
						// only side pID ^ playerID. With pID 1 and playerID 0, only i == 1 passes.
						if (playerID != PLAYER_ID_MY_OR_YOU && (pID ^ playerID) != i) {
							continue;
						}
						// A specific target adds one entry aimed at pID ^ targetID. PLAYER_ID_ALL
						// adds one entry for PLAYER_ID_USER and one for PLAYER_ID_CPU.
						if (targetID != PLAYER_ID_ALL) {
							btSpecialTriggerCritical[i].Add (new short[]{btLogID, 1, 11, (short)(pID ^ targetID), pID, card.Index, pID, card.Index, card.Type});
						} else {
							btSpecialTriggerCritical[i].Add (new short[]{btLogID, 1, 11, PLAYER_ID_USER, pID, card.Index, pID, card.Index, card.Type});
							btSpecialTriggerCritical[i].Add (new short[]{btLogID, 1, 11, PLAYER_ID_CPU, pID, card.Index, pID, card.Index, card.Type});
						}
					}
					// The log uses playerID as the owner when it names USER or CPU directly, and
					// otherwise falls back to pID.
					setTriggerLog ((playerID == PLAYER_ID_USER || playerID == PLAYER_ID_CPU ? playerID : pID), pID, 1, card);
					ret = true;
				}
				break;
			case 79: { //[MEMO]宣言とともにダメージ半減（昂り前）
					short playerID = specialEfficacyParam[0];
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_MY_OR_YOU && (pID ^ playerID) != i) {
							continue;
						}
						btSpecialTriggerCritical[i].Add (new short[]{btLogID, 1, 13, pID, pID, card.Index, pID, card.Index, card.Type});
					}
					setTriggerLog ((playerID == PLAYER_ID_USER || playerID == PLAYER_ID_CPU ? playerID : pID), pID, 1, card);
					ret = true;
				}
				break;
			case 80: { //[MEMO]昂り時ダメージ加算：[効果修正値(Z151;PARAM1)/昂り補正(P25V0)]
					short sPositionID = specialEfficacyParam[0];
					short playerID = specialEfficacyParam[1];
					short targetDamage = specialEfficacyParam[2];
					// The cast throws InvalidCastException if card is not a UnitCardStruct.
					UnitCardStruct tmpUnit = (UnitCardStruct)card;
					if (tmpUnit.PositionID == sPositionID) {
						for (int i = 0; i < 2; i++) {
							// Unlike 78 and 79, the all-sides sentinel here is PLAYER_ID_ALL.
							if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
								continue;
							}
							btAddDamage[i] += targetDamage;
							baos.write (APP_EFFECT_POSITION[i][3]);
							// The effect ID is chosen by sign: a positive amount uses entry 12,
							// while zero or a negative amount uses entry 5.
							baos.write (APP_EFFECT_ID[(0 < targetDamage) ? 12 : 5]);
						}
						ret = true;
					}
					// This runs outside the position check, so the amount is logged even when ret
					// stays false.
					appLogParam[3][++appLogParamIndex[3]] = targetDamage;
				}
				break;
			case 81: { //[MEMO]魔力立て昂り：[魔力(Z152;PARAM1)/魔力補正(Z153;PARAM2)]へ強化
					short sMag = specialEfficacyParam[0];
					short playerID = specialEfficacyParam[1];
					short targetMag = specialEfficacyParam[2];
					UnitCardStruct tmpUnit = (UnitCardStruct)card;
					// The bonus applies only when the unit's current power from calcNowPower
					// reaches sMag.
					if (sMag <= calcNowPower(pID, tmpUnit.Index)) {
						for (int i = 0; i < 2; i++) {
							if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
								continue;
							}
							// This overwrites the side's value instead of adding to it, so the
							// last applied effect wins.
							btMagCriticalDamage[i] = targetMag;
							baos.write (APP_EFFECT_POSITION[i][3]);
							baos.write (APP_EFFECT_ID[11]);
						}
						ret = true;
					}
				}
				break;
			case 82: { //[MEMO]昂り時ダメージ減衰：[効果修正値(Z151;PARAM1)/昂り補正(P25V0)]※処理(078)ダメ減少（昂り後）
					short playerID = specialEfficacyParam[0];
					short targetDamage = specialEfficacyParam[1];
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						btAddDamage[i] += targetDamage;
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[(0 < targetDamage) ? 12 : 5]);
					}
					appLogParam[3][++appLogParamIndex[3]] = targetDamage;
					ret = true;
				}
				break;
			case 83: { //[MEMO]残弾数分のダメージ強化（昂り後）
					short playerID = specialEfficacyParam[0];
					// Scales with remaining uses. For example, 3 uses and a parameter of 5 give
					// 15. The short cast wraps on overflow.
					short targetDamage = (short)(card.SpecialUseNum * specialEfficacyParam[1]);
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						btAddDamage[i] += targetDamage;
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[(0 < targetDamage) ? 12 : 5]);
					}
					appLogParam[3][++appLogParamIndex[3]] = targetDamage;
					ret = true;
				}
				break;
			case 84: { //[MEMO]レッドゾーンの減少
					short playerID = specialEfficacyParam[0];
					// The parameter is the percentage to remove. A parameter of 30 keeps 70
					// percent, so 200 becomes 140 after integer division truncates.
					short percent = (short)(100 - specialEfficacyParam[1]);
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						btRedDamage[i] = (short)(btRedDamage[i] * percent / 100);
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[5]);
					}
					ret = true;
				}
				break;
			case 85: { //[MEMO]残り弾数分のガード修正をキャンセル
					short playerID = specialEfficacyParam[0];
					// Counts one more than SpecialUseNum. For example, 2 uses and a parameter of
					// 10 give 30.
					short correctGuard = (short)((card.SpecialUseNum + 1) * specialEfficacyParam[1]);
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						btAddAttackDamage[i] += correctGuard;
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[(0 < correctGuard) ? 12 : 5]);
					}
					appLogParam[3][++appLogParamIndex[3]] = correctGuard;
					ret = true;
				}
				break;
			case 86: { //[MEMO]昂り時にランダムDF-PからDFを差し引いた値（切捨）分を昂り激闘フラグ（LIFE等減少）で減少
					short playerID = specialEfficacyParam[0];
					short sType = specialEfficacyParam[1];
					for (short i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						// Registers a follow-up effect for each selected side, passing sType and
						// the side index i in its parameter array.
						setSpecialEfficacy (new int[]{pID, card.Type, card.Index}, card.Name, card.SpecialName, (card.Type + "-" + Integer.toHexstring (card.Identification)), new short[]{-1, 1, (short)(CONDITIONAL_TYPE_NONE | 12), sType, i});
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[(0 < sType) ? 12 : 5]);
					}
					appLogParam[3][++appLogParamIndex[3]] = sType;
					ret = true;
				}
				break;
			case 87: { //[MEMO]特効によるダメージ倍率
					short playerID = specialEfficacyParam[0];
					// The value comes from a short, so it is always whole. With 2 the result is x
					// * 200 / 100, so 50 becomes 100.
					float correctDamage = specialEfficacyParam[1];
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						btMagSpecialDamage[i] = (short)(btMagSpecialDamage[i] * (int)(correctDamage * 100) / 100);
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[12]);
					}
					ret = true;
				}
				break;
			case 88: { //[MEMO]特効黄色inダイスになり一定の確率で発動を解除
					short maxDiceNum = specialEfficacyParam[0];
					short playerID = specialEfficacyParam[1];
					short diceMultiplier = specialEfficacyParam[2];
					short diceDamage = 0;
					// If maxDiceNum is zero or negative, no dice are rolled and diceDamage stays
					// 0.
					for (int i = 0; i < maxDiceNum; i++) {
						diceDamage += (short)getRandom (1, 6);
					}
					diceDamage *= diceMultiplier;
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						// This assigns the value rather than adding it, so any earlier special
						// damage for the side is replaced.
						btAddSpecialDamage[i] = diceDamage;
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[12]);
					}
					appLogParam[3][++appLogParamIndex[3]] = diceDamage;
					ret = true;
				}
				break;
			case 135: { //[MEMO]宣言とともに強制先手
					short playerID = specialEfficacyParam[0];
					short issueUser = specialEfficacyParam[1];
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_MY_OR_YOU && (pID ^ playerID) != i) {	//[MEMO]強制先手なら解除
							continue;
						}
						// This entry has one element fewer than those in case 78 and uses
						// EFFICACY_TYPE_SUB_DAMAGE in place of a literal type.
						btSpecialTriggerCritical[i].Add (new short[]{btLogID, 1, EFFICACY_TYPE_SUB_DAMAGE, pID, issueUser, pID, card.Index, card.Type});
					}
					setTriggerLog ((playerID == PLAYER_ID_USER || playerID == PLAYER_ID_CPU ? playerID : pID), pID, 1, card);
					ret = true;
				}
				break;
			case 149: { //[MEMO]魔力立て昂り：[魔力(Z152;PARAM1)/魔力補正(Z153;PARAM2)]へ強化
					//[MEMO]発動ターンから強化
					short turn = specialEfficacyParam[0];
					short playerID = specialEfficacyParam[1];
					short targetMag = specialEfficacyParam[2];
					// The effect starts once the current turn reaches the configured turn.
					if (turn <= nowTurnNum) {
						for (int i = 0; i < 2; i++) {
							if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
								continue;
							}
							btMagCriticalDamage[i] = targetMag;
							baos.write (APP_EFFECT_POSITION[i][3]);
							baos.write (APP_EFFECT_ID[11]);
						}
						ret = true;
					}
				}
				break;
			case 152: { //[MEMO]特定種族が対象（PARAM:[判定対象種族(Z153;PARAM2)]）に１枚でもでるとガード増加（知力立て成功時）
					short sPlayerID = specialEfficacyParam[0];
					short sPositionID = specialEfficacyParam[1];
					short tribeID = specialEfficacyParam[2];
					short targetGuardUp = specialEfficacyParam[3];
					short targetPlayerID = specialEfficacyParam[4];
					bool isbattle = false;
					for (int p = 0; p < 2; p++) {
						// PLAYER_ID_ALL and PLAYER_ID_MY_OR_YOU both check both sides. Any other
						// value checks only side pID ^ sPlayerID.
						if (sPlayerID != PLAYER_ID_ALL && sPlayerID != PLAYER_ID_MY_OR_YOU && (pID ^ sPlayerID) != p) {
							continue;
						}
						isbattle = false;
						// The FRONT and REAR constants are used directly as the column index into
						// battleUnitCards. Any unrecognised position leaves isbattle false.
						if (sPositionID == POSITION_ID_FRONT || sPositionID == POSITION_ID_REAR) {
							isbattle = (battleUnitCards [p, sPositionID].TribeID == tribeID);
						} else if (sPositionID == POSITION_ID_BATTLE) {
							for (int i = 0; i < 2; i++) {
								if (battleUnitCards [p, i].TribeID == tribeID) {
									isbattle = true;
									break;
								}
							}
						} else if (sPositionID == POSITION_ID_RESERVE) {
							for (int i = 0; i < 2; i++) {
								if (reserveUnitCards [p, i].TribeID == tribeID) {
									isbattle = true;
									break;
								}
							}
						} else if (sPositionID == POSITION_ID_ALL) {
							for (int i = 0; i < 4; i++) {
								if (unitCards [p, i].TribeID == tribeID) {
									isbattle = true;
									break;
								}
							}
						}
						//[MEMO]OR判定:条件で切り替え可能
						if (sPlayerID == PLAYER_ID_MY_OR_YOU) {
							if (isbattle)	break;
						} else {
							if (sPlayerID != PLAYER_ID_MY_OR_YOU && !isbattle)	break;
						}
					}
					if (isbattle) {
						for (int i = 0; i < 2; i++) {
							if (targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) {
								continue;
							}
							// A guard increase is applied by subtracting the amount from the
							// side's added attack damage.
							btAddAttackDamage[i] -= targetGuardUp;
							baos.write (APP_EFFECT_POSITION[i][3]);
							baos.write (APP_EFFECT_ID[(0 < targetGuardUp) ? 12 : 5]);
						}
						appLogParam[3][++appLogParamIndex[3]] = targetGuardUp;
						ret = true;
					}
				}
				break;
			case 164: { //[MEMO]知力立て成功時に魔力立て昂りに変更効果：[魔力(Z152;PARAM1)/魔力補正(Z153;PARAM2)]へ変更
					// Affects only the single side obtained by XOR-ing pID with PLAYER_ID_YOU, so
					// there is no side loop.
					short targetPlayerID = (short)(pID ^ PLAYER_ID_YOU);
					short targetMag = specialEfficacyParam[0];
					short notUsageTribeID = specialEfficacyParam[1];
					btMagCriticalDamage[targetPlayerID] = targetMag;
					baos.write (APP_EFFECT_POSITION[targetPlayerID][3]);
					baos.write (APP_EFFECT_ID[11]);
					// Queues an attack trigger carrying the tribe ID, for use when the critical
					// dice are resolved.
					btSpecialTriggerAttack[targetPlayerID].Add (new short[]{btLogID, 1, EFFICACY_TYPE_DAMAGE_CRITICAL_DICE, targetPlayerID, notUsageTribeID, pID, card.Index, card.Type});
					setTriggerLog (targetPlayerID, pID, 1, card);
					ret = true;
				}
				break;
			case 174: { //[MEMO]特定種族が対象（PARAM:[判定対象種族(Z153;PARAM2)]）に１枚でもおるとレッドゾーン減少（加算）
					short playerID = specialEfficacyParam[0];
					short targetMinDamage = specialEfficacyParam[1];
					short targetRacePlus = specialEfficacyParam[2];
					short correctDamage = 0;
					short raceIndex = specialEfficacyParam[3];
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						// Counts matching tribe units across all four slots of every selected side
						// into one total. That total is then subtracted from each selected side.
						for (int j = 0; j < 4; j++) {
							if (unitCards [i, j].TribeID == raceIndex) {
								correctDamage += targetRacePlus;
							}
						}
					}
					for (int i = 0; i < 2; i++) {
						if (playerID != PLAYER_ID_ALL && (pID ^ playerID) != i) {
							continue;
						}
						// For example, targetMinDamage 10 with two matching units at
						// targetRacePlus 5 lowers btRedDamage by 20.
						btRedDamage[i] = (short)(btRedDamage[i] - (targetMinDamage + correctDamage));
						baos.write (APP_EFFECT_POSITION[i][3]);
						baos.write (APP_EFFECT_ID[5]);
					}
					ret = true;
				}
				break;
		}
		return ret;
	}
}
