/*
 * Resolves special card effects that change unit attributes and attack order in a battle, as two
 * dispatchers keyed by specialEfficacyID. Each case reads its settings from specialEfficacyParam.
 * Some cases first test a condition against the shared battleUnitCards, reserveUnitCards and
 * unitCards grids. A case then either changes state directly (AttributeID values, btSpeed,
 * btSpeedDiceNum, attack power, a unit's speed) or registers the change with setSpecialEfficacy.
 * Effect animations go to baos as pairs of a position entry and an effect entry, and the shown
 * value is appended to a row of appLogParam through the caller's shared appLogParamIndex counters.
 */
using UnityEngine;
using System;

public partial class BTManager : MonoBehaviour {

	/// <summary>
	/// Handles the attribute effect IDs 48, 49, 50 and 179 and returns false for any other ID. It
	/// returns true when some part of the effect took hold, so a false result can still leave a log
	/// entry behind in case 179.
	/// </summary>
	private bool useCardSpecialSubAttributeChange(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
		bool useFlag = false;

		switch(specialEfficacyID) {
		// 属性変化(D)(E)(F)
		case 48: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// Parameters are read out of index order: indices 2 and 4 hold the position and
			// attribute to test, while indices 3 and 5 hold the position and attribute to set.
			short setPlayerID = specialEfficacyParam[1];
			short conditionPositionID = specialEfficacyParam[2];
			short conditionAttributeID = specialEfficacyParam[4];
			short setPositionID = specialEfficacyParam[3];
			// The byte cast keeps only the low eight bits, so the attribute written is always in
			// the range 0 to 255.
			byte setAttributeID = (byte)specialEfficacyParam[5];

			// 適用下か確認
			bool attributeFlag = false;
			// Player indices are 0 and 1. A specific targetPlayerID is relative to the user, so
			// pID ^ targetPlayerID selects the one side to test. With PLAYER_ID_ALL or
			// PLAYER_ID_MY_OR_YOU, both sides are visited.
			for(int i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && targetPlayerID != PLAYER_ID_MY_OR_YOU && (pID ^ targetPlayerID) != i) continue;
				attributeFlag = false;
				// FRONT and REAR are used directly as column indices into battleUnitCards. BATTLE
				// and RESERVE match if either of two slots has the attribute, and ALL matches if
				// any of the four unitCards does. Any other position ID leaves the flag false.
				if(conditionPositionID == POSITION_ID_FRONT || conditionPositionID == POSITION_ID_REAR) {
					attributeFlag = (battleUnitCards[i, conditionPositionID].AttributeID == conditionAttributeID);
				} else if(conditionPositionID == POSITION_ID_BATTLE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (battleUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID == POSITION_ID_RESERVE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (reserveUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID == POSITION_ID_ALL) {
					for(int j=0; j<4 && !attributeFlag; j++) {
						attributeFlag = (unitCards[i, j].AttributeID == conditionAttributeID);
					}
				}
				// With MY_OR_YOU the loop stops at the first side that matches, so either side
				// suffices. With ALL it stops at the first side that fails, so both must match. A
				// single target yields the result for that side alone.
				if(targetPlayerID == PLAYER_ID_MY_OR_YOU) {
					if(attributeFlag) break;
				} else if(targetPlayerID != PLAYER_ID_MY_OR_YOU && !attributeFlag) break;
			}

			// 適用状態なら、効果適応
			if(attributeFlag) {
				for(int i=0; i<2; i++) {
					// Unlike the condition loop, MY_OR_YOU gets no special handling here, so it
					// goes through the XOR test like a specific player ID.
					if(setPlayerID != PLAYER_ID_ALL && (pID ^ setPlayerID) != i) continue;
					if(setPositionID == POSITION_ID_FRONT || setPositionID == POSITION_ID_REAR) {
						battleUnitCards[i, setPositionID].AttributeID = setAttributeID;
						// Each animation is a position entry followed by an effect entry, and baos
						// must keep this pairing.
						baos.write(APP_EFFECT_POSITION[i][setPositionID]);
						baos.write(APP_EFFECT_ID[12]);
						// Changing the front unit also queues the same effect at column 4 of that
						// side's position table.
						if(setPositionID == POSITION_ID_FRONT) {
							baos.write(APP_EFFECT_POSITION[i][4]);
							baos.write(APP_EFFECT_ID[12]);
						}
					} else if(setPositionID == POSITION_ID_BATTLE) {
						for(int j=0; j<2; j++) {
							battleUnitCards[i, j].AttributeID = setAttributeID;
							baos.write(APP_EFFECT_POSITION[i][j]);
							baos.write(APP_EFFECT_ID[12]);
						}
						baos.write(APP_EFFECT_POSITION[i][4]);
						baos.write(APP_EFFECT_ID[12]);
					} else if(setPositionID == POSITION_ID_RESERVE) {
						// Reserve slots change without any entry in baos.
						for(int j=0; j<2; j++) {
							reserveUnitCards[i, j].AttributeID = setAttributeID;
						}
					} else if(setPositionID == POSITION_ID_ALL) {
						for(int j=0; j<4; j++) {
							unitCards[i, j].AttributeID = setAttributeID;
						}
						// ALL changes all four unitCards but queues effects only for columns 0, 1
						// and 4, not one entry per slot.
						baos.write(APP_EFFECT_POSITION[i][0]);
						baos.write(APP_EFFECT_ID[12]);
						baos.write(APP_EFFECT_POSITION[i][1]);
						baos.write(APP_EFFECT_ID[12]);
						baos.write(APP_EFFECT_POSITION[i][4]);
						baos.write(APP_EFFECT_ID[12]);
					}
				}
				// useFlag is set only when the condition held; a failed check leaves every card
				// untouched.
				useFlag = true;
			}
			break;
		}

		// 攻撃属性変化(D)(E)(F)
		case 49: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// The condition uses the same scheme as case 48 with the parameters shifted down one
			// index, and it has no separate set target because only the using card changes.
			short conditionPositionID = specialEfficacyParam[1];
			short conditionAttributeID = specialEfficacyParam[2];
			byte changeAttributeID = (byte)specialEfficacyParam[3];

			// 適用下か確認
			bool attributeFlag = false;
			for(int i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && targetPlayerID != PLAYER_ID_MY_OR_YOU && (pID ^ targetPlayerID) != i) continue;
				attributeFlag = false;
				if(conditionPositionID == POSITION_ID_FRONT || conditionPositionID == POSITION_ID_REAR) {
					attributeFlag = (battleUnitCards[i, conditionPositionID].AttributeID == conditionAttributeID);
				} else if(conditionPositionID == POSITION_ID_BATTLE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (battleUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID == POSITION_ID_RESERVE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (reserveUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID == POSITION_ID_ALL) {
					for(int j=0; j<4 && !attributeFlag; j++) {
						attributeFlag = (unitCards[i, j].AttributeID == conditionAttributeID);
					}
				}
				if(targetPlayerID == PLAYER_ID_MY_OR_YOU) {
					if(attributeFlag) break;
				} else if(targetPlayerID != PLAYER_ID_MY_OR_YOU && !attributeFlag) break;
			}

			// 適用状態なら、効果適応
			if(attributeFlag) {
				// card must actually be a UnitCardStruct; otherwise the C# cast throws
				// InvalidCastException.
				UnitCardStruct myCard = (UnitCardStruct)card;
				myCard.AttributeID = changeAttributeID;
				// The effect is shown on the user's own side, at the card's PositionID.
				baos.write(APP_EFFECT_POSITION[pID][myCard.PositionID]);
				baos.write(APP_EFFECT_ID[12]);
				if(myCard.PositionID == POSITION_ID_FRONT) {
					baos.write(APP_EFFECT_POSITION[pID][4]);
					baos.write(APP_EFFECT_ID[12]);
				}
				useFlag = true;
				myCard = null;
			}
			break;
		}

		// 攻撃属性変化(サイコロ)(D)(E)(F)
		case 50: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			short conditionPositionID = specialEfficacyParam[1];
			short conditionAttributeID = specialEfficacyParam[2];
			// diceNum is how many dice are summed, not a target value.
			short diceNum = specialEfficacyParam[3];

			// 適用下か確認
			bool attributeFlag = false;
			for(int i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && targetPlayerID != PLAYER_ID_MY_OR_YOU && (pID ^ targetPlayerID) != i) continue;
				attributeFlag = false;
				if(conditionPositionID == POSITION_ID_FRONT || conditionPositionID == POSITION_ID_REAR) {
					attributeFlag = (battleUnitCards[i, conditionPositionID].AttributeID == conditionAttributeID);
				} else if(conditionPositionID == POSITION_ID_BATTLE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (battleUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID == POSITION_ID_RESERVE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (reserveUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID == POSITION_ID_ALL) {
					for(int j=0; j<4 && !attributeFlag; j++) {
						attributeFlag = (unitCards[i, j].AttributeID == conditionAttributeID);
					}
				}
				if(targetPlayerID == PLAYER_ID_MY_OR_YOU) {
					if(attributeFlag) break;
				} else if(targetPlayerID != PLAYER_ID_MY_OR_YOU && !attributeFlag) break;
			}

			// 適用状態なら、効果適応
			if(attributeFlag) {
				// ダイスを振る
				int dice = 0;
				// The loop adds diceNum results of getRandom(1, 6); a diceNum of 0 or less leaves
				// dice at 0.
				for(int i=0; i<diceNum; i++) dice += getRandom(1, 6);

				// 効果適応
				UnitCardStruct myCard = (UnitCardStruct)card;
				// Only totals 1 to 6 select an attribute. Any other total, such as 0 or 7 and
				// above, matches no case, so the card and useFlag stay unchanged.
				switch(dice) {
				case 1: case 2:
					// An entry is queued and useFlag is set only if the attribute actually
					// differs. The assignment after the if runs either way, so an unchanged card
					// still counts as not used.
					if (myCard.AttributeID != CARD_ATTRIBUTE_ID_SKY) {
						baos.write(APP_EFFECT_POSITION[pID][myCard.PositionID]);
						baos.write(APP_EFFECT_ID[12]);
						if(myCard.PositionID == POSITION_ID_FRONT) {
							baos.write(APP_EFFECT_POSITION[pID][4]);
							baos.write(APP_EFFECT_ID[12]);
						}
						useFlag = true;
					}
					myCard.AttributeID = CARD_ATTRIBUTE_ID_SKY;
					break;
				case 3: case 4:
					if (myCard.AttributeID != CARD_ATTRIBUTE_ID_GROUND) {
						baos.write(APP_EFFECT_POSITION[pID][myCard.PositionID]);
						baos.write(APP_EFFECT_ID[12]);
						if(myCard.PositionID == POSITION_ID_FRONT) {
							baos.write(APP_EFFECT_POSITION[pID][4]);
							baos.write(APP_EFFECT_ID[12]);
						}
						useFlag = true;
					}
					myCard.AttributeID = CARD_ATTRIBUTE_ID_GROUND;
					break;
				case 5: case 6:
					if (myCard.AttributeID != CARD_ATTRIBUTE_ID_SEA) {
						baos.write(APP_EFFECT_POSITION[pID][myCard.PositionID]);
						baos.write(APP_EFFECT_ID[12]);
						if(myCard.PositionID == POSITION_ID_FRONT) {
							baos.write(APP_EFFECT_POSITION[pID][4]);
							baos.write(APP_EFFECT_ID[12]);
						}
						useFlag = true;
					}
					myCard.AttributeID = CARD_ATTRIBUTE_ID_SEA;
					break;
				}
				myCard = null;
			}
			break;
		}

		// 攻撃加算(E)(F)
		case 179: {
			// 効果パラメータを取得
			short targetPlayerID1 = specialEfficacyParam[0];
			short targetPlayerID2 = specialEfficacyParam[1];
			short conditionPositionID1 = specialEfficacyParam[2];
			short conditionAttributeID = specialEfficacyParam[3];
			// The byte cast limits the value to 0 to 255 before it widens back into a short, and
			// it is cast to byte again when assigned.
			short changeAttributeID = (byte)specialEfficacyParam[4];
			short useTribeID1 = specialEfficacyParam[5];
			short useTribeID2 = specialEfficacyParam[6];
			short attackPower = specialEfficacyParam[7];

			// 他人が指定属性か確認
			bool attributeFlag = false;
			// This is the same condition scheme as the other cases, driven by targetPlayerID1.
			for(int i=0; i<2; i++) {
				if(targetPlayerID1 != PLAYER_ID_ALL && targetPlayerID1 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPlayerID1) != i) continue;
				attributeFlag = false;
				if(conditionPositionID1 == POSITION_ID_FRONT || conditionPositionID1 == POSITION_ID_REAR) {
					attributeFlag = (battleUnitCards[i, conditionPositionID1].AttributeID == conditionAttributeID);
				} else if(conditionPositionID1 == POSITION_ID_BATTLE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (battleUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID1 == POSITION_ID_RESERVE) {
					for(int j=0; j<2 && !attributeFlag; j++) {
						attributeFlag = (reserveUnitCards[i, j].AttributeID == conditionAttributeID);
					}
				} else if(conditionPositionID1 == POSITION_ID_ALL) {
					for(int j=0; j<4 && !attributeFlag; j++) {
						attributeFlag = (unitCards[i, j].AttributeID == conditionAttributeID);
					}
				}
				if(targetPlayerID1 == PLAYER_ID_MY_OR_YOU) {
					if(attributeFlag) break;
				} else if(targetPlayerID1 != PLAYER_ID_MY_OR_YOU && !attributeFlag) break;
			}

			// 適用状態なら、効果適応
			if(attributeFlag) {
				for(int i=0; i<2; i++) {
					// targetPlayerID2 picks which sides have the front battle unit's attribute
					// overwritten.
					if(targetPlayerID2 != PLAYER_ID_ALL && (pID ^ targetPlayerID2) != i) continue;
					battleUnitCards[i, POSITION_ID_FRONT].AttributeID = (byte)changeAttributeID;
					baos.write(APP_EFFECT_POSITION[i][POSITION_ID_FRONT]);
					baos.write(APP_EFFECT_ID[12]);
					baos.write(APP_EFFECT_POSITION[i][4]);
					baos.write(APP_EFFECT_ID[12]);
				}
				useFlag = true;
			}

			// 種族効果適応
			bool tribeFlag = false;
			// The tribe test runs whether or not the attribute condition held, so the attack bonus
			// can apply on its own.
			for(int i = 0; i < 2; i++) {
				if(targetPlayerID1 != PLAYER_ID_ALL && targetPlayerID1 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPlayerID1) != i) continue;
				// 使用者は除外
				tribeFlag = (battleUnitCards[i, POSITION_ID_FRONT] != card && (battleUnitCards[i, POSITION_ID_FRONT].TribeID == useTribeID1 || battleUnitCards[i, POSITION_ID_FRONT].TribeID == useTribeID2));
				// YOUの場合かつYou以外使用なら、使用停止へ
				if(targetPlayerID1 == PLAYER_ID_MY_OR_YOU) {
					// The break rules match the attribute loop: MY_OR_YOU needs one side to match,
					// and ALL needs both sides.
					if (tribeFlag) break;
				} else if(targetPlayerID1 != PLAYER_ID_MY_OR_YOU && !tribeFlag) break;
			}

			// 適用状態なら、効果適応
			if(tribeFlag) {
				// 攻撃値変化
				changeAttackPower(pID, card.Index, attackPower);
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[6] { 1, 0, (short)(CONDITIONAL_TYPE_NONE | 2), attackPower, pID, card.Index });
				// エフェクト
				baos.write(APP_EFFECT_POSITION[pID][POSITION_ID_REAR]);
				// A positive attackPower picks effect entry 0, while zero or a negative value
				// picks entry 6.
				baos.write(APP_EFFECT_ID[attackPower > 0 ? 0 : 6]);
				useFlag = true;
			}

			// テキスト配布
			appLogParam[0][++appLogParamIndex[0]] = attackPower;
			// attackPower is already appended to log row 0 whichever flags held, so the log grows
			// even when the method returns false. Because of the pre-increment,
			// appLogParamIndex[0] points at that new entry.
			break;

		}
		}
		// The result is false for an unknown ID or when no condition held.
		return useFlag;
	}

	/// <summary>
	/// Handles the attack-order effect IDs 51 to 58, 118, 132, 133 and 145. Every one of these
	/// cases returns true, and any other ID returns false. The log values for all of them go to
	/// appLogParam row 6.
	/// </summary>
	private bool useCardSpecialSubSpeedChange(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
		bool useFlag = false;

		switch(specialEfficacyID) {
		// 攻撃順加算(サイコロ)(D)(E)(F)
		case 51: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// diceNum is added to the side's btSpeedDiceNum count instead of being rolled here.
			short diceNum = specialEfficacyParam[1];

			// 効果適用
			for(short i=0; i<2; i++) {
				// A specific targetPlayerID selects one side through XOR with pID, and
				// PLAYER_ID_ALL selects both. A value that gives neither 0 nor 1 affects no side,
				// yet the case still logs and returns true.
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// ダイスを増加
				btSpeedDiceNum[i] += diceNum;
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { 1, 1, (short)(CONDITIONAL_TYPE_NONE | 18), diceNum, i });
				// A positive diceNum shows effect entry 1, while zero or a negative value shows
				// entry 7.
				baos.write(APP_EFFECT_POSITION[i][6]);
				baos.write(APP_EFFECT_ID[diceNum > 0 ? 1 : 7]);
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = diceNum;
			// useFlag is true unconditionally, even if no side was selected.
			useFlag = true;
			break;
		}

		// 攻撃順加算(D)(E)(F)
		case 52: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// changeSpeed is added straight to btSpeed, so a negative value lowers the attack
			// order.
			short changeSpeed = specialEfficacyParam[1];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// 攻撃順を増加
				btSpeed[i] += changeSpeed;
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { 32767, 1, (short)(CONDITIONAL_TYPE_NONE | 16), changeSpeed, i });
				baos.write(APP_EFFECT_POSITION[i][6]);
				baos.write(APP_EFFECT_ID[changeSpeed > 0 ? 1 : 7]);
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = changeSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順変化(D)(E)(F)
		case 53: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			short tribeID = specialEfficacyParam[1];
			// This case changes no speed or dice state here and writes nothing to baos. Each
			// matching unit is only registered through setSpecialEfficacy with its side and slot.
			short setSpeed = specialEfficacyParam[2];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				for(short j=0; j<4; j++) {
					// Every one of the four unitCards per selected side is tested, including the
					// using card.
					if(unitCards[i, j].TribeID == tribeID) {
						// 効果表示
						setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[6] { -1, 0, (short)(CONDITIONAL_TYPE_NONE | 17), setSpeed, i, j });
					}
				}
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = setSpeed;
			// The case reports success even when no unit has the tribe.
			useFlag = true;
			break;
		}

		// 攻撃順変化(D)(E)(F)
		case 54: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// Each selected side is registered once with this value, and btSpeed is not touched
			// here.
			short retreatSpeed = specialEfficacyParam[1];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { -1, 1, (short)(CONDITIONAL_TYPE_NONE | 16), retreatSpeed, i });
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = retreatSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順変化(攻撃力)(D)(E)(F)
		case 55: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// The parameter is added to the owner's attack power; with power 60 and parameter 2
			// the value is 62. The cast truncates sums beyond the short range.
			short retreatSpeed = (short)(getNowPower(pID) + specialEfficacyParam[1]);

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { -1, 1, (short)(CONDITIONAL_TYPE_NONE | 16), retreatSpeed, i });
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = retreatSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順変化(行動カードの使用回数)(D)(E)(F)
		case 56: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			// The card's SpecialUseNum becomes the value; for example, a card used three times
			// gives 3.
			short retreatSpeed = card.SpecialUseNum;

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { -1, 1, (short)(CONDITIONAL_TYPE_NONE | 16), retreatSpeed, i });
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = retreatSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順加算(種族)(D)(E)(F)
		case 57: {
			// 効果パラメータを取得
			short tribeID = specialEfficacyParam[0];
			short targetPlayerID = specialEfficacyParam[1];
			short setTribeID = specialEfficacyParam[2];
			// tribeID is only passed, negated, as the first display value, while setTribeID
			// chooses which units are registered.
			short changeSpeed = specialEfficacyParam[3];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				for(short j=0; j<4; j++) {
					// As in case 53, one registration is made per matching slot, with the slot
					// passed as the last value.
					if(unitCards[i, j].TribeID == setTribeID) {
						// 効果表示
						setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[6] { (short)(-tribeID), 0, (short)(CONDITIONAL_TYPE_NONE | 17), changeSpeed, i, j });
					}
				}
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = changeSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順加算(種族)(D)(E)(F)
		case 58: {
			// 効果パラメータを取得
			short not_tribeID = specialEfficacyParam[0];
			short targetPlayerID = specialEfficacyParam[1];
			// not_tribeID goes negated into the first display value, and registration is per side,
			// not per unit.
			short changeSpeed = specialEfficacyParam[2];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// 効果表示
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { (short)(-not_tribeID), 1, (short)(CONDITIONAL_TYPE_NONE | 16), changeSpeed, i });
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = changeSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順加算(ランダム)(D)(E)(F)
		case 118: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			short changeSpeed = specialEfficacyParam[1];
			// The roll adds 1 to changeSpeed when getRandom(0, 99) falls below randomNum. For
			// example, a changeSpeed of 2 becomes 3, so a higher randomNum makes the bonus more
			// likely.
			short randomNum = specialEfficacyParam[2];

			// 乱数判定
			changeSpeed = (short)(changeSpeed + (getRandom(0, 99) < randomNum ? 1 : 0));

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// 攻撃順を増加
				btSpeed[i] += changeSpeed;
				// The display, effect and log all use the value after the roll, so they agree with
				// what was added to btSpeed.
				setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[5] { 32767, 1, (short)(CONDITIONAL_TYPE_NONE | 16), changeSpeed, i });
				baos.write(APP_EFFECT_POSITION[i][6]);
				baos.write(APP_EFFECT_ID[changeSpeed > 0 ? 1 : 7]);
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = changeSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順変化(D)(E)(F)
		case 132: {
			// 効果パラメータを取得
			short setSpeed = specialEfficacyParam[0];

			// 効果適用
			UnitCardStruct changeCard = (UnitCardStruct)card;
			// The braces around each case keep the local variables named changeSpeed in other
			// cases out of this scope, so this call reaches the changeSpeed method. card must be a
			// UnitCardStruct for the cast before this to succeed.
			changeSpeed(pID, changeCard.Index, setSpeed);
			// 効果表示
			setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[6] { 32767, 0, (short)(CONDITIONAL_TYPE_NONE | 17), setSpeed, pID, card.Index });
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = setSpeed;
			useFlag = true;
			// This only clears the local reference; the card keeps its new speed.
			changeCard = null;
			break;
		}

		// 攻撃順変化(D)(E)(F)
		case 133: {
			short targetPlayerID = specialEfficacyParam[0];
			short tribeID = specialEfficacyParam[1];
			short setSpeed = specialEfficacyParam[2];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// Units equal to the using card (by reference) are skipped, so only other units of
				// the tribe are registered.
				for(short j=0; j<4; j++) {
					// 使用者は除外
					if(unitCards[i, j] != card && unitCards[i, j].TribeID == tribeID) {
						// 効果表示
						setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[6] { -1, 0, (short)(CONDITIONAL_TYPE_NONE | 17), setSpeed, i, j });
					}
				}
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = setSpeed;
			useFlag = true;
			break;
		}

		// 攻撃順変化(D)(E)(F)
		case 145: {
			// 効果パラメータを取得
			short targetPlayerID = specialEfficacyParam[0];
			short tribeID = specialEfficacyParam[1];
			short setSpeed = specialEfficacyParam[2];

			// 効果適用
			for(short i=0; i<2; i++) {
				if(targetPlayerID != PLAYER_ID_ALL && (pID ^ targetPlayerID) != i) continue;
				// This case is identical to case 133 except for the first display value passed to
				// setSpecialEfficacy.
				for(short j=0; j<4; j++) {
					// 使用者は除外
					if(unitCards[i, j] != card && unitCards[i, j].TribeID == tribeID) {
						// 効果表示
						setSpecialEfficacy(new int[3] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[6] { 32767, 0, (short)(CONDITIONAL_TYPE_NONE | 17), setSpeed, i, j });
					}
				}
			}
			// テキスト配布
			appLogParam[6][++appLogParamIndex[6]] = setSpeed;
			useFlag = true;
			break;
		}
		}
		// The result is true for every handled ID and false for an unknown one.
		return useFlag;
	}
}
