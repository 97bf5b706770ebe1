/*
 * Applies the attack-power side of card special effects during a battle step. The one switch in
 * useCardSpecialSubAttackChange picks the effect by specialEfficacyID and reads that effect's
 * numbers from specialEfficacyParam. It mutates shared battle state: unit attack power, ability
 * points, critical dice, HP, btAddAttackPower, btCritical and the btSpecialTrigger* lists. Most
 * changes follow a common sequence: change the target, record it through setSubAttackEfficacy,
 * append an effect pair to baos through the write helpers, then push a value onto a row of
 * appLogParam through addSubAttackLog. The helpers at the end hold the shared record layout, the
 * effect byte encoding and the log counter rule.
 */
using UnityEngine;

public partial class BTManager : MonoBehaviour
{
    /// <summary>
    /// Returns whether the effect counts as used. The rule differs by case: some cases set it
    /// unconditionally, some only when at least one target matched, and some only when the computed
    /// amount is nonzero. pID is the absolute index (0 or 1) of the player who owns card. Relative
    /// player codes in specialEfficacyParam are XORed with pID to turn them into absolute indexes.
    /// appLogParam is indexed by log kind: row 0 receives attack changes, row 1 critical dice
    /// changes, row 2 HP recovery and row 5 ability changes. appLogParamIndex holds each row's
    /// write counter.
    /// </summary>
    private bool useCardSpecialSubAttackChange(short pID, CardStruct card, int specialEfficacyID, short[] specialEfficacyParam, ByteArrayOutputStream baos, int[] appLogParamIndex, short[][] appLogParam)
    {
        // Starts false, so an ID with no case below returns false without changing state, writing
        // bytes or logging.
        bool used = false;
        switch (specialEfficacyID)
        {
            case 24:
            {
                // A relative player code. When it equals PLAYER_ID_MY_OR_YOU the filter below is
                // skipped, so both players receive a trigger entry; any other value selects the
                // one player at pID ^ triggerPlayer.
                short triggerPlayer = specialEfficacyParam[0];
                short value = specialEfficacyParam[1];
                for (short player = 0; player < 2; player++)
                {
                    // This is the player filter used throughout the switch. With pID 1, a code of
                    // 0 selects player 1 (1 ^ 0) and a code of 1 selects player 0 (1 ^ 1). Only
                    // the special code in the first test lets both iterations through.
                    if (triggerPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // Queues a ten-element critical trigger for later processing, not an immediate
                    // change. The first element tags it with the current btLogID. The last three
                    // identify the source as pID, card.Index and card.Type. Case 99 builds the
                    // same entry with -1 instead of short.MaxValue in the fourth slot.
                    btSpecialTriggerCritical[player].Add(new short[] { btLogID, 1, 5, short.MaxValue, pID, card.Index, value, pID, card.Index, card.Type });
                }
                // The trigger log is credited to triggerPlayer only when it directly names
                // PLAYER_ID_USER or PLAYER_ID_CPU; for any relative or combined code, pID is used
                // instead.
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, 1, card);
                // The value is logged in the attack row even though this case changes no power
                // right away.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, value);
                // Set unconditionally because queuing the trigger cannot fail here.
                used = true;
                break;
            }
            case 25:
            case 26:
            {
                short targetPlayer = specialEfficacyParam[0];
                short attributeID = specialEfficacyParam[1];
                // Case 25 uses the parameter as is. Case 26 scales it by the turn number: on turn
                // 3 with a parameter of 2, the change is 6. The product is cast to short, so a
                // result beyond the short range keeps only its low 16 bits.
                short amount = specialEfficacyID == 25 ? specialEfficacyParam[2] : (short)(nowTurnNum * specialEfficacyParam[2]);
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // Indexes 0 to 3 cover all four unit cards of the player, both battle and
                    // reserve, so the attribute match can hit units in any position.
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].AttributeID == attributeID)
                        {
                            // Each match is processed in three steps: change the unit's power,
                            // record the change under card as the source, and emit an effect pair.
                            // One record is written per matching unit, not one per effect.
                            changeAttackPower(player, index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, index);
                            // This helper writes bytes only for units standing at front or rear,
                            // so a matching reserve unit changes power silently.
                            writeSubAttackUnitEffect(baos, player, index, amount);
                            // used becomes true only if at least one unit matched. With no match,
                            // the method returns false, but the log line after the loop still
                            // runs.
                            used = true;
                        }
                    }
                }
                // Logged once with the per-unit amount, however many units were changed, including
                // zero.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 27:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // Front and rear position IDs double as the slot index into battleUnitCards.
                    // The code uses them interchangeably with the slot numbers 0 and 1 passed to
                    // the effect writers.
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // This case uses changeAttackPowerPosition and writes no efficacy record
                        // or log entry, unlike most cases in this switch.
                        changeAttackPowerPosition(player, battleUnitCards[player, position].Index, amount);
                        // A fixed effect code of 12 is written instead of choosing by the sign of
                        // the amount.
                        writeSubAttackEffect(baos, player, position, 12);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (amount != battleUnitCards[player, slot].PositionID)
                            {
                                changeAttackPowerPosition(player, battleUnitCards[player, slot].Index, amount);
                            }
                            writeSubAttackEffect(baos, player, slot, 12);
                        }
                    }
                }
                // Always true, even if position matched none of the branches and nothing changed.
                used = true;
                break;
            }
            case 28:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short attributeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // Position selects which units are tested for the attribute: one battle slot,
                    // both battle slots, both reserve slots, or all four units.
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // Only the unit currently in that slot is tested. An empty match leaves
                        // used false for this player.
                        if (battleUnitCards[player, position].AttributeID == attributeID)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].AttributeID == attributeID)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        // Reserve matches change power and write an efficacy record, but emit no
                        // effect bytes and leave used unchanged. A match found only in reserve
                        // therefore makes the method return false.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].AttributeID == attributeID)
                            {
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                            }
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        // The all-units branch goes through writeSubAttackUnitEffect, which emits
                        // bytes only for the units that currently stand in battle.
                        for (short index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].AttributeID == attributeID)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 29:
            case 30:
            case 31:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                // The inner switch picks the amount rule. The position handling below is shared by
                // all three IDs.
                short amount = 0;
                switch (specialEfficacyID)
                {
                    case 29:
                        // Negated use count: with SpecialUseNum 3 and a parameter of 2, the change
                        // is -6. Case 31 gives +6 for the same inputs. Case 30 ignores
                        // SpecialUseNum.
                        amount = (short)(-card.SpecialUseNum * specialEfficacyParam[2]);
                        break;
                    case 30:
                        amount = specialEfficacyParam[2];
                        break;
                    case 31:
                        amount = (short)(card.SpecialUseNum * specialEfficacyParam[2]);
                        break;
                }
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // No condition is tested: every unit at the chosen position of each selected
                    // player is changed.
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                        setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                        writeSubAttackPowerEffect(baos, player, position, amount);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                            writeSubAttackPowerEffect(baos, player, slot, amount);
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        // All four units are changed and recorded one by one, but effect pairs are
                        // written only for slots 0 and 1, whatever positions those units hold.
                        for (short index = 0; index < 4; index++)
                        {
                            changeAttackPower(player, index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, index);
                        }
                        writeSubAttackPowerEffect(baos, player, 0, amount);
                        writeSubAttackPowerEffect(baos, player, 1, amount);
                    }
                }
                // Set unconditionally, even if position matched no branch.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 32:
            {
                short targetPlayer = specialEfficacyParam[0];
                short tribeID = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].TribeID == tribeID)
                        {
                            changeAttackPower(player, index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, index);
                            writeSubAttackUnitEffect(baos, player, index, amount);
                            used = true;
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 33:
            {
                short targetPlayer = specialEfficacyParam[0];
                short tribeID = specialEfficacyParam[1];
                // The parameter is a factor, and one is subtracted so the change equals the extra
                // power. A factor of 2 gives a multiplier of 1, which adds the unit's current
                // total once.
                short multiplier = (short)(specialEfficacyParam[2] - 1);
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].TribeID == tribeID)
                        {
                            // The change is computed from each unit's own base plus current
                            // modifier. With BaseAttackPower 3, AttackPower 1 and a factor of 2,
                            // the amount is (3 + 1) * 1 = 4. Different units can get different
                            // amounts, which is why no single log value is written for this case.
                            short amount = (short)((unitCards[player, index].BaseAttackPower + unitCards[player, index].AttackPower) * multiplier);
                            changeAttackPower(player, index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, index);
                            int unitPosition = unitCards[player, index].PositionID;
                            // Only units on the field get an effect pair, and it uses fixed code 0
                            // rather than the amount's sign.
                            if (unitPosition == POSITION_ID_FRONT || unitPosition == POSITION_ID_REAR)
                            {
                                writeSubAttackEffect(baos, player, unitPosition, 0);
                            }
                            used = true;
                        }
                    }
                }
                // Ends without addSubAttackLog, so row 0 receives nothing for this effect.
                break;
            }
            case 34:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short threshold = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // The threshold is inclusive and is compared against base plus modifier.
                        // With threshold 5, a unit at 3 + 2 qualifies and a unit at 3 + 1 does
                        // not.
                        if (threshold <= battleUnitCards[player, position].BaseAttackPower + battleUnitCards[player, position].AttackPower)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (threshold <= battleUnitCards[player, slot].BaseAttackPower + battleUnitCards[player, slot].AttackPower)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            // As in case 28, reserve matches produce no effect bytes, but here
                            // they do set used.
                            if (threshold <= reserveUnitCards[player, slot].BaseAttackPower + reserveUnitCards[player, slot].AttackPower)
                            {
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            if (threshold <= unitCards[player, index].BaseAttackPower + unitCards[player, index].AttackPower)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 35:
            case 36:
            {
                // Case 36 has no position parameter, so it keeps this default and applies to the
                // card wherever it stands in battle.
                short position = POSITION_ID_BATTLE;
                short amount = 0;
                switch (specialEfficacyID)
                {
                    case 35:
                        position = specialEfficacyParam[0];
                        // The count is offset by one, so a first use still has effect. With a
                        // parameter of 3, SpecialUseNum 0 gives 3 and SpecialUseNum 2 gives 9.
                        amount = (short)((card.SpecialUseNum + 1) * specialEfficacyParam[1]);
                        break;
                    case 36:
                        amount = (short)((card.SpecialUseNum + 1) * specialEfficacyParam[0]);
                        break;
                }
                // This case and the later self-targeting cases apply the change to the triggering
                // card itself, read as a unit card.
                UnitCardStruct unit = (UnitCardStruct)card;
                if (position == POSITION_ID_FRONT)
                {
                    // The position-specific overload is called only if the unit currently stands
                    // there. If position is front but the unit is at rear, no change or record is
                    // made.
                    if (unit.PositionID == POSITION_ID_FRONT)
                    {
                        changeAttackPower(pID, unit.Index, POSITION_ID_FRONT, amount);
                        // Front and rear use different condition codes in the third record
                        // element, 3 and 4, both combined with CONDITIONAL_TYPE_NONE.
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_NONE | 3), amount, pID, unit.Index });
                    }
                }
                else if (position == POSITION_ID_REAR)
                {
                    if (unit.PositionID == POSITION_ID_REAR)
                    {
                        changeAttackPower(pID, unit.Index, POSITION_ID_REAR, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_NONE | 4), amount, pID, unit.Index });
                    }
                }
                else if (position == POSITION_ID_BATTLE)
                {
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                }
                // The effect pair, the log entry and used = true below run even when the position
                // test above skipped the change.
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 37:
            {
                short perCard = specialEfficacyParam[0];
                short countPlayer = specialEfficacyParam[1];
                short attributeID = specialEfficacyParam[2];
                // Accumulates a fixed bonus per matching unit. The per-card value is added once
                // for each unit of the chosen attribute among the selected players.
                short total = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (countPlayer != PLAYER_ID_ALL && (pID ^ countPlayer) != player)
                    {
                        continue;
                    }
                    for (int index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].AttributeID == attributeID)
                        {
                            // With perCard 2 and three matching units across the selected players,
                            // total ends at 6. The running sum is cast to short at each step.
                            total = (short)(total + perCard);
                        }
                    }
                }
                UnitCardStruct unit = (UnitCardStruct)card;
                // The change and its record are made even when total is zero. Only the effect
                // pair, the log entry and used depend on a nonzero total.
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 38:
            {
                short amount = specialEfficacyParam[0];
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, amount);
                setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 39:
            {
                short damagePlayer = specialEfficacyParam[0];
                short total = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (damagePlayer != PLAYER_ID_ALL && (pID ^ damagePlayer) != player)
                    {
                        continue;
                    }
                    // Sums paramSpecialDamage for the selected players; under PLAYER_ID_ALL both
                    // entries are added. Each value is cast to short before the addition.
                    total = (short)(total + (short)paramSpecialDamage[player]);
                }
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 40:
            {
                short powerPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short total = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (powerPlayer != PLAYER_ID_ALL && (pID ^ powerPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT)
                    {
                        // The slot is indexed by the position ID, and the unit found there is
                        // counted only if its own PositionID agrees.
                        if (battleUnitCards[player, position].PositionID == POSITION_ID_FRONT)
                        {
                            // Uses calcNowPower, the unit's current computed power, rather than
                            // the base-plus-modifier sum used in cases 33 and 34.
                            total = (short)(total + calcNowPower(player, battleUnitCards[player, position].Index));
                        }
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        if (battleUnitCards[player, position].PositionID == POSITION_ID_REAR)
                        {
                            total = (short)(total + calcNowPower(player, battleUnitCards[player, position].Index));
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        // Both battle slots are counted. If card itself is in battle for the
                        // selected player, its own power is part of the total.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            total = (short)(total + calcNowPower(player, battleUnitCards[player, slot].Index));
                        }
                    }
                }
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 41:
            {
                short hpPlayer = specialEfficacyParam[0];
                short total = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (hpPlayer != PLAYER_ID_ALL && (pID ^ hpPlayer) != player)
                    {
                        continue;
                    }
                    // Sums paramHP for the selected players. With PLAYER_ID_ALL and HP of 12 and
                    // 8, the card gains 20.
                    total = (short)(total + paramHP[player]);
                }
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 42:
            {
                short powerPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short total = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (powerPlayer != PLAYER_ID_ALL && (pID ^ powerPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT)
                    {
                        // Same as case 40, except the slot holding card itself is skipped, so the
                        // unit never adds its own power to itself.
                        if (battleUnitCards[player, position].PositionID == POSITION_ID_FRONT && battleUnitCards[player, position] != card)
                        {
                            total = (short)(total + calcNowPower(player, battleUnitCards[player, position].Index));
                        }
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        if (battleUnitCards[player, position].PositionID == POSITION_ID_REAR && battleUnitCards[player, position] != card)
                        {
                            total = (short)(total + calcNowPower(player, battleUnitCards[player, position].Index));
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot] != card)
                            {
                                total = (short)(total + calcNowPower(player, battleUnitCards[player, slot].Index));
                            }
                        }
                    }
                }
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 43:
            {
                UnitCardStruct unit = (UnitCardStruct)card;
                // Passes one less than the factor, the same form case 33 uses to turn a factor
                // into an added amount. There is no efficacy record or log entry, and effect code
                // 12 is written.
                changeAttackPowerMultiply(pID, unit.Index, POSITION_ID_BATTLE, specialEfficacyParam[0] - 1);
                writeSubAttackEffect(baos, pID, unit.PositionID, 12);
                used = true;
                break;
            }
            case 44:
            {
                short targetPlayer = specialEfficacyParam[0];
                short tribeA = specialEfficacyParam[1];
                short tribeB = specialEfficacyParam[2];
                short tribeC = specialEfficacyParam[3];
                short amount = specialEfficacyParam[4];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        // card itself is excluded, so the effect boosts only other units.
                        if (unitCards[player, index] != card)
                        {
                            // A unit is changed at most once even if two of the tribe parameters
                            // are equal, because the three tests are ORed.
                            if (unitCards[player, index].TribeID == tribeA || unitCards[player, index].TribeID == tribeB || unitCards[player, index].TribeID == tribeC)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, unitCards[player, index].Index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 45:
            {
                short targetPlayer = specialEfficacyParam[0];
                short tribeA = specialEfficacyParam[1];
                short tribeB = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index] != card)
                        {
                            if (unitCards[player, index].TribeID == tribeA || unitCards[player, index].TribeID == tribeB)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 46:
            {
                short targetPlayer = specialEfficacyParam[0];
                short tribeID = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index] != card && unitCards[player, index].TribeID == tribeID)
                        {
                            changeAttackPower(player, index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, index);
                            writeSubAttackUnitEffect(baos, player, index, amount);
                            used = true;
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 47:
            {
                // The face to match. Each die uses getRandom(1, 6), and a diceFace outside the
                // values that call returns can never match.
                short diceFace = specialEfficacyParam[0];
                // One die is rolled per use of the special: with SpecialUseNum 0 nothing is rolled
                // and the method returns false.
                for (short roll = 0; roll < card.SpecialUseNum; roll++)
                {
                    if (getRandom(1, 6) == diceFace)
                    {
                        UnitCardStruct unit = (UnitCardStruct)card;
                        changeAttackPowerMultiply(pID, unit.Index, POSITION_ID_BATTLE, specialEfficacyParam[1] - 1);
                        // Besides multiplying the card's power, it marks pID as critical for this
                        // battle step.
                        btCritical[pID] = true;
                        setSubAttackEfficacy(pID, card, new short[] { 1, 1, (short)(CONDITIONAL_TYPE_NONE | 19), pID });
                        writeSubAttackEffect(baos, pID, unit.PositionID, 11);
                        // A second effect pair is written at position code 2 with the same code
                        // 11, in addition to the one at the unit's own position.
                        writeSubAttackEffect(baos, pID, 2, 11);
                        used = true;
                        // Stops at the first hit, so more dice cannot apply the multiplier twice.
                        // The outer break after the loop leaves the switch.
                        break;
                    }
                }
                break;
            }
            case 89:
            {
                short head = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short attributeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // One attribute-conditioned record is written per selected player before any
                    // unit is checked. It carries attributeID where other records carry a unit
                    // index, and it is written even if no unit matches. The record head comes from
                    // the first parameter.
                    setSubAttackEfficacy(pID, card, new short[] { head, 1, (short)(CONDITIONAL_TYPE_ATTRIBUTE | 2), amount, player, attributeID });
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].AttributeID == attributeID)
                        {
                            changeAttackPower(player, index, amount);
                            // Matching units change and get effect pairs but no per-unit record,
                            // since the player-level record above stands for them.
                            writeSubAttackUnitEffect(baos, player, index, amount);
                            used = true;
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 90:
            {
                short head = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short position = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT)
                    {
                        // A field-level change on the slot, recorded once with a
                        // position-conditioned record that carries the position where other
                        // records carry a unit index.
                        changeAttackPowerField(amount, player, POSITION_ID_FRONT);
                        setSubAttackEfficacy(pID, card, new short[] { head, 2, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, player, position });
                        writeSubAttackPowerEffect(baos, player, POSITION_ID_FRONT, amount);
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        changeAttackPowerField(amount, player, POSITION_ID_REAR);
                        setSubAttackEfficacy(pID, card, new short[] { head, 2, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, player, position });
                        writeSubAttackPowerEffect(baos, player, POSITION_ID_REAR, amount);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        setSubAttackEfficacy(pID, card, new short[] { head, 2, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, player, POSITION_ID_BATTLE });
                        // The loop runs twice and applies the change to one position on each
                        // pass, so each position receives the amount once while one efficacy
                        // record is written.
                        for (short slot = 0; slot < 2; slot++)
                        {
                            changeAttackPowerField(amount, player, slot);
                            writeSubAttackPowerEffect(baos, player, slot, amount);
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                // Set unconditionally, even if position matched no branch.
                used = true;
                break;
            }
            case 91:
            {
                short head = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short tribeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].TribeID == tribeID)
                        {
                            changeAttackPower(player, index, amount);
                            // Like case 32, except the record head is taken from the first
                            // parameter instead of being fixed at 1.
                            setSubAttackEfficacy(pID, card, head, amount, player, index);
                            writeSubAttackUnitEffect(baos, player, index, amount);
                            used = true;
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 92:
            {
                // The player whose attack order is checked, turned into an absolute index with
                // XOR.
                short orderPlayer = (short)(pID ^ specialEfficacyParam[0]);
                short targetPlayer = specialEfficacyParam[1];
                short attackOrder = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                // In C#, && binds tighter than ||, so this reads as (first order and that player
                // attacks first) or (second order and that player attacks second).
                if (attackOrder == ATTACK_ORDER_ID_1ST && attackOrder1stPlayerID == orderPlayer || attackOrder == ATTACK_ORDER_ID_2ND && attackOrder2ndPlayerID == orderPlayer)
                {
                    for (short player = 0; player < 2; player++)
                    {
                        if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                        {
                            continue;
                        }
                        // Both battle units of each selected player are changed without further
                        // checks.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                            writeSubAttackPowerEffect(baos, player, slot, amount);
                        }
                    }
                    used = true;
                }
                // Logged even when the order condition failed and nothing changed.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 93:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short conditionPosition = specialEfficacyParam[2];
                short conditionTribe = specialEfficacyParam[3];
                short targetTribe = specialEfficacyParam[4];
                short amount = specialEfficacyParam[5];
                // Condition result shared by the loop below. Player and position select what is
                // checked; targetTribe and targetPlayer select what gets changed.
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    // PLAYER_ID_ALL and PLAYER_ID_MY_OR_YOU both let both players be checked. The
                    // difference between them lies in the break rule at the end of the loop body.
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        // Here matched is assigned outright, so a later player's result replaces
                        // an earlier one.
                        matched = battleUnitCards[player, conditionPosition].TribeID == conditionTribe;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        // An all-match test: the first slot with another tribe sets false and
                        // stops; reaching slot 1 without a mismatch sets true. With condition
                        // tribe 5, slots (5, 5) give true and (5, 7) give false.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID != conditionTribe)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID != conditionTribe)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        // The same all-match rule over all four units, which becomes true only
                        // after index 3 passes.
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID != conditionTribe)
                            {
                                matched = false;
                                break;
                            }
                            if (index == 3)
                            {
                                matched = true;
                            }
                        }
                    }
                    // MY_OR_YOU stops at the first player that matches, so either player is
                    // enough. Every other code stops at the first failure, so under PLAYER_ID_ALL
                    // the result stays true only if both players match. matched is not reset
                    // between players; each branch above overwrites it.
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                // If conditionPosition matched none of the branches, matched stays false and
                // nothing is changed, but the log below still runs.
                if (matched)
                {
                    for (short player = 0; player < 2; player++)
                    {
                        if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                        {
                            continue;
                        }
                        for (short index = 0; index < 4; index++)
                        {
                            // The target test uses targetTribe, which is separate from the
                            // condition tribe.
                            if (unitCards[player, index].TribeID == targetTribe)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 94:
            {
                short triggerPlayer = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short value = specialEfficacyParam[2];
                for (int player = 0; player < 2; player++)
                {
                    // Decides which players' trigger lists receive the entry, using the same rule
                    // as case 24.
                    if (triggerPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // Separately from the trigger owner, targetPlayer chooses whose battle units
                    // the queued entry will affect.
                    if (targetPlayer != PLAYER_ID_ALL)
                    {
                        // The target is stored as an absolute index pID ^ targetPlayer, paired
                        // with POSITION_ID_BATTLE.
                        btSpecialTriggerCritical[player].Add(new short[] { btLogID, 1, 7, -1, (short)(pID ^ targetPlayer), POSITION_ID_BATTLE, value, pID, card.Index, card.Type });
                    }
                    else
                    {
                        // Under PLAYER_ID_ALL, one entry per side is queued instead of one
                        // combined entry: one names PLAYER_ID_USER, the other PLAYER_ID_CPU.
                        btSpecialTriggerCritical[player].Add(new short[] { btLogID, 1, 7, -1, PLAYER_ID_USER, POSITION_ID_BATTLE, value, pID, card.Index, card.Type });
                        btSpecialTriggerCritical[player].Add(new short[] { btLogID, 1, 7, -1, PLAYER_ID_CPU, POSITION_ID_BATTLE, value, pID, card.Index, card.Type });
                    }
                }
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, 1, card);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, value);
                used = true;
                break;
            }
            case 95:
            {
                short orderPlayer = (short)(pID ^ specialEfficacyParam[0]);
                short attackOrder = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                // The same order test as case 92, with the operands swapped. Only the card's own
                // power changes.
                if (orderPlayer == attackOrder1stPlayerID && attackOrder == ATTACK_ORDER_ID_1ST || orderPlayer == attackOrder2ndPlayerID && attackOrder == ATTACK_ORDER_ID_2ND)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 96:
            {
                short triggerPlayer = specialEfficacyParam[0];
                short value = specialEfficacyParam[1];
                for (int player = 0; player < 2; player++)
                {
                    if (triggerPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // This entry goes to btSpecialTriggerSpecial and its type field carries the
                    // CONDITIONAL_TYPE_NOT_ATTACK flag. The case writes no log entry.
                    btSpecialTriggerSpecial[player].Add(new short[] { btLogID, 1, (short)(CONDITIONAL_TYPE_NOT_ATTACK | 5), 1, pID, card.Index, value, pID, card.Index, card.Type });
                }
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, 1, card);
                used = true;
                break;
            }
            case 97:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short conditionPosition = specialEfficacyParam[1];
                short attributeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                // Same condition loop and break rules as case 93, but it tests attributes and the
                // reward goes only to card itself.
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        matched = battleUnitCards[player, conditionPosition].AttributeID == attributeID;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].AttributeID != attributeID)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].AttributeID != attributeID)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].AttributeID != attributeID)
                            {
                                matched = false;
                                break;
                            }
                            if (index == 3)
                            {
                                matched = true;
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                if (matched)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                // Logged whether or not the condition matched, so row 0 receives the amount even
                // when the method returns false.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 98:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short conditionPosition = specialEfficacyParam[1];
                short tribeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                // Same as case 97 with tribe in place of attribute.
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        matched = battleUnitCards[player, conditionPosition].TribeID == tribeID;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID != tribeID)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID != tribeID)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID != tribeID)
                            {
                                matched = false;
                                break;
                            }
                            if (index == 3)
                            {
                                matched = true;
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                if (matched)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 99:
            {
                short triggerPlayer = specialEfficacyParam[0];
                short value = specialEfficacyParam[1];
                for (int player = 0; player < 2; player++)
                {
                    if (triggerPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // Same entry as case 24, except the fourth element is -1 instead of
                    // short.MaxValue and no attack log entry is written.
                    btSpecialTriggerCritical[player].Add(new short[] { btLogID, 1, 5, -1, pID, card.Index, value, pID, card.Index, card.Type });
                }
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, 1, card);
                used = true;
                break;
            }
            case 100:
            {
                short targetPlayer = specialEfficacyParam[0];
                short attributeID = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    for (short index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].AttributeID == attributeID)
                        {
                            changeAttackPower(player, index, amount);
                            // Same as case 25, except each record head is short.MaxValue rather
                            // than 1.
                            setSubAttackEfficacy(pID, card, short.MaxValue, amount, player, index);
                            int unitPosition = unitCards[player, index].PositionID;
                            // Effect pairs are written only for units on the field. They are
                            // written under pID rather than under the unit's player.
                            if (unitPosition == POSITION_ID_FRONT || unitPosition == POSITION_ID_REAR)
                            {
                                writeSubAttackPowerEffect(baos, pID, unitPosition, amount);
                            }
                            used = true;
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 101:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short attributeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // A field-level change filtered by attribute. The call is made even when
                        // the unit now in that slot has another attribute.
                        changeAttackPowerFieldAttribute(amount, player, position, attributeID);
                        // Both the attribute and position flags are set in the condition code, and
                        // the record carries position and attributeID as trailing elements.
                        setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 2, (short)(CONDITIONAL_TYPE_ATTRIBUTE | CONDITIONAL_TYPE_POSITION | 2), amount, player, position, attributeID });
                        // Only the effect pair depends on the current unit's attribute; used is
                        // set on the next line either way.
                        if (battleUnitCards[player, position].AttributeID == attributeID)
                        {
                            writeSubAttackPowerEffect(baos, player, position, amount);
                        }
                        used = true;
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 2, (short)(CONDITIONAL_TYPE_ATTRIBUTE | CONDITIONAL_TYPE_POSITION | 2), amount, player, POSITION_ID_BATTLE, attributeID });
                        // As in 90, each position receives the change once, on its own loop pass.
                        for (short slot = 0; slot < 2; slot++)
                        {
                            changeAttackPowerFieldAttribute(amount, player, slot, attributeID);
                            if (battleUnitCards[player, slot].AttributeID == attributeID)
                            {
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                            }
                            used = true;
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 102:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT)
                    {
                        changeAttackPowerField(amount, player, POSITION_ID_FRONT);
                        // Same structure as case 90, except the record head is fixed at
                        // short.MaxValue instead of coming from a parameter.
                        setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 2, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, player, position });
                        writeSubAttackPowerEffect(baos, player, POSITION_ID_FRONT, amount);
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        changeAttackPowerField(amount, player, POSITION_ID_REAR);
                        setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 2, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, player, position });
                        writeSubAttackPowerEffect(baos, player, POSITION_ID_REAR, amount);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 2, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, player, POSITION_ID_BATTLE });
                        for (short slot = 0; slot < 2; slot++)
                        {
                            changeAttackPowerField(amount, player, slot);
                            writeSubAttackPowerEffect(baos, player, slot, amount);
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 103:
            {
                short triggerPlayer = specialEfficacyParam[0];
                short value = specialEfficacyParam[1];
                for (short player = 0; player < 2; player++)
                {
                    // This filter has no PLAYER_ID_ALL or PLAYER_ID_MY_OR_YOU exception, so
                    // exactly the one player at pID ^ triggerPlayer gets the entry.
                    if ((pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // This entry goes to btSpecialTriggerAttack and has nine elements: it holds
                    // the target player and value directly, followed by the source identity.
                    btSpecialTriggerAttack[player].Add(new short[] { btLogID, short.MaxValue, 6, 1, player, value, pID, card.Index, card.Type });
                }
                // The third argument is short.MaxValue here, where the other trigger cases pass 1.
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, short.MaxValue, card);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, value);
                used = true;
                break;
            }
            case 104:
            {
                short position = specialEfficacyParam[0];
                short amount = specialEfficacyParam[1];
                UnitCardStruct unit = (UnitCardStruct)card;
                if (position == POSITION_ID_FRONT)
                {
                    // The overload with a position argument ties the change to that position. The
                    // record carries the position as its last element.
                    changeAttackPower(pID, unit.Index, POSITION_ID_FRONT, amount);
                    setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                }
                else if (position == POSITION_ID_REAR)
                {
                    changeAttackPower(pID, unit.Index, POSITION_ID_REAR, amount);
                    setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                }
                else if (position == POSITION_ID_BATTLE)
                {
                    // For the whole battle area, one unconditioned change is made, but two
                    // position records are written, one for front and one for rear.
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_FRONT });
                    setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_REAR });
                }
                // The effect pair and log entry are written even if position matched no branch and
                // nothing changed.
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 105:
            {
                short amount = specialEfficacyParam[0];
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, amount);
                // The record names card.Index directly. It is the same card as unit, since unit is
                // card read as a unit card.
                setSubAttackEfficacy(pID, card, short.MaxValue, amount, pID, card.Index);
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 106:
            {
                short position = specialEfficacyParam[0];
                short amount = specialEfficacyParam[1];
                UnitCardStruct unit = (UnitCardStruct)card;
                // An exact match against the card's current position. A battle-wide or all-units
                // code never equals a single unit's PositionID.
                if (unit.PositionID == position)
                {
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 107:
            {
                short threshold = specialEfficacyParam[0];
                short amount = specialEfficacyParam[1];
                short targetPlayer = specialEfficacyParam[2];
                short position = specialEfficacyParam[3];
                UnitCardStruct unit = (UnitCardStruct)card;
                // Gated on the card's own current power with an inclusive threshold. The targets
                // below can be any units, not only the card.
                if (threshold <= calcNowPower(pID, unit.Index))
                {
                    for (short player = 0; player < 2; player++)
                    {
                        if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                        {
                            continue;
                        }
                        if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                        }
                        else if (position == POSITION_ID_BATTLE)
                        {
                            for (int slot = 0; slot < 2; slot++)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                            }
                        }
                        else if (position == POSITION_ID_RESERVE)
                        {
                            for (int slot = 0; slot < 2; slot++)
                            {
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                            }
                        }
                        else if (position == POSITION_ID_ALL)
                        {
                            for (short index = 0; index < 4; index++)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                            }
                            writeSubAttackPowerEffect(baos, player, 0, amount);
                            writeSubAttackPowerEffect(baos, player, 1, amount);
                        }
                    }
                    used = true;
                }
                // Logged even when the threshold failed and nothing changed.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 108:
            {
                short threshold = specialEfficacyParam[0];
                short amount = specialEfficacyParam[1];
                UnitCardStruct unit = (UnitCardStruct)card;
                if (threshold <= calcNowPower(pID, unit.Index))
                {
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 109:
            {
                short threshold = specialEfficacyParam[0];
                short diceCount = specialEfficacyParam[1];
                short multiplier = specialEfficacyParam[2];
                short total = 0;
                UnitCardStruct unit = (UnitCardStruct)card;
                if (threshold <= calcNowPower(pID, unit.Index))
                {
                    // Each die adds its face times the multiplier. With two dice showing 4 and 2
                    // and a multiplier of 3, the total is 18. Each product and each running sum is
                    // cast to short.
                    for (int roll = 0; roll < diceCount; roll++)
                    {
                        total = (short)(total + (short)(getRandom(1, 6) * multiplier));
                    }
                    changeAttackPower(pID, unit.Index, total);
                    setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    used = true;
                }
                // When the threshold fails, total stays 0, and 0 is what gets logged.
                addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                break;
            }
            case 110:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short tribeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        if (battleUnitCards[player, position].TribeID == tribeID)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID == tribeID)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID == tribeID)
                            {
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                            }
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID == tribeID)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 111:
            {
                short perTurn = specialEfficacyParam[0];
                UnitCardStruct unit = (UnitCardStruct)card;
                // The turn number is multiplied by the per-turn value four times, once for each
                // call. On turn 3 with 2 per turn, every call receives 6.
                changeAttackPower(pID, card.Index, (short)(nowTurnNum * perTurn));
                setSubAttackEfficacy(pID, card, 1, (short)(nowTurnNum * perTurn), pID, unit.Index);
                // This call takes int, so this argument is the only one not cast to short.
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, nowTurnNum * perTurn);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, (short)(nowTurnNum * perTurn));
                used = true;
                break;
            }
            case 112:
            {
                short diceCount = specialEfficacyParam[0];
                short multiplier = specialEfficacyParam[1];
                short total = 0;
                for (int roll = 0; roll < diceCount; roll++)
                {
                    total = (short)(total + (short)(getRandom(1, 6) * multiplier));
                }
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                used = true;
                break;
            }
            case 113:
            {
                short diceCount = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short position = specialEfficacyParam[2];
                short multiplier = specialEfficacyParam[3];
                short total = 0;
                // The dice are rolled once before the target loop, so every target gets the same
                // total.
                for (int roll = 0; roll < diceCount; roll++)
                {
                    total = (short)(total + (short)(getRandom(1, 6) * multiplier));
                }
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        changeAttackPower(player, battleUnitCards[player, position].Index, total);
                        setSubAttackEfficacy(pID, card, 1, total, player, battleUnitCards[player, position].Index);
                        writeSubAttackPowerEffect(baos, player, position, total);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, battleUnitCards[player, slot].Index, total);
                            setSubAttackEfficacy(pID, card, 1, total, player, battleUnitCards[player, slot].Index);
                            writeSubAttackPowerEffect(baos, player, slot, total);
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, reserveUnitCards[player, slot].Index, total);
                            setSubAttackEfficacy(pID, card, 1, total, player, reserveUnitCards[player, slot].Index);
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            // Unlike case 29's all-units branch, each of the four units gets an
                            // effect pair through writeSubAttackUnitEffect, which skips reserve
                            // units.
                            changeAttackPower(player, index, total);
                            setSubAttackEfficacy(pID, card, 1, total, player, index);
                            writeSubAttackUnitEffect(baos, player, index, total);
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                used = true;
                break;
            }
            case 119:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short attributeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        if (battleUnitCards[player, position].AttributeID == attributeID)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, short.MaxValue, amount, player, card.Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].AttributeID == attributeID)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, short.MaxValue, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].AttributeID == attributeID)
                            {
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                // Unlike case 28, a reserve match here sets used.
                                setSubAttackEfficacy(pID, card, short.MaxValue, amount, player, reserveUnitCards[player, slot].Index);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 122:
            {
                short targetPlayer = specialEfficacyParam[0];
                short amount = specialEfficacyParam[1];
                for (short player = 0; player < 2; player++)
                {
                    // As in case 103, there is no exception for combined codes, so only the single
                    // player at pID ^ targetPlayer is affected.
                    if ((pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // Adds to a per-player running bonus instead of changing any unit. Repeated
                    // uses accumulate in btAddAttackPower.
                    btAddAttackPower[player] = (short)(btAddAttackPower[player] + amount);
                    setSubAttackEfficacy(pID, card, new short[] { short.MaxValue, 1, (short)(CONDITIONAL_TYPE_NONE | 6), amount, player });
                    // The effect pair uses position code 5 rather than a unit slot.
                    writeSubAttackPowerEffect(baos, player, 5, amount);
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 123:
            {
                short powerPlayer = specialEfficacyParam[0];
                short bonus = specialEfficacyParam[1];
                short position = specialEfficacyParam[2];
                short powerKind = specialEfficacyParam[3];
                short total = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (powerPlayer != PLAYER_ID_ALL && (pID ^ powerPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT)
                    {
                        if (battleUnitCards[player, position].PositionID == POSITION_ID_FRONT)
                        {
                            // Each counted power is clamped at zero, so a negative unit reduces
                            // nothing. Powers of 5 and -2 with a bonus of 1 give 5 + 0 + 1 = 6.
                            // powerKind is passed through to calcNowPower.
                            total = (short)(total + (short)Mathf.Max(0, calcNowPower(player, battleUnitCards[player, position].Index, powerKind)));
                        }
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        if (battleUnitCards[player, position].PositionID == POSITION_ID_REAR)
                        {
                            total = (short)(total + (short)Mathf.Max(0, calcNowPower(player, battleUnitCards[player, position].Index, powerKind)));
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            total = (short)(total + (short)Mathf.Max(0, calcNowPower(player, battleUnitCards[player, slot].Index, powerKind)));
                        }
                    }
                }
                // The bonus is added after summing, so it applies once, not once per unit.
                total = (short)(total + bonus);
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                // Only the effect pair depends on a nonzero total. The log entry and used = true
                // run even when total is zero.
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                used = true;
                break;
            }
            case 124:
            {
                short count = 0;
                short perCard = specialEfficacyParam[0];
                short bonus = specialEfficacyParam[1];
                short countPlayer = specialEfficacyParam[2];
                short tribeID = specialEfficacyParam[3];
                for (int player = 0; player < 2; player++)
                {
                    if (countPlayer != PLAYER_ID_ALL && (pID ^ countPlayer) != player)
                    {
                        continue;
                    }
                    for (int index = 0; index < 4; index++)
                    {
                        if (unitCards[player, index].TribeID == tribeID)
                        {
                            count = (short)(count + 1);
                        }
                    }
                }
                // The count is multiplied after counting, then the bonus is added once. Three
                // matching units with perCard 2 and bonus -1 give 3 * 2 - 1 = 5.
                short total = (short)(count * perCard);
                total = (short)(total + bonus);
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 125:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short conditionPosition = specialEfficacyParam[1];
                short tribeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    matched = false;
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        matched = battleUnitCards[player, conditionPosition].TribeID == tribeID;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        // Unlike 93/97/98, one matching slot is enough here. "matched" is reset
                        // to false for each player, so under "all" every player needs its own
                        // match.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID == tribeID)
                            {
                                matched = true;
                                break;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID == tribeID)
                            {
                                matched = true;
                                break;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID == tribeID)
                            {
                                matched = true;
                                break;
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                if (matched)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 126:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short conditionPosition = specialEfficacyParam[1];
                short tribeID = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        // A negated test: matched means the unit in that slot is not of the tribe.
                        matched = battleUnitCards[player, conditionPosition].TribeID != tribeID;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        // For both slots, matched becomes true only if neither slot has the tribe.
                        // With tribe 5, slots (3, 4) give true and (3, 5) give false.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID == tribeID)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID == tribeID)
                            {
                                matched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                matched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID == tribeID)
                            {
                                matched = false;
                                break;
                            }
                            if (index == 3)
                            {
                                matched = true;
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                if (matched)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 127:
            {
                short orderPlayer = (short)(pID ^ specialEfficacyParam[0]);
                short attackOrder = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                // The same order test as case 95, but the record head is short.MaxValue.
                if (orderPlayer == attackOrder1stPlayerID && attackOrder == ATTACK_ORDER_ID_1ST || orderPlayer == attackOrder2ndPlayerID && attackOrder == ATTACK_ORDER_ID_2ND)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, short.MaxValue, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, orderPlayer, unit.PositionID, amount);
                    used = true;
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 128:
            {
                short powerPlayer = specialEfficacyParam[0];
                short bonus = specialEfficacyParam[1];
                short ownPowerKind = specialEfficacyParam[2];
                short position = specialEfficacyParam[3];
                short otherPowerKind = specialEfficacyParam[4];
                short total = 0;
                // Starts from the card's own power of ownPowerKind. Unlike the other terms, this
                // one is not clamped at zero, so it can lower the total.
                total = (short)(total + calcNowPower(pID, card.Index, ownPowerKind));
                if (powerPlayer == PLAYER_ID_ALL)
                {
                    // With "all", both battle slots of both players are summed.
                    for (int player = 0; player < 2; player++)
                    {
                        total = (short)(total + (short)Mathf.Max(0, calcNowPower(player, battleUnitCards[player, 0].Index, otherPowerKind)));
                        total = (short)(total + (short)Mathf.Max(0, calcNowPower(player, battleUnitCards[player, 1].Index, otherPowerKind)));
                    }
                }
                else
                {
                    // For a specific player, only the one battle slot named by position is added,
                    // read with otherPowerKind and clamped at zero.
                    total = (short)(total + (short)Mathf.Max(0, calcNowPower(pID ^ powerPlayer, battleUnitCards[pID ^ powerPlayer, position].Index, otherPowerKind)));
                }
                // The bonus is added once at the end. Own power 4, an opponent slot at -3 clamped
                // to 0, and a bonus of 2 give a total of 6.
                total = (short)(total + bonus);
                UnitCardStruct unit = (UnitCardStruct)card;
                changeAttackPower(pID, unit.Index, total);
                setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                if (total != 0)
                {
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                used = true;
                break;
            }
            case 129:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short conditionPosition = specialEfficacyParam[1];
                short tribeA = specialEfficacyParam[2];
                short tribeB = specialEfficacyParam[3];
                short targetPlayer = specialEfficacyParam[4];
                short position = specialEfficacyParam[5];
                short amount = specialEfficacyParam[6];
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    matched = false;
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        // The card itself never satisfies the condition. Either tribe is accepted,
                        // and matched is reset for each player.
                        matched = battleUnitCards[player, conditionPosition] != card
                            && (battleUnitCards[player, conditionPosition].TribeID == tribeA || battleUnitCards[player, conditionPosition].TribeID == tribeB);
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        // An any-match over both battle slots, skipping card: one qualifying slot
                        // is enough.
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot] != card)
                            {
                                if (battleUnitCards[player, slot].TribeID == tribeA || battleUnitCards[player, slot].TribeID == tribeB)
                                {
                                    matched = true;
                                    break;
                                }
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot] != card)
                            {
                                if (reserveUnitCards[player, slot].TribeID == tribeA || reserveUnitCards[player, slot].TribeID == tribeB)
                                {
                                    matched = true;
                                    break;
                                }
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index] != card)
                            {
                                if (unitCards[player, index].TribeID == tribeA || unitCards[player, index].TribeID == tribeB)
                                {
                                    matched = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                // Targets are picked separately, by targetPlayer and position. Units are changed
                // without any tribe test.
                if (matched)
                {
                    for (short player = 0; player < 2; player++)
                    {
                        if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                        {
                            continue;
                        }
                        if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                        else if (position == POSITION_ID_BATTLE)
                        {
                            for (short slot = 0; slot < 2; slot++)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                            }
                            // Set once after both slots are changed, whether or not the loop found
                            // anything special.
                            used = true;
                        }
                        else if (position == POSITION_ID_ALL)
                        {
                            for (short index = 0; index < 4; index++)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 130:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // card itself is excluded, so when it stands in the chosen slot that
                        // player gets no change from this branch.
                        if (battleUnitCards[player, position] != card)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot] != card)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot] != card)
                            {
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                            }
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index] != card)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 131:
            {
                short targetPlayer = specialEfficacyParam[0];
                short excludedTribe = specialEfficacyParam[1];
                short position = specialEfficacyParam[2];
                short amount = specialEfficacyParam[3];
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // The tribe is an exclusion: every unit not of the given tribe is changed.
                        if (battleUnitCards[player, position].TribeID != excludedTribe)
                        {
                            changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                            writeSubAttackPowerEffect(baos, player, position, amount);
                            used = true;
                        }
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID != excludedTribe)
                            {
                                changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                writeSubAttackPowerEffect(baos, player, slot, amount);
                                used = true;
                            }
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID != excludedTribe)
                            {
                                // Reserve units change without effect pairs and without setting
                                // used, as in case 28.
                                changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                            }
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID != excludedTribe)
                            {
                                changeAttackPower(player, index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                writeSubAttackUnitEffect(baos, player, index, amount);
                                used = true;
                            }
                        }
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 143:
            {
                short position = specialEfficacyParam[0];
                short amount = specialEfficacyParam[1];
                UnitCardStruct unit = (UnitCardStruct)card;
                if (position == POSITION_ID_FRONT)
                {
                    changeAttackPower(pID, unit.Index, POSITION_ID_FRONT, amount);
                    // Same as case 104 with record head 1 instead of short.MaxValue.
                    setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                }
                else if (position == POSITION_ID_REAR)
                {
                    changeAttackPower(pID, unit.Index, POSITION_ID_REAR, amount);
                    setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                }
                else if (position == POSITION_ID_BATTLE)
                {
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_FRONT });
                    setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_REAR });
                }
                writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                used = true;
                break;
            }
            case 144:
            {
                short conditionPlayer = specialEfficacyParam[0];
                short conditionPosition = specialEfficacyParam[1];
                short position = specialEfficacyParam[2];
                short tribeID = specialEfficacyParam[3];
                short amount = specialEfficacyParam[4];
                bool matched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    // matched is reset for each player, and the tests below are any-match tests,
                    // as in case 125.
                    matched = false;
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        matched = battleUnitCards[player, conditionPosition].TribeID == tribeID;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID == tribeID)
                            {
                                matched = true;
                                break;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID == tribeID)
                            {
                                matched = true;
                                break;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID == tribeID)
                            {
                                matched = true;
                                break;
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (matched)
                        {
                            break;
                        }
                    }
                    else if (!matched)
                    {
                        break;
                    }
                }
                // Unlike case 104, the effect pair, the log entry and used depend on the
                // condition. Nothing is logged when it fails.
                if (matched)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    if (position == POSITION_ID_FRONT)
                    {
                        changeAttackPower(pID, unit.Index, POSITION_ID_FRONT, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        changeAttackPower(pID, unit.Index, POSITION_ID_REAR, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        changeAttackPower(pID, unit.Index, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_FRONT });
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_REAR });
                    }
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                    used = true;
                }
                break;
            }
            case 146:
            {
                short hpPlayer = specialEfficacyParam[0];
                short targetPlayer = specialEfficacyParam[1];
                short position = specialEfficacyParam[2];
                short amount = 0;
                // HP that selects a row of the table below. It stays 0 if no player passes the
                // filter.
                short hp = 0;
                for (int player = 0; player < 2; player++)
                {
                    if (hpPlayer != PLAYER_ID_ALL && hpPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ hpPlayer) != player)
                    {
                        continue;
                    }
                    // The loop overwrites hp, so it keeps the HP of the last player that passes.
                    // Under PLAYER_ID_ALL or PLAYER_ID_MY_OR_YOU that is player 1.
                    hp = getNowHP(player);
                }
                // From index 3 the parameters are read as threshold-amount pairs, and the first
                // pair whose threshold is at or below hp wins. With pairs (50, 10) and (20, 5) and
                // hp 30, the amount is 5. Stopping at Length - 1 keeps i + 1 in range.
                for (int i = 3; i < specialEfficacyParam.Length - 1; i += 2)
                {
                    // If no threshold qualifies, amount stays 0 and the changes below still run
                    // with 0.
                    if (specialEfficacyParam[i] <= hp)
                    {
                        amount = specialEfficacyParam[i + 1];
                        break;
                    }
                }
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                        setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                        writeSubAttackPowerEffect(baos, player, position, amount);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                            writeSubAttackPowerEffect(baos, player, slot, amount);
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            changeAttackPower(player, index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, player, index);
                            writeSubAttackUnitEffect(baos, player, index, amount);
                        }
                    }
                }
                // Set unconditionally, including when the table gave 0.
                used = true;
                addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                break;
            }
            case 148:
            {
                short position = specialEfficacyParam[0];
                // The change scales with the card's AP: AP 3 and a parameter of 2 give 6. The
                // product is cast to short.
                short amount = (short)(((UnitCardStruct)card).AP * specialEfficacyParam[1]);
                // Only a positive amount goes on. A zero or negative result changes nothing, logs
                // nothing and returns false. The amount != 0 test inside is therefore always true.
                if (0 < amount)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    if (position == POSITION_ID_FRONT)
                    {
                        changeAttackPower(pID, unit.Index, POSITION_ID_FRONT, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                    }
                    else if (position == POSITION_ID_REAR)
                    {
                        changeAttackPower(pID, unit.Index, POSITION_ID_REAR, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, position });
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        changeAttackPower(pID, unit.Index, amount);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_FRONT });
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, (short)(CONDITIONAL_TYPE_POSITION | 2), amount, pID, card.Index, POSITION_ID_REAR });
                    }
                    if (amount != 0)
                    {
                        writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                        addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                        used = true;
                    }
                }
                break;
            }
            case 150:
            {
                short hpPlayer = specialEfficacyParam[0];
                short hpLimit = specialEfficacyParam[1];
                short conditionPlayer = specialEfficacyParam[2];
                short conditionPosition = specialEfficacyParam[3];
                short tribeID = specialEfficacyParam[4];
                short amount = specialEfficacyParam[5];
                // Two independent conditions are evaluated in turn, and both must hold at the end.
                bool hpMatched = false;
                bool tribeMatched = false;
                for (int player = 0; player < 2; player++)
                {
                    if (hpPlayer != PLAYER_ID_ALL && hpPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ hpPlayer) != player)
                    {
                        continue;
                    }
                    // Inclusive HP limit. MY_OR_YOU stops at the first player at or below the
                    // limit, and other codes stop at the first player above it, the same any/all
                    // rule as in case 93.
                    hpMatched = paramHP[player] <= hpLimit;
                    if (hpPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (hpMatched)
                        {
                            break;
                        }
                    }
                    else if (!hpMatched)
                    {
                        break;
                    }
                }
                // The tribe condition uses all-match tests, as in case 93, and tribeMatched is not
                // reset between players.
                for (int player = 0; player < 2; player++)
                {
                    if (conditionPlayer != PLAYER_ID_ALL && conditionPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ conditionPlayer) != player)
                    {
                        continue;
                    }
                    if (conditionPosition == POSITION_ID_FRONT || conditionPosition == POSITION_ID_REAR)
                    {
                        tribeMatched = battleUnitCards[player, conditionPosition].TribeID == tribeID;
                    }
                    else if (conditionPosition == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (battleUnitCards[player, slot].TribeID != tribeID)
                            {
                                tribeMatched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                tribeMatched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            if (reserveUnitCards[player, slot].TribeID != tribeID)
                            {
                                tribeMatched = false;
                                break;
                            }
                            if (slot == 1)
                            {
                                tribeMatched = true;
                            }
                        }
                    }
                    else if (conditionPosition == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            if (unitCards[player, index].TribeID != tribeID)
                            {
                                tribeMatched = false;
                                break;
                            }
                            if (index == 3)
                            {
                                tribeMatched = true;
                            }
                        }
                    }
                    if (conditionPlayer == PLAYER_ID_MY_OR_YOU)
                    {
                        if (tribeMatched)
                        {
                            break;
                        }
                    }
                    else if (!tribeMatched)
                    {
                        break;
                    }
                }
                // If either player filter lets no player through, its flag stays false and the
                // case does nothing.
                if (hpMatched && tribeMatched)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    if (amount != 0)
                    {
                        writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                        addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                        used = true;
                    }
                }
                break;
            }
            case 153:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short tribeID = specialEfficacyParam[2];
                short amount = (short)(((UnitCardStruct)card).AP * specialEfficacyParam[3]);
                // A zero amount skips everything, including the log entry. A negative amount,
                // unlike in case 148, is applied.
                if (amount != 0)
                {
                    for (short player = 0; player < 2; player++)
                    {
                        // Unlike most target filters, this one also lets PLAYER_ID_MY_OR_YOU
                        // through, so that code reaches both players just as PLAYER_ID_ALL does.
                        if (targetPlayer != PLAYER_ID_ALL && targetPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ targetPlayer) != player)
                        {
                            continue;
                        }
                        if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                        {
                            if (battleUnitCards[player, position].TribeID == tribeID)
                            {
                                changeAttackPower(player, battleUnitCards[player, position].Index, amount);
                                setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, position].Index);
                                writeSubAttackPowerEffect(baos, player, position, amount);
                                used = true;
                            }
                        }
                        else if (position == POSITION_ID_BATTLE)
                        {
                            for (int slot = 0; slot < 2; slot++)
                            {
                                if (battleUnitCards[player, slot].TribeID == tribeID)
                                {
                                    changeAttackPower(player, battleUnitCards[player, slot].Index, amount);
                                    setSubAttackEfficacy(pID, card, 1, amount, player, battleUnitCards[player, slot].Index);
                                    writeSubAttackPowerEffect(baos, player, slot, amount);
                                    used = true;
                                }
                            }
                        }
                        else if (position == POSITION_ID_RESERVE)
                        {
                            for (int slot = 0; slot < 2; slot++)
                            {
                                if (reserveUnitCards[player, slot].TribeID == tribeID)
                                {
                                    changeAttackPower(player, reserveUnitCards[player, slot].Index, amount);
                                    setSubAttackEfficacy(pID, card, 1, amount, player, reserveUnitCards[player, slot].Index);
                                    used = true;
                                }
                            }
                        }
                        else if (position == POSITION_ID_ALL)
                        {
                            for (short index = 0; index < 4; index++)
                            {
                                if (unitCards[player, index].TribeID == tribeID)
                                {
                                    changeAttackPower(player, index, amount);
                                    setSubAttackEfficacy(pID, card, 1, amount, player, index);
                                    writeSubAttackUnitEffect(baos, player, index, amount);
                                    used = true;
                                }
                            }
                        }
                    }
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                }
                break;
            }
            case 157:
            {
                UnitCardStruct unit = (UnitCardStruct)card;
                // The other side, obtained by XOR with PLAYER_ID_YOU. The opposing front and rear
                // attributes are read from it.
                short opponent = (short)(pID ^ PLAYER_ID_YOU);
                short ownAttribute = unit.AttributeID;
                short frontAttribute = battleUnitCards[opponent, POSITION_ID_FRONT].AttributeID;
                short rearAttribute = battleUnitCards[opponent, POSITION_ID_REAR].AttributeID;
                short penalty = specialEfficacyParam[0];
                short bonus = specialEfficacyParam[1];
                short total = 0;
                // Attributes 0, 1 and 2 form a cycle: front 0 against own 1, 1 against 2, or 2
                // against 0 costs the penalty, and every other pairing, including equal
                // attributes, earns the bonus. The rear slot is scored the same way.
                if (frontAttribute == 0 && ownAttribute == 1 || frontAttribute == 1 && ownAttribute == 2 || frontAttribute == 2 && ownAttribute == 0)
                {
                    total = (short)(total - penalty);
                }
                else
                {
                    total = (short)(total + bonus);
                }
                // Scored independently of front: with own attribute 1, front 0 and rear 1, the
                // total is bonus - penalty.
                if (rearAttribute == 0 && ownAttribute == 1 || rearAttribute == 1 && ownAttribute == 2 || rearAttribute == 2 && ownAttribute == 0)
                {
                    total = (short)(total - penalty);
                }
                else
                {
                    total = (short)(total + bonus);
                }
                // When the two scores cancel, nothing is changed, logged or written, and the
                // method returns false.
                if (total != 0)
                {
                    changeAttackPower(pID, unit.Index, total);
                    setSubAttackEfficacy(pID, card, 1, total, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, total);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, total);
                    used = true;
                }
                break;
            }
            case 158:
            {
                short hpLimit = specialEfficacyParam[0];
                short tribeID = specialEfficacyParam[1];
                short amount = specialEfficacyParam[2];
                // Inclusive limit on the owner's HP only.
                if (paramHP[pID] <= hpLimit)
                {
                    for (int index = 0; index < 4; index++)
                    {
                        // All four of the owner's units must have the tribe. The first mismatch
                        // ends the loop, and index 3 is reached only if every unit passed.
                        if (unitCards[pID, index].TribeID != tribeID)
                        {
                            break;
                        }
                        if (index == 3)
                        {
                            UnitCardStruct unit = (UnitCardStruct)card;
                            changeAttackPower(pID, unit.Index, amount);
                            setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                            writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                            addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                            // After the attack change, a critical record with a fixed value of 4
                            // is written, and changeCriticalDice is called with the same 4.
                            setSubAttackEfficacy(pID, card, new short[] { 1, 1, (short)(CONDITIONAL_TYPE_NONE | 1), 4, pID });
                            // The result is read as a signed byte and then widened, so a returned
                            // 255 becomes -1.
                            short criticalChange = (sbyte)changeCriticalDice(pID, 4);
                            if (criticalChange != 0)
                            {
                                // Position code 6 receives effect 3 for a gain and effect 9
                                // otherwise. Nothing is written if the dice did not change.
                                writeSubAttackEffect(baos, pID, 6, 0 < criticalChange ? 3 : 9);
                            }
                            // The critical change goes to row 1, separate from the attack row.
                            addSubAttackLog(appLogParam, appLogParamIndex, 1, criticalChange);
                            used = true;
                        }
                    }
                }
                break;
            }
            case 159:
            {
                short triggerPlayer = specialEfficacyParam[0];
                short value = specialEfficacyParam[1];
                for (int player = 0; player < 2; player++)
                {
                    if (triggerPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // Queues an attack trigger of type EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT_DICE
                    // targeting card itself, for each player chosen by the same rule as case 24.
                    btSpecialTriggerAttack[player].Add(new short[] { btLogID, 1, EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT_DICE, 1, pID, card.Index, value, pID, card.Index, card.Type });
                }
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, 1, card);
                used = true;
                break;
            }
            case 160:
            {
                short orderPlayer = (short)(pID ^ specialEfficacyParam[0]);
                short position = specialEfficacyParam[1];
                // The parameter is negated, so a positive parameter of 2 becomes an ability change
                // of -2.
                short abilityChange = (short)(-specialEfficacyParam[2]);
                short replacePower = specialEfficacyParam[3];
                // The branch depends on whether orderPlayer attacks first or second. If neither
                // player ID matches, nothing happens and the method returns false.
                if (attackOrder1stPlayerID == orderPlayer)
                {
                    short opponent = (short)(pID ^ PLAYER_ID_YOU);
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // When orderPlayer attacks first, the other side's units at the chosen
                        // position lose or gain ability points. Effect code 2 is written for a
                        // positive change and 8 otherwise.
                        changeAbirityPoint(opponent, battleUnitCards[opponent, position].Index, abilityChange);
                        writeSubAttackEffect(baos, opponent, position, 0 < abilityChange ? 2 : 8);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAbirityPoint(opponent, battleUnitCards[opponent, slot].Index, abilityChange);
                            writeSubAttackEffect(baos, opponent, slot, 0 < abilityChange ? 2 : 8);
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            // Reserve units change ability points without effect pairs.
                            changeAbirityPoint(opponent, reserveUnitCards[opponent, slot].Index, abilityChange);
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (int index = 0; index < 4; index++)
                        {
                            changeAbirityPoint(opponent, unitCards[opponent, index].Index, abilityChange);
                        }
                        // The all-units branch changes four units but writes pairs only for slots
                        // 0 and 1.
                        writeSubAttackEffect(baos, opponent, 0, 0 < abilityChange ? 2 : 8);
                        writeSubAttackEffect(baos, opponent, 1, 0 < abilityChange ? 2 : 8);
                    }
                    addSubAttackLog(appLogParam, appLogParamIndex, 5, abilityChange);
                    used = true;
                }
                else if (attackOrder2ndPlayerID == orderPlayer)
                {
                    // When orderPlayer attacks second, the change falls on the owner's other units
                    // instead of the opponent's.
                    UnitCardStruct unit = (UnitCardStruct)card;
                    for (int index = 0; index < 4; index++)
                    {
                        // Every own unit except card gets the ability change, including reserve
                        // units.
                        if (unitCards[pID, index] != card)
                        {
                            changeAbirityPoint(pID, unitCards[pID, index].Index, abilityChange);
                        }
                    }
                    // An effect pair is written only for battle slots that do not hold card,
                    // matching the units that were changed.
                    if (unit != battleUnitCards[pID, 0])
                    {
                        writeSubAttackEffect(baos, pID, 0, 0 < abilityChange ? 2 : 8);
                    }
                    if (unit != battleUnitCards[pID, 1])
                    {
                        writeSubAttackEffect(baos, pID, 1, 0 < abilityChange ? 2 : 8);
                    }
                    // Ability changes are logged in row 5, before the power replacement that
                    // follows.
                    addSubAttackLog(appLogParam, appLogParamIndex, 5, abilityChange);
                    for (int slot = 0; slot < 2; slot++)
                    {
                        // Both own battle units have their power replaced with a fixed value,
                        // including card itself if it is in battle.
                        changeAttackPowerReplace(pID, battleUnitCards[pID, slot].Index, replacePower);
                        writeSubAttackPowerEffect(baos, pID, slot, replacePower);
                    }
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, replacePower);
                    used = true;
                }
                break;
            }
            case 163:
            {
                short triggerPlayer = specialEfficacyParam[0];
                short value = specialEfficacyParam[1];
                for (int player = 0; player < 2; player++)
                {
                    if (triggerPlayer != PLAYER_ID_MY_OR_YOU && (pID ^ triggerPlayer) != player)
                    {
                        continue;
                    }
                    // Two attack triggers are queued per chosen player, one for each of pID's
                    // battle slots, instead of one for card.
                    btSpecialTriggerAttack[player].Add(new short[] { btLogID, 1, EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT_DICE, 1, pID, battleUnitCards[pID, 0].Index, value, pID, card.Index, card.Type });
                    btSpecialTriggerAttack[player].Add(new short[] { btLogID, 1, EFFICACY_TYPE_ADD_ATTACK_POWER_UNIT_DICE, 1, pID, battleUnitCards[pID, 1].Index, value, pID, card.Index, card.Type });
                }
                setTriggerLog(triggerPlayer == PLAYER_ID_USER || triggerPlayer == PLAYER_ID_CPU ? triggerPlayer : pID, pID, 1, card);
                used = true;
                break;
            }
            case 165:
            {
                short attackPerCard = specialEfficacyParam[0];
                short criticalPerCard = specialEfficacyParam[1];
                short tribeA = specialEfficacyParam[2];
                short tribeB = specialEfficacyParam[3];
                short count = 0;
                for (int index = 0; index < 4; index++)
                {
                    // Counts the owner's four units in either tribe. A unit is counted once even
                    // if both parameters name its tribe.
                    if (unitCards[pID, index].TribeID == tribeA || unitCards[pID, index].TribeID == tribeB)
                    {
                        count = (short)(count + 1);
                    }
                }
                // Both amounts scale with the count: two matches with 3 attack and 1 critical per
                // card give 6 and 2.
                short attackAmount = (short)(count * attackPerCard);
                short criticalAmount = (short)(count * criticalPerCard);
                for (int slot = 0; slot < 2; slot++)
                {
                    // The attack amount goes to both own battle units, even when it is zero
                    // because nothing matched.
                    changeAttackPower(pID, battleUnitCards[pID, slot].Index, attackAmount);
                    setSubAttackEfficacy(pID, card, 1, attackAmount, pID, battleUnitCards[pID, slot].Index);
                    writeSubAttackPowerEffect(baos, pID, slot, attackAmount);
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, attackAmount);
                setSubAttackEfficacy(pID, card, new short[] { 1, 1, (short)(CONDITIONAL_TYPE_NONE | 1), criticalAmount, pID });
                // The critical dice change and its signed byte handling follow case 158.
                short criticalChange = (sbyte)changeCriticalDice(pID, criticalAmount);
                if (criticalChange != 0)
                {
                    writeSubAttackEffect(baos, pID, 6, 0 < criticalChange ? 3 : 9);
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 1, criticalChange);
                used = true;
                break;
            }
            case 167:
            {
                short amount = specialEfficacyParam[0];
                short criticalAmount = specialEfficacyParam[1];
                short recoverAmount = specialEfficacyParam[2];
                bool hasUriel = false;
                bool hasGabriel = false;
                bool hasRaphael = false;
                // Checks the names of the owner's four units for three fixed substrings. Because
                // of the else-if chain, one unit counts toward at most one of them.
                for (int index = 0; index < 4; index++)
                {
                    if (unitCards[pID, index].Name.IndexOf("ウリエル") != -1)
                    {
                        hasUriel = true;
                    }
                    else if (unitCards[pID, index].Name.IndexOf("ガブリエル") != -1)
                    {
                        hasGabriel = true;
                    }
                    else if (unitCards[pID, index].Name.IndexOf("ラファエル") != -1)
                    {
                        hasRaphael = true;
                    }
                }
                // All three substrings must be found among the four units, otherwise the case does
                // nothing.
                if (hasUriel && hasGabriel && hasRaphael)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    changeAttackPower(pID, unit.Index, amount);
                    setSubAttackEfficacy(pID, card, 1, amount, pID, unit.Index);
                    writeSubAttackPowerEffect(baos, pID, unit.PositionID, amount);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, amount);
                    setSubAttackEfficacy(pID, card, new short[] { 1, 1, (short)(CONDITIONAL_TYPE_NONE | 1), criticalAmount, pID });
                    short criticalChange = (sbyte)changeCriticalDice(pID, criticalAmount);
                    if (criticalChange != 0)
                    {
                        writeSubAttackEffect(baos, pID, 6, 0 < criticalChange ? 3 : 9);
                    }
                    addSubAttackLog(appLogParam, appLogParamIndex, 1, criticalChange);
                    // Recovery is the third effect. It gets an effect pair at position code 3 (4
                    // for a positive amount, 10 otherwise) and goes to log row 2.
                    recoverHitPoint(pID, recoverAmount);
                    writeSubAttackEffect(baos, pID, 3, 0 < recoverAmount ? 4 : 10);
                    addSubAttackLog(appLogParam, appLogParamIndex, 2, recoverAmount);
                    used = true;
                }
                break;
            }
            case 169:
            {
                UnitCardStruct unit = (UnitCardStruct)card;
                short opponent = (short)(pID ^ PLAYER_ID_YOU);
                short ownAttribute = unit.AttributeID;
                short frontAttribute = battleUnitCards[opponent, POSITION_ID_FRONT].AttributeID;
                short multiplier = specialEfficacyParam[0];
                short replacePower = specialEfficacyParam[1];
                // The card must stand at front, and the opposing front unit must have a different
                // attribute. Equal attributes do nothing.
                if (unit.PositionID == POSITION_ID_FRONT && frontAttribute != ownAttribute)
                {
                    // This is the reverse of case 157's cycle. When the card's attribute beats the
                    // opposing front, its power is multiplied using the factor-minus-one form.
                    // Otherwise it is replaced with replacePower.
                    if (frontAttribute == 1 && ownAttribute == 0 || frontAttribute == 2 && ownAttribute == 1 || frontAttribute == 0 && ownAttribute == 2)
                    {
                        changeAttackPowerMultiply(pID, unit.Index, POSITION_ID_BATTLE, (short)(multiplier - 1));
                    }
                    else
                    {
                        changeAttackPowerReplace(pID, unit.Index, replacePower);
                    }
                    writeSubAttackEffect(baos, pID, unit.PositionID, 12);
                    // Both parameters are logged to row 0 as two consecutive entries, whichever of
                    // the two changes was made.
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, multiplier);
                    addSubAttackLog(appLogParam, appLogParamIndex, 0, replacePower);
                    used = true;
                }
                break;
            }
            case 171:
            {
                short targetPlayer = specialEfficacyParam[0];
                short multiplier = specialEfficacyParam[1];
                bool found = false;
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    // Only slot 0 of each selected player's spCard is checked. It counts when its
                    // IsEnable is false and its Identification equals the fixed value in the test.
                    if (!spCard[player, 0].IsEnable && spCard[player, 0].Identification == 6)
                    {
                        found = true;
                    }
                }
                if (found)
                {
                    UnitCardStruct unit = (UnitCardStruct)card;
                    // Same factor-minus-one multiply as case 43, with the factor from the second
                    // parameter. No record or log entry is written.
                    changeAttackPowerMultiply(pID, unit.Index, POSITION_ID_BATTLE, multiplier - 1);
                    writeSubAttackEffect(baos, pID, unit.PositionID, 12);
                    used = true;
                }
                break;
            }
            case 181:
            {
                short targetPlayer = specialEfficacyParam[0];
                short position = specialEfficacyParam[1];
                short replacePower = specialEfficacyParam[2];
                // Condition code for a replacement record: CONDITIONAL_TYPE_NONE combined with the
                // change-attack-power efficacy type, instead of the 2 used for additive records.
                short condition = (short)(CONDITIONAL_TYPE_NONE | EFFICACY_TYPE_CHANGE_ATTACK_POWER);
                for (short player = 0; player < 2; player++)
                {
                    if (targetPlayer != PLAYER_ID_ALL && (pID ^ targetPlayer) != player)
                    {
                        continue;
                    }
                    if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
                    {
                        // Replaces the slot's power with a fixed value instead of adding to it.
                        changeAttackPowerReplace(player, battleUnitCards[player, position].Index, replacePower);
                        setSubAttackEfficacy(pID, card, new short[] { 1, 0, condition, replacePower, player, battleUnitCards[player, position].Index });
                        writeSubAttackPowerEffect(baos, player, position, replacePower);
                    }
                    else if (position == POSITION_ID_BATTLE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPowerReplace(player, battleUnitCards[player, slot].Index, replacePower);
                            setSubAttackEfficacy(pID, card, new short[] { 1, 0, condition, replacePower, player, battleUnitCards[player, slot].Index });
                            writeSubAttackPowerEffect(baos, player, slot, replacePower);
                        }
                    }
                    else if (position == POSITION_ID_RESERVE)
                    {
                        for (int slot = 0; slot < 2; slot++)
                        {
                            changeAttackPowerReplace(player, reserveUnitCards[player, slot].Index, replacePower);
                            setSubAttackEfficacy(pID, card, new short[] { 1, 0, condition, replacePower, player, reserveUnitCards[player, slot].Index });
                        }
                    }
                    else if (position == POSITION_ID_ALL)
                    {
                        for (short index = 0; index < 4; index++)
                        {
                            // All four units of the player are replaced, but effect pairs are
                            // written only for slots 0 and 1.
                            changeAttackPowerReplace(player, index, replacePower);
                            setSubAttackEfficacy(pID, card, new short[] { 1, 0, condition, replacePower, player, index });
                        }
                        writeSubAttackPowerEffect(baos, player, 0, replacePower);
                        writeSubAttackPowerEffect(baos, player, 1, replacePower);
                    }
                }
                addSubAttackLog(appLogParam, appLogParamIndex, 0, replacePower);
                used = true;
                break;
            }
        }
        // The meaning of true depends on the case; see the comments on each used assignment.
        return used;
    }

    /// <summary>
    /// Wraps setSpecialEfficacy with the source card's identity. It passes pID, card type and
    /// index, the card and special names, and a text key built from card.Type, a dash and
    /// Integer.toHexstring of card.Identification, followed by the record array as given.
    /// </summary>
    private void setSubAttackEfficacy(short pID, CardStruct card, short[] param)
    {
        setSpecialEfficacy(new int[] { pID, card.Type, card.Index }, card.Name, card.SpecialName, card.Type + "-" + Integer.toHexstring(card.Identification), param);
    }

    /// <summary>
    /// Builds the common six-element record: head, 0, CONDITIONAL_TYPE_NONE | 2, amount, target
    /// player and target index. Callers that need another condition code or extra elements build
    /// the array themselves.
    /// </summary>
    private void setSubAttackEfficacy(short pID, CardStruct card, short head, short amount, short targetPlayer, short targetIndex)
    {
        setSubAttackEfficacy(pID, card, new short[] { head, 0, (short)(CONDITIONAL_TYPE_NONE | 2), amount, targetPlayer, targetIndex });
    }

    /// <summary>
    /// Each effect is written as a pair: a position code from APP_EFFECT_POSITION for the player
    /// and position, then the code from APP_EFFECT_ID. player and position must be in that table's
    /// range.
    /// </summary>
    private void writeSubAttackEffect(ByteArrayOutputStream baos, int player, int position, int effect)
    {
        baos.write(APP_EFFECT_POSITION[player][position]);
        baos.write(APP_EFFECT_ID[effect]);
    }

    private void writeSubAttackPowerEffect(ByteArrayOutputStream baos, int player, int position, int amount)
    {
        // Chooses effect index 0 for a positive amount and 6 otherwise, so a zero amount is
        // written as if it were a decrease.
        writeSubAttackEffect(baos, player, position, 0 < amount ? 0 : 6);
    }

    private void writeSubAttackUnitEffect(ByteArrayOutputStream baos, int player, int index, int amount)
    {
        // Maps a unit index to its current position. Units outside front and rear get no bytes at
        // all.
        int position = unitCards[player, index].PositionID;
        if (position == POSITION_ID_FRONT || position == POSITION_ID_REAR)
        {
            writeSubAttackPowerEffect(baos, player, position, amount);
        }
    }

    private static void addSubAttackLog(short[][] appLogParam, int[] appLogParamIndex, int kind, short value)
    {
        // The counter is incremented before the write, so it always holds the last filled slot of
        // that row. Writing past the end of the row throws IndexOutOfRangeException.
        appLogParam[kind][++appLogParamIndex[kind]] = value;
    }
}
