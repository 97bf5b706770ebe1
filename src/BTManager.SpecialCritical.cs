/*
 * Applies card special efficacies that change the critical dice or turn an attack into a critical
 * hit. Each method switches on the efficacy ID and reads that efficacy's meaning from positional
 * entries of specialEfficacyParam. Target players are found by XOR-ing a relative id from the
 * parameters with the acting player pID across the two player slots; PLAYER_ID_ALL, or
 * PLAYER_ID_MY_OR_YOU in the trigger cases, selects both slots. For each target the effect is
 * recorded with setSpecialEfficacy and applied through changeCriticalDice, btSpeedDiceNum or
 * btCritical, and an effect position byte and an effect ID byte are written to baos as a pair.
 * Dice cases append to appLogParam[1] through the shared appLogParamIndex cursor, while trigger
 * cases queue records in btSpecialTriggerCritical and call setTriggerLog.
 */
using UnityEngine;

public partial class BTManager : MonoBehaviour
{
    /// <summary>
    /// Handles efficacy IDs 13–21, 116, 140–142, 155 and 161, each with its own layout of
    /// specialEfficacyParam. Most cases loop over player slots 0 and 1, skip the slots their filter
    /// rejects, and add one appLogParam[1] entry after the loop. Returns true once the matched case
    /// decides the effect took hold, and that rule differs from case to case.
    /// </summary>
    private bool useCardSpecialSubCriticalDiceChange(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam)
    {
        // Stays false for unhandled IDs, for cases whose condition fails, and for cases that count
        // only nonzero dice results when every result is zero.
        bool processed = false;
        switch (specialEfficacyID)
        {
            // Params: [0] is copied into the first field of the efficacy record, [1] selects the
            // target player, and [2] is the dice amount.
            case 13:
                /* 致死ダイスの出目変更 */
                short index_LC1E = specialEfficacyParam[0];
                short playerID_LC1E = specialEfficacyParam[1];
                sbyte aEO_LC1E = 0;
                // Runs over both player slots; when a single target is named, only one pass gets
                // past the filter below.
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    // A relative player id becomes an absolute slot by XOR with pID. With pID 1, a
                    // param of 0 selects slot 1 and a param of 1 selects slot 0, while
                    // PLAYER_ID_ALL lets both slots through.
                    if (playerID_LC1E != PLAYER_ID_ALL && (pID ^ playerID_LC1E) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        index_LC1E,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        (short)specialEfficacyParam[2],
                        iPID
                    });
                    // changeCriticalDice returns the change it made, narrowed here to sbyte. A
                    // zero result means no change, so no effect bytes are written for that target.
                    aEO_LC1E = (sbyte)changeCriticalDice(iPID, specialEfficacyParam[2]);
                    if (aEO_LC1E != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        // Position and effect ID are always written as a pair. Effect ID 3 marks a
                        // positive change and 9 a negative one.
                        baos.write(APP_EFFECT_ID[(0 < aEO_LC1E) ? 3 : 9]);
                    }
                    // processed becomes true if any target's dice changed. aEO_LC1E is overwritten
                    // on each pass, so when both players are targeted only the slot-1 result
                    // reaches the log entry after the loop. If no slot passes the filter, 0 is
                    // logged.
                    processed |= !(aEO_LC1E == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC1E;
                break;
            // Params: [0] is the relative id of the player whose attack order is checked, [1]
            // selects dice targets, [2] is the attack order slot that player must hold, and [3] is
            // the dice amount.
            case 14:
                /* 先攻後攻を行う前の処理のため、攻撃順序は前ターンから引き継がれる */
                /* 致死ダイスの出目変更（攻撃権判定） */
                short iPID_LC1F = (short)(pID ^ specialEfficacyParam[0]);
                short index_LC1F = specialEfficacyParam[1];
                short attackOrderID_LC1F = specialEfficacyParam[2]; /* (アタック)フラグがどちらにあるか */
                sbyte aEO_LC1F = 0;
                // The whole effect applies only if the checked player holds the requested order
                // slot; with [2] equal to ATTACK_ORDER_ID_1ST, attackOrder1stPlayerID must equal
                // that player. Otherwise no dice change, processed stays false, and 0 is still
                // logged.
                if ((attackOrderID_LC1F == ATTACK_ORDER_ID_1ST && attackOrder1stPlayerID == iPID_LC1F) ||
                        (attackOrderID_LC1F == ATTACK_ORDER_ID_2ND && attackOrder2ndPlayerID == iPID_LC1F))
                {
                    // Uses the same XOR target filter as the other cases, driven by param[1]. The
                    // first efficacy field is fixed at 1 here instead of being taken from the
                    // params.
                    for (short jPID = 0; jPID < 2; jPID++)
                    {
                        if (index_LC1F != PLAYER_ID_ALL && (pID ^ index_LC1F) != jPID)
                        {
                            continue;
                        }
                        /* 発動効果を定義 */
                        setSpecialEfficacy(new int[]
                        {
                            pID,
                            card.Type,
                            card.Index
                        }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                        {
                            (short)1,
                            (short)1,
                            (short)(CONDITIONAL_TYPE_NONE | 1),
                            (short)specialEfficacyParam[3],
                            jPID
                        });
                        aEO_LC1F = (sbyte)changeCriticalDice(jPID, specialEfficacyParam[3]);
                        if (aEO_LC1F != 0)
                        {
                            /* 効果音・エフェクト追加 */
                            baos.write(APP_EFFECT_POSITION[jPID][6]);
                            baos.write(APP_EFFECT_ID[(0 < aEO_LC1F) ? 3 : 9]);
                        }
                        processed |= !(aEO_LC1F == 0);
                    }
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC1F;
                break;
            // Registers a critical dice trigger instead of changing dice now. Params: [0] chooses
            // which players' trigger lists receive it, [1] is the player the trigger concerns, and
            // [2] is the value stored in the record and logged.
            case 15:
                short playerID_LC20 = specialEfficacyParam[0];
                short index_LC20 = specialEfficacyParam[1];
                short value_LC20 = specialEfficacyParam[2];
                // Unlike the dice-changing cases, the value that passes both slots here is
                // PLAYER_ID_MY_OR_YOU, not PLAYER_ID_ALL.
                for (int iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LC20 != PLAYER_ID_MY_OR_YOU && (pID ^ playerID_LC20) != iPID)
                    {
                        continue;
                    }
                    // A specific [1] adds one record naming pID ^ [1]. PLAYER_ID_ALL adds two
                    // records, one naming PLAYER_ID_USER and one naming PLAYER_ID_CPU, so the list
                    // holds an entry for each side.
                    if (index_LC20 != PLAYER_ID_ALL)
                    {
                        // Record layout as written: btLogID, two fields fixed at 1, 32767, the
                        // concerned player, the value, then the acting pID, the card index and the
                        // card type.
                        btSpecialTriggerCritical[iPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)1,
                            (short)32767,
                            (short)(pID ^ index_LC20),
                            value_LC20,
                            pID,
                            card.Index,
                            card.Type
                        });
                    }
                    else
                    {
                        btSpecialTriggerCritical[iPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)1,
                            (short)32767,
                            PLAYER_ID_USER,
                            value_LC20,
                            pID,
                            card.Index,
                            card.Type
                        });
                        btSpecialTriggerCritical[iPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)1,
                            (short)32767,
                            PLAYER_ID_CPU,
                            value_LC20,
                            pID,
                            card.Index,
                            card.Type
                        });
                    }
                }
                /* 発動先がPLAYER_ID_CPU/PLAYER_ID_USERどちらかに限定されていれば, 発動者のPlayerIDを指定する */
                setTriggerLog(playerID_LC20 == PLAYER_ID_USER || playerID_LC20 == PLAYER_ID_CPU ? playerID_LC20 : pID, pID, 1, card);
                /* 致死ダイスつどきアプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = value_LC20;
                // processed is set unconditionally, even if the filter admitted no slot. This case
                // writes nothing to baos.
                processed = true;
                break;
            // Same flow as the previous case, except that the fourth record field is -1 instead of
            // 32767. [0] is the list owners, [1] the concerned player and [2] the value.
            case 16:
                /* 致死ダイスの減少つどき*/
                short playerID_LC23 = specialEfficacyParam[0];
                short index_LC23 = specialEfficacyParam[1];
                short value_LC23 = specialEfficacyParam[2];
                for (int iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LC23 != PLAYER_ID_MY_OR_YOU && (pID ^ playerID_LC23) != iPID)
                    {
                        continue;
                    }
                    if (index_LC23 != PLAYER_ID_ALL)
                    {
                        btSpecialTriggerCritical[iPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)1,
                            (short)-1,
                            (short)(pID ^ index_LC23),
                            value_LC23,
                            pID,
                            card.Index,
                            card.Type
                        });
                    }
                    else
                    {
                        btSpecialTriggerCritical[iPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)1,
                            (short)-1,
                            PLAYER_ID_USER,
                            value_LC23,
                            pID,
                            card.Index,
                            card.Type
                        });
                        btSpecialTriggerCritical[iPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)1,
                            (short)-1,
                            PLAYER_ID_CPU,
                            value_LC23,
                            pID,
                            card.Index,
                            card.Type
                        });
                    }
                }
                /* 発動先がPLAYER_ID_CPU/PLAYER_ID_USERどちらかに限定されていれば, 発動者のPlayerIDを指定する */
                setTriggerLog(playerID_LC23 == PLAYER_ID_USER || playerID_LC23 == PLAYER_ID_CPU ? playerID_LC23 : pID, pID, 1, card);
                /* 致死ダイスつどきアプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = value_LC23;
                // As in the previous trigger case, processed is set even when no record was added.
                processed = true;
                break;
            // Params: [0] is a power threshold, [1] selects dice targets and [2] is the amount.
            // The effect applies only when the card's current power from calcNowPower reaches the
            // threshold; with [0] = 5, power 6 passes, while power 4 fails and logs 0.
            case 17:
                /* 致死ダイスの出目変更（できたら） */
                short value_LC24 = specialEfficacyParam[0];
                short index_LC24 = specialEfficacyParam[1];
                sbyte aEO_LC24 = 0;
                // The card is read as a unit card so that its Index can be passed to calcNowPower
                // together with pID.
                UnitCardStruct unitCard_LC24 = (UnitCardStruct)card;
                if (value_LC24 <= calcNowPower(pID, unitCard_LC24.Index))
                {
                    for (short iPID = 0; iPID < 2; iPID++)
                    {
                        if (index_LC24 != PLAYER_ID_ALL && (pID ^ index_LC24) != iPID)
                        {
                            continue;
                        }
                        /* 発動効果を定義 */
                        setSpecialEfficacy(new int[]
                        {
                            pID,
                            card.Type,
                            card.Index
                        }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                        {
                            (short)1,
                            (short)1,
                            (short)(CONDITIONAL_TYPE_NONE | 1),
                            (short)specialEfficacyParam[2],
                            iPID
                        });
                        aEO_LC24 = (sbyte)changeCriticalDice(iPID, specialEfficacyParam[2]);
                        if (aEO_LC24 != 0)
                        {
                            /* 効果音・エフェクト追加 */
                            baos.write(APP_EFFECT_POSITION[iPID][6]);
                            baos.write(APP_EFFECT_ID[(0 < aEO_LC24) ? 3 : 9]);
                        }
                        processed |= !(aEO_LC24 == 0);
                    }
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC24;
                break;
            // Params: [0] selects whose dice change, [1] selects whose units are counted, [2] is
            // the base amount, and [3] is the attribute to count.
            case 18:
                /* 致死ダイスの出目変更 */
                short value_LC25 = specialEfficacyParam[0];
                short playerID_LC25 = specialEfficacyParam[1]; /* 発動エリア */
                short index_LC25 = specialEfficacyParam[2];
                sbyte aEO_LC25 = 0;
                short attributeID_LC25 = specialEfficacyParam[3];
                // Counts unit slots 0–3 of each player selected by [1] and adds one to the amount
                // for each AttributeID equal to [3]. A base of 1 with two matches on one side
                // gives 3, and with PLAYER_ID_ALL the matches on both sides add up.
                for (int uCLoopPID = 0; uCLoopPID < 2; uCLoopPID++)
                {
                    if (playerID_LC25 != PLAYER_ID_ALL && (pID ^ playerID_LC25) != uCLoopPID)
                    {
                        continue;
                    }
                    /* フロント/リア/リザーブすべてに当てはまる */
                    for (int uCLoopIndex = 0; uCLoopIndex < 4; uCLoopIndex++)
                    {
                        if (unitCards[uCLoopPID, uCLoopIndex].AttributeID == attributeID_LC25)
                        {
                            index_LC25++;
                        }
                    }
                }
                // Targets are filtered by param[0], and the counted amount is both recorded in the
                // efficacy and applied to the dice.
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (value_LC25 != PLAYER_ID_ALL && (pID ^ value_LC25) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName,card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        index_LC25,
                        iPID
                    });
                    aEO_LC25 = (sbyte)changeCriticalDice(iPID, index_LC25);
                    if (aEO_LC25 != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LC25) ? 3 : 9]);
                    }
                    // processed here depends on the computed amount being nonzero, not on the
                    // result of changeCriticalDice. A nonzero amount therefore counts even if the
                    // dice result is zero.
                    processed |= !(index_LC25 == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC25;
                break;
            // Params: [0] selects targets and [1] is the amount. The flow matches efficacy 13, but
            // the first efficacy field is fixed at 1.
            case 19:
                /* 指定致死ダイスの出目変更 */
                short playerID_LC26 = specialEfficacyParam[0]; /* 発動エリア */
                sbyte aEO_LC26 = 0;
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LC26 != PLAYER_ID_ALL && (pID ^ playerID_LC26) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        (short)specialEfficacyParam[1],
                        iPID
                    });
                    aEO_LC26 = (sbyte)changeCriticalDice(iPID, specialEfficacyParam[1]);
                    if (aEO_LC26 != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LC26) ? 3 : 9]);
                    }
                    processed |= !(aEO_LC26 == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC26;
                break;
            // Only [0] is read. The amount is the negated current turn number, so on turn 3 each
            // target's dice change by -3.
            case 20:
                /* 通常致死ダイスの出目変更 */
                short playerID_LC27 = specialEfficacyParam[0]; /* 発動エリア */
                sbyte aEO_LC27 = 0;
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LC27 != PLAYER_ID_ALL && (pID ^ playerID_LC27) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        (short)-nowTurnNum,
                        iPID
                    });
                    aEO_LC27 = (sbyte)changeCriticalDice(iPID, (short)-nowTurnNum);
                    if (aEO_LC27 != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LC27) ? 3 : 9]);
                    }
                    processed |= !(aEO_LC27 == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC27;
                break;
            // Same flow as the previous case with a positive amount: on turn 3 each target's dice
            // change by +3.
            case 21:
                /* 通常致死ダイスの出目変更 */
                short playerID_LC28 = specialEfficacyParam[0]; /* 発動エリア */
                sbyte aEO_LC28 = 0;
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LC28 != PLAYER_ID_ALL && (pID ^ playerID_LC28) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        nowTurnNum,
                        iPID
                    });
                    aEO_LC28 = (sbyte)changeCriticalDice(iPID, nowTurnNum);
                    if (aEO_LC28 != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LC28) ? 3 : 9]);
                    }
                    processed |= !(aEO_LC28 == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LC28;
                break;
            // Changes the speed dice count and the critical dice in one efficacy. Params: [0]
            // selects speed targets, [1] selects critical targets, [2] is the speed delta, [3] is
            // the base critical amount, and [4] is a chance compared with a random draw.
            case 116:
                /* 速度ダイス数変更・致死変更 */
                short playerID_LCF2 = specialEfficacyParam[0];
                short index_LCF2 = specialEfficacyParam[1];
                short value_LCF2 = specialEfficacyParam[2];
                short addIndex_LCF2 = specialEfficacyParam[3];
                sbyte aEO_LCF2 = 0;
                short chance_LCF2 = specialEfficacyParam[4];
                // The draw happens once, before both loops, so every critical target gets the same
                // amount. With [4] = 30, a draw of 12 adds 1 to the amount and a draw of 75 adds
                // nothing.
                addIndex_LCF2 += (byte)(getRandom(0, 99) < chance_LCF2 ? 1 : 0);
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LCF2 != PLAYER_ID_ALL && (pID ^ playerID_LCF2) != iPID)
                    {
                        continue;
                    }
                    // The speed delta is added straight to btSpeedDiceNum. Its efficacy is tagged
                    // with 18 OR-ed into CONDITIONAL_TYPE_NONE, where dice changes use 1.
                    btSpeedDiceNum[iPID] += value_LCF2;
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 18),
                        value_LCF2,
                        iPID
                    });
                    /* 効果音・エフェクト追加 */
                    baos.write(APP_EFFECT_POSITION[iPID][6]);
                    // Speed effect bytes are written for every speed target, even when the delta
                    // is zero. Effect ID 1 marks a positive delta and 7 any other.
                    baos.write(APP_EFFECT_ID[(0 < value_LCF2) ? 1 : 7]);
                }
                // The second pass applies the critical dice change, using the target filter from
                // param[1].
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (index_LCF2 != PLAYER_ID_ALL && (pID ^ index_LCF2) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        addIndex_LCF2,
                        iPID
                    });
                    aEO_LCF2 = (sbyte)changeCriticalDice(iPID, addIndex_LCF2);
                    if (aEO_LCF2 != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LCF2) ? 3 : 9]);
                    }
                    // Only the critical dice pass affects processed. After this loop two log
                    // entries follow: the speed delta goes to appLogParam[6] with its own cursor
                    // appLogParamIndex[6], and the last critical result goes to appLogParam[1].
                    processed |= !(aEO_LCF2 == 0);
                }
                /* 速度ダイス数変化アプリログを追加 */
                appLogParam[6][++appLogParamIndex[6]] = value_LCF2;
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LCF2;
                break;
            // Params: [0] selects targets and [1] is an amount that gets negated, so [1] = 2
            // lowers each target's dice by 2.
            case 140:
                /* 通常致死ダイスの出目変更 */
                short playerID_LD03 = specialEfficacyParam[0]; /* 発動エリア */
                sbyte aEO_LD03 = 0;
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LD03 != PLAYER_ID_ALL && (pID ^ playerID_LD03) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        (short)-specialEfficacyParam[1],
                        iPID
                    });
                    aEO_LD03 = (sbyte)changeCriticalDice(iPID, (short)-specialEfficacyParam[1]);
                    if (aEO_LD03 != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LD03) ? 3 : 9]);
                    }
                    processed |= !(aEO_LD03 == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LD03;
                break;
            // Params: [0] is whose field is checked, [1] selects dice targets and is recorded as
            // the amount, [2] is the position, [3] and [4] are two accepted attributes, and [5] is
            // the amount applied.
            case 141:
                /* 前列／後列に指定属性がある場合、致死の出目が変化する。 */
                short playerID_LD06 = specialEfficacyParam[0];
                short value_LD06 = specialEfficacyParam[1];
                short positionID_LD06 = specialEfficacyParam[2];
                short attributeID_LD06 = specialEfficacyParam[3];
                short attributeID_B_LD06 = specialEfficacyParam[4];
                short index_LD06 = specialEfficacyParam[5];
                bool positionMatchFlag_LD06 = false;
                // Evaluates the condition into positionMatchFlag_LD06. The flag starts false and
                // is assigned only for front or rear positions, so any other [2] leaves it false
                // and the case does nothing.
                for (int iF_LD06 = 0; iF_LD06 < 2; iF_LD06++)
                {
                    // PLAYER_ID_MY_OR_YOU passes both slots here just as PLAYER_ID_ALL does, but
                    // the two are combined differently below.
                    if (playerID_LD06 != PLAYER_ID_ALL && playerID_LD06 != PLAYER_ID_MY_OR_YOU && (pID ^ playerID_LD06) != iF_LD06)
                    {
                        continue;
                    }
                    /* フロント／リアに指定属性がある場合、判定を行う */
                    if (positionID_LD06 == POSITION_ID_FRONT || positionID_LD06 == POSITION_ID_REAR)
                    {
                        // The position ID doubles as the column of battleUnitCards. The unit there
                        // matches if its AttributeID equals either [3] or [4].
                        positionMatchFlag_LD06 = battleUnitCards[iF_LD06, positionID_LD06].AttributeID == attributeID_LD06 ||
                                                 battleUnitCards[iF_LD06, positionID_LD06].AttributeID == attributeID_B_LD06;
                    }
                    /* プレイヤー指定がMY_OR_YOUの場合は、どちらかに一致があれば成立 */
                    if (playerID_LD06 == PLAYER_ID_MY_OR_YOU)
                    {
                        // Any-match rule: the first match ends the loop with the flag true. A miss
                        // on slot 0 moves on to slot 1, and slot 1's result is final.
                        if (positionMatchFlag_LD06)
                        {
                            break;
                        }
                        continue;
                    }
                    /* MY_OR_YOU以外であれば、不一致で抜ける */
                    if (playerID_LD06 != PLAYER_ID_MY_OR_YOU && !positionMatchFlag_LD06)
                    {
                        // All-match rule for the other ids: the first miss ends the loop with
                        // false. With PLAYER_ID_ALL, slot 0 matching and slot 1 missing leaves the
                        // flag false, so both must match; with a single player, only that player's
                        // result counts.
                        break;
                    }
                }
                // Once the condition holds, processed is true whether or not the dice actually
                // changed.
                if (positionMatchFlag_LD06)
                {
                    for (short iPID_LD06 = 0; iPID_LD06 < 2; iPID_LD06++)
                    {
                        // value_LD06 chooses whose dice change, while param[1] is also passed as
                        // the amount recorded by setSpecialEfficacy. The amount actually applied
                        // comes from param[5].
                        if (value_LD06 != PLAYER_ID_ALL && (pID ^ value_LD06) != iPID_LD06)
                        {
                            continue;
                        }
                        /* 発動効果を定義 */
                        setSpecialEfficacy(new int[]
                        {
                            pID,
                            card.Type,
                            card.Index
                        }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                        {
                            (short)1,
                            (short)1,
                            (short)(CONDITIONAL_TYPE_NONE | 1),
                            (short)specialEfficacyParam[1],
                            iPID_LD06
                        });
                        /* 出目変化 */
                        index_LD06 = changeCriticalDice(iPID_LD06, specialEfficacyParam[5]);
                        // The changeCriticalDice result overwrites index_LD06, with no sbyte cast
                        // at that point. If the filter admits no target, index_LD06 still holds
                        // param[5], and that value is logged.
                        if (index_LD06 != 0)
                        {
                            /* 効果音・エフェクト追加 */
                            baos.write(APP_EFFECT_POSITION[iPID_LD06][6]);
                            baos.write(APP_EFFECT_ID[(0 < index_LD06) ? 3 : 9]);
                        }
                    }
                    /* 出目変化アプリログを追加 */
                    appLogParam[1][++appLogParamIndex[1]] = (sbyte)index_LD06;
                    processed = true;
                }
                break;
            // Params: [0] is whose field is checked, [1] selects dice targets and is recorded as
            // the amount, [2] is the position, [3] is the tribe that must be absent, and [4] is
            // the amount applied. The flag here means the tribe was not found.
            case 142:
                /* 相手プレイヤーの場に指定種族がない場合、致死の出目が変化する。 */
                short playerID_LD07 = specialEfficacyParam[0];
                short value_LD07 = specialEfficacyParam[1];
                short positionID_LD07 = specialEfficacyParam[2];
                short tribeID_LD07 = specialEfficacyParam[3];
                short index_LD07 = specialEfficacyParam[4];
                bool positionMatchFlag_LD07 = false;
                for (int iF_LD07 = 0; iF_LD07 < 2; iF_LD07++)
                {
                    if (playerID_LD07 != PLAYER_ID_ALL && playerID_LD07 != PLAYER_ID_MY_OR_YOU && (pID ^ playerID_LD07) != iF_LD07)
                    {
                        continue;
                    }
                    /* フロント／リアに指定種族がある場合、判定を行う */
                    if (positionID_LD07 == POSITION_ID_FRONT || positionID_LD07 == POSITION_ID_REAR)
                    {
                        // Front or rear: the single slot indexed by the position ID must not hold
                        // the tribe.
                        positionMatchFlag_LD07 = battleUnitCards[iF_LD07, positionID_LD07].TribeID != tribeID_LD07;
                    }
                    else if (positionID_LD07 == POSITION_ID_BATTLE)
                    {
                        /* バトルゾーンに指定種族がある場合、判定を行う */
                        for (int iIndex_LD07 = 0; iIndex_LD07 < 2; iIndex_LD07++)
                        {
                            // Battle: slots 0 and 1 are scanned. A match sets false and stops the
                            // scan; reaching slot 1 with no match sets true.
                            if (battleUnitCards[iF_LD07, iIndex_LD07].TribeID == tribeID_LD07)
                            {
                                positionMatchFlag_LD07 = false;
                                break;
                            }
                            if (iIndex_LD07 == 1)
                            {
                                positionMatchFlag_LD07 = true;
                            }
                        }
                    }
                    else if (positionID_LD07 == POSITION_ID_RESERVE)
                    {
                        /* リザーブゾーンに指定種族がある場合、判定を行う */
                        for (int iIndex_LD07 = 0; iIndex_LD07 < 2; iIndex_LD07++)
                        {
                            // Reserve uses the same two-slot scan, over reserveUnitCards.
                            if (reserveUnitCards[iF_LD07, iIndex_LD07].TribeID == tribeID_LD07)
                            {
                                positionMatchFlag_LD07 = false;
                                break;
                            }
                            if (iIndex_LD07 == 1)
                            {
                                positionMatchFlag_LD07 = true;
                            }
                        }
                    }
                    else if (positionID_LD07 == POSITION_ID_ALL)
                    {
                       /* ユニットゾーンに指定種族がある場合、判定を行う */
                        for (int iIndex_LD07 = 0; iIndex_LD07 < 4; iIndex_LD07++)
                        {
                            // All: the four unitCards slots are scanned, and true is set only
                            // after slot 3 passes with no match. Tribes 2, 5, 7, 9 in slots 0–3
                            // against tribe 7 stop at slot 2 with false.
                            if (unitCards[iF_LD07, iIndex_LD07].TribeID == tribeID_LD07)
                            {
                                positionMatchFlag_LD07 = false;
                                break;
                            }
                            if (iIndex_LD07 == 3)
                            {
                                positionMatchFlag_LD07 = true;
                            }
                        }
                    }
                    /* プレイヤー指定がMY_OR_YOUの場合は、どちらかに一致があれば成立 */
                    if (playerID_LD07 == PLAYER_ID_MY_OR_YOU)
                    {
                        // Combines players by the same rules as efficacy 141. With MY_OR_YOU, one
                        // player lacking the tribe is enough; with PLAYER_ID_ALL, both players
                        // must lack it.
                        if (positionMatchFlag_LD07)
                        {
                            break;
                        }
                        continue;
                    }
                    /* MY_OR_YOU以外であれば、不一致で抜ける */
                    if (playerID_LD07 != PLAYER_ID_MY_OR_YOU && !positionMatchFlag_LD07)
                    {
                        break;
                    }
                }
                // As in efficacy 141, [1] picks the targets and is recorded, [4] is applied, and
                // processed is true once the condition holds.
                if (positionMatchFlag_LD07)
                {
                    for (short iPID_LD07 = 0; iPID_LD07 < 2; iPID_LD07++)
                    {
                        if (value_LD07 != PLAYER_ID_ALL && (pID ^ value_LD07) != iPID_LD07)
                        {
                            continue;
                        }
                        /* 発動効果を定義 */
                        setSpecialEfficacy(new int[]
                        {
                            pID,
                            card.Type,
                            card.Index
                        }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                        {
                            (short)1,
                            (short)1,
                            (short)(CONDITIONAL_TYPE_NONE | 1),
                            (short)specialEfficacyParam[1],
                            iPID_LD07
                        });
                        /* 出目変化 */
                        index_LD07 = changeCriticalDice(iPID_LD07, specialEfficacyParam[4]);
                        if (index_LD07 != 0)
                        {
                            /* 効果音・エフェクト追加 */
                            baos.write(APP_EFFECT_POSITION[iPID_LD07][6]);
                            baos.write(APP_EFFECT_ID[(0 < index_LD07) ? 3 : 9]);
                        }
                    }
                    /* 出目変化アプリログを追加 */
                    appLogParam[1][++appLogParamIndex[1]] = (sbyte)index_LD07;
                    processed = true;
                }
                break;
            // Params: [0] selects dice targets, [1] selects whose unit slots are counted, [2] is
            // the base amount, and [3] is the tribe. Each of the counted players' four unit slots
            // that holds the tribe adds one, so a base of 0 with three matches gives +3.
            case 155:
                /* 指定種族の数だけ致死ダイスの出目変更 */
                short playerID_LD1A = specialEfficacyParam[0]; /* 発動エリア */
                short index_LD1A = specialEfficacyParam[1];
                short value_LD1A = specialEfficacyParam[2];
                sbyte aEO_LD1A = 0;
                short tribeID_LD1A = specialEfficacyParam[3];
                /* 指定種族がある数分をカウント */
                for (int uCLoopPID = 0; uCLoopPID < 2; uCLoopPID++)
                {
                    if (index_LD1A != PLAYER_ID_ALL && (pID ^ index_LD1A) != uCLoopPID)
                    {
                        continue;
                    }
                    for (int uCLoopIndex = 0; uCLoopIndex < 4; uCLoopIndex++)
                    {
                        if (unitCards[uCLoopPID, uCLoopIndex].TribeID == tribeID_LD1A)
                        {
                            value_LD1A++;
                        }
                    }
                }
                for (short iPID = 0; iPID < 2; iPID++)
                {
                    if (playerID_LD1A != PLAYER_ID_ALL && (pID ^ playerID_LD1A) != iPID)
                    {
                        continue;
                    }
                    /* 発動効果を定義 */
                    setSpecialEfficacy(new int[]
                    {
                        pID,
                        card.Type,
                        card.Index
                    }, card.Name, card.SpecialName,card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                    {
                        (short)1,
                        (short)1,
                        (short)(CONDITIONAL_TYPE_NONE | 1),
                        value_LD1A,
                        iPID
                    });
                    aEO_LD1A = (sbyte)changeCriticalDice(iPID, value_LD1A);
                    if (aEO_LD1A != 0)
                    {
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][6]);
                        baos.write(APP_EFFECT_ID[(0 < aEO_LD1A) ? 3 : 9]);
                    }
                    // processed follows the amount rather than the dice result, as in efficacy 18.
                    // A base of 0 with no matches leaves it false.
                    processed |= !(value_LD1A == 0);
                }
                /* 出目変化アプリログを追加 */
                appLogParam[1][++appLogParamIndex[1]] = aEO_LD1A;
                break;
            // Params: [0] selects dice targets, [1] selects whose units are counted, [2] is the
            // per-match amount, and [3] and [4] are two accepted tribes. Here the amount is
            // multiplied by the match count instead of incremented.
            case 161:
                /* 指定種族の数だけ致死ダイスの出目変更 */
                short playerID_LD38 = specialEfficacyParam[0]; /* 発動エリア */
                short index_LD38 = specialEfficacyParam[1];
                short value_LD38 = specialEfficacyParam[2];
                sbyte aEO_LD38 = 0;
                short tribeID1_LD38 = specialEfficacyParam[3];
                short tribeID2_LD38 = specialEfficacyParam[4];
                short tribeMatchCount_LD38 = 0;
                /* 指定種族がある数分をカウント */
                for (int uCLoopPID = 0; uCLoopPID < 2; uCLoopPID++)
                {
                    if (index_LD38 != PLAYER_ID_ALL && (pID ^ index_LD38) != uCLoopPID)
                    {
                        continue;
                    }
                    for (int uCLoopIndex = 0; uCLoopIndex < 4; uCLoopIndex++)
                    {
                        if (unitCards[uCLoopPID, uCLoopIndex].TribeID == tribeID1_LD38 ||
                            unitCards[uCLoopPID, uCLoopIndex].TribeID == tribeID2_LD38)
                        {
                            tribeMatchCount_LD38++;
                        }
                    }
                }
                /* 一致数を掛ける */
                value_LD38 *= tribeMatchCount_LD38;
                // A zero product, from no matches or [2] = 0, skips everything, including the app
                // log entry. With [2] = 2 and three matching units the amount is 6.
                if (value_LD38 != 0)
                {
                    for (short iPID = 0; iPID < 2; iPID++)
                    {
                        if (playerID_LD38 != PLAYER_ID_ALL && (pID ^ playerID_LD38) != iPID)
                        {
                            continue;
                        }
                        /* 発動効果を定義 */
                        setSpecialEfficacy(new int[]
                        {
                            pID,
                            card.Type,
                            card.Index
                        }, card.Name, card.SpecialName,card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                        {
                            (short)1,
                            (short)1,
                            (short)(CONDITIONAL_TYPE_NONE | 1),
                            value_LD38,
                            iPID
                        });
                        aEO_LD38 = (sbyte)changeCriticalDice(iPID, value_LD38);
                        if (aEO_LD38 != 0)
                        {
                            /* 効果音・エフェクト追加 */
                            baos.write(APP_EFFECT_POSITION[iPID][6]);
                            baos.write(APP_EFFECT_ID[(0 < aEO_LD38) ? 3 : 9]);
                        }
                    }
                    /* 出目変化アプリログを追加 */
                    appLogParam[1][++appLogParamIndex[1]] = aEO_LD38;
                    processed = true;
                }
                break;
        }
        // Returns the flag set by the matched case, or false for IDs not listed.
        return processed;
    }

    /// <summary>
    /// Handles efficacy IDs 22, 23 and 139, which either make an attack a critical hit now or
    /// register a trigger for one. Cases 22 and 23 set btCritical for their targets and write
    /// effect bytes; case 139 only queues records in btSpecialTriggerCritical. This method writes
    /// no app log entries.
    /// </summary>
    private bool useCardSpecialSubAttackIsCritical(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam)
    {
        bool processed = false;
        switch (specialEfficacyID)
        {
            /**
             * (TAG ID = 22)
             * 前列／後列に指定属性がある場合、攻撃がクリティカルヒットになる。
             */
            case 22:
                // Params: [0] is whose field is checked, [1] selects which players get the
                // critical hit, [2] is the front or rear position, and [3] is the single accepted
                // attribute.
                short playerID_RTH_T22 = specialEfficacyParam[0];
                short index_RTH_T22 = specialEfficacyParam[1];
                short positionID_T22 = specialEfficacyParam[2];
                short attributeID_T22 = specialEfficacyParam[3];
                bool positionMatchFlag_RTH_T22 = false;
                for (int uCLoopPID = 0; uCLoopPID < 2; uCLoopPID++)
                {
                    // The condition follows the same rules as efficacy 141: MY_OR_YOU needs one
                    // player to match, PLAYER_ID_ALL needs both, and positions other than front or
                    // rear leave the flag false.
                    if (playerID_RTH_T22 != PLAYER_ID_ALL && playerID_RTH_T22 != PLAYER_ID_MY_OR_YOU && (pID ^ playerID_RTH_T22) != uCLoopPID)
                    {
                        continue;
                    }
                    /* フロント／リアに指定属性がある場合、判定を行う */
                    if (positionID_T22 == POSITION_ID_FRONT || positionID_T22 == POSITION_ID_REAR)
                    {
                        positionMatchFlag_RTH_T22 = battleUnitCards[uCLoopPID, positionID_T22].AttributeID == attributeID_T22;
                    }
                    /* プレイヤー指定がMY_OR_YOUの場合は、どちらかに一致があれば成立 */
                    if (playerID_RTH_T22 == PLAYER_ID_MY_OR_YOU)
                    {
                        if (positionMatchFlag_RTH_T22)
                        {
                            break;
                        }
                        continue;
                    }
                    /* MY_OR_YOU以外であれば、不一致で抜ける */
                    if (playerID_RTH_T22 != PLAYER_ID_MY_OR_YOU && !positionMatchFlag_RTH_T22)
                    {
                        break;
                    }
                }
                if (positionMatchFlag_RTH_T22)
                {
                    for (short iPID = 0; iPID < 2; iPID++)
                    {
                        if (index_RTH_T22 != PLAYER_ID_ALL && (pID ^ index_RTH_T22) != iPID)
                        {
                            continue;
                        }
                        // btCritical is only ever set to true in this method, never cleared.
                        btCritical[iPID] = true;
                        /* 発動効果を定義 */
                        setSpecialEfficacy(new int[]
                        {
                            pID,
                            card.Type,
                            card.Index
                        }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                        {
                            (short)1,
                            (short)1,
                            (short)(CONDITIONAL_TYPE_NONE | 19),
                            iPID
                        });
                        /* 効果音・エフェクト追加 */
                        baos.write(APP_EFFECT_POSITION[iPID][2]);
                        // The critical hit effect uses column 2 of APP_EFFECT_POSITION, where dice
                        // changes use column 6, together with effect ID 11. The efficacy record
                        // here has four fields, tagged 19, with no amount.
                        baos.write(APP_EFFECT_ID[11]);
                    }
                    // processed follows the condition, not whether any target passed the filter.
                    processed = true;
                }
                break;
            /**
             * 設定した値の出目が出たら、攻撃がクリティカルヒットになる。
             */
            case 23:
                // Params: [0] is the die face to roll for, and [1] selects which players get the
                // critical hit.
                short value_RTH_T23 = specialEfficacyParam[0];
                short index_RTH_T23 = specialEfficacyParam[1];
                // Rolls getRandom(1, 6) up to SpecialUseNum times, and the first roll equal to [0]
                // applies the hit. With SpecialUseNum 3 and [0] = 6, rolls of 2 and then 6 stop
                // after the second. A SpecialUseNum of 0 or less rolls nothing, so processed stays
                // false.
                for (int iCount = 0; iCount < card.SpecialUseNum; iCount++)
                {
                    if (getRandom(1, 6) == value_RTH_T23)
                    {
                        for (short iPID = 0; iPID < 2; iPID++)
                        {
                            if (index_RTH_T23 != PLAYER_ID_ALL && (pID ^ index_RTH_T23) != iPID)
                            {
                                continue;
                            }
                            btCritical[iPID] = true;
                            /* 発動効果を定義 */
                            setSpecialEfficacy(new int[]
                            {
                                pID,
                                card.Type,
                                card.Index
                            }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), new short[]
                            {
                                (short)1,
                                (short)1,
                                (short)(CONDITIONAL_TYPE_NONE | 19),
                                iPID
                            });
                            /* 効果音・エフェクト追加 */
                            baos.write(APP_EFFECT_POSITION[iPID][2]);
                            baos.write(APP_EFFECT_ID[11]);
                        }
                        processed = true;
                        // Leaving the roll loop here means the hit and its effect bytes are
                        // applied at most once per activation.
                        break;
                    }
                }
                break;
            /**
             * (TAG ID = 139) 条件を満たしたら攻撃がクリティカルヒットになるトリガーを登録する。
             */
            case 139:
                /* あらかじめログを残しておくので、カード発動者のPlayerIDを指定する */
                short playerID_CRI_T139 = specialEfficacyParam[0];
                // Params: [0] chooses which players' trigger lists get the record, with
                // PLAYER_ID_MY_OR_YOU meaning both. [1] is the player the trigger concerns, and
                // PLAYER_ID_ALL expands into one record for PLAYER_ID_USER and one for
                // PLAYER_ID_CPU.
                short index_CRI_T139 = specialEfficacyParam[1];
                for (int uCLoopPID = 0; uCLoopPID < 2; uCLoopPID++)
                {
                    if (playerID_CRI_T139 != PLAYER_ID_MY_OR_YOU && (pID ^ playerID_CRI_T139) != uCLoopPID)
                    {
                        continue;
                    }
                    if (index_CRI_T139 != PLAYER_ID_ALL)
                    {
                        // Records here have eight fields: btLogID, 1, 19, 1, the concerned player,
                        // then pID, the card index and the card type. Unlike the dice triggers of
                        // efficacies 15 and 16 there is no value field, and the third field is 19
                        // where those store 1.
                        btSpecialTriggerCritical[uCLoopPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)19,
                            (short)1,
                            (short)(pID ^ index_CRI_T139),
                            pID,
                            card.Index,
                            card.Type
                        });
                    }
                    else
                    {
                        btSpecialTriggerCritical[uCLoopPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)19,
                            (short)1,
                            PLAYER_ID_USER,
                            pID,
                            card.Index,
                            card.Type
                        });
                        btSpecialTriggerCritical[uCLoopPID].Add(new short[]
                        {
                            btLogID,
                            (short)1,
                            (short)19,
                            (short)1,
                            PLAYER_ID_CPU,
                            pID,
                            card.Index,
                            card.Type
                        });
                    }
                }
                /* 発動先がPLAYER_ID_CPU/PLAYER_ID_USERどちらかに限定されていれば, 発動者のPlayerIDを指定する */
                setTriggerLog(playerID_CRI_T139 == PLAYER_ID_USER || playerID_CRI_T139 == PLAYER_ID_CPU ? playerID_CRI_T139 : pID, pID, 1, card);
                // processed is set no matter how many records were added. Nothing is written to
                // baos.
                processed = true;
                break;
        }
        return processed;
    }
}
