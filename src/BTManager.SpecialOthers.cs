/*
 * Applies the "other" group of card core effects: useCardSpecialSubOthers switches on the efficacy
 * ID, reads that effect's settings from specialEfficacyParam (or from constants fixed in code),
 * and changes shared battle state such as unit flags, attack power, morale, hit points, trigger
 * lists and turn-wide modifiers. Each visible change is also written to baos as a position code
 * followed by an effect code. IDs 162 and 166 also append the applied amount to one row of
 * appLogParam and advance that row's counter in appLogParamIndex. Players are addressed relative
 * to the acting player pID through XOR, so one setting can mean the actor, the other player or
 * both. An ID with no case changes nothing and returns false.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine;

/// <summary>
/// バトル管理
/// </summary>
public partial class BTManager : MonoBehaviour {

	#region コア効果(サブ-その他)を使用

	/// <summary>
	/// カードのコア効果(サブ-その他)を使用
	/// </summary>
	/// <returns><c>true</c>, if card special sub others was used, <c>false</c> otherwise.</returns>
	/// <param name="pID">位置ID</param>
	/// <param name="card">カード情報</param>
	/// <param name="specialEfficacyID">コア効果ID</param>
	/// <param name="specialEfficacyParam">コア効果パラメータ</param>
	/// <param name="baos">バイナリストリーム</param>
	/// <param name="appLogParamIndex">アプリケーションログパラメータインデックス</param>
	/// <param name="appLogParam">アプリケーションログパラメータ</param>
	bool useCardSpecialSubOthers(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {

		// Stays false only when specialEfficacyID matches no case below. Every handled ID sets it
		// to true before its break, so the caller can tell an unsupported ID from an applied one.
		var isUseCardSpecial = false;

		// Each case reads its own layout of specialEfficacyParam. The indices a case reads must
		// exist in the array, or the read throws before any state is changed.
		switch (specialEfficacyID) {

		case 59:	// 妨害特攻不可【特カード用】

			// Index 0 is a player code relative to pID; PLAYER_ID_ALL selects both players' lists.
			// Index 1 picks whose attack end fires the trigger; PLAYER_ID_ALL there means both the
			// user and the CPU.
			var effectPlayerID = specialEfficacyParam [0];
			// If both settings are PLAYER_ID_ALL, each of the two lists gets two entries and the
			// stream receives four pairs.
			var attackMode = specialEfficacyParam [1];

			// 指定した対象の位置プレーヤー分実行
			for (short index = 0; index < 2; index++) {

				// 位置プレーヤーが一致した場合のみ
				if (effectPlayerID == PLAYER_ID_ALL || (pID ^ effectPlayerID) == index) {

					// The target player is pID ^ attackMode; for example, pID 1 with attackMode 1
					// gives player 0, and with attackMode 0 gives player 1. Each entry is a
					// seven-element short array: log ID, 1, 14, target, owner pID, card index and
					// card type.
					if (attackMode != PLAYER_ID_ALL) {

						// アタックモードが指定されている場合は指定のアタックモードに発動
						btSpecialTriggerAttackEnd [index].Add (new short[] {
							btLogID,
							1,
							14,
							(short)(pID ^ attackMode),
							pID,
							card.Index,
							card.Type
						});

						// One position/effect pair is written per target: slot 2 of the target's
						// APP_EFFECT_POSITION row, then effect ID 11. The two writes must stay
						// together and in this order so that pairs line up.
						baos.write(APP_EFFECT_POSITION[pID ^ attackMode][2]);
						baos.write(APP_EFFECT_ID[11]);

					} else {

						// アタックモードが指定されていない場合は双方にトリガーを発動
						btSpecialTriggerAttackEnd [index].Add (new short[] {
							btLogID,
							1,
							14,
							PLAYER_ID_USER,
							pID,
							card.Index,
							card.Type
						});
						// With no attack mode, both absolute players get an entry. The index
						// player's list therefore gains two records, and two pairs follow below.
						btSpecialTriggerAttackEnd [index].Add (new short[] {
							btLogID,
							1,
							14,
							PLAYER_ID_CPU,
							pID,
							card.Index,
							card.Type
						});

						// The user's pair is written before the CPU's, in the same order as the
						// two list entries above.
						baos.write(APP_EFFECT_POSITION[PLAYER_ID_USER][2]);
						baos.write(APP_EFFECT_ID[11]);
						baos.write(APP_EFFECT_POSITION[PLAYER_ID_CPU][2]);
						baos.write(APP_EFFECT_ID[11]);
					}
				}
			}

			// トリガー発動ログの設定
			this.setTriggerLog (effectPlayerID == PLAYER_ID_USER || effectPlayerID == PLAYER_ID_CPU ? effectPlayerID : pID, pID, 1, card);

			// The setTriggerLog call above runs once per use, however many entries were queued.
			// Its first argument is effectPlayerID only when that is an absolute USER or CPU code;
			// otherwise it is the acting player.
			isUseCardSpecial = true;
			break;

		case 60:	// 強制(アタック不可)

			// Index 0 is the relative target player. Index 1 is a position: any value other than
			// POSITION_ID_BATTLE names one battle slot, and POSITION_ID_BATTLE means both slots 0
			// and 1.
			var forcedPlayerID = specialEfficacyParam [0];
			var positionID = specialEfficacyParam [1];

			// 指定した対象の位置プレーヤー分実行
			for (short index = 0; index < 2; index++) {

				// 位置プレーヤーが一致した場合のみ
				if (forcedPlayerID == PLAYER_ID_ALL || (pID ^ forcedPlayerID) == index) {

					// Any value other than POSITION_ID_BATTLE is used directly as the second index
					// of battleUnitCards and of APP_EFFECT_POSITION, so it must be a valid battle
					// slot.
					if (positionID != POSITION_ID_BATTLE) {

						// ポジションが指定されている場合は指定のポジションにユニットがいたら対象
						this.battleUnitCards [index, positionID].NotAttack = true;

						// Each flagged unit gets its own pair with effect ID 12. A use that covers
						// both players and both slots writes four pairs.
						baos.write(APP_EFFECT_POSITION [index] [positionID]);
						baos.write (APP_EFFECT_ID [12]);

					} else {

						// ポジションが指定されていない場合は双方のユニットが対象
						for (short unitIndex = 0; unitIndex < 2; unitIndex++) {

							// NotAttack is set without reading its current value, so a second use
							// on the same unit leaves it true and writes another pair.
							this.battleUnitCards [index, unitIndex].NotAttack = true;

							baos.write (APP_EFFECT_POSITION [index] [unitIndex]);
							baos.write (APP_EFFECT_ID [12]);
						}
					}
				}
			}

			// No appLogParam row is written for this effect; only the stream records it.
			isUseCardSpecial = true;
			break;

		case 61:	// ランダムコア発動
			// All sixteen parameters are read before the roll, so specialEfficacyParam needs at
			// least sixteen entries even though each outcome uses only a few: 0, 7 and 10 for
			// outcome 0; 1, 8 and 11 for outcome 1; 2, 5 and 13 for outcome 2; 15 for outcome 3;
			// 3, 6 and 14 for outcome 4; 4, 9 and 12 for outcome 5.
			var effectPlayerID_61 = specialEfficacyParam [0];
			var effectPlayerID_61_1 = specialEfficacyParam [1];
			var effectPlayerID_61_2 = specialEfficacyParam [2];
			var effectPlayerID_61_3 = specialEfficacyParam [3];
			var effectPlayerID_61_4 = specialEfficacyParam [4];
			var positionID_61_1 = specialEfficacyParam [5];
			var positionID_61 = specialEfficacyParam [6];
			var effectCount_61_1 = specialEfficacyParam [7];
			var effectCount_61_2 = specialEfficacyParam [8];
			var effectCount_61_3 = specialEfficacyParam [9];
			var changePoint_61 = specialEfficacyParam [10];
			var changePoint_61_2 = specialEfficacyParam [11];
			var changePoint_61_3 = specialEfficacyParam [12];
			var changePoint_61_4 = specialEfficacyParam [13];
			var changePoint_61_5 = specialEfficacyParam [14];
			var changeAP_61_5 = specialEfficacyParam [15];

			// The roll picks one outcome. The switch below handles 0 through 5; any other value
			// leaves the battle unchanged, but the effect still counts as used.
			var effectType = this.getRandom (0, 5);

			switch (effectType) {

			case 0:		// 特殊ダメージ
				// The damage is the sum of effectCount_61_1 rolls multiplied by changePoint_61.
				// For example, rolls of 2, 5 and 6 with a multiplier of 10 give 13, then 130. A
				// count of zero or less skips the loop and leaves 0.
				short specialDamagePoint = 0;

				// effectCount_61_1 回振って加算
				for (int count = 0; count < effectCount_61_1; count++) {
					// The compound assignment narrows each added roll back to short, so the
					// running total stays a short.
					specialDamagePoint += (short)this.getRandom(1, 6);
				}

				// changePoint_61 乗算
				specialDamagePoint *= changePoint_61;

				// A player is targeted when pID ^ effectPlayerID_61 equals the loop index; with
				// pID 0 and code 1, only player 1 matches. PLAYER_ID_ALL matches both.
				for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

					// 位置プレーヤーが一致した場合のみ
					if (effectPlayerID_61 == PLAYER_ID_ALL || (pID ^ effectPlayerID_61) == playerIndex) {

						// 通常補正
						if (card.Type == CARD_TYPE_ID_UNIT) {

							// The corrected value overwrites specialDamagePoint. When both players
							// are targeted, the second player's correction therefore starts from
							// the first player's result rather than from the raw roll.
							specialDamagePoint = specialDamageHitPoint (playerIndex, specialDamagePoint);

						} else if (card.Type == CARD_TYPE_ID_SP) {

							specialDamagePoint = spDamageHitPoint (playerIndex, specialDamagePoint);

						} else if (card.Type == CARD_TYPE_ID_BOOSTER) {

							// A card type that is not unit, SP or booster skips every correction
							// call but still writes the damage pair below.
							specialDamagePoint = boosterDamageHitPoint (playerIndex, specialDamagePoint);

						}

						// Slot 3 of the target's position row with effect ID 10 marks the damage.
						// It is written once per targeted player.
						baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
						baos.write (APP_EFFECT_ID [10]);

					}
				}

				break;

			case 1:		// 回復力上昇

				// Healing mirrors the damage roll: effectCount_61_2 rolls are summed and then
				// multiplied by changePoint_61_2. For example, rolls of 4 and 3 with a multiplier
				// of 5 give 35.
				short recoveryPoint = 0;

				// effectCount_61_2 回振って加算
				for (int count = 0; count < effectCount_61_2; count++) {
					recoveryPoint += (short)this.getRandom(1, 6);
				}

				// changePoint_61_2 乗算
				recoveryPoint *= changePoint_61_2;

				for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

					// 位置プレーヤーが一致した場合のみ
					if (effectPlayerID_61_1 == PLAYER_ID_ALL || (pID ^ effectPlayerID_61_1) == playerIndex) {
						// Unlike the damage outcomes, recoveryPoint is not overwritten here, so
						// every targeted player receives the same amount.
						this.recoverHitPoint (playerIndex, recoveryPoint);

						baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
						// The recovery pair uses slot 3 with effect ID 4, one pair per targeted
						// player.
						baos.write (APP_EFFECT_ID [4]);
					}
				}

				break;

			case 2:		// 攻撃力上昇

				// Attack change of changePoint_61_4 on the battle units of each resolved player.
				// If positionID_61_1 is FRONT or REAR, one slot is changed; if it is
				// POSITION_ID_BATTLE, both slots are changed; any other value changes nothing for
				// that player.
				for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

					// 位置プレーヤーが一致した場合のみ
					if (effectPlayerID_61_2 == PLAYER_ID_ALL || (pID ^ effectPlayerID_61_2) == playerIndex) {

						// A single named slot is used both to look up the unit and as the column
						// of APP_EFFECT_POSITION for its pair.
						if (positionID_61_1 == POSITION_ID_FRONT || positionID_61_1 == POSITION_ID_REAR) {

							// ポジションが表か裏の場合はそのポジションにユニットがいたら対象
							this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionID_61_1].Index, changePoint_61_4);

							// コアエフェクトのセット
							this.setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring(card.Identification),
								new short[] {
									1,
									0,
									(short)(CONDITIONAL_TYPE_NONE | 2),
									changePoint_61_4,
									playerIndex,
									this.battleUnitCards [playerIndex, positionID_61_1].Index
								}
							);

							// The record given to setSpecialEfficacy above carries the owning pID,
							// card type and card index, then changePoint_61_4, the target player
							// and the unit's Index. These are the same values passed to
							// changeAttackPower.
							baos.write (APP_EFFECT_POSITION [playerIndex] [positionID_61_1]);
							// A positive change picks effect ID 0 and anything else picks 6, so a
							// change of 0 shows as 6. For example, +20 gives 0 and -15 gives 6.
							baos.write (APP_EFFECT_ID [(0 < changePoint_61_4 ? 0 : 6)]);

						} else if (positionID_61_1 == POSITION_ID_BATTLE) {

							// ポジションが指定されていない場合はどちらのポジションにユニット抜きたら対象
							for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

								// With POSITION_ID_BATTLE, both battle slots 0 and 1 are changed,
								// and each gets its own efficacy record and stream pair.
								this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_61_4);

								// コアエフェクトのセット
								this.setSpecialEfficacy (
									new int[] {
										pID,
										card.Type,
										card.Index
									},
									card.Name,
									card.SpecialName,
									card.Type + "-" + Integer.toHexstring(card.Identification),
									new short[] {
										1,
										0,
										(short)(CONDITIONAL_TYPE_NONE | 2),
										changePoint_61_4,
										playerIndex,
										this.battleUnitCards [playerIndex, positionIndex].Index
									}
								);

								baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_61_4 ? 0 : 6)]);

							}
						}
					}
				}

				break;

			case 3:		// 士気変化

				// The cast requires the used card to be a UnitCardStruct; its PositionID chooses
				// the slot for the stream pair.
				var atkCard_61 = (UnitCardStruct)card;

				// 士気を変化
				this.changeAbirityPoint (pID, card.Index, changeAP_61_5);

				// Morale changes on the using card itself for pID, and none of the player codes
				// apply. ID 2 marks a rise and 8 anything else; for example, changeAP_61_5 of -3
				// writes 8.
				baos.write (APP_EFFECT_POSITION [pID] [atkCard_61.PositionID]);
				baos.write (APP_EFFECT_ID [(0 < changeAP_61_5 ? 2 : 8)]);

				break;

			case 4:		// 攻撃力上昇

				// Same procedure as outcome 2, but driven by effectPlayerID_61_3, positionID_61
				// and changePoint_61_5. This lets the two attack outcomes be configured
				// independently in the parameter array.
				for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

					// 位置プレーヤーが一致した場合のみ
					if (effectPlayerID_61_3 == PLAYER_ID_ALL || (pID ^ effectPlayerID_61_3) == playerIndex) {

						// FRONT or REAR selects one battle slot for every targeted player; the
						// same value indexes both battleUnitCards and APP_EFFECT_POSITION.
						if (positionID_61 == POSITION_ID_FRONT || positionID_61 == POSITION_ID_REAR) {

							// ポジションが表か裏の場合はそのポジションにユニットがいたら対象
							this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionID_61].Index, changePoint_61_5);

							// コアエフェクトのセット
							this.setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring(card.Identification),
								new short[] {
									1,
									0,
									(short)(CONDITIONAL_TYPE_NONE | 2),
									changePoint_61_5,
									playerIndex,
									this.battleUnitCards [playerIndex, positionID_61].Index
								}
							);

							baos.write (APP_EFFECT_POSITION [playerIndex] [positionID_61]);
							baos.write (APP_EFFECT_ID [(0 < changePoint_61_5 ? 0 : 6)]);

						} else if (positionID_61 == POSITION_ID_BATTLE) {

							// ポジションが指定されていない場合はどちらのポジションにユニット抜きたら対象
							for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

								// Each battle slot gets its own attack change, efficacy record and
								// pair. Two targeted players with POSITION_ID_BATTLE therefore
								// produce four of each.
								this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_61_5);

								// コアエフェクトのセット
								this.setSpecialEfficacy (
									new int[] {
										pID,
										card.Type,
										card.Index
									},
									card.Name,
									card.SpecialName,
									card.Type + "-" + Integer.toHexstring(card.Identification),
									new short[] {
										1,
										0,
										(short)(CONDITIONAL_TYPE_NONE | 2),
										changePoint_61_5,
										playerIndex,
										this.battleUnitCards [playerIndex, positionIndex].Index
									}
								);

								baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_61_5 ? 0 : 6)]);

							}
						}
					}
				}

				break;

			case 5:		// 特殊ダメージ
				// Second damage outcome, configured separately: effectCount_61_3 rolls multiplied
				// by changePoint_61_3 against effectPlayerID_61_4. For example, two rolls of 6 and
				// 1 with a multiplier of 20 give 140.
				short specialDamagePoint_61_5 = 0;

				// effectCount_61_3 回振って加算
				for (int count = 0; count < effectCount_61_3; count++) {
					specialDamagePoint_61_5 += (short)this.getRandom(1, 6);
				}

				// changePoint_61_3 乗算
				specialDamagePoint_61_5 *= changePoint_61_3;

				for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

					// 位置プレーヤーが一致した場合のみ
					if (effectPlayerID_61_4 == PLAYER_ID_ALL || (pID ^ effectPlayerID_61_4) == playerIndex) {

						// 通常補正
						if (card.Type == CARD_TYPE_ID_UNIT) {

							// As in outcome 0, the corrected value replaces
							// specialDamagePoint_61_5 before the next targeted player is
							// corrected.
							specialDamagePoint_61_5 = specialDamageHitPoint (playerIndex, specialDamagePoint_61_5);

						} else if (card.Type == CARD_TYPE_ID_SP) {

							specialDamagePoint_61_5 = spDamageHitPoint (playerIndex, specialDamagePoint_61_5);

						} else if (card.Type == CARD_TYPE_ID_BOOSTER) {

							specialDamagePoint_61_5 = boosterDamageHitPoint (playerIndex, specialDamagePoint_61_5);

						}

						// One damage pair is written per targeted player, using slot 3 and effect
						// ID 10.
						baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
						baos.write (APP_EFFECT_ID [10]);

					}
				}

				break;
			}

			// Set once after the inner switch, whichever outcome was rolled. Case 61 writes
			// nothing to appLogParam.
			isUseCardSpecial = true;
			break;

		// Changes the using unit's attack by parameter 0, then runs the operator effect of the SP
		// card in use by player pID ^ PLAYER_ID_YOU, if there is one. The operator effects take
		// their settings from constants in code, not from specialEfficacyParam.
		case 162:	// ユニット攻撃力上昇 + オペレーター効果発動

			// ユニットの攻撃力上昇
			var attackCard = (UnitCardStruct)card;

			// Only index 0 is read here, so a one-element parameter array is enough for this ID.
			var changePoint_162 = specialEfficacyParam [0];	// 攻撃力変動値

			// 発動ユニットの攻撃力を変化
			this.changeAttackPower (pID, attackCard.Index, changePoint_162);

			// コアエフェクトのセット
			this.setSpecialEfficacy (
				new int[] {
					pID,
					card.Type,
					card.Index
				},
				card.Name,
				card.SpecialName,
				card.Type + "-" + Integer.toHexstring(card.Identification),
				new short[] {
					32767,
					0,
					(short)(CONDITIONAL_TYPE_NONE | 2),
					changePoint_162,
					pID,
					card.Index
				}
			);

			// ユニットの攻撃力変動演出処理
			baos.write (APP_EFFECT_POSITION [pID] [attackCard.PositionID]);
			// The pair targets the using unit's own slot through its PositionID; a positive change
			// picks ID 0, and zero or less picks 6.
			baos.write (APP_EFFECT_ID [(0 < changePoint_162 ? 0 : 6)]);

			// アプリケーションへ送信
			appLogParam[0][++appLogParamIndex[0]] = changePoint_162;

			// Set before the operator check, so the result is true whether or not an operator
			// effect follows. Row 0 of appLogParam was written with pre-increment, so
			// appLogParamIndex[0] points at the last filled slot. Operator effects 1, 7 and 9
			// append a second value to that same row.
			isUseCardSpecial = true;

			// オペレーター効果発動
			short otherPid_162 = (short)(pID ^ PLAYER_ID_YOU);

			// A value of -1 in btIsUseSPCardArray means that player has no SP card in use, and the
			// whole operator part is skipped. Otherwise the stored value selects the spCard
			// column.
			if (btIsUseSPCardArray [otherPid_162] != -1) {

				// The SP card's Identification chooses one of thirteen operator effects with fixed
				// settings. Their targets stay relative to pID, and their efficacy records name
				// the card being used rather than the SP card. An Identification outside 1 to 13
				// does nothing more.
				switch (this.spCard [otherPid_162, btIsUseSPCardArray [otherPid_162]].Identification) {

				case 1:  // 咆哮

					// Fixed +40 attack on both battle units of the player that PLAYER_ID_MY
					// resolves to, because the position is POSITION_ID_BATTLE. Row 0 of
					// appLogParam gets 40 once after the loop, not once per unit.
					var focusPlayerID_105 = PLAYER_ID_MY;
					var focusPositionID_105 = POSITION_ID_BATTLE;
					short changePoint_105 = 40;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_105 == PLAYER_ID_ALL || (pID ^ focusPlayerID_105) == playerIndex) {

							if (focusPositionID_105 == POSITION_ID_FRONT || focusPositionID_105 == POSITION_ID_REAR) {

								// ポジションが表か裏の場合はそのポジションにユニットがいたら対象
								this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, focusPositionID_105].Index, changePoint_105);

								// コアエフェクトのセット
								this.setSpecialEfficacy (
									new int[] {
										pID,
										card.Type,
										card.Index
									},
									card.Name,
									card.SpecialName,
									card.Type + "-" + Integer.toHexstring(card.Identification),
									new short[] {
										1,
										0,
										(short)(CONDITIONAL_TYPE_NONE | 2),
										changePoint_105,
										playerIndex,
										this.battleUnitCards [playerIndex, focusPositionID_105].Index
									}
								);

								baos.write (APP_EFFECT_POSITION [playerIndex] [focusPositionID_105]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

							} else if (focusPositionID_105 == POSITION_ID_BATTLE) {

								// ポジションが指定されていない場合はどちらのポジションにユニット抜きたら対象
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									// Each battle slot gets its own attack change, efficacy record
									// and stream pair with effect ID 0.
									this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_105);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_105,
											playerIndex,
											this.battleUnitCards [playerIndex, positionIndex].Index
										}
									);

									baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
									baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

								}

							} else if (focusPositionID_105 == POSITION_ID_RESERVE) {

								// 待機ユニットの場合
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.reserveUnitCards [playerIndex, positionIndex].Index, changePoint_105);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_105,
											playerIndex,
											this.reserveUnitCards [playerIndex, positionIndex].Index
										}
									);

								}

							} else if (focusPositionID_105 == POSITION_ID_ALL) {

								// フィールドにある全ユニット
								for (short indexU = 0; indexU < 4; indexU++) {

									this.changeAttackPower (playerIndex, indexU, changePoint_105);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_105,
											playerIndex,
											indexU
										}
									);

								}

								baos.write (APP_EFFECT_POSITION [playerIndex] [0]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

								baos.write (APP_EFFECT_POSITION [playerIndex] [1]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

							}
						}
					}

					// アプリケーションへ送信
					appLogParam[0][++appLogParamIndex[0]] = changePoint_105;

					break;

				case 2:  // 破竹

					// Scales btRedDamage of the resolved player to 25 percent using integer
					// division; for example, 90 becomes 2250 / 100 = 22. This effect writes
					// nothing to appLogParam.
					var focusPlayerID_107 = PLAYER_ID_MY;
					var changePoint_107 = 25;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_107 == PLAYER_ID_ALL || (pID ^ focusPlayerID_107) == playerIndex) {

							btRedDamage [playerIndex] = (short)(btRedDamage [playerIndex] * changePoint_107 / 100);

							// The pair uses slot 3 with effect ID 5, once per targeted player.
							baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
							baos.write (APP_EFFECT_ID [5]);

						}
					}

					break;

				case 3:  // 哀の雨

					// Rolls five dice, plus one more when getRandom(0, 99) comes out below
					// probability_108, then multiplies by 10. For example, rolls of 1, 3, 4, 6 and
					// 2 sum to 16 and give 160 against the player that PLAYER_ID_YOU resolves to.
					var effectCount_108_1 = 5;
					var focusPlayerID_108 = PLAYER_ID_YOU;
					var changePoint_108 = 10;
					var probability_108 = 0;

					var additionalCount_108 = (short)(effectCount_108_1 + ((short)(this.getRandom (0, 99) < probability_108 ? 1 : 0)));

					short specialDamagePoint_108 = 0;

					// 指定回数振って加算
					for (int count = 0; count < additionalCount_108; count++) {
						specialDamagePoint_108 += (short)this.getRandom(1, 6);
					}

					// 変動値 乗算
					specialDamagePoint_108 *= (short)changePoint_108;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_108 == PLAYER_ID_ALL || (pID ^ focusPlayerID_108) == playerIndex) {

							// 通常補正
							if (card.Type == CARD_TYPE_ID_UNIT) {

								// The corrected result replaces specialDamagePoint_108 and is the
								// value logged in row 4 after the loop.
								specialDamagePoint_108 = specialDamageHitPoint (playerIndex, specialDamagePoint_108);

							} else if (card.Type == CARD_TYPE_ID_SP) {

								specialDamagePoint_108 = spDamageHitPoint (playerIndex, specialDamagePoint_108);

							} else if (card.Type == CARD_TYPE_ID_BOOSTER) {

								specialDamagePoint_108 = boosterDamageHitPoint (playerIndex, specialDamagePoint_108);

							}

							baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
							baos.write (APP_EFFECT_ID [10]);

						}
					}

					// アプリケーションへ送信
					appLogParam[4][++appLogParamIndex[4]] = specialDamagePoint_108;

					break;

				case 4:  // 攻撃時トリガー

					// Queues an attack trigger with value 25 into btSpecialTriggerAttack of the
					// resolved player. Each eight-element entry holds log ID, 32767, 9, target pID
					// ^ effectValue_4, 25, owner pID, card index and card type. No stream pair or
					// appLogParam value is written for this effect.
					var focusPlayerID_4 = PLAYER_ID_YOU;
					var effectValue_4 = PLAYER_ID_YOU;
					short changePoint_4 = 25;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_4 == PLAYER_ID_MY_OR_YOU || (pID ^ focusPlayerID_4) == playerIndex) {

							if (effectValue_4 != PLAYER_ID_ALL) {

								// 対象が指定されている場合は指定の対象にトリガーを発動
								btSpecialTriggerAttack [playerIndex].Add (new short[] {
									btLogID,
									32767,
									9,
									(short)(pID ^ effectValue_4),
									changePoint_4,
									pID,
									card.Index,
									card.Type
								});

							} else {

								// 対象が指定されていない場合は双方にトリガーを発動
								btSpecialTriggerAttack [playerIndex].Add (new short[] {
									btLogID,
									32767,
									9,
									PLAYER_ID_USER,
									changePoint_4,
									pID,
									card.Index,
									card.Type
								});
								btSpecialTriggerAttack [playerIndex].Add (new short[] {
									btLogID,
									32767,
									9,
									PLAYER_ID_CPU,
									changePoint_4,
									pID,
									card.Index,
									card.Type
								});

							}
						}
					}

					// トリガー発動ログの設定
					this.setTriggerLog (focusPlayerID_4 == PLAYER_ID_USER || focusPlayerID_4 == PLAYER_ID_CPU ? focusPlayerID_4 : pID, pID, 32767, card);

					break;

				case 5:  // 鼓舞

					// Records the efficacy and then calls changeCriticalDice with 5 for the
					// resolved player. The returned change, narrowed to sbyte, decides whether a
					// pair is written (slot 6, ID 3 for a rise, 9 for a drop) and is the value row
					// 1 logs.
					var focusPlayerID_109 = PLAYER_ID_MY;
					short changePoint_109 = 5;
					sbyte changeCount_109 = 0;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_109 == PLAYER_ID_ALL || (pID ^ focusPlayerID_109) == playerIndex) {

							setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring (card.Identification),
								new short[] {
									1,
									1,
									(short)(CONDITIONAL_TYPE_NONE | 1),
									changePoint_109,
									playerIndex
								}
							);

							// A return of 0 writes no pair. The logged value is the one from the
							// last targeted player, or 0 if no player matched.
							changeCount_109 = (sbyte)changeCriticalDice (playerIndex, changePoint_109);

							if (changeCount_109 != 0) {

								baos.write (APP_EFFECT_POSITION [playerIndex] [6]);
								baos.write (APP_EFFECT_ID [(0 < changeCount_109 ? 3 : 9)]);

							}

							isUseCardSpecial |= !(changeCount_109 == 0);

						}
					}

					// アプリケーションへ送信
					appLogParam[1][++appLogParamIndex[1]] = changeCount_109;

					break;

				case 6:  // 電子の世界

					var focusPlayerID_110 = PLAYER_ID_MY;
					// Uses the current turn number as the morale change, so on turn 3 both battle
					// units of the resolved player gain 3. ID 2 marks a positive change and 8
					// marks zero or less.
					var changePoint_110 = nowTurnNum;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_110 == PLAYER_ID_ALL || (pID ^ focusPlayerID_110) == playerIndex) {

							for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

								// ターン経過回数分の士気を変化
								this.changeAbirityPoint (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_110);

								baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_110 ? 2 : 8)]);

							}
						}
					}

					// アプリケーションへ送信
					appLogParam[5][++appLogParamIndex[5]] = changePoint_110;

					break;

				case 7:  // 英雄より

					// Adds 30 to btAddAttackPower of the player that PLAYER_ID_MY resolves to.
					// This test has no PLAYER_ID_ALL shortcut, so only the XOR match selects the
					// player.
					var focusPlayerID_113 = PLAYER_ID_MY;
					short changePoint_113 = 30;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if ((pID ^ focusPlayerID_113) == playerIndex) {

							// 戦闘開始時攻撃力加算
							btAddAttackPower[playerIndex] += changePoint_113;

							// コアエフェクトのセット
							this.setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring (card.Identification),
								new short[] {
									32767,
									1,
									(short)(CONDITIONAL_TYPE_NONE | 6),
									changePoint_113,
									playerIndex
								}
							);

							// Slot 5 of the position row is used for this player-wide attack bonus
							// rather than a unit slot. Since 30 is positive, ID 0 is written.
							baos.write (APP_EFFECT_POSITION [playerIndex][5]);
							baos.write (APP_EFFECT_ID [(0 < changePoint_113 ? 0 : 6)]);

						}
					}

					// アプリケーションへ送信
					appLogParam[0][++appLogParamIndex[0]] = changePoint_113;

					break;

				case 8:  // 氷天万里の恵み

					// Adds 4 to btSpeed of the resolved player and records it with condition type
					// 16. The pair uses slot 6, with ID 1 for a gain and 7 otherwise, and row 6
					// logs 4.
					var focusPlayerID_114 = PLAYER_ID_MY;
					short changePoint_114 = 4;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_114 == PLAYER_ID_ALL || (pID ^ focusPlayerID_114) == playerIndex) {

							// 戦闘開始時速さ変動
							btSpeed[playerIndex] += changePoint_114;

							this.setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring (card.Identification),
								new short[] {
									32767,
									1,
									(short)(CONDITIONAL_TYPE_NONE | 16),
									changePoint_114,
									playerIndex
								}
							);

							baos.write (APP_EFFECT_POSITION [playerIndex][6]);
							baos.write (APP_EFFECT_ID [(0 < changePoint_114 ? 1 : 7)]);

						}
					}

					// アプリケーションへ送信
					appLogParam[6][++appLogParamIndex[6]] = changePoint_114;

					break;

				case 9:	// 英雄覚醒

					var focusPlayerID_115 = PLAYER_ID_MY;
					var focusPlayerID_115_2 = PLAYER_ID_MY;
					var positionID_115 = POSITION_ID_FRONT;

					// If several players pass the filter below, the last one's HP is kept; if none
					// pass, lp_115 stays 0.
					var lp_115 = 0;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						if (focusPlayerID_115 != PLAYER_ID_ALL && focusPlayerID_115 != PLAYER_ID_MY_OR_YOU && (pID ^ focusPlayerID_115) != playerIndex) {
							continue;
						}

						lp_115 = this.getNowHP (playerIndex);
					
					}

					// LPで分岐
					var lpArray_115 = new short[][] {
					
						new short[] {451, 30}, // 451以上
						new short[] {301, 60}, // 300
						new short[] {201, 75}, // 200
						new short[] {151, 90}, // 150
						new short[] {101, 110}, // 100
						new short[] {1, 130}  // 0
					
					};

					short changePoint_115 = 0;

					// Rows are tried in order, and the first whose threshold is at most lp_115
					// wins. For example, 320 gives 60, 451 gives 30 and 150 gives 110. A life of 0
					// matches no row and leaves the bonus at 0, which then selects ID 6.
					for (var lpIndex_115 = 0; lpIndex_115 < lpArray_115.Length; lpIndex_115++) {
					
						if (lpArray_115 [lpIndex_115][0] <= lp_115) {

							changePoint_115 = lpArray_115 [lpIndex_115][1];
							break;

						}
					
					}

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_115_2 == PLAYER_ID_ALL || (pID ^ focusPlayerID_115_2) == playerIndex) {

							// positionID_115 is POSITION_ID_FRONT, so the life-based bonus goes
							// only to the front battle unit of each resolved player.
							if (positionID_115 == POSITION_ID_FRONT || positionID_115 == POSITION_ID_REAR) {

								// ポジションが表か裏の場合はそのポジションにユニットがいたら対象
								this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionID_115].Index, changePoint_115);

								// コアエフェクトのセット
								this.setSpecialEfficacy (
									new int[] {
										pID,
										card.Type,
										card.Index
									},
									card.Name,
									card.SpecialName,
									card.Type + "-" + Integer.toHexstring(card.Identification),
									new short[] {
										1,
										0,
										(short)(CONDITIONAL_TYPE_NONE | 2),
										changePoint_115,
										playerIndex,
										this.battleUnitCards [playerIndex, positionID_115].Index
									}
								);

								baos.write (APP_EFFECT_POSITION [playerIndex] [positionID_115]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_115 ? 0 : 6)]);

							} else if (positionID_115 == POSITION_ID_BATTLE) {

								// ポジションが指定されていない場合はどちらのポジションにユニット抜きたら対象
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_115);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_115,
											playerIndex,
											this.battleUnitCards [playerIndex, positionIndex].Index
										}
									);

									baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
									baos.write (APP_EFFECT_ID [(0 < changePoint_115 ? 0 : 6)]);

								}

							} else if (positionID_115 == POSITION_ID_RESERVE) {
							
								// 待機ユニットの場合
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.reserveUnitCards [playerIndex, positionIndex].Index, changePoint_115);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_115,
											playerIndex,
											this.reserveUnitCards [playerIndex, positionIndex].Index
										}
									);

								}
								
							} else if (positionID_115 == POSITION_ID_ALL) {

								// フィールドにある全ユニット
								for (short indexU = 0; indexU < 4; indexU++) {

									this.changeAttackPower (playerIndex, indexU, changePoint_115);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_115,
											playerIndex,
											indexU
										}
									);

									// 表か裏のポジションにいるユニットのみ演出
									if (this.unitCards [playerIndex, indexU].PositionID == POSITION_ID_FRONT || this.unitCards [playerIndex, indexU].PositionID == POSITION_ID_REAR) {

										baos.write (APP_EFFECT_POSITION [playerIndex] [this.unitCards [playerIndex, indexU].PositionID]);
										baos.write (APP_EFFECT_ID [(0 < changePoint_115 ? 0 : 6)]);

									}

								}

							}

						}
					}

					// アプリケーションへ送信
					appLogParam[0][++appLogParamIndex[0]] = changePoint_115;

					break;

				case 10:  // 竜勢

					// Both players pass the MY_OR_YOU test, so each player's
					// btSpecialTriggerSpecial list gets a damage-dice record. The record's target
					// is pID ^ effectValue_127, with 1 and the base count 15 as its fifth and
					// sixth fields.
					var playerID_127 = PLAYER_ID_MY_OR_YOU;
					// The trigger type combines the condition code and the efficacy type by
					// bitwise OR, the same pattern as the literal types 1, 2, 6 and 16 used
					// elsewhere in this method.
					var triggerID_127 = (short)(CONDITIONAL_TYPE_NONE | EFFICACY_TYPE_DAMAGE_DICE);
					var effectValue_127 = PLAYER_ID_YOU;
					short baseCount_127 = 15;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (playerID_127 == PLAYER_ID_MY_OR_YOU || (pID ^ playerID_127) == playerIndex) {

							// ダイスログをセットする
							btSpecialTriggerSpecial [playerIndex].Add (new short[] {
								btLogID,
								1,
								triggerID_127,
								(short)(effectValue_127 == PLAYER_ID_ALL ? playerIndex : (pID ^ effectValue_127)),
								1,
								baseCount_127,
								pID,
								card.Index,
								card.Type
							});

						}
					}

					// トリガー発動ログの設定
					this.setTriggerLog (pID, pID, 1, card);

					// The trigger log is set once for pID, and this effect writes no stream pair
					// or appLogParam value.
					break;

				case 11:  // 指揮力

					// Morale bonus for pID's front battle unit: 2, plus one for each of pID's four
					// unitCards whose TribeID is 0 or 1. For example, three such units give 5.
					short addCount_130 = 2;
					var tribeID_130 = 0;
					var tribeID_130_2 = 1;
					var plusCount_130 = 0;

					// 種族番号が0か1のユニット数を数える
					for (var unitIndex_130 = 0; unitIndex_130 < 4; unitIndex_130++) {

						if (this.unitCards [pID, unitIndex_130].TribeID == tribeID_130 || this.unitCards [pID, unitIndex_130].TribeID == tribeID_130_2) {
							plusCount_130++;
						}
					}

					addCount_130 += (short)plusCount_130;

					// フロントユニットを変動
					this.changeAbirityPoint (pID, this.battleUnitCards [pID, POSITION_ID_FRONT].Index, addCount_130);

					baos.write (APP_EFFECT_POSITION [pID] [POSITION_ID_FRONT]);
					// addCount_130 is at least 2, so this pair always carries ID 2.
					baos.write (APP_EFFECT_ID [(0 < addCount_130 ? 2 : 8)]);

					// アプリケーションへ送信
					appLogParam[5][++appLogParamIndex[5]] = addCount_130;

					break;

				case 12:  // 叛逆の灯

					var playerID_135_1 = PLAYER_ID_YOU;
					// Counts units with TribeID 3 or 5 across both players' four unitCards and
					// multiplies the count by one getRandom(50, 50) result. Four matches give four
					// times that result, and zero matches give 0.
					var valueRndMin_135 = 50;
					var valueRndMax_135 = 50;
					short damage_135 = 0;
					short baseDamage_135 = 0;
					var tribeID_135_1 = 3;
					var tribeID_135 = 5;
					var unitCount_135 = 0;

					// 双方の種族番号が3か5のユニット数を数える
					for (var index_135 = 0; index_135 < 2; index_135++) {

						for (var unitIndex_135 = 0; unitIndex_135 < 4; unitIndex_135++) {

							if (this.unitCards [index_135, unitIndex_135].TribeID == tribeID_135_1 || this.unitCards [index_135, unitIndex_135].TribeID == tribeID_135) {
								unitCount_135++;
							}
						}
					}

					// ユニット数×乱数のダメージ
					baseDamage_135 = (short)(unitCount_135 * this.getRandom(valueRndMin_135, valueRndMax_135));

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (playerID_135_1 != PLAYER_ID_ALL && (pID ^ playerID_135_1) != playerIndex)
							continue;

						// 通常補正
						if (card.Type == CARD_TYPE_ID_UNIT) {
							// Here the raw baseDamage_135 is passed each time, so every target is
							// corrected from the same base. Only the last target's result reaches
							// the log.
							damage_135 = this.specialDamageHitPoint(playerIndex, baseDamage_135);

						} else if (card.Type == CARD_TYPE_ID_SP) {
							damage_135 = this.spDamageHitPoint(playerIndex, baseDamage_135);

						} else if (card.Type == CARD_TYPE_ID_BOOSTER) {
							damage_135 = this.boosterDamageHitPoint(playerIndex, baseDamage_135);

						}

						// One damage pair is written per targeted player, using slot 3 and effect
						// ID 10.
						baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
						baos.write (APP_EFFECT_ID [10]);

					}

					// アプリケーションへ送信
					appLogParam[4][++appLogParamIndex[4]] = damage_135;

					break;

				case 13:	// 怒りの代償

					// Targets the player that PLAYER_ID_YOU resolves to and checks only its two
					// battle slots.
					var playerId_141 = PLAYER_ID_YOU;
					var lvl_141 = 10;
					short newAP_141 = 0;

					for (short pindx_141 = 0; pindx_141 < 2; pindx_141++) {

						// 位置プレーヤーが一致した場合のみ
						if (playerId_141 != PLAYER_ID_ALL && (pID ^ playerId_141) != pindx_141)
							continue;

						// フロント又はリアユニットが士気10以下の場合
						for (var unitIndex_141 = 0; unitIndex_141 < 2; unitIndex_141++) {

							// Units whose NeedAP is -1 are excluded. Matching units have their
							// morale replaced with newAP_141, which is 0, rather than changed by
							// it.
							if (this.battleUnitCards[pindx_141, unitIndex_141].NeedAP != -1 && this.battleUnitCards[pindx_141, unitIndex_141].AP <= lvl_141) {

								this.changeAbirityPointReplace (pindx_141, this.battleUnitCards [pindx_141, unitIndex_141].Index, newAP_141);
								baos.write (APP_EFFECT_POSITION [pindx_141] [unitIndex_141]);
								// With newAP_141 at 0 and lvl_141 at 10, this always selects the
								// decrease code 8.
								baos.write (APP_EFFECT_ID [(lvl_141 < newAP_141 ? 2 : 8)]);

							}

						}
					}

					// Row 5 logs newAP_141, which is 0, exactly once, even when no unit was
					// replaced.
					appLogParam[5][++appLogParamIndex[5]] = newAP_141;
					break;

				}
			}

			break;

		// Runs the same thirteen fixed operator effects as under 162, but keyed on pID's own SP
		// card in column 0 of spCard. There is no btIsUseSPCardArray check, and the result is set
		// to true after the effect rather than before it.
		case 166:	// オペレーター効果の強化

			// Targets, stream pairs and appLogParam rows match the 162 versions case by case. A
			// change made to one copy must also be made to the other.
			switch (this.spCard [pID, 0].Identification) {
			
				case 1:  // 咆哮

					var focusPlayerID_105 = PLAYER_ID_MY;
					var focusPositionID_105 = POSITION_ID_BATTLE;
					// The same +40 attack on both battle units as operator effect 1 under 162,
					// with 40 logged once in row 0.
					short changePoint_105 = 40;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_105 == PLAYER_ID_ALL || (pID ^ focusPlayerID_105) == playerIndex) {

							if (focusPositionID_105 == POSITION_ID_FRONT || focusPositionID_105 == POSITION_ID_REAR) {

								// ポジションが表か裏の場合はそのポジションにユニットがいたら対象
								this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, focusPositionID_105].Index, changePoint_105);

								// コアエフェクトのセット
								this.setSpecialEfficacy (
									new int[] {
										pID,
										card.Type,
										card.Index
									},
									card.Name,
									card.SpecialName,
									card.Type + "-" + Integer.toHexstring(card.Identification),
									new short[] {
										1,
										0,
										(short)(CONDITIONAL_TYPE_NONE | 2),
										changePoint_105,
										playerIndex,
										this.battleUnitCards [playerIndex, focusPositionID_105].Index
									}
								);

								baos.write (APP_EFFECT_POSITION [playerIndex] [focusPositionID_105]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

							} else if (focusPositionID_105 == POSITION_ID_BATTLE) {

								// ポジションが指定されていない場合はどちらのポジションにユニット抜きたら対象
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_105);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_105,
											playerIndex,
											this.battleUnitCards [playerIndex, positionIndex].Index
										}
									);

									baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
									baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

								}

							} else if (focusPositionID_105 == POSITION_ID_RESERVE) {

								// 待機ユニットの場合
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.reserveUnitCards [playerIndex, positionIndex].Index, changePoint_105);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_105,
											playerIndex,
											this.reserveUnitCards [playerIndex, positionIndex].Index
										}
									);

								}

							} else if (focusPositionID_105 == POSITION_ID_ALL) {

								// フィールドにある全ユニット
								for (short indexU = 0; indexU < 4; indexU++) {

									this.changeAttackPower (playerIndex, indexU, changePoint_105);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_105,
											playerIndex,
											indexU
										}
									);

								}

								baos.write (APP_EFFECT_POSITION [playerIndex] [0]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

								baos.write (APP_EFFECT_POSITION [playerIndex] [1]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_105 ? 0 : 6)]);

							}
						}
					}

					// アプリケーションへ送信
					appLogParam[0][++appLogParamIndex[0]] = changePoint_105;

					break;

				case 2:  // 破竹

					var focusPlayerID_107 = PLAYER_ID_MY;
					// Reduces btRedDamage to 25 percent with integer division, exactly as under
					// 162.
					var changePoint_107 = 25;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_107 == PLAYER_ID_ALL || (pID ^ focusPlayerID_107) == playerIndex) {

							btRedDamage [playerIndex] = (short)(btRedDamage [playerIndex] * changePoint_107 / 100);

							baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
							baos.write (APP_EFFECT_ID [5]);

						}
					}

					break;

				case 3:  // 哀の雨

					// Five dice, an extra die only when the roll falls below probability_108, and
					// a multiplier of 10; the corrected result goes to row 4.
					var effectCount_108_1 = 5;
					var focusPlayerID_108 = PLAYER_ID_YOU;
					var changePoint_108 = 10;
					var probability_108 = 0;

					var additionalCount_108 = (short)(effectCount_108_1 + ((short)(this.getRandom (0, 99) < probability_108 ? 1 : 0)));

					short specialDamagePoint_108 = 0;

					// 指定回数振って加算
					for (int count = 0; count < additionalCount_108; count++) {
						specialDamagePoint_108 += (short)this.getRandom(1, 6);
					}

					// 変動値 乗算
					specialDamagePoint_108 *= (short)changePoint_108;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_108 == PLAYER_ID_ALL || (pID ^ focusPlayerID_108) == playerIndex) {

							// 通常補正
							if (card.Type == CARD_TYPE_ID_UNIT) {

								specialDamagePoint_108 = specialDamageHitPoint (playerIndex, specialDamagePoint_108);

							} else if (card.Type == CARD_TYPE_ID_SP) {

								specialDamagePoint_108 = spDamageHitPoint (playerIndex, specialDamagePoint_108);

							} else if (card.Type == CARD_TYPE_ID_BOOSTER) {

								specialDamagePoint_108 = boosterDamageHitPoint (playerIndex, specialDamagePoint_108);

							}

							baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
							baos.write (APP_EFFECT_ID [10]);

						}
					}

					// アプリケーションへ送信
					appLogParam[4][++appLogParamIndex[4]] = specialDamagePoint_108;

					break;

				case 4:  // 攻撃時トリガー

					// Queues the value-25 attack trigger and sets the trigger log, with no stream
					// pair or appLogParam entry.
					var focusPlayerID_4 = PLAYER_ID_YOU;
					var effectValue_4 = PLAYER_ID_YOU;
					short changePoint_4 = 25;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_4 == PLAYER_ID_MY_OR_YOU || (pID ^ focusPlayerID_4) == playerIndex) {

							if (effectValue_4 != PLAYER_ID_ALL) {

								// 対象が指定されている場合は指定の対象にトリガーを発動
								btSpecialTriggerAttack [playerIndex].Add (new short[] {
									btLogID,
									32767,
									9,
									(short)(pID ^ effectValue_4),
									changePoint_4,
									pID,
									card.Index,
									card.Type
								});

							} else {

								// 対象が指定されていない場合は双方にトリガーを発動
								btSpecialTriggerAttack [playerIndex].Add (new short[] {
									btLogID,
									32767,
									9,
									PLAYER_ID_USER,
									changePoint_4,
									pID,
									card.Index,
									card.Type
								});
								btSpecialTriggerAttack [playerIndex].Add (new short[] {
									btLogID,
									32767,
									9,
									PLAYER_ID_CPU,
									changePoint_4,
									pID,
									card.Index,
									card.Type
								});

							}
						}
					}

					// トリガー発動ログの設定
					this.setTriggerLog (focusPlayerID_4 == PLAYER_ID_USER || focusPlayerID_4 == PLAYER_ID_CPU ? focusPlayerID_4 : pID, pID, 32767, card);

					break;

				case 5:  // 鼓舞

					var focusPlayerID_109 = PLAYER_ID_MY;
					// changeCriticalDice with 5; a nonzero result writes the slot 6 pair, and the
					// last result is logged in row 1.
					short changePoint_109 = 5;
					sbyte changeCount_109 = 0;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_109 == PLAYER_ID_ALL || (pID ^ focusPlayerID_109) == playerIndex) {

							setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring (card.Identification),
								new short[] {
									1,
									1,
									(short)(CONDITIONAL_TYPE_NONE | 1),
									changePoint_109,
									playerIndex
								}
							);

							changeCount_109 = (sbyte)changeCriticalDice (playerIndex, changePoint_109);

							if (changeCount_109 != 0) {

								baos.write (APP_EFFECT_POSITION [playerIndex] [6]);
								baos.write (APP_EFFECT_ID [(0 < changeCount_109 ? 3 : 9)]);

							}

							isUseCardSpecial |= !(changeCount_109 == 0);

						}
					}

					// アプリケーションへ送信
					appLogParam[1][++appLogParamIndex[1]] = changeCount_109;

					break;

				case 6:  // 電子の世界

					var focusPlayerID_110 = PLAYER_ID_MY;
					// The morale change equals nowTurnNum for both battle units of the resolved
					// player, logged in row 5.
					var changePoint_110 = nowTurnNum;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_110 == PLAYER_ID_ALL || (pID ^ focusPlayerID_110) == playerIndex) {

							for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

								// ターン経過回数分の士気を変化
								this.changeAbirityPoint (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_110);

								baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_110 ? 2 : 8)]);

							}
						}
					}

					// アプリケーションへ送信
					appLogParam[5][++appLogParamIndex[5]] = changePoint_110;

					break;

				case 7:  // 英雄より

					var focusPlayerID_113 = PLAYER_ID_MY;
					// Adds 30 to btAddAttackPower with a slot 5 pair, logged in row 0.
					short changePoint_113 = 30;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if ((pID ^ focusPlayerID_113) == playerIndex) {

							// 戦闘開始時攻撃力加算
							btAddAttackPower[playerIndex] += changePoint_113;

							// コアエフェクトのセット
							this.setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring (card.Identification),
								new short[] {
									32767,
									1,
									(short)(CONDITIONAL_TYPE_NONE | 6),
									changePoint_113,
									playerIndex
								}
							);

							baos.write (APP_EFFECT_POSITION [playerIndex][5]);
							baos.write (APP_EFFECT_ID [(0 < changePoint_113 ? 0 : 6)]);

						}
					}

					// アプリケーションへ送信
					appLogParam[0][++appLogParamIndex[0]] = changePoint_113;

					break;

				case 8:  // 氷天万里の恵み

					var focusPlayerID_114 = PLAYER_ID_MY;
					// Adds 4 to btSpeed with a slot 6 pair, logged in row 6.
					short changePoint_114 = 4;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_114 == PLAYER_ID_ALL || (pID ^ focusPlayerID_114) == playerIndex) {

							// 戦闘開始時速さ変動
							btSpeed[playerIndex] += changePoint_114;

							this.setSpecialEfficacy (
								new int[] {
									pID,
									card.Type,
									card.Index
								},
								card.Name,
								card.SpecialName,
								card.Type + "-" + Integer.toHexstring (card.Identification),
								new short[] {
									32767,
									1,
									(short)(CONDITIONAL_TYPE_NONE | 16),
									changePoint_114,
									playerIndex
								}
							);

							baos.write (APP_EFFECT_POSITION [playerIndex][6]);
							baos.write (APP_EFFECT_ID [(0 < changePoint_114 ? 1 : 7)]);

						}
					}

					// アプリケーションへ送信
					appLogParam[6][++appLogParamIndex[6]] = changePoint_114;

					break;

				case 9:	// 英雄覚醒

					var focusPlayerID_115 = PLAYER_ID_MY;
					var focusPlayerID_115_2 = PLAYER_ID_MY;
					var positionID_115 = POSITION_ID_FRONT;

					// The HP of the last matching player chooses the front-unit bonus from the
					// table below; with 0 HP no row matches and the bonus is 0.
					var lp_115 = 0;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						if (focusPlayerID_115 != PLAYER_ID_ALL && focusPlayerID_115 != PLAYER_ID_MY_OR_YOU && (pID ^ focusPlayerID_115) != playerIndex) {
							continue;
						}

						lp_115 = this.getNowHP (playerIndex);
					
					}

					// LPで分岐
					var lpArray_115 = new short[][] {
					
						new short[] {451, 30}, // 451以上
						new short[] {301, 60}, // 300
						new short[] {201, 75}, // 200
						new short[] {151, 90}, // 150
						new short[] {101, 110}, // 100
						new short[] {1, 130}  // 0
					
					};

					short changePoint_115 = 0;

					// First row whose threshold is at most lp_115 wins; for example, 210 HP gives
					// 75.
					for (var lpIndex_115 = 0; lpIndex_115 < lpArray_115.Length; lpIndex_115++) {
					
						if (lpArray_115 [lpIndex_115][0] <= lp_115) {

							changePoint_115 = lpArray_115 [lpIndex_115][1];
							break;

						}
					
					}

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (focusPlayerID_115_2 == PLAYER_ID_ALL || (pID ^ focusPlayerID_115_2) == playerIndex) {

							if (positionID_115 == POSITION_ID_FRONT || positionID_115 == POSITION_ID_REAR) {

								// ポジションが表か裏の場合はそのポジションにユニットがいたら対象
								this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionID_115].Index, changePoint_115);

								// コアエフェクトのセット
								this.setSpecialEfficacy (
									new int[] {
										pID,
										card.Type,
										card.Index
									},
									card.Name,
									card.SpecialName,
									card.Type + "-" + Integer.toHexstring(card.Identification),
									new short[] {
										1,
										0,
										(short)(CONDITIONAL_TYPE_NONE | 2),
										changePoint_115,
										playerIndex,
										this.battleUnitCards [playerIndex, positionID_115].Index
									}
								);

								baos.write (APP_EFFECT_POSITION [playerIndex] [positionID_115]);
								baos.write (APP_EFFECT_ID [(0 < changePoint_115 ? 0 : 6)]);

							} else if (positionID_115 == POSITION_ID_BATTLE) {

								// ポジションが指定されていない場合はどちらのポジションにユニット抜きたら対象
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.battleUnitCards [playerIndex, positionIndex].Index, changePoint_115);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_115,
											playerIndex,
											this.battleUnitCards [playerIndex, positionIndex].Index
										}
									);

									baos.write (APP_EFFECT_POSITION [playerIndex] [positionIndex]);
									baos.write (APP_EFFECT_ID [(0 < changePoint_115 ? 0 : 6)]);

								}

							} else if (positionID_115 == POSITION_ID_RESERVE) {

								// 待機ユニットの場合
								for (short positionIndex = 0; positionIndex < 2; positionIndex++) {

									this.changeAttackPower (playerIndex, this.reserveUnitCards [playerIndex, positionIndex].Index, changePoint_115);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_115,
											playerIndex,
											this.reserveUnitCards [playerIndex, positionIndex].Index
										}
									);

								}

							} else if (positionID_115 == POSITION_ID_ALL) {

								// フィールドにある全ユニット
								for (short indexU = 0; indexU < 4; indexU++) {

									this.changeAttackPower (playerIndex, indexU, changePoint_115);

									// コアエフェクトのセット
									this.setSpecialEfficacy (
										new int[] {
											pID,
											card.Type,
											card.Index
										},
										card.Name,
										card.SpecialName,
										card.Type + "-" + Integer.toHexstring(card.Identification),
										new short[] {
											1,
											0,
											(short)(CONDITIONAL_TYPE_NONE | 2),
											changePoint_115,
											playerIndex,
											indexU
										}
									);

									// 表か裏のポジションにいるユニットのみ演出
									if (this.unitCards [playerIndex, indexU].PositionID == POSITION_ID_FRONT || this.unitCards [playerIndex, indexU].PositionID == POSITION_ID_REAR) {

										baos.write (APP_EFFECT_POSITION [playerIndex] [this.unitCards [playerIndex, indexU].PositionID]);
										baos.write (APP_EFFECT_ID [(0 < changePoint_115 ? 0 : 6)]);

									}

								}

							}

						}
					}

					// アプリケーションへ送信
					appLogParam[0][++appLogParamIndex[0]] = changePoint_115;

					break;

				case 10:  // 竜勢

					var playerID_127 = PLAYER_ID_MY_OR_YOU;
					var triggerID_127 = (short)(CONDITIONAL_TYPE_NONE | EFFICACY_TYPE_DAMAGE_DICE);
					var effectValue_127 = PLAYER_ID_YOU;
					// Damage-dice records for both players with base count 15, followed by one
					// trigger log for pID.
					short baseCount_127 = 15;

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (playerID_127 == PLAYER_ID_MY_OR_YOU || (pID ^ playerID_127) == playerIndex) {

							// ダイスログをセットする
							btSpecialTriggerSpecial [playerIndex].Add (new short[] {
								btLogID,
								1,
								triggerID_127,
								(short)(effectValue_127 == PLAYER_ID_ALL ? playerIndex : (pID ^ effectValue_127)),
								1,
								baseCount_127,
								pID,
								card.Index,
								card.Type
							});

						}
					}

					// トリガー発動ログの設定
					this.setTriggerLog (pID, pID, 1, card);

					break;

				case 11:  // 指揮力

					// 2 plus the number of pID's units with TribeID 0 or 1, applied to the front
					// battle unit's morale.
					short addCount_130 = 2;
					var tribeID_130 = 0;
					var tribeID_130_2 = 1;
					var plusCount_130 = 0;

					// 種族番号が0か1のユニット数を数える
					for (var unitIndex_130 = 0; unitIndex_130 < 4; unitIndex_130++) {

						if (this.unitCards [pID, unitIndex_130].TribeID == tribeID_130 || this.unitCards [pID, unitIndex_130].TribeID == tribeID_130_2) {
							plusCount_130++;
						}
					}

					addCount_130 += (short)plusCount_130;

					// フロントユニットを変動
					this.changeAbirityPoint (pID, this.battleUnitCards [pID, POSITION_ID_FRONT].Index, addCount_130);

					baos.write (APP_EFFECT_POSITION [pID] [POSITION_ID_FRONT]);
					baos.write (APP_EFFECT_ID [(0 < addCount_130 ? 2 : 8)]);

					// アプリケーションへ送信
					appLogParam[5][++appLogParamIndex[5]] = addCount_130;

					break;

				case 12:  // 叛逆の灯

					var playerID_135_1 = PLAYER_ID_YOU;
					var valueRndMin_135 = 50;
					var valueRndMax_135 = 50;
					short damage_135 = 0;
					// Units with TribeID 3 or 5 on both sides multiply one getRandom(50, 50)
					// result; each target is corrected from that same base.
					short baseDamage_135 = 0;
					var tribeID_135_1 = 3;
					var tribeID_135 = 5;
					var unitCount_135 = 0;

					// 双方の種族番号が3か5のユニット数を数える
					for (var index_135 = 0; index_135 < 2; index_135++) {

						for (var unitIndex_135 = 0; unitIndex_135 < 4; unitIndex_135++) {

							if (this.unitCards [index_135, unitIndex_135].TribeID == tribeID_135_1 || this.unitCards [index_135, unitIndex_135].TribeID == tribeID_135) {
								unitCount_135++;
							}
						}
					}

					// ユニット数×乱数のダメージ
					baseDamage_135 = (short)(unitCount_135 * this.getRandom(valueRndMin_135, valueRndMax_135));

					for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

						// 位置プレーヤーが一致した場合のみ
						if (playerID_135_1 != PLAYER_ID_ALL && (pID ^ playerID_135_1) != playerIndex)
							continue;

						// 通常補正
						if (card.Type == CARD_TYPE_ID_UNIT) {
							// Here the raw baseDamage_135 is passed each time, so every target is
							// corrected from the same base. Only the last target's result reaches
							// the log.
							damage_135 = this.specialDamageHitPoint(playerIndex, baseDamage_135);

						} else if (card.Type == CARD_TYPE_ID_SP) {
							damage_135 = this.spDamageHitPoint(playerIndex, baseDamage_135);

						} else if (card.Type == CARD_TYPE_ID_BOOSTER) {
							damage_135 = this.boosterDamageHitPoint(playerIndex, baseDamage_135);

						}

						baos.write (APP_EFFECT_POSITION [playerIndex] [3]);
						baos.write (APP_EFFECT_ID [10]);

					}

					// アプリケーションへ送信
					appLogParam[4][++appLogParamIndex[4]] = damage_135;

					break;

				case 13:	// 怒りの代償

					var playerId_141 = PLAYER_ID_YOU;
					var lvl_141 = 10;
					short newAP_141 = 0;

					for (short pindx_141 = 0; pindx_141 < 2; pindx_141++) {

						// 位置プレーヤーが一致した場合のみ
						if (playerId_141 != PLAYER_ID_ALL && (pID ^ playerId_141) != pindx_141)
							continue;

						// フロント又はリアユニットが士気10以下の場合
						for (var unitIndex_141 = 0; unitIndex_141 < 2; unitIndex_141++) {

							// Units whose NeedAP is -1 are excluded. Matching units have their
							// morale replaced with newAP_141, which is 0, rather than changed by
							// it.
							if (this.battleUnitCards[pindx_141, unitIndex_141].NeedAP != -1 && this.battleUnitCards[pindx_141, unitIndex_141].AP <= lvl_141) {

								this.changeAbirityPointReplace (pindx_141, this.battleUnitCards [pindx_141, unitIndex_141].Index, newAP_141);
								baos.write (APP_EFFECT_POSITION [pindx_141] [unitIndex_141]);
								// With newAP_141 at 0 and lvl_141 at 10, this always selects the
								// decrease code 8.
								baos.write (APP_EFFECT_ID [(lvl_141 < newAP_141 ? 2 : 8)]);

							}

						}
					}

					// Logs 0 in row 5 once, whether or not any unit's morale was replaced.
					appLogParam[5][++appLogParamIndex[5]] = newAP_141;
					break;
			}

			// Always reached after the inner switch, so ID 166 returns true even when the SP
			// card's Identification matched no case.
			isUseCardSpecial = true;
			break;

		case 170:	// ダメージ発動アビリティ不可

			// Index 0 is the relative target player, and index 1 is carried into the attack-power
			// record below.
			var playerID_170 = specialEfficacyParam [0];
			var turnNum_170 = specialEfficacyParam [1];

			// 対象プレーヤー分実行
			for (short playerIndex = 0; playerIndex < 2; playerIndex++) {

				// 指定したプレーヤーのみ
				if (playerID_170 == PLAYER_ID_ALL || (pID ^ playerID_170) == playerIndex) {

					// 対象プレーヤーのバトルユニットが対象
					for (short unitIndex = 0; unitIndex < 2; unitIndex++) {

						// The not-attack record has five fields and no value field, so playerIndex
						// sits in the fourth field here. In the attack-power record that follows,
						// turnNum_170 takes that position and every later field shifts by one.
						this.setSpecialEfficacy (
							new int[] {
								pID,
								card.Type,
								card.Index
							},
							card.Name,
							card.SpecialName,
							card.Type + "-" + Integer.toHexstring(card.Identification),
							new short[] {
								-1,
								0,
								(short)(CONDITIONAL_TYPE_NONE | EFFICACY_TYPE_ADD_NOT_ATTACK),
								playerIndex,
								this.battleUnitCards [playerIndex, unitIndex].Index
							}
						);

						// turnNum_170 fills the fourth field, where the other attack-power records
						// in this method hold the change amount. Both records are added for each
						// battle slot of every targeted player.
						this.setSpecialEfficacy (
							new int[] {
								pID,
								card.Type,
								card.Index
							},
							card.Name,
							card.SpecialName,
							card.Type + "-" + Integer.toHexstring(card.Identification),
							new short[] {
								-1,
								0,
								(short)(CONDITIONAL_TYPE_NONE | EFFICACY_TYPE_CHANGE_ATTACK_POWER),
								turnNum_170,
								playerIndex,
								this.battleUnitCards [playerIndex, unitIndex].Index
							}
						);

					}

				}
			}

			// 発動エフェクトの再生はしない
			isUseCardSpecial = true;
			// No stream pair and no appLogParam value are written for ID 170; only the efficacy
			// records are added.
			break;

		}

		// False only for an ID that matched no case. Every handled ID has already set this to
		// true.
		return isUseCardSpecial;
	}

	#endregion
}
