/*
 * Applies card special effects in battle and records what they did. Two dispatch methods switch on
 * an efficacy ID and read its parameters from a short array. They change ability points or player
 * HP through changeAbirityPoint and recoverHitPoint. For each visible change they write a pair of
 * bytes into baos: a screen position from APP_EFFECT_POSITION, then an effect from APP_EFFECT_ID.
 * Each also appends the amount it used to a row of appLogParam and returns whether the battle
 * needs updating. Delayed effects are queued into trigger lists and announced through
 * setTriggerLog, and the other helpers append string rows to shared lists.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;

using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public partial class BTManager : MonoBehaviour {
	/// <summary>
	/// Queues one announcement for a pending triggered effect into player pID_01's list; pID_02 is
	/// the card's owner. The loop reads the second short of each row's first field, which is the
	/// btLogID stored below. It returns early on a match, so a given log ID is announced at most
	/// once per list even if this is called again for it.
	/// </summary>
	private void setTriggerLog(int pID_01, int pID_02, int turn, CardStruct cs) {
		for (int a = 0; a < btSpecialTriggerLog[pID_01].Count; a++) {
			if (ConvertUtil.ToShortArray(btSpecialTriggerLog[pID_01][a][0])[1] == btLogID) {return;}
		}
		string[] stlogInfo = new string[3];
		//turn, btLogID
		stlogInfo[0] = ConvertUtil.ToCSVString(new short[]{(short)turn, btLogID});
		// Placeholders in the card's log text are filled from the owner's side. $unit$ becomes the
		// card name, $p0$ the owner's player name and $p1$ the other player's. For example, when
		// pID_02 is the CPU, $p0$ takes paramPlayerName[PLAYER_ID_CPU].
		string s = cs.SpecialEfficacyLogText01;
		s = s.Replace("$unit$", cs.Name);
		if (pID_02 == PLAYER_ID_USER) {
			s = s.Replace("$p0$", paramPlayerName[PLAYER_ID_USER]);
			s = s.Replace("$p1$", paramPlayerName[PLAYER_ID_CPU]);
		} else {
			s = s.Replace("$p0$", paramPlayerName[PLAYER_ID_CPU]);
			s = s.Replace("$p1$", paramPlayerName[PLAYER_ID_USER]);
		}
		// The display text starts with "|p" plus the owner ID. Unit cards then show their
		// special's name and other card types their own name. After that come the fixed
		// pending-trigger text and, on a new line, the filled log text.
		if (cs.Type == CARD_TYPE_ID_UNIT) {
			stlogInfo[1] = "|p" + pID_02 + (pID_02 == PLAYER_ID_USER ? cs.SpecialName : cs.SpecialName) + "の効果が誘発待機中！\n" + s;
		} else {
			stlogInfo[1] = "|p" + pID_02 + (pID_02 == PLAYER_ID_USER ? cs.Name : cs.Name) + "の効果が誘発待機中！\n" + s;
		}
		//playerID, cs.Type, cs.Index
		stlogInfo[2] = ConvertUtil.ToCSVString(new int[]{pID_02, cs.Type, cs.Index});
		btSpecialTriggerLog[pID_01].Add(stlogInfo);
	}

	/// <summary>
	/// Appends a row to specialInfo holding the parameter bytes as one CSV string and the log text.
	/// The overload below adds a third CSV field from cInfo, so rows in this list may have two or
	/// three fields.
	/// </summary>
	private void setSpecialInfo(byte[] param, string appLog) {
		string[] info = new string[2];
		info[0] = ConvertUtil.ToCSVString(param);
		info[1] = appLog;
		specialInfo.Add(info);
	}
	private void setSpecialInfo(byte[] param, string appLog, int[] cInfo) {
		string[] info = new string[3];
		info[0] = ConvertUtil.ToCSVString(param);
		info[1] = appLog;
		info[2] = ConvertUtil.ToCSVString(cInfo);
		specialInfo.Add(info);
	}
	/// <summary>
	/// 発動条件スキル効果をストックしておくメソッド
	/// </summary>
	/// <param name="cInfo">cInfo player ID, card type, index.</param>
	/// <param name="cardName">Card name.</param>
	/// <param name="specialName">Special name.</param>
	/// <param name="log">Log.</param>
	/// <param name="param">Param.</param>
	private void setSpecialEfficacy(int[] cInfo, string cardName, string specialName, string log, short[] param) {
		// Builds a five-field row: name, special name, log, param as CSV and cInfo as CSV.
		// cInfo[0] is read as the owning player, so cInfo needs at least one element. Only the
		// user's cards get the "|s0" prefix before the name.
		string[] info = new string[5];
		info[0] = cInfo[0] == PLAYER_ID_USER ? "|s0" + cardName : "" + cardName;
		info[1] = cInfo[0] == PLAYER_ID_USER ? specialName : specialName;
		info[2] = log;
		info[3] = ConvertUtil.ToCSVString(param);
		info[4] = ConvertUtil.ToCSVString(cInfo);
		btAllSpecialEfficacy.Add(info);
	}

	//-----
	//SP特殊処理実行メソッド
	private bool useCardSpecialSubAbilityPointChange(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
		// Starts false and is set only where a case applies its change. Cases whose filters or
		// random rolls can skip every target (4, 5, 6, 7, 121, 180) may therefore return false.
		bool isUpdateBT = false;

		// Every player selector is either PLAYER_ID_ALL or a value XORed with the acting pID and
		// compared with the loop's player ID 0 or 1. A selector of 0 picks pID itself and 1 picks
		// the other player; for example pID 1 with selector 1 gives 1 ^ 1 = 0. Effect bytes use
		// APP_EFFECT_ID index 2 for a positive change and index 8 for zero or negative.
		switch (specialEfficacyID) {
			case 1:
			case 2:
			{
				short pID_01 = specialEfficacyParam[0];
				short positionID = specialEfficacyParam[1];
				// Effect 2 ignores specialEfficacyParam[2] and uses the current turn number as the
				// amount, so on turn 4 every target gets +4.
				short abilityPointChange = specialEfficacyID == 1 ? specialEfficacyParam[2] : nowTurnNum;	//一時的効果か、永続的効果かの場合わけ
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					// Front or rear targets the one battle slot indexed by positionID, and battle
					// covers both battle slots. Reserve covers both reserve slots but writes no
					// effect bytes. All covers the four unit cards and writes effect bytes only
					// for slots 0 and 1.
					if (positionID == POSITION_ID_FRONT || positionID == POSITION_ID_REAR) {
						changeAbirityPoint(playerID, battleUnitCards[playerID, positionID].Index, abilityPointChange);
						baos.write(APP_EFFECT_POSITION[playerID][positionID]);baos.write(APP_EFFECT_ID[abilityPointChange > 0 ? 2 :8]);
					} else if (positionID == POSITION_ID_BATTLE) {
						for (int i = 0; i < 2; i ++) {
							changeAbirityPoint(playerID, battleUnitCards[playerID, i].Index, abilityPointChange);
							baos.write(APP_EFFECT_POSITION[playerID][i]);baos.write(APP_EFFECT_ID[abilityPointChange > 0 ? 2 :8]);
						}
					} else if (positionID == POSITION_ID_RESERVE) {
						for (int i = 0; i < 2; i ++) {
							changeAbirityPoint(playerID, reserveUnitCards[playerID, i].Index, abilityPointChange);
						}
					} else if (positionID == POSITION_ID_ALL) {
						for (int i = 0; i < 4; i ++) {
							changeAbirityPoint(playerID, unitCards[playerID, i].Index, abilityPointChange);
						}
						baos.write(APP_EFFECT_POSITION[playerID][0]);baos.write(APP_EFFECT_ID[abilityPointChange > 0 ? 2 :8]);
						baos.write(APP_EFFECT_POSITION[playerID][1]);baos.write(APP_EFFECT_ID[abilityPointChange > 0 ? 2 :8]);
					}
				}
				// The amount is logged once per call, not once per target. The index is
				// pre-incremented, so appLogParamIndex[5] points at the last entry written.
				appLogParam[5][++appLogParamIndex[5]] = abilityPointChange;
				isUpdateBT = true;
				break;
			}
			case 3:
			{
				// Changes only the activating card. The cast to UnitCardStruct requires card to be
				// a unit card; any other runtime type throws InvalidCastException.
				changeAbirityPoint(pID, card.Index, specialEfficacyParam[0]);
				appLogParam[5][++appLogParamIndex[5]] = specialEfficacyParam[0];
				baos.write(APP_EFFECT_POSITION[pID][((UnitCardStruct)card).PositionID]);
				baos.write(APP_EFFECT_ID[specialEfficacyParam[0] > 0 ? 2 :8]);
				isUpdateBT = true;
				break;
			}
			case 4:
			{
				short pID_01 = specialEfficacyParam[0];
				short attributeID = specialEfficacyParam[1];
				short abilityPointChange = specialEfficacyParam[2];
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					for (int i = 0; i < 4; i ++) {
						// Only other cards with the matching attribute change, and isUpdateBT is
						// set only if at least one matched. Matches outside the front and rear
						// positions change without writing effect bytes.
						if (unitCards[playerID, i] != card && unitCards[playerID, i].AttributeID == attributeID) {
							changeAbirityPoint(playerID, unitCards[playerID, i].Index, abilityPointChange);
							if (unitCards[playerID, i].PositionID == POSITION_ID_FRONT || unitCards[playerID, i].PositionID == POSITION_ID_REAR) {
								baos.write(APP_EFFECT_POSITION[playerID][unitCards[playerID, i].PositionID]);baos.write(APP_EFFECT_ID[abilityPointChange > 0 ? 2 :8]);
							}
							isUpdateBT = true;
						}
					}
				}
				// Logged even when no card matched.
				appLogParam[5][++appLogParamIndex[5]] = abilityPointChange;
				break;
			}
			case 5:
			{
				short pID_01 = specialEfficacyParam[0];
				short positionID = specialEfficacyParam[1];
				short abilityChange = specialEfficacyParam[2];
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					if (positionID == POSITION_ID_FRONT || positionID == POSITION_ID_REAR) {
						// Same targeting as effects 1 and 2, but the activating card is skipped.
						// Reserve targets never set isUpdateBT, so a reserve-only effect returns
						// false.
						if (battleUnitCards[playerID, positionID] != card) {
							changeAbirityPoint(playerID, battleUnitCards[playerID, positionID].Index, abilityChange);
							baos.write(APP_EFFECT_POSITION[playerID][positionID]);baos.write(APP_EFFECT_ID[abilityChange > 0 ? 2 :8]);
							isUpdateBT = true;
						}
					} else if (positionID == POSITION_ID_BATTLE) {
						for (int i = 0; i < 2; i ++) {
							if (battleUnitCards[playerID, i] != card) {
								changeAbirityPoint(playerID, battleUnitCards[playerID, i].Index, abilityChange);
								baos.write(APP_EFFECT_POSITION[playerID][i]);baos.write(APP_EFFECT_ID[abilityChange > 0 ? 2 :8]);
								isUpdateBT = true;
							}
						}
					} else if (positionID == POSITION_ID_RESERVE) {
						for (int i = 0; i < 2; i ++) {
							if (reserveUnitCards[playerID, i] != card) {
								changeAbirityPoint(playerID, reserveUnitCards[playerID, i].Index, abilityChange);
							}
						}
					} else if (positionID == POSITION_ID_ALL) {
						for (int i = 0; i < 4; i ++) {
							if (unitCards[playerID, i] != card) {
								changeAbirityPoint(playerID, unitCards[playerID, i].Index, abilityChange);
								if (unitCards[playerID, i].PositionID == POSITION_ID_FRONT || unitCards[playerID, i].PositionID == POSITION_ID_REAR) {
									baos.write(APP_EFFECT_POSITION[playerID][unitCards[playerID, i].PositionID]);baos.write(APP_EFFECT_ID[abilityChange > 0 ? 2 :8]);
								}
								isUpdateBT = true;
							}
						}
					}
				}
				appLogParam[5][++appLogParamIndex[5]] = abilityChange;
				break;
			}
			case 6:
			{
				short pID_01 = specialEfficacyParam[0];
				short tribeID = specialEfficacyParam[1];
				short abilityPointChange = specialEfficacyParam[2];
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					for (int i = 0; i < 4; i ++) {
						// Works like effect 4 but matches TribeID instead of AttributeID.
						if (unitCards[playerID, i] != card && unitCards[playerID, i].TribeID == tribeID) {
							changeAbirityPoint(playerID, unitCards[playerID, i].Index, abilityPointChange);
							if (unitCards[playerID, i].PositionID == POSITION_ID_FRONT || unitCards[playerID, i].PositionID == POSITION_ID_REAR) {
								baos.write(APP_EFFECT_POSITION[playerID][unitCards[playerID, i].PositionID]);baos.write(APP_EFFECT_ID[abilityPointChange > 0 ? 2 :8]);
							}
							isUpdateBT = true;
						}
					}
				}
				appLogParam[5][++appLogParamIndex[5]] = abilityPointChange;
				break;
			}
			case 7:
			{
				short pID_01 = specialEfficacyParam[1];
				short positionID = specialEfficacyParam[2];
				short abilityChange = 0;
				// The amount is the sum of specialEfficacyParam[0] calls to getRandom(1, 6), and
				// one total is shared by all targets. For example, rolls of 2 and 5 give +7 to
				// each target. With zero dice the amount is 0 and any effect byte uses index 8.
				for (int i = 0; i < specialEfficacyParam[0]; i ++) {
					abilityChange += (short)getRandom(1, 6);
				}
				// Targeting and self-exclusion match effect 5.
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					if (positionID == POSITION_ID_FRONT || positionID == POSITION_ID_REAR) {
						if (battleUnitCards[playerID, positionID] != card) {
							changeAbirityPoint(playerID, battleUnitCards[playerID, positionID].Index, abilityChange);
							baos.write(APP_EFFECT_POSITION[playerID][positionID]);baos.write(APP_EFFECT_ID[abilityChange > 0 ? 2 :8]);
							isUpdateBT = true;
						}
					} else if (positionID == POSITION_ID_BATTLE) {
						for (int i = 0; i < 2; i ++) {
							if (battleUnitCards[playerID, i] != card) {
								changeAbirityPoint(playerID, battleUnitCards[playerID, i].Index, abilityChange);
								baos.write(APP_EFFECT_POSITION[playerID][i]);baos.write(APP_EFFECT_ID[abilityChange > 0 ? 2 :8]);
								isUpdateBT = true;
							}
						}
					} else if (positionID == POSITION_ID_RESERVE) {
						for (int i = 0; i < 2; i ++) {
							if (reserveUnitCards[playerID, i] != card) {
								changeAbirityPoint(playerID, reserveUnitCards[playerID, i].Index, abilityChange);
							}
						}
					} else if (positionID == POSITION_ID_ALL) {
						for (int i = 0; i < 4; i ++) {
							if (unitCards[playerID, i] != card) {
								changeAbirityPoint(playerID, unitCards[playerID, i].Index, abilityChange);
								if (unitCards[playerID, i].PositionID == POSITION_ID_FRONT || unitCards[playerID, i].PositionID == POSITION_ID_REAR) {
									baos.write(APP_EFFECT_POSITION[playerID][unitCards[playerID, i].PositionID]);baos.write(APP_EFFECT_ID[abilityChange > 0 ? 2 :8]);
								}
								isUpdateBT = true;
							}
						}
					}
				}
				appLogParam[5][++appLogParamIndex[5]] = abilityChange;
				break;
			}
			case 117:
			{
				short pID_01 = specialEfficacyParam[0];
				short pChange_01 = specialEfficacyParam[1];
				short rate_01 = specialEfficacyParam[2];
				// The amount is the current turn, plus 1 when getRandom(0, 99) is below rate_01,
				// minus pChange_01. Turn 5, pChange_01 of 2 and a hit give 5 + 1 - 2 = 4. The
				// result may be negative and is then shown with effect index 8. It applies to both
				// battle slots of each targeted player.
				short pChange_02 = (short)(nowTurnNum + (getRandom(0, 99) < rate_01 ? 1 : 0) - pChange_01);
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					for (int i = 0; i < 2; i ++) {
						changeAbirityPoint(playerID, battleUnitCards[playerID, i].Index, pChange_02);
						baos.write(APP_EFFECT_POSITION[playerID][i]);baos.write(APP_EFFECT_ID[pChange_02 > 0 ? 2 :8]);
					}
				}
				appLogParam[5][++appLogParamIndex[5]] = pChange_02;
				isUpdateBT = true;
				break;
			}
			case 120:
			{
				short positionID_01 = specialEfficacyParam[0];
				short aChange_01 = 0;
				// One of three amounts is chosen from getRandom(0, 5): 0 or 1 picks param[1], 2 or
				// 3 picks param[2], and 4 or 5 picks param[3]. Unlike most cases, only the acting
				// player is targeted.
				switch (getRandom(0, 5)) {case 0: case 1: aChange_01 = specialEfficacyParam[1]; break; case 2: case 3: aChange_01 = specialEfficacyParam[2]; break; case 4: case 5: aChange_01 = specialEfficacyParam[3]; break;}
				if (positionID_01 == POSITION_ID_FRONT || positionID_01 == POSITION_ID_REAR) {
					changeAbirityPoint(pID, battleUnitCards[pID, positionID_01].Index, aChange_01);
					baos.write(APP_EFFECT_POSITION[pID][positionID_01]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
				} else if (positionID_01 == POSITION_ID_BATTLE) {
					for (int i = 0; i < 2; i ++) {
						changeAbirityPoint(pID, battleUnitCards[pID, i].Index, aChange_01);
						baos.write(APP_EFFECT_POSITION[pID][i]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
					}
				} else if (positionID_01 == POSITION_ID_RESERVE) {
					for (int i = 0; i < 2; i ++) {
						changeAbirityPoint(pID, reserveUnitCards[pID, i].Index, aChange_01);
					}
				} else if (positionID_01 == POSITION_ID_ALL) {
					for (int i = 0; i < 4; i ++) {
						changeAbirityPoint(pID, unitCards[pID, i].Index, aChange_01);
					}
					baos.write(APP_EFFECT_POSITION[pID][0]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
					baos.write(APP_EFFECT_POSITION[pID][1]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
				}
				appLogParam[5][++appLogParamIndex[5]] = aChange_01;
				isUpdateBT = true;
				break;
			}
			case 121:
			{
				short positionID_01 = specialEfficacyParam[0];
				short aChange_01 = specialEfficacyParam[1];
				// A single getRandom(0, 1) decides whether the change applies at all. The amount
				// is logged either way, but isUpdateBT is set only when it applied.
				if (getRandom(0, 1) != 0) {
					if (positionID_01 == POSITION_ID_FRONT || positionID_01 == POSITION_ID_REAR) {
						changeAbirityPoint(pID, battleUnitCards[pID, positionID_01].Index, aChange_01);
						baos.write(APP_EFFECT_POSITION[pID][positionID_01]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
					} else if (positionID_01 == POSITION_ID_BATTLE) {
						for (int i = 0; i < 2; i ++) {
							changeAbirityPoint(pID, battleUnitCards[pID, i].Index, aChange_01);
							baos.write(APP_EFFECT_POSITION[pID][i]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
						}
					} else if (positionID_01 == POSITION_ID_RESERVE) {
						for (int i = 0; i < 2; i ++) {
							changeAbirityPoint(pID, reserveUnitCards[pID, i].Index, aChange_01);
						}
					} else if (positionID_01 == POSITION_ID_ALL) {
						for (int i = 0; i < 4; i ++) {
							changeAbirityPoint(pID, unitCards[pID, i].Index, aChange_01);
						}
						baos.write(APP_EFFECT_POSITION[pID][0]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
						baos.write(APP_EFFECT_POSITION[pID][1]);baos.write(APP_EFFECT_ID[aChange_01 > 0 ? 2 :8]);
					}
					isUpdateBT = true;
				}
				appLogParam[5][++appLogParamIndex[5]] = aChange_01;
				break;
			}
			case 172:
			{
				short pID_01 = specialEfficacyParam[0];
				short pChange_01 = specialEfficacyParam[1];
				short dice_num = specialEfficacyParam[2];
				short dice_result = 0;
				// pChange_01 goes to every enabled card in the targeted player's spCard row
				// through changeSpecialPoint. The dice total goes to each other unit card. Both
				// amounts are logged: the special-point change in row 7 and the dice total in row
				// 5.
				for (int i = 0; i < dice_num; i ++) {
					dice_result += (short)getRandom(1, 6);
				}
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					for (short i = 0; i < spCard.GetLength(1); i ++) {
						if (spCard[playerID, i].IsEnable) {
							changeSpecialPoint(playerID, i, pChange_01);
						}
					}
					for (int i = 0; i < 4; i ++) {
						if (unitCards[playerID, i] != card) {
							changeAbirityPoint(playerID, unitCards[playerID, i].Index, dice_result);
							if (unitCards[playerID, i].PositionID == POSITION_ID_FRONT || unitCards[playerID, i].PositionID == POSITION_ID_REAR) {
								// Effect bytes are skipped when the dice total is 0, as with
								// dice_num 0.
								if (dice_result != 0) {
									baos.write(APP_EFFECT_POSITION[playerID][unitCards[playerID, i].PositionID]);baos.write(APP_EFFECT_ID[dice_result > 0 ? 2 :8]);
								}
							}
						}
					}
				}
				appLogParam[7][++appLogParamIndex[7]] = pChange_01;
				appLogParam[5][++appLogParamIndex[5]] = dice_result;
				isUpdateBT = true;
				break;
			}
			case 173:
			{
				short pChange_01 = specialEfficacyParam[0];
				short round = specialEfficacyParam[1];
				int aim;
				// Redraws until getRandom(0, 3) differs from card.Index, so the target is another
				// of the four unit slots. aim serves both as the card index for changeAbirityPoint
				// and as the slot in unitCards.
				do {aim = getRandom(0, 3);} while (aim == card.Index);
					changeAbirityPoint(pID, aim, pChange_01);
					if (unitCards[pID, aim].PositionID == POSITION_ID_FRONT || unitCards[pID, aim].PositionID == POSITION_ID_REAR) {
						baos.write(APP_EFFECT_POSITION[pID][unitCards[pID, aim].PositionID]);baos.write(APP_EFFECT_ID[pChange_01 > 0 ? 2 :8]);
					}
					// The HP gain is the target unit's HP divided by round with integer division;
					// HP 25 and round 3 give 8, and round must be non-zero. The gain goes to the
					// acting player's HP at effect position 3, with effect index 4 when positive
					// and 10 otherwise.
					short recoverHP = (short)(unitCards[pID, aim].HP / round);
					recoverHitPoint(pID, recoverHP);
					baos.write(APP_EFFECT_POSITION[pID][3]);baos.write(APP_EFFECT_ID[recoverHP > 0 ? 4 :10]);
				appLogParam[5][++appLogParamIndex[5]] = pChange_01;
				appLogParam[2][++appLogParamIndex[2]] = recoverHP;
				isUpdateBT = true;
				break;
			}
			case 176:
			{
				short playerIndex = specialEfficacyParam[0];
				short abilityPoint = specialEfficacyParam[1];
				short pChange = specialEfficacyParam[2];
				for (short pID_0 = 0; pID_0 < 2; pID_0 ++) {
					if (playerIndex != PLAYER_ID_ALL && (pID ^ playerIndex) != pID_0) {continue;}
					for (int i = 0; i < 2; i ++) {
						// Only battle units whose NeedAP is not -1 and whose AP is at most the
						// threshold are changed. Their AP is replaced by pChange through
						// changeAbirityPointReplace. For example, with threshold 3 and pChange 5,
						// a unit at AP 2 becomes 5 and a unit at AP 4 is untouched.
						if (battleUnitCards[pID_0, i].NeedAP != -1 && battleUnitCards[pID_0, i].AP <= abilityPoint) {
							changeAbirityPointReplace(pID_0, battleUnitCards[pID_0, i].Index, pChange);
                            // The effect icon compares the threshold with pChange, not the unit's
                            // previous AP.
                            baos.write(APP_EFFECT_POSITION[pID_0][i]);baos.write(APP_EFFECT_ID[abilityPoint < pChange ? 2 :8]);
						}
					}
				}
				appLogParam[5][++appLogParamIndex[5]] = pChange;
				isUpdateBT = true;
				break;
			}
			case 180:
			{
				short pChange_01 = specialEfficacyParam[0];
				short tribeID_01 = specialEfficacyParam[1];
				short tribeID_02 = specialEfficacyParam[2];
				short rate_01 = specialEfficacyParam[3];

				short pChange_02 = 0;
				// Counts the acting player's unit cards whose tribe is either of the two IDs and
				// adds that count to the base. For example, base 1, two matching units and a
				// getRandom(1, 100) roll at or below rate_01 give 1 + 2 + 1 = 4. The result goes
				// to the front battle unit.
				for (int i = 0; i < 4; i ++) {
					if (unitCards[pID, i].TribeID == tribeID_01 || unitCards[pID, i].TribeID == tribeID_02) {pChange_02 ++;}
				}
				pChange_01 += pChange_02;
				short pChange_03 = (short)(pChange_01 + (getRandom(1, 100) <= rate_01 ? 1 : 0));

				changeAbirityPoint(pID, battleUnitCards[pID, POSITION_ID_FRONT].Index, pChange_03);
				appLogParam[5][++appLogParamIndex[5]] = pChange_03;
				// The amount is logged even when zero, but effect bytes and isUpdateBT follow only
				// a non-zero change.
				if (pChange_03 != 0) {
					baos.write(APP_EFFECT_POSITION[pID][POSITION_ID_FRONT]);baos.write(APP_EFFECT_ID[pChange_03 > 0 ? 2 :8]);
					isUpdateBT = true;
				}
				break;
			}
		}
		return isUpdateBT;
	}

	//-----
	//HP特殊処理
	private bool useCardSpecialSubHitPointRecovery(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
		bool isUpdateBT = false;

		// Player selectors follow the same XOR rule as the ability-point method. HP changes are
		// shown at effect position 3 with APP_EFFECT_ID index 4 for positive amounts and 10
		// otherwise.
		switch (specialEfficacyID) {
			case 8:
			{
				short pID_01 = specialEfficacyParam[0];
				short pID_02 = specialEfficacyParam[1];
				// Heals by a share of current HP. pID_01 picks whose paramHP is summed,
				// specialEfficacyParam[2] divides the sum with integer division, and pID_02 picks
				// who is healed. For example, HP 30 and 20 with PLAYER_ID_ALL and divisor 5 heal
				// 10. The divisor must be non-zero.
				short recoverHP = 0;
				for (int i = 0; i < 2; i ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != i) {continue;}
					recoverHP += paramHP[i];
				}
				recoverHP /= specialEfficacyParam[2];

				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_02 != PLAYER_ID_ALL && (pID ^ pID_02) != playerID) {continue;}
					recoverHitPoint(playerID, recoverHP);
					baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[recoverHP > 0 ? 4 :10]);
				}
				appLogParam[2][++appLogParamIndex[2]] = recoverHP;
				isUpdateBT = true;
				break;
			}
			case 9:
			{
				short pID_01 = specialEfficacyParam[0];
				short pID_02 = specialEfficacyParam[1];
				short positionID = specialEfficacyParam[2];
				short tribeID = specialEfficacyParam[3];
				short recoverHP = specialEfficacyParam[4];
				// PLAYER_ID_MY_OR_YOU checks both players and succeeds as soon as one matches.
				// PLAYER_ID_ALL checks both and fails as soon as one does not. Any other value
				// checks only the selected player. Battle, reserve and all require every unit in
				// that group to have the tribe, and an unrecognised position leaves the flag
				// false.
				bool isEqualTribe = false;
				for (int i = 0; i < 2; i ++) {
					if (pID_01 != PLAYER_ID_ALL && pID_01 != PLAYER_ID_MY_OR_YOU && (pID ^ pID_01) != i) {continue;}
					if ((positionID == POSITION_ID_FRONT || positionID == POSITION_ID_REAR ) ) {
						isEqualTribe = battleUnitCards[i, positionID].TribeID == tribeID;
					} else if (positionID == POSITION_ID_BATTLE) {
						for (int j = 0; j < 2; j ++) {
							if (battleUnitCards[i, j].TribeID != tribeID) {isEqualTribe = false; break;}
							if (j == 1) {isEqualTribe = true;}
						}
					} else if (positionID == POSITION_ID_RESERVE) {
						for (int j = 0; j < 2; j ++) {
							if (reserveUnitCards[i, j].TribeID != tribeID) {isEqualTribe = false; break;}
							if (j == 1) {isEqualTribe = true;}
						}
					} else if (positionID == POSITION_ID_ALL) {
						for (int j = 0; j < 4; j ++) {
							if (unitCards[i, j].TribeID != tribeID) {isEqualTribe = false; break;}
							if (j == 3) {isEqualTribe = true;}
						}
					}
					if (pID_01 == PLAYER_ID_MY_OR_YOU) {
						if (isEqualTribe) {break;}
					} else {
						if (!isEqualTribe) {break;}
					}
				}
				if (isEqualTribe) {
					for (short playerID = 0; playerID < 2; playerID ++) {
						if (pID_02 != PLAYER_ID_ALL && (pID ^ pID_02) != playerID) {continue;}
						recoverHitPoint(playerID, recoverHP);
						baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[recoverHP > 0 ? 4 :10]);
						isUpdateBT = true;
					}
				}
				// The amount is logged whether or not the condition held.
				appLogParam[2][++appLogParamIndex[2]] = recoverHP;
				break;
			}
			case 10:
			{
				short pID_01 = specialEfficacyParam[0];
				short pID_02 = specialEfficacyParam[1];
				short recoverHP = specialEfficacyParam[2];
				for (short i = 0; i < 2; i ++) {
					// Queues a delayed heal instead of healing now. Each entry is {btLogID, 1, 0,
					// target player, amount, source player, card index, card type}.
					// PLAYER_ID_MY_OR_YOU queues into both players' lists. A pID_02 of
					// PLAYER_ID_ALL adds one entry per player; otherwise the target is pID ^
					// pID_02.
					if (pID_01 != PLAYER_ID_MY_OR_YOU && (pID ^ pID_01) != i) {continue;}
					if (pID_02 != PLAYER_ID_ALL) {
						btSpecialTriggerCritical[i].Add(new short[]{btLogID, 1, 0, (short)(pID ^ pID_02), recoverHP, pID,card.Index, card.Type});
					} else {
						btSpecialTriggerCritical[i].Add(new short[]{btLogID, 1, 0, PLAYER_ID_USER, recoverHP, pID,card.Index, card.Type});
						btSpecialTriggerCritical[i].Add(new short[]{btLogID, 1, 0, PLAYER_ID_CPU, recoverHP,pID,card.Index, card.Type});
					}
				}
				// The announcement goes to pID_01's list when it names the user or CPU directly,
				// and otherwise to the acting player's list, with 1 passed as the turn.
				setTriggerLog((pID_01 == PLAYER_ID_USER || pID_01 == PLAYER_ID_CPU ? pID_01 : pID), pID, 1, card);
				appLogParam[2][++appLogParamIndex[2]] = recoverHP;
				isUpdateBT = true;
				break;
			}
			case 11:
			{
				short pID_01 = specialEfficacyParam[0];
				short recoverHP = specialEfficacyParam[1];
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					recoverHitPoint(playerID, recoverHP);
					baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[recoverHP > 0 ? 4 :10]);
				}
				appLogParam[2][++appLogParamIndex[2]] = recoverHP;
				isUpdateBT = true;
				break;
			}
			case 12:
			{
				// Heals by a dice total times specialEfficacyParam[2]; dice rolling 3 and 4 with
				// multiplier 2 heal 14. Zero dice heal 0 and show effect index 10.
				short dice_num = specialEfficacyParam[0];
				short pID_01 = specialEfficacyParam[1];
				short dice_result = 0;
				for (int i = 0; i < dice_num; i ++) {
					dice_result += (short)getRandom(1, 6);
				}
				dice_result *= specialEfficacyParam[2];
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					recoverHitPoint(playerID, dice_result);
					baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[dice_result > 0 ? 4 :10]);
				}
				appLogParam[2][++appLogParamIndex[2]] = dice_result;
				isUpdateBT = true;
				break;
			}
			case 137:
			{
				short pID_01 = specialEfficacyParam[0];
				short power_01 = specialEfficacyParam[1];
				// The heal grows with how often the card's special has been used: SpecialUseNum 3
				// and power 4 give 12, and a special never used heals 0.
				short power_02 = (short)(card.SpecialUseNum*power_01);
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					recoverHitPoint(playerID, power_02);
					baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[power_02 > 0 ? 4 :10]);
				}
				appLogParam[2][++appLogParamIndex[2]] = power_02;
				isUpdateBT = true;
				break;
			}
			case 138:
			{
				short pID_01 = specialEfficacyParam[0];
				short pID_02 = specialEfficacyParam[1];
				short positionID = specialEfficacyParam[2];
				short attributeID_01 = specialEfficacyParam[3];
				short attributeID_02 = specialEfficacyParam[4];
				short recoverHP = specialEfficacyParam[5];
				// Uses the same player-check rules as effect 9, but matches either of two
				// attributes and only for the front or rear position. Any other position leaves
				// the flag false.
				bool isEqualTribe = false;
				for (int i = 0; i < 2; i ++) {
					if (pID_01 != PLAYER_ID_ALL && pID_01 != PLAYER_ID_MY_OR_YOU && (pID ^ pID_01) != i) {continue;}
					if ((positionID == POSITION_ID_FRONT || positionID == POSITION_ID_REAR ) ) {
						isEqualTribe = battleUnitCards[i, positionID].AttributeID == attributeID_01 || battleUnitCards[i, positionID].AttributeID == attributeID_02;
					}
					if (pID_01 == PLAYER_ID_MY_OR_YOU) {
						if (isEqualTribe) {break;}
					} else {
						if (!isEqualTribe) {break;}
					}
				}
				if (isEqualTribe) {
					for (short playerID = 0; playerID < 2; playerID ++) {
						if (pID_02 != PLAYER_ID_ALL && (pID ^ pID_02) != playerID) {continue;}
						recoverHitPoint(playerID, recoverHP);
						baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[recoverHP > 0 ? 4 :10]);
					}
				// Unlike effect 9, the amount is logged only when the condition held.
				appLogParam[2][++appLogParamIndex[2]] = recoverHP;
				isUpdateBT = true;
				}
				break;
			}
			case 147:
			{
				short recoverHP_01 = specialEfficacyParam[0];
				// Queues an attack-end entry of type EFFICACY_TYPE_HP_RECOVER_DAMAGE_PER for the
				// acting player, with specialEfficacyParam[0] as its value. It uses the same
				// eight-field layout as effect 10's entries and is announced once through
				// setTriggerLog.
				btSpecialTriggerAttackEnd[pID].Add(new short[]{btLogID, 1, EFFICACY_TYPE_HP_RECOVER_DAMAGE_PER, pID, recoverHP_01,pID,card.Index, card.Type});
				setTriggerLog(pID, pID, 1, card);
				appLogParam[2][++appLogParamIndex[2]] = recoverHP_01;
				isUpdateBT = true;
				break;
			}
			case 178:
			{
				short pID_01 = specialEfficacyParam[0];
				short dice_num = specialEfficacyParam[1];
				short dice_result = 0;
				for (int i = 0; i < dice_num; i ++) {
					dice_result += (short)getRandom(1, 6);
				}
				dice_result *= specialEfficacyParam[2];
				for (short playerID = 0; playerID < 2; playerID ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != playerID) {continue;}
					recoverHitPoint(playerID, dice_result);
					baos.write(APP_EFFECT_POSITION[playerID][3]);baos.write(APP_EFFECT_ID[dice_result > 0 ? 4 :10]);
				}
				appLogParam[2][++appLogParamIndex[2]] = dice_result;
				// After the dice heal, the same targeted players have btMagSpecialDamage lowered
				// by specialEfficacyParam[3], each shown with effect index 12. This reduction is
				// not logged in appLogParam.
				short dice_result_2 = specialEfficacyParam[3];
				for (int i = 0; i < 2; i ++) {
					if (pID_01 != PLAYER_ID_ALL && (pID ^ pID_01) != i) {continue;}
					btMagSpecialDamage[i] = (short)(btMagSpecialDamage[i] - dice_result_2);
					baos.write(APP_EFFECT_POSITION[i][3]);baos.write(APP_EFFECT_ID[12]);
				}
				isUpdateBT = true;
				break;
			}
		}
		return isUpdateBT;
	}
}
