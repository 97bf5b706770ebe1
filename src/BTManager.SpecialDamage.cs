/*
 * Resolves card effects that deal damage, overwrite hit points or queue delayed triggers during a
 * battle, and holds the HP helpers those effects call. useCardSpecialSubDamage picks a case by
 * effect ID and reads that effect's parameter array. It turns each relative target code into
 * player index 0 or 1 with pID XOR target. For each hit it calls specialDamageHitPoint,
 * spDamageHitPoint or boosterDamageHitPoint according to the card type. Trigger cases only queue
 * short arrays on the btSpecialTrigger lists and call setTriggerLog. The helpers share paramHP,
 * the damage tallies, btTriggerDamageOrder and the skill 20 state with the rest of the class.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public partial class BTManager : MonoBehaviour {
    /// <summary>
    /// Returns true only when the effect actually took place. An ID with no case falls through the
    /// switch, so it writes nothing and returns false. appLogParamIndex[4] must hold the last used
    /// slot of appLogParam[4], because each logging case pre-increments it before writing. Every
    /// player a case acts on adds two bytes to baos, a position byte and an effect byte.
    /// </summary>
    private bool useCardSpecialSubDamage(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam) {
        bool isUse = false;

         int i;

        switch (specialEfficacyID) {

        // スキルダメージ(全体、自分から)
        case 62:
            // Damage equals the summed HP of the players chosen by the second parameter, divided
            // by the third; the first parameter chooses who takes it.
            short targetPID3 = specialEfficacyParam[0];
            short targetPID4 = specialEfficacyParam[1];
            short subDamage2 = 0;
            // A player is counted when the code is PLAYER_ID_ALL or pID XOR code equals that
            // index. Example: both counted with HP 300 and 200 and a divisor of 5 gives 500 / 5 =
            // 100 damage.
            for (i=0; i<2; i++) {
                if (targetPID4 != PLAYER_ID_ALL && (pID ^ targetPID4) != i) {
                    continue;
                }
                subDamage2 += paramHP[i];
            }
            // A divisor of 0 throws DivideByZeroException here, since this is integer division.
            subDamage2 /= specialEfficacyParam[2];

            for (short pin=0; pin<2; pin++) {
                if (targetPID3 != PLAYER_ID_ALL && (pID ^ targetPID3) != pin) {
                    continue;
                }
                if (card.Type == CARD_TYPE_ID_UNIT) {
                    // The result is stored back into subDamage2, so when both players are hit, the
                    // second player's input is the amount the first call returned after its
                    // modifiers and defence.
                    subDamage2 = specialDamageHitPoint(pin, subDamage2);
                } else if (card.Type == CARD_TYPE_ID_SP) {
                   subDamage2 = spDamageHitPoint(pin, subDamage2);
                } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                   subDamage2 = boosterDamageHitPoint(pin, subDamage2);
                }

                // Each affected player gets its own pair of bytes, so hitting both players writes
                // four bytes.
                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            // Only the last computed amount is logged, even when two players were hit.
            appLogParam[4][++appLogParamIndex[4]] = subDamage2;            

            isUse = true;
            break;

        // クリティカルトリガー
        case 63:

            short targetPID10 = specialEfficacyParam[0];
            short targetPID11 = specialEfficacyParam[1];
            short triggerDamage9 = specialEfficacyParam[2];

            // PLAYER_ID_MY_OR_YOU places the trigger on both players' lists; any other code places
            // it only on the list of pID XOR code.
            for (i=0; i<2; i++) {
                if (targetPID10 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPID10) != i) {
                    continue;
                }
                if (targetPID11 != PLAYER_ID_ALL) {
                    // Each entry holds the log ID, 1, 9, the absolute player the trigger acts on,
                    // the damage, the owner, and the card's index and type, in that order.
                    btSpecialTriggerCritical[i].Add(new short[]{btLogID, 1, 9, (short)(pID ^ targetPID11), triggerDamage9, pID, card.Index, card.Type});
                } else {
                    // With PLAYER_ID_ALL the trigger is split into two entries, one aimed at each
                    // player ID.
                    btSpecialTriggerCritical[i].Add(new short[]{btLogID, 1, 9, PLAYER_ID_USER, triggerDamage9, pID, card.Index, card.Type});
                    btSpecialTriggerCritical[i].Add(new short[]{btLogID, 1, 9, PLAYER_ID_CPU, triggerDamage9, pID, card.Index, card.Type});
                }
            }

            // The trigger log goes to the first parameter when it is PLAYER_ID_USER or
            // PLAYER_ID_CPU; every other code logs it under the card's owner.
            setTriggerLog(targetPID10 == PLAYER_ID_USER || targetPID10 == PLAYER_ID_CPU ? targetPID10 : pID, pID, 1, card);

            isUse = true;
            break;

        // スキルダメージ(攻撃ごと/攻撃フェイズごと/1ターンごと/スキル使用ごと/討伐数ごと/AP分/最終パワー分1/全パワー)
        case 64:
        case 65:
        case 66:
        case 67:
        case 68:
        case 69:
        case 70:
        case 71:
            // Cases 64 to 71 only differ in how the base amount is computed; all of them then hit
            // the players chosen by the first parameter.
            short targetPID = specialEfficacyParam[0];
            short subDamage = 0; // ダメージ(初期値"0"
            short subDamage4 = 0;

            switch (specialEfficacyID) {
            case 64:
                // Example: on turn 3 with a multiplier of 10, (3 - 1) * 10 = 20 damage. On turn 1
                // this is 0. The short cast wraps any product above 32767.
                subDamage = (short)((nowTurnNum - 1) * specialEfficacyParam[1]);
                break;
            case 65:
                // Cases 65 and 69 read AP through a cast to UnitCardStruct, so they depend on card
                // being a unit card.
                subDamage = (short)(((UnitCardStruct)card).AP * specialEfficacyParam[1] + specialEfficacyParam[2]);
                break;
            case 66:
                subDamage = specialEfficacyParam[1];
                break;
            case 67:
                subDamage = (short)(nowTurnNum * specialEfficacyParam[1]);
                break;
            case 68:
                subDamage = (short)(card.SpecialUseNum * specialEfficacyParam[1]);
                break;
            case 69:
                subDamage = (short)(((UnitCardStruct)card).AP * specialEfficacyParam[1]);
                break;
            case 70:
                // calcNowPower gives the card's current power. Case 70 scales it by the second
                // parameter, and case 71 uses it as it is.
                subDamage = (short)(calcNowPower(pID, card.Index) * specialEfficacyParam[1]);
                break;
            case 71:
                 subDamage = calcNowPower(pID, card.Index);
                break;
            }

            // Unlike case 62, subDamage is never overwritten here, so each targeted player
            // receives the same base amount and subDamage4 keeps only the latest result.
            for (short pin=0; pin<2; pin++) {
                if (targetPID != PLAYER_ID_ALL && (pID ^ targetPID) != pin) {
                    continue;
                }
                if (card.Type == CARD_TYPE_ID_UNIT) {
                    subDamage4 = specialDamageHitPoint(pin, subDamage);
                } else if (card.Type == CARD_TYPE_ID_SP) {
                    subDamage4 = spDamageHitPoint(pin, subDamage);
                } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                    subDamage4 = boosterDamageHitPoint(pin, subDamage);
                }

                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            // Logs the last player's result, or 0 when the target code matched neither player.
            appLogParam[4][++appLogParamIndex[4]] = subDamage4;            

            isUse = true;
            break;

        // 必殺トリガー
        case 72:

            short targetPID15 = specialEfficacyParam[0];
            short targetPID16 = specialEfficacyParam[1];
            short triggerDamage15 = specialEfficacyParam[2];

            for (i=0; i<2; i++) {
                if (targetPID15 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPID15) != i) {
                    continue;
                }
                if (targetPID16 != PLAYER_ID_ALL) {
                    // Same as case 63, except the entry goes to btSpecialTriggerAttack and its
                    // second slot is 32767 instead of 1.
                    btSpecialTriggerAttack[i].Add(new short[]{btLogID, 32767, 9, (short)(pID ^ targetPID16), triggerDamage15, pID, card.Index, card.Type});
                } else {
                    btSpecialTriggerAttack[i].Add(new short[]{btLogID, 32767, 9, PLAYER_ID_USER, triggerDamage15, pID, card.Index, card.Type});
                    btSpecialTriggerAttack[i].Add(new short[]{btLogID, 32767, 9, PLAYER_ID_CPU, triggerDamage15, pID, card.Index, card.Type});
                }
            }

            setTriggerLog(targetPID15 == PLAYER_ID_USER || targetPID15 == PLAYER_ID_CPU ? targetPID15 : pID, pID, 32767, card);

            isUse = true;
            break;

        // ダメ押しトリガー
        case 73:

            short targetPID17 = specialEfficacyParam[0];
            short targetPID18 = specialEfficacyParam[1];
            short triggerDamage17 = specialEfficacyParam[2];

            for (i=0; i<2; i++) {
                if (targetPID17 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPID17) != i) {
                    continue;
                }
                if (targetPID18 != PLAYER_ID_ALL) {
                    // Same as case 63, except the entry goes to btSpecialTriggerDamage.
                    btSpecialTriggerDamage[i].Add(new short[]{btLogID, 1, 9, (short)(pID ^ targetPID18), triggerDamage17, pID, card.Index, card.Type});
                } else {
                    btSpecialTriggerDamage[i].Add(new short[]{btLogID, 1, 9, PLAYER_ID_USER, triggerDamage17, pID, card.Index, card.Type});
                    btSpecialTriggerDamage[i].Add(new short[]{btLogID, 1, 9, PLAYER_ID_CPU, triggerDamage17, pID, card.Index, card.Type});
                }
            }

            setTriggerLog(targetPID17 == PLAYER_ID_USER || targetPID17 == PLAYER_ID_CPU ? targetPID17 : pID, pID, 1, card);

            isUse = true;
            break;

        // ダイス値
        case 74:
            short times = specialEfficacyParam[0];
            short targetPID12 = specialEfficacyParam[1];
            short subDamage12 = 0;
            // Rolls getRandom(1, 6) once per count and then scales the total. Example: two rolls
            // of 3 and 5 sum to 8, and a multiplier of 4 makes 32. A count of 0 or less leaves the
            // damage at 0.
            for (i=0; i<times; i++) {
                subDamage12 += (short)getRandom(1, 6);
            }
            subDamage12 *= specialEfficacyParam[2];

            for (short pin=0; pin<2; pin++) {
                if (targetPID12 != PLAYER_ID_ALL && (pID ^ targetPID12) != pin) {
                    continue;
                }
                if (card.Type == CARD_TYPE_ID_UNIT) {
                    // As in case 62, the amount is carried over, so a second target receives the
                    // first target's reduced result.
                    subDamage12 = specialDamageHitPoint(pin, subDamage12);
                } else if (card.Type == CARD_TYPE_ID_SP) {
                   subDamage12 = spDamageHitPoint(pin, subDamage12);
                } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                   subDamage12 = boosterDamageHitPoint(pin, subDamage12);
                }

                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            appLogParam[4][++appLogParamIndex[4]] = subDamage12;            
            isUse = true;
            break;

        // バランスタイミング
        case 75:
        case 76:
            short times2 = specialEfficacyParam[0];
            short targetPID20 = specialEfficacyParam[1];
            short subDamage15 = specialEfficacyParam[2];

            // Up to times2 rolls are made, and the first success ends the loop. If no roll
            // succeeds there is no damage and isUse stays false.
            for (i=0; i<times2; i++) {
                // Case 75 succeeds when getRandom(0, 5) is odd, and case 76 succeeds when it is
                // even.
                if ((specialEfficacyID == 75 && (getRandom(0, 5) & 1) != 0) // 成功
                 || (specialEfficacyID == 76 && (getRandom(0, 5) & 1) == 0)) { // 失敗
                    for (short pin=0; pin<2; pin++) {
                        if (targetPID20 != PLAYER_ID_ALL && (pID ^ targetPID20) != pin) {
                            continue;
                        }
                        if (card.Type == CARD_TYPE_ID_UNIT) {
                            subDamage15 = specialDamageHitPoint(pin, subDamage15);
                        } else if (card.Type == CARD_TYPE_ID_SP) {
                            subDamage15 = spDamageHitPoint(pin, subDamage15);
                        } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                            subDamage15 = boosterDamageHitPoint(pin, subDamage15);
                        }

                        baos.write(APP_EFFECT_POSITION[pin][3]);
                        baos.write(APP_EFFECT_ID[10]);
                    }

                    isUse = true;
                    break;
                }
            }
            // The log is written whether or not a roll succeeded. After a failure it holds the
            // unchanged third parameter.
            appLogParam[4][++appLogParamIndex[4]] = subDamage15;
            break;

        // 変動タイミング
        case 77:

            short times3 = specialEfficacyParam[0];
            short targetPIDS0 = specialEfficacyParam[1];
            short targetPIDS1 = specialEfficacyParam[2];
            short subDamage15M2 = specialEfficacyParam[3];
            short subDamage15M3 = specialEfficacyParam[4];

            // Both branches end in break, so at most one roll is made no matter how large times3
            // is.
            for (i=0; i<times3; i++) {
                // An even roll sends the fifth parameter to the players chosen by the third; an
                // odd roll sends the fourth parameter to the players chosen by the second.
                if ((getRandom(0, 5) & 1) == 0) { // 成功
                    for (short pin=0; pin<2; pin++) {
                        if (targetPIDS1 != PLAYER_ID_ALL && (pID ^ targetPIDS1) != pin) {
                            continue;
                        }
                        if (card.Type == CARD_TYPE_ID_UNIT) {
                            subDamage15M3 = specialDamageHitPoint(pin, subDamage15M3);
                        } else if (card.Type == CARD_TYPE_ID_SP) {
                            subDamage15M3 = spDamageHitPoint(pin, subDamage15M3);
                        } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                            subDamage15M3 = boosterDamageHitPoint(pin, subDamage15M3);
                        }

                        baos.write(APP_EFFECT_POSITION[pin][3]);
                        baos.write(APP_EFFECT_ID[10]);
                    }

                    appLogParam[4][++appLogParamIndex[4]] = subDamage15M3;
                    break;
                }
                for (short pin=0; pin<2; pin++) {
                    if (targetPIDS0 != PLAYER_ID_ALL && (pID ^ targetPIDS0) != pin) {
                        continue;
                    }
                    if (card.Type == CARD_TYPE_ID_UNIT) {
                        subDamage15M2 = specialDamageHitPoint(pin, subDamage15M2);
                    } else if (card.Type == CARD_TYPE_ID_SP) {
                        subDamage15M2 = spDamageHitPoint(pin, subDamage15M2);
                    } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                        subDamage15M2 = boosterDamageHitPoint(pin, subDamage15M2);
                    }

                    baos.write(APP_EFFECT_POSITION[pin][3]);
                    baos.write(APP_EFFECT_ID[10]);
                }

                // Exactly one log value is written when times3 is at least 1. When times3 is 0 or
                // less, nothing is logged, yet the case still reports true.
                appLogParam[4][++appLogParamIndex[4]] = subDamage15M2;
                break;
            }

            isUse = true;
            break;
        // バトルダメトリ
        case 114:

            short targetPID30 = specialEfficacyParam[0];
            short targetPID31 = specialEfficacyParam[1];
            short triggerDamage114 = specialEfficacyParam[2];

            for (i=0; i<2; i++) {
                // Unlike cases 63, 72 and 73, there is no PLAYER_ID_MY_OR_YOU branch here, so only
                // the list of pID XOR the first parameter receives the entry.
                if ((pID ^ targetPID30) != i) {
                    continue;
                }
                if (targetPID31 != PLAYER_ID_ALL) {
                    // The third slot is 10 here, where the other damage triggers use 9.
                    btSpecialTriggerDamage[i].Add(new short[]{btLogID, 1, 10, (short)(pID ^ targetPID31), triggerDamage114, pID, card.Index, card.Type});
                } else {
                    btSpecialTriggerDamage[i].Add(new short[]{btLogID, 1, 10, PLAYER_ID_USER, triggerDamage114, pID, card.Index, card.Type});
                    btSpecialTriggerDamage[i].Add(new short[]{btLogID, 1, 10, PLAYER_ID_CPU, triggerDamage114, pID, card.Index, card.Type});
                }
            }

            setTriggerLog(targetPID30 == PLAYER_ID_USER || targetPID30 == PLAYER_ID_CPU ? targetPID30 : pID, pID, 1, card);

            isUse = true;
            break;





        // スキルD0 生存数
        case 115:
            short baseTimes115 = specialEfficacyParam[0];
            short targetPID41 = specialEfficacyParam[1];
            short subDamage115 = specialEfficacyParam[2];
            short upChance = specialEfficacyParam[3];
            // One extra die is added when getRandom(0, 99) is below upChance. Example: a base of
            // 2, upChance 30 and a roll of 12 give 3 dice; a sum of 11 times a multiplier of 5
            // gives 55.
            short times115 = (short)(baseTimes115 + (short)(getRandom(0, 99) < upChance ? 1 : 0));
            short subDamage116 = 0;
            for (i=0; i<times115; i++) {
                subDamage116 += (short)getRandom(1, 6);
            }
            subDamage116 *= subDamage115;

            for (short pin=0; pin<2; pin++) {
                if (targetPID41 != PLAYER_ID_ALL && (pID ^ targetPID41) != pin) {
                    continue;
                }
                if (card.Type == CARD_TYPE_ID_UNIT) {
                    subDamage116 = specialDamageHitPoint(pin, subDamage116);
                } else if (card.Type == CARD_TYPE_ID_SP) {
                   subDamage116 = spDamageHitPoint(pin, subDamage116);
                } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                   subDamage116 = boosterDamageHitPoint(pin, subDamage116);
                }

                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            appLogParam[4][++appLogParamIndex[4]] = subDamage116;            

            isUse = true;
            break;






        // HP移動
        case 134:

            short targetPID45 = specialEfficacyParam[0];
            short subHitPoint45 = specialEfficacyParam[1];
            short targetPID46 = specialEfficacyParam[2];
            short tribeID45 = specialEfficacyParam[3];

            short subDamage45 = 0;
            // Counts, across all four unit slots of each player chosen by the third parameter, the
            // units whose TribeID equals the fourth parameter.
            for (i=0; i<2; i++) {
                if (targetPID46 != PLAYER_ID_ALL && (pID ^ targetPID46) != i) {
                    continue;
                }

                for (short j=0; j<4; j++) {
                    if (unitCards[i, j].TribeID == tribeID45) {
                        subDamage45++;
                    }
                }
            }

            // Each matching unit grants one roll, and only getRandom(0, 5) == 1 hits. The break
            // after the first hit caps the effect at a single hit. Example: three matches give up
            // to three rolls.
            for (i=0; i<subDamage45; i++) {
                if (getRandom(0, 5) == 1) {
                    for (short pin=0; pin<2; pin++) {
                        if (targetPID45 != PLAYER_ID_ALL && (pID ^ targetPID45) != pin) {
                            continue;
                        }
                        if (card.Type == CARD_TYPE_ID_UNIT) {
                            subHitPoint45 = specialDamageHitPoint(pin, subHitPoint45);
                        } else if (card.Type == CARD_TYPE_ID_SP) {
                            subHitPoint45 = spDamageHitPoint(pin, subHitPoint45);
                        } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                            subHitPoint45 = boosterDamageHitPoint(pin, subHitPoint45);
                        }

                        baos.write(APP_EFFECT_POSITION[pin][3]);
                        baos.write(APP_EFFECT_ID[10]);
                    }

                    isUse = true;
                    break;
                }
            }

            // If no roll hit, the unchanged second parameter is logged and isUse stays false.
            appLogParam[4][++appLogParamIndex[4]] = subHitPoint45;
            break;



        // スキルダメージ(カード指定)
        case 136:
            short targetPIDC0 = specialEfficacyParam[0];
            short targetPOSC0 = specialEfficacyParam[1];
            short tribeIDC0 = specialEfficacyParam[2];
            short tribeIDC1 = specialEfficacyParam[3];
            short targetPIDC1 = specialEfficacyParam[4];
            short subDamageC0 = specialEfficacyParam[5];
            bool isSubHitPointC0 = false;

            // With PLAYER_ID_ALL or PLAYER_ID_MY_OR_YOU both players are checked; otherwise only
            // player pID XOR code is checked.
            for (i=0; i<2; i++) {
                if (targetPIDC0 != PLAYER_ID_ALL && targetPIDC0 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPIDC0) != i) {
                    continue;
                }
                isSubHitPointC0 = false;
                // POSITION_ID_FRONT and POSITION_ID_REAR are used directly as the second index of
                // battleUnitCards. A unit only counts if it is not the card using the effect and
                // its tribe matches either tribe parameter.
                if (targetPOSC0 == POSITION_ID_FRONT || targetPOSC0 == POSITION_ID_REAR) {
                    isSubHitPointC0 = battleUnitCards[i, targetPOSC0] != card && (battleUnitCards[i, targetPOSC0].TribeID == tribeIDC0 || battleUnitCards[i, targetPOSC0].TribeID == tribeIDC1);
                } else if (targetPOSC0 == POSITION_ID_BATTLE) {
                    for (short pin=0; pin<2; pin++) {
                        if (battleUnitCards[i, pin] != card) {
                            if (battleUnitCards[i, pin].TribeID == tribeIDC0 || battleUnitCards[i, pin].TribeID == tribeIDC1) {
                                isSubHitPointC0 = true;
                                break;
                            }
                        }
                    }
                } else if (targetPOSC0 == POSITION_ID_RESERVE) {
                    for (short pin=0; pin<2; pin++) {
                        if (reserveUnitCards[i, pin] != card) {
                            if (reserveUnitCards[i, pin].TribeID == tribeIDC0 || reserveUnitCards[i, pin].TribeID == tribeIDC1) {
                                isSubHitPointC0 = true;
                                break;
                            }
                        }
                    }
                } else if (targetPOSC0 == POSITION_ID_ALL) {
                    for (short pin=0; pin<4; pin++) {
                        if (unitCards[i, pin] != card) {
                            if (unitCards[i, pin].TribeID == tribeIDC0 || unitCards[i, pin].TribeID == tribeIDC1) {
                                isSubHitPointC0 = true;
                                break;
                            }
                        }
                    }
                }

                // For PLAYER_ID_MY_OR_YOU one matching player is enough, so the loop stops at the
                // first true. For the other codes the loop stops at the first false, so with
                // PLAYER_ID_ALL both players must match. An unrecognised position code leaves the
                // flag false.
                if (targetPIDC0 == PLAYER_ID_MY_OR_YOU) {
                    if (isSubHitPointC0) {
                        break;
                    }
                } else if (targetPIDC0 != PLAYER_ID_MY_OR_YOU) {
                    if (!isSubHitPointC0) {
                        break;
                    }
                }
            }

            if (isSubHitPointC0) {
                for (short pin=0; pin<2; pin++) {
                    if (targetPIDC1 != PLAYER_ID_ALL && (pID ^ targetPIDC1) != pin) {
                        continue;
                    }
                    if (card.Type == CARD_TYPE_ID_UNIT) {
                        subDamageC0 = specialDamageHitPoint(pin, subDamageC0);
                    } else if (card.Type == CARD_TYPE_ID_SP) {
                        subDamageC0 = spDamageHitPoint(pin, subDamageC0);
                    } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                        subDamageC0 = boosterDamageHitPoint(pin, subDamageC0);
                    }

                    baos.write(APP_EFFECT_POSITION[pin][3]);
                    baos.write(APP_EFFECT_ID[10]);
                }

                isUse = true;
            }

            // The log is written even when the condition failed, and then holds the unchanged
            // sixth parameter.
            appLogParam[4][++appLogParamIndex[4]] = subDamageC0;
            break;

        // HP変更
        case 151:
            short targetPID55 = specialEfficacyParam[0];
            short subHitPoint55 = specialEfficacyParam[1];

            for (short pin=0; pin<2; pin++) {
                if (targetPID55 != PLAYER_ID_ALL && (pID ^ targetPID55) != pin) {
                    continue;
                }
                // Sets HP to the parameter exactly: no modifiers, no defence, no damage tallies
                // and no skill 20 check.
                changeHitPoint(pin, subHitPoint55);

                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            appLogParam[4][++appLogParamIndex[4]] = subHitPoint55;
            isUse = true;
            break;

        // スキルダメージ(指定ターン以降)
        case 154:
            short triggerTurnNum = specialEfficacyParam[0];
            short targetPID56 = specialEfficacyParam[1];
            // The random amount is rolled before the turn check, so a roll is consumed even when
            // the effect does not fire.
            short subDamage154 = (short)getRandom(specialEfficacyParam[2], specialEfficacyParam[3]);

            // Example: with a trigger turn of 5, the damage applies from turn 5 onward. On turns 1
            // to 4 isUse stays false, but the rolled amount is still logged.
            if (triggerTurnNum <= nowTurnNum) {
                for (short pin=0; pin<2; pin++) {
                    if (targetPID56 != PLAYER_ID_ALL && (pID ^ targetPID56) != pin) {
                        continue;
                    }
                    if (card.Type == CARD_TYPE_ID_UNIT) {
                        subDamage154 = specialDamageHitPoint(pin, subDamage154);
                    } else if (card.Type == CARD_TYPE_ID_SP) {
                        subDamage154 = spDamageHitPoint(pin, subDamage154);
                    } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                        subDamage154 = boosterDamageHitPoint(pin, subDamage154);
                    }

                    baos.write(APP_EFFECT_POSITION[pin][3]);
                    baos.write(APP_EFFECT_ID[10]);
                }

                isUse = true;
            }
            appLogParam[4][++appLogParamIndex[4]] = subDamage154;
            break;

        //ブースター使用時トリガー
        case 156:
            short targetPID57 = specialEfficacyParam[0];
            short subHitPoint56 = specialEfficacyParam[1];
            short ControlPlayerID = specialEfficacyParam[2];
            short skillID = specialEfficacyParam[3];
            for (i=0; i<2; i++) {
                if (targetPID57 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPID57) != i) {
                     
                    continue;
                }
                // These entries have nine slots, with the skill ID between the damage and the
                // owner. With PLAYER_ID_ALL, the player allowed to fire the trigger is the list's
                // own index i; otherwise it is pID XOR the third parameter.
                btSpecialTriggerSpecial[i].Add(new short[]{btLogID, 1, (short)(CONDITIONAL_TYPE_NONE | EFFICACY_TYPE_DAMAGE_DICE), 
                    (short) (ControlPlayerID == PLAYER_ID_ALL ? i : pID ^ ControlPlayerID),//発動させるのが可能なプレイヤーが先行か後攻か
                    subHitPoint56,
                     skillID,
                     pID, card.Index, card.Type});
            }

            // The trigger log is always written under the owner, whatever the target code.
            setTriggerLog(pID, pID, 1, card);

            isUse = true;
            break;

        //ターン開始時、相手のブースター使用時誘発
        case 168:

            // 発動位置
             short negaOpPid = (short)(pID ^ PLAYER_ID_YOU);
            
            // 対象ブースター
            short TriggerBssID = specialEfficacyParam[0];
            // 効果ID
            short TriggerEfctID = specialEfficacyParam[1];
            // btSpecialTriggerTurnStart is a single list, not one per player. The entry is bound
            // to pID XOR PLAYER_ID_YOU and carries the booster and effect IDs in place of a damage
            // value.
            btSpecialTriggerTurnStart.Add(new short[] {
                btLogID, 
                32767, 
                EFFICACY_TYPE_DAMAGE_USE_SPECIAL_NUM_TRIBE,
                negaOpPid,
                TriggerBssID,
                TriggerEfctID,         
                pID, 
                card.Index, 
                card.Type
            });

            setTriggerLog(negaOpPid, pID, 32767, card);
            isUse = true;
            break;

        // バーンスキル
        case 175:

            short PLYID = specialEfficacyParam[0];
            short lowerDamage = specialEfficacyParam[1];
            short higherDamage = specialEfficacyParam[2];
            short subHitPoint60 = 0;

            short tribeID60 = 0;
            short tribeID61 = 0;

            short tribeID60C = specialEfficacyParam[3];
            short tribeID61C = specialEfficacyParam[4];

            short sumDamage = 0;
            // Counting covers all four unit slots of both players, whatever the first parameter
            // is. The first parameter only chooses who takes the damage.
            for (i=0; i<2; i++) {
                for (short j=0; j<4; j++) {

                    tribeID60 = unitCards[i, j].TribeID ;
                    tribeID61 = unitCards[i, j].TribeID ;

                    // tribeID60 and tribeID61 read the same unit's TribeID, so a unit counts when
                    // its tribe equals either the fourth or the fifth parameter.
                    if (tribeID60 == tribeID60C || tribeID61 == tribeID61C) {
                        sumDamage++;
                    }
                }
            }

            // Example: three matching units and a roll of 20 give 60. With no matching units the
            // damage is 0. Every target receives this same base amount.
            short subHitPoint175 = (short)(sumDamage * getRandom(lowerDamage, higherDamage));

            for (short pin=0; pin<2; pin++) {
                if (PLYID != PLAYER_ID_ALL && (pID ^ PLYID) != pin) {
                    continue;
                }
                if (card.Type == CARD_TYPE_ID_UNIT) {
                    subHitPoint60 = specialDamageHitPoint(pin, subHitPoint175);
                } else if (card.Type == CARD_TYPE_ID_SP) {
                    subHitPoint60 = spDamageHitPoint(pin, subHitPoint175);
                } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                    subHitPoint60 = boosterDamageHitPoint(pin, subHitPoint175);
                }

                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            appLogParam[4][++appLogParamIndex[4]] = subHitPoint60;

            isUse = true;
            break;
        case 177:

            // 対象プレイヤー
            short targetPIDC2 = specialEfficacyParam[0];
            // 追加ダメージ対象プレイヤー
            short targetC10 = specialEfficacyParam[1];
            // 対象位置
            short targetC11 = specialEfficacyParam[2];
            // 対象種族
            short tribeIDC10 = specialEfficacyParam[3];
            // 対象ダメージ
            short subDamageC2 = specialEfficacyParam[4];
           short subDamageC3 = specialEfficacyParam[5];
            
            // The first hit always happens. It sends the fifth parameter to the players chosen by
            // the first parameter.
            short subDamageC4 = 0;
            for (short pin=0; pin<2; pin++) {
                if (targetPIDC2 != PLAYER_ID_ALL && (pID ^ targetPIDC2) != pin) {
                    continue;
                }
                if (card.Type == CARD_TYPE_ID_UNIT) {
                    subDamageC4 = specialDamageHitPoint(pin, subDamageC2);
                } else if (card.Type == CARD_TYPE_ID_SP) {
                    subDamageC4 = spDamageHitPoint(pin, subDamageC2);
                } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                    subDamageC4 = boosterDamageHitPoint(pin, subDamageC2);
                }

                baos.write(APP_EFFECT_POSITION[pin][3]);
                baos.write(APP_EFFECT_ID[10]);
            }

            // This is the first of two log entries this case writes.
            appLogParam[4][++appLogParamIndex[4]] = subDamageC4;
            isUse = true;

            bool isSubHitPointC1 = false;

            // The tribe check works as in case 136 but with a single tribe. Player selection
            // reuses the first parameter, and the position comes from the third.
            for (i=0; i<2; i++) {
                if (targetPIDC2 != PLAYER_ID_ALL && targetPIDC2 != PLAYER_ID_MY_OR_YOU && (pID ^ targetPIDC2) != i) {
                    continue;
                }
                isSubHitPointC1 = false;
                if (targetC11 == POSITION_ID_FRONT || targetC11 == POSITION_ID_REAR) {
                    isSubHitPointC1 = battleUnitCards[i, targetC11] != card && battleUnitCards[i, targetC11].TribeID == tribeIDC10;
                } else if (targetC11 == POSITION_ID_BATTLE) {
                    for (short pin=0; pin<2; pin++) {
                        if (battleUnitCards[i, pin] != card) {
                            if (battleUnitCards[i, pin].TribeID == tribeIDC10) {
                                isSubHitPointC1 = true;
                                break;
                            }
                        }
                    }
                } else if (targetC11 == POSITION_ID_RESERVE) {
                    for (short pin=0; pin<2; pin++) {
                        if (reserveUnitCards[i, pin] != card) {
                            if (reserveUnitCards[i, pin].TribeID == tribeIDC10) {
                                isSubHitPointC1 = true;
                                break;
                            }
                        }
                    }
                } else if (targetC11 == POSITION_ID_ALL) {
                    for (short pin=0; pin<4; pin++) {
                        if (unitCards[i, pin] != card) {
                            if (unitCards[i, pin].TribeID == tribeIDC10) {
                                isSubHitPointC1 = true;
                                break;
                            }
                        }
                    }
                }

                if (targetPIDC2 == PLAYER_ID_MY_OR_YOU) {
                    if (isSubHitPointC1) {
                        break;
                    }
                } else if (targetPIDC2 != PLAYER_ID_MY_OR_YOU) {
                    if (!isSubHitPointC1) {
                        break;
                    }
                }
            }

            // When the check passes, the sixth parameter hits the players chosen by the second
            // parameter.
            if (isSubHitPointC1) {
                for (short pin=0; pin<2; pin++) {
                    if (targetC10 != PLAYER_ID_ALL && (pID ^ targetC10) != pin) {
                        continue;
                    }
                    if (card.Type == CARD_TYPE_ID_UNIT) {
                        subDamageC4 = specialDamageHitPoint(pin, subDamageC3);
                    } else if (card.Type == CARD_TYPE_ID_SP) {
                        subDamageC4 = spDamageHitPoint(pin, subDamageC3);
                    } else if (card.Type == CARD_TYPE_ID_BOOSTER) {
                        subDamageC4 = boosterDamageHitPoint(pin, subDamageC3);
                    }

                    baos.write(APP_EFFECT_POSITION[pin][3]);
                    baos.write(APP_EFFECT_ID[10]);
                }

            }

            // If the extra hit did not happen, this second entry repeats the first hit's result.
            appLogParam[4][++appLogParamIndex[4]] = subDamageC4;
            break;
        }
        return isUse;      
    }
        /// <summary>
        /// Scales an attack on player pID and applies it. pID ^ 1 is the attacker, so the
        /// attacker's critical state and multipliers are used. The bonuses are then added, the
        /// reduction applied, and finally a random defence percentage is removed.
        /// </summary>
        private short attackDamageHitPoint(short pID, short damage) {
        int defenseRate = getRandom(0, Mathf.Min(100, paramDefense[pID]));
        // Example: with a critical multiplier of 2 and an added magnification of 10, a base of 100
        // becomes 100 * 210 / 100 = 210. A bonus of 5 gives 215, and a reduction rate of 80 gives
        // 172. Without a critical the base is kept at 100%.
        damage = (short)((Mathf.Max(0, damage * (paramIsCritical[pID ^ 1] ? btMagCriticalDamage[pID ^ 1] * 100 + paramCriticalAddMagnification[pID ^ 1] : 100) / 100) + btAddAttackDamage[pID] + btAddDamage[pID]) * btRedDamage[pID] / 100);
        // The defence roll is between 0 and paramDefense, capped at 100. Example: a roll of 25
        // takes 172 * 25 / 100 = 43 off, leaving 129.
        damage -= (short)((defenseRate == 0) ? 0 : damage * defenseRate / 100);
        damage = (short)Mathf.Max(0, damage);
        // HP is not clamped at zero, so it can go negative.
        paramHP[pID] -= damage;
        // Records the largest single hit dealt by the attacker.
        paramMaxDamage[pID ^ 1] = Mathf.Max(paramMaxDamage[pID ^ 1], damage);
        paramAttackDamage[pID] += damage;
        // Appends the damaged player to btTriggerDamageOrder, so the list keeps the order in which
        // players took damage.
        btTriggerDamageOrder.Add(new short[]{pID});

        // Skill 20 switches its state from 0 to 1 once HP falls to 10 + 2 * level percent of the
        // initial HP. Example: level 3 gives a threshold of 16%, so 150 of 1000 HP (15%) sets it.
        // paramInitHP must be nonzero.
        for (int pin=0; pin<paramSkill[pID].Count; pin++) {
            int[] effectInfo = paramSkill[pID][pin];

            if (effectInfo[0] == 20) { // スキルNo20
                    if (paramSkillNo20State[pID] == 0) {
                        if (paramHP[pID] * 100 / paramInitHP[pID] <= 10 + 2 * effectInfo[1]) {
                            paramSkillNo20State[pID] = 1;
                        }
                    }
            }
        }
        return damage;
    }

    // 特殊ダメージ
    private short specialDamageHitPoint(short pID, short damage) {

        // Bonuses are added first, then both percentages are applied, each with integer division.
        // Example: 50 + 10 + 0 = 60, times 150 / 100 = 90, times 100 / 100 = 90; a defence roll of
        // 10 leaves 81. The result is tallied in paramSpecialDamage.
        damage = (short)((damage + btAddSpecialDamage[pID] + btAddDamage[pID]) * btMagSpecialDamage[pID] / 100 * btRedDamage[pID] / 100);

        int defenseRate = getRandom(0, Mathf.Min(100, paramDefense[pID]));
        damage -= (short)((defenseRate == 0) ? 0 : damage * defenseRate / 100);
        damage = (short)Mathf.Max(0, damage);
        paramHP[pID] -= damage;
        paramMaxDamage[pID ^ 1] = Mathf.Max(paramMaxDamage[pID ^ 1], damage);
        paramSpecialDamage[pID] += damage;
        btTriggerDamageOrder.Add(new short[]{pID});

        for (int pin=0; pin<paramSkill[pID].Count; pin++) {
            int[] effectInfo = paramSkill[pID][pin];

            if (effectInfo[0] == 20) { // スキルNo20
                    if (paramSkillNo20State[pID] == 0) {
                        if (paramHP[pID] * 100 / paramInitHP[pID] <= 10 + 2 * effectInfo[1]) {
                            paramSkillNo20State[pID] = 1;
                        }
                    }
            }
        }
        return damage;
    }

    // SP
    private short spDamageHitPoint(short pID, short damage) {
        // Applies only the general bonus and the reduction rate, with no special-damage terms. It
        // uses the same defence, tally and skill 20 steps as the other helpers, and adds the
        // result to paramAllDamage.
        int defenseRate = getRandom(0, Mathf.Min(100, paramDefense[pID]));
        damage = (short)((damage + btAddDamage[pID]) * btRedDamage[pID] / 100);
        damage -= (short)((defenseRate == 0) ? 0 : damage * defenseRate / 100);
        damage = (short)Mathf.Max(0, damage);
        paramHP[pID] -= damage;
        paramMaxDamage[pID ^ 1] = Mathf.Max(paramMaxDamage[pID ^ 1], damage);
        paramAllDamage[pID] += damage;
        btTriggerDamageOrder.Add(new short[]{pID});

        for (int pin=0; pin<paramSkill[pID].Count; pin++) {
            int[] effectInfo = paramSkill[pID][pin];

            if (effectInfo[0] == 20) { // スキルNo20
                    if (paramSkillNo20State[pID] == 0) {
                        if (paramHP[pID] * 100 / paramInitHP[pID] <= 10 + 2 * effectInfo[1]) {
                            paramSkillNo20State[pID] = 1;
                        }
                    }
            }
        }
        return damage;
    }

    // ブースター
    private short boosterDamageHitPoint(short pID, short damage) {
        // Matches spDamageHitPoint step for step, including the paramAllDamage tally.
        int defenseRate = getRandom(0, Mathf.Min(100, paramDefense[pID]));
        damage = (short)((damage + btAddDamage[pID]) * btRedDamage[pID]/ 100);
        damage -= (short)((defenseRate == 0) ? 0 : damage * defenseRate / 100);
        damage = (short)Mathf.Max(0, damage);
        paramHP[pID] -= damage;
        paramMaxDamage[pID ^ 1] = Mathf.Max(paramMaxDamage[pID ^ 1], damage);
        paramAllDamage[pID] += damage;
        btTriggerDamageOrder.Add(new short[]{pID});

        for (int pin=0; pin<paramSkill[pID].Count; pin++) {
            int[] effectInfo = paramSkill[pID][pin];

            if (effectInfo[0] == 20) { // スキルNo20
                    if (paramSkillNo20State[pID] == 0) {
                        if (paramHP[pID] * 100 / paramInitHP[pID] <= 10 + 2 * effectInfo[1]) {
                            paramSkillNo20State[pID] = 1;
                        }
                    }
            }
        }
        return damage;
    }

    // 単純ダメ
    private void subHitPoint(short pID, short damage) {
        // Subtracts the raw amount with no modifiers or defence. It updates none of the tallies or
        // btTriggerDamageOrder, but it still runs the skill 20 check.
        paramHP[pID] -= damage;

        for (int pin=0; pin<paramSkill[pID].Count; pin++) {
            int[] effectInfo = paramSkill[pID][pin];

            if (effectInfo[0] == 20) { // スキルNo20
                    if (paramSkillNo20State[pID] == 0) {
                        if (paramHP[pID] * 100 / paramInitHP[pID] <= 10 + 2 * effectInfo[1]) {
                            paramSkillNo20State[pID] = 1;
                        }
                    }
            }
        }
    }

    // 回復
    private void recoverHitPoint(short pID, short recover) {
        // Raises HP, capping the sum at 99999. It does not run the skill 20 check.
        paramHP[pID] = (short)Mathf.Min(99999, paramHP[pID] + recover);
    }

    // 変更
    private void changeHitPoint(short pID, short hitpoint) {
        // Overwrites HP directly, with no tally or skill 20 check.
        paramHP[pID] = hitpoint;
    }

    // 場・攻UP(場所指定)
    private void changeAttackPowerField(short num, short pID, short position) {
        // Category 0 uses position as both the key and the slot, so only diagonal entries are
        // touched. The amount is added, so a negative num lowers the bonus.
        btAddAttackPowerField[pID][0][position][position] += num;
    }

    // 場・攻UP(属性カード指定）
    private void changeAttackPowerFieldAttribute(short num, short pID, short position, short attribute) {
        // Category 1 keys the bonus by attribute, then by position.
        btAddAttackPowerField[pID][1][attribute][position] += num;
    }

    // 場・攻UP(種族カード指定)
    private void changeAttackPowerFieldTribe(short num, short pID, short position, short tribe) {
        // Category 2 keys the bonus by tribe, then by position.
        btAddAttackPowerField[pID][2][tribe][position] += num;
    }
}
