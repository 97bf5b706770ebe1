/*
 * Applies the ongoing special efficacies stored in btAllSpecialEfficacy to the battle state, one
 * entry per call at turn start and all entries at turn end. Each entry is a string array whose
 * fourth field is a comma-separated list of shorts. Element 0 is an activity marker and element 1
 * a selector. Element 2 packs an efficacy type with condition flags, and the later elements hold
 * the amount and targets in a layout that depends on the type. procSpecialEfficacyTurnStart
 * dispatches on the type to the shared stat helpers, queues a visual through setSpecialInfo,
 * appends the skill name to a per-side turn log, and turns a negative marker positive by writing
 * it back into the entry. procSpecialEfficacyTurnEnd walks every entry with a positive marker and
 * repeats the same stat calls with no display or log, so an entry flipped at turn start is also
 * seen at turn end.
 */
using UnityEngine;

public partial class BTManager : MonoBehaviour
{
	/// <summary>
	/// Processes only entry i. It returns true when that entry exists, is non-null and has a
	/// nonzero marker in params[0], whether or not its type matches a case below. An index at or
	/// past the end, or a null list, returns false and changes nothing. Entry layout: [0] side tag,
	/// [1] display name, [2] skill name for the log, [3] short CSV parameters, [4] int CSV of
	/// effect ids passed through to setSpecialInfo.
	/// </summary>
	private bool procSpecialEfficacyTurnStart(int i)
	{
		bool isProc = false;
		// log stays empty unless a branch below builds it, and only a non-empty log is appended to
		// the side's turn log after the switch.
		string log = string.Empty;
		// A null list counts as size 0, so every i fails the bound check below.
		int btSize = (btAllSpecialEfficacy == null) ? 0 : btAllSpecialEfficacy.Count;
		if(i < btSize)
		{
			string[] special = btAllSpecialEfficacy[i];
			if(special != null)
			{
				string type = special[0];
				string name = special[1];
				string skillName = special[2];
				// Parameter indices up to 6 are read without a length check, so each entry must
				// carry as many values as its type's layout uses.
				short[] efficacyParams = ConvertUtil.ToShortArray(special[3]);
				int[] effectId = ConvertUtil.ToIntArray(special[4]);
				// A type tag starting with "|s0" selects side slot 0 of
				// battleLogTurnInitialSpecialEfficacyCard, and any other tag selects slot 1.
				bool player = (type.StartsWith("|s0")) ? true : false;
				// A zero marker means the entry is dormant: nothing is applied, logged or
				// rewritten, and the method returns false. Positive and negative markers are both
				// processed.
				if(efficacyParams[0] != 0)
				{
					// The bits under EFFICACY_TYPE_MASK pick the effect. The same field masked
					// with CONDITIONAL_TYPE_MASK gives the condition flags each case tests, and
					// params[1] picks the parameter layout inside a case. An entry whose type or
					// selector has no branch still gets its marker flipped and sets isProc.
					switch(efficacyParams[2] & EFFICACY_TYPE_MASK)
					{
					case EFFICACY_TYPE_CRITICAL_DICE:
					{
						// Handled only for selector 1, with layout [3] amount and [4] target
						// player.
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// The sign of the value returned by changeCriticalDice, not the
								// input amount, chooses between the two effect ids. The byte array
								// holds (display position, effect id) pairs, here using a fixed
								// display slot of the target player.
								short na00 = changeCriticalDice(targetPlayerNum, efficacyParams[3]);
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][7], APP_EFFECT_ID[(0 < na00) ? 3 : 9]}, name + "の効果が継続中！", effectId);
							}
							// The prefix records list position: ";" starts the side's list when it
							// is empty, and "," separates later names. Example: an empty log and
							// skill "A" give ";A", a later "B" gives ",B", and the stored log
							// reads ";A,B". This line runs even when the flag test above failed.
							log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
						}
						break;
					}
					case EFFICACY_TYPE_ADD_ATTACK_POWER:
					{
						// Selector 0 targets one card: [3] amount, [4] player, [5] card slot, and
						// [6] position when the position flag is set.
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na10 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							// The position flag is tested before the no-condition flag, so an
							// entry carrying both bits takes this branch.
							if((flag & CONDITIONAL_TYPE_POSITION) == CONDITIONAL_TYPE_POSITION)
							{
								short pos = efficacyParams[6];
								// FRONT or REAR passes the position to the four-argument
								// changeAttackPower, and BATTLE uses the three-argument form. Any
								// other position value applies nothing and shows nothing, but the
								// skill is still logged below.
								if(pos == POSITION_ID_FRONT || pos == POSITION_ID_REAR)
								{
									changeAttackPower(targetPlayerNum, targetPlayerPos, pos, na10);
									// The visual follows the card's current PositionID rather than
									// the requested pos. A card outside front and rear gets an
									// empty byte array, so only the message is shown.
									if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID == POSITION_ID_FRONT || unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID == POSITION_ID_REAR)
									{
										setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[(0 < na10) ? 0 : 6]}, name + "の効果が継続中！", effectId);
									}
									else
									{
										setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
									}
								}
								else if(pos == POSITION_ID_BATTLE)
								{
									changeAttackPower(targetPlayerNum, targetPlayerPos, na10);
									// BATTLE shows the effect on both the front and rear display
									// positions of the target player.
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na10) ? 0 : 6], APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na10) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
							}
							else if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeAttackPower(targetPlayerNum, targetPlayerPos, na10);
								if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID == POSITION_ID_FRONT || unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID == POSITION_ID_REAR)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[(0 < na10) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
							}
							// Logged for selector 0 whichever flag branch ran, including when
							// neither did.
							log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
						}
						else if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na20 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_ATTRIBUTE) == CONDITIONAL_TYPE_ATTRIBUTE)
							{
								short attr = efficacyParams[5];
								// Slots 0 to 3 of unitCards are scanned, and each card whose
								// AttributeID equals attr gets the amount; the other cards are
								// left alone.
								for(short j = 0; j < 4; j++)
								{
									if(unitCards[(int)targetPlayerNum, (int)j].AttributeID == attr)
									{
										changeAttackPower(targetPlayerNum, j, na20);
									}
								}
								// The display checks battleUnitCards slots 0 and 1, mapped to
								// front and rear, independently of the unitCards scan above. The
								// four branches show the effect on both, front only, rear only or
								// neither.
								if(battleUnitCards[(int)targetPlayerNum, 0].AttributeID == attr && battleUnitCards[(int)targetPlayerNum, 1].AttributeID == attr)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na20) ? 0 : 6], APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na20) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else if(battleUnitCards[(int)targetPlayerNum, 0].AttributeID == attr)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na20) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else if(battleUnitCards[(int)targetPlayerNum, 1].AttributeID == attr)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na20) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
							}
							else if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// Without a condition, all four slots are changed and both front
								// and rear show the effect.
								for(short j = 0; j < 4; j++)
								{
									changeAttackPower(targetPlayerNum, j, na20);
								}
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na20) ? 0 : 6], APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na20) ? 0 : 6]}, name + "の効果が継続中！", effectId);
							}
							log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
						}
						else if(efficacyParams[1] == (short) 2)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na30 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							// Both bits are required here, and this test runs before the
							// position-only one. Reversing the order would send
							// attribute-and-position entries to the unfiltered
							// changeAttackPowerField.
							if((flag & (CONDITIONAL_TYPE_ATTRIBUTE | CONDITIONAL_TYPE_POSITION)) == (CONDITIONAL_TYPE_ATTRIBUTE | CONDITIONAL_TYPE_POSITION))
							{
								short pos = efficacyParams[5];
								short attr = efficacyParams[6];
								if(pos == POSITION_ID_FRONT || pos == POSITION_ID_REAR)
								{
									changeAttackPowerFieldAttribute(na30, targetPlayerNum, pos, attr);
									// battleUnitCards is indexed by pos itself, so the visual
									// appears only when the card there has the required attribute.
									if(battleUnitCards[(int)targetPlayerNum, (int)pos].AttributeID == attr)
									{
										setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][pos], APP_EFFECT_ID[(0 < na30) ? 0 : 6]}, name + "の効果が継続中！", effectId);
									}
									else
									{
										setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
									}
								}
								else if(pos == POSITION_ID_BATTLE)
								{
									// BATTLE applies the filtered change to front and rear
									// separately. The display then mirrors the attribute check on
									// battleUnitCards slots 0 and 1.
									changeAttackPowerFieldAttribute(na30, targetPlayerNum, POSITION_ID_FRONT, attr);
									changeAttackPowerFieldAttribute(na30, targetPlayerNum, POSITION_ID_REAR, attr);
									if(battleUnitCards[(int)targetPlayerNum, 0].AttributeID == attr && battleUnitCards[(int)targetPlayerNum, 1].AttributeID == attr)
									{
										setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na30) ? 0 : 6], APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na30) ? 0 : 6]}, name + "の効果が継続中！", effectId);
									}
									else if(battleUnitCards[(int)targetPlayerNum, 0].AttributeID == attr)
									{
										setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na30) ? 0 : 6]}, name + "の効果が継続中！", effectId);
									}
									else if(battleUnitCards[(int)targetPlayerNum, 1].AttributeID == attr)
									{
										setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na30) ? 0 : 6]}, name + "の効果が継続中！", effectId);
									}
									else
									{
										setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
									}
								}
								// Unlike selectors 0 and 1, selector 2 logs only inside a matched
								// flag branch, so an entry with neither position flag is not
								// logged.
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
							else if((flag & CONDITIONAL_TYPE_POSITION) == CONDITIONAL_TYPE_POSITION)
							{
								short pos = efficacyParams[5];
								if(pos == POSITION_ID_FRONT || pos == POSITION_ID_REAR)
								{
									changeAttackPowerField(na30, targetPlayerNum, pos);
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][pos], APP_EFFECT_ID[(0 < na30) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else if(pos == POSITION_ID_BATTLE)
								{
									changeAttackPowerField(na30, targetPlayerNum, POSITION_ID_FRONT);
									changeAttackPowerField(na30, targetPlayerNum, POSITION_ID_REAR);
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_FRONT], APP_EFFECT_ID[(0 < na30) ? 0 : 6], APP_EFFECT_POSITION[(int)targetPlayerNum][POSITION_ID_REAR], APP_EFFECT_ID[(0 < na30) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_FRONT_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na40 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// The fixed POSITION_ID_FRONT goes to the four-argument
								// changeAttackPower. The visual is placed at the card's own
								// PositionID unless the card is in reserve.
								changeAttackPower(targetPlayerNum, targetPlayerPos, POSITION_ID_FRONT, na40);
								if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID != POSITION_ID_RESERVE)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[(0 < na40) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_REAR_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na50 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// Same shape as the front case but with POSITION_ID_REAR passed as
								// the position.
								changeAttackPower(targetPlayerNum, targetPlayerPos, POSITION_ID_REAR, na50);
								if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID != POSITION_ID_RESERVE)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[(0 < na50) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_ATTACK_POWER_PLAYER:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na60 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// The side bonus is added straight into btAddAttackPower with no
								// helper, so every call adds the amount again to the running
								// total. For example, 50 plus an entry of 30 gives 80.
								btAddAttackPower[(int)targetPlayerNum] += na60;
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][5], APP_EFFECT_ID[(0 < na60) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_MULTIPLY_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na70 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// na80 is read only for its PositionID. The amount passed is the
								// card's current power from calcNowPower times the factor in [3]:
								// power 300 and factor 2 pass 600. The int product is narrowed to
								// short, so a result above 32767 wraps in the default unchecked
								// context.
								UnitCardStruct na80 = unitCards[(int)targetPlayerNum, (int)targetPlayerPos];
								changeAttackPower(targetPlayerNum, targetPlayerPos, (short) (calcNowPower(targetPlayerNum, targetPlayerPos, (int) na80.PositionID) * na70));
								if(na80.PositionID != POSITION_ID_RESERVE)
								{
									// Unlike the other card cases, the visual uses a fixed
									// player-level display slot rather than the card's position,
									// and reserve cards show nothing.
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][5], APP_EFFECT_ID[(0 < na70) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
								na80 = null;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_DAMAGE:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na90 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// replaceDamageNum receives the amount for the target side. A
								// positive amount and a non-positive one pick different effect
								// ids.
								replaceDamageNum(targetPlayerNum, na90);
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][3], APP_EFFECT_ID[(0 < na90) ? 12 : 5]}, name + "の効果が継続中！", effectId);
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_SPEED_PLAYER:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na100 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// Side speed is summed into btSpeed directly, in the same way as
								// btAddAttackPower.
								btSpeed[(int)targetPlayerNum] += na100;
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][6], APP_EFFECT_ID[(0 < na100) ? 1 : 7]}, name + "の効果が継続中！", effectId);
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_SPEED_CARD:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na110 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// Selector 0 changes one card's speed through the three-argument
								// changeSpeed. Selector 1 below passes only the player and amount
								// and shows no on-board effect.
								changeSpeed(targetPlayerNum, (int) targetPlayerPos, na110);
								if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID != POSITION_ID_RESERVE)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[(0 < na110) ? 1 : 7]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						else if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na120 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeSpeed(targetPlayerNum, na120);
								setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_SPEED_DICE:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na130 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// The visual uses the same display slot as the side speed change
								// above.
								changeSpeedDice(targetPlayerNum, na130);
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][6], APP_EFFECT_ID[(0 < na130) ? 1 : 7]}, name + "の効果が継続中！", effectId);
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_IS_CRITICAL:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							// The layout shifts here: [3] is the target player and there is no
							// amount, so the effect id is fixed.
							short targetPlayerNum = efficacyParams[3];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeAttackCritical(targetPlayerNum);
								setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][2], APP_EFFECT_ID[11]}, name + "の効果が継続中！", effectId);
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_NOT_ATTACK:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							// The layout is [3] player and [4] card slot. The flag is set directly
							// on the card, and nothing in this file clears NotAttack.
							short targetPlayerNum = efficacyParams[3];
							short targetPlayerPos = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								unitCards[(int)targetPlayerNum, (int)targetPlayerPos].NotAttack = true;
								if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID != POSITION_ID_RESERVE)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[12]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
								log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
							}
						}
						break;
					}
					case EFFICACY_TYPE_CHANGE_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na140 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// changeAttackPowerReplace is given the value in [3]. The log line
								// below runs whether or not the flag test passed.
								changeAttackPowerReplace(targetPlayerNum, targetPlayerPos, na140);
								if(unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID == POSITION_ID_FRONT || unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID == POSITION_ID_REAR)
								{
									setSpecialInfo(new byte[] {APP_EFFECT_POSITION[(int)targetPlayerNum][unitCards[(int)targetPlayerNum, (int)targetPlayerPos].PositionID], APP_EFFECT_ID[(0 < na140) ? 0 : 6]}, name + "の効果が継続中！", effectId);
								}
								else
								{
									setSpecialInfo(new byte[0], name + "の効果が継続中！", effectId);
								}
							}
							log = ((battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0) ? ";" : ",") + skillName;
						}
						break;
					}
					}
					// After dispatch, a negative marker is negated and the whole parameter list is
					// reserialized into special[3], which mutates the array held in the list.
					// Example: "-2,0,..." becomes "2,0,...". From then on, turn end, which skips
					// non-positive markers, includes the entry.
					if(efficacyParams[0] < (short) 0)
					{
						efficacyParams[0] *= (short) ( -1);
						special[3] = ConvertUtil.ToCSVString(efficacyParams);
					}
					if(log.Length != 0)
					{
						// The name without its prefix is appended only if the side's log is empty
						// or does not already contain it as a substring, so repeated calls for the
						// same skill log it once.
						if(battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].Length == 0 || battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)].IndexOf(log.Substring(1)) ==  -1)
						{
							battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)] = battleLogTurnInitialSpecialEfficacyCard[(player ? 0 : 1)] + log;
						}
					}
					// Set for every nonzero marker, even when the type or selector matched no
					// case.
					isProc = true;
				}
				type = null;
				name = null;
				skillName = null;
				efficacyParams = null;
				effectId = null;
			}
			special = null;
		}
		log = null;
		return isProc;
	}

	/// <summary>
	/// Runs over every entry and reapplies the same stat helpers as the turn-start path with the
	/// same arguments, but without setSpecialInfo, logging or marker rewriting. ADD_NOT_ATTACK and
	/// CHANGE_ATTACK_POWER have no case here and are ignored.
	/// </summary>
	private void procSpecialEfficacyTurnEnd()
	{
		int btSize = (btAllSpecialEfficacy == null) ? 0 : btAllSpecialEfficacy.Count;
		for(int i = 0; i < btSize; i++)
		{
			string[] special = btAllSpecialEfficacy[i];
			if(special != null)
			{
				string type = special[0];
				string name = special[1];
				string skillName = special[2];
				short[] efficacyParams = ConvertUtil.ToShortArray(special[3]);
				// The test is strictly positive, so an entry whose marker is zero, or still
				// negative because procSpecialEfficacyTurnStart has not flipped it, is skipped.
				if(0 < efficacyParams[0])
				{
					// The branch structure and flag test order mirror the turn-start switch, so a
					// change to one layout needs the matching change in both methods.
					switch(efficacyParams[2] & EFFICACY_TYPE_MASK)
					{
					case EFFICACY_TYPE_CRITICAL_DICE:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// The return value is discarded because no visual is chosen here.
								changeCriticalDice((short) efficacyParams[4], efficacyParams[3]);
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na150 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_POSITION) == CONDITIONAL_TYPE_POSITION)
							{
								short pos = efficacyParams[6];
								if(pos == POSITION_ID_FRONT || pos == POSITION_ID_REAR)
								{
									changeAttackPower(targetPlayerNum, targetPlayerPos, pos, na150);
								}
								else if(pos == POSITION_ID_BATTLE)
								{
									changeAttackPower(targetPlayerNum, targetPlayerPos, na150);
								}
							}
							else if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeAttackPower(targetPlayerNum, targetPlayerPos, na150);
							}
						}
						else if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na160 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_ATTRIBUTE) == CONDITIONAL_TYPE_ATTRIBUTE)
							{
								short attr = efficacyParams[5];
								for(short j = 0; j < 4; j++)
								{
									if(unitCards[(int)targetPlayerNum, (int)j].AttributeID == attr)
									{
										changeAttackPower(targetPlayerNum, j, na160);
									}
								}
							}
							else if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								for(short j = 0; j < 4; j++)
								{
									changeAttackPower(targetPlayerNum, j, na160);
								}
							}
						}
						else if(efficacyParams[1] == (short) 2)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na170 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							// As at turn start, the combined flags must be tested before the
							// position-only check.
							if((flag & (CONDITIONAL_TYPE_ATTRIBUTE | CONDITIONAL_TYPE_POSITION)) == (CONDITIONAL_TYPE_ATTRIBUTE | CONDITIONAL_TYPE_POSITION))
							{
								short pos = efficacyParams[5];
								short attr = efficacyParams[6];
								if(pos == POSITION_ID_FRONT || pos == POSITION_ID_REAR)
								{
									changeAttackPowerFieldAttribute(na170, targetPlayerNum, pos, attr);
								}
								else if(pos == POSITION_ID_BATTLE)
								{
									changeAttackPowerFieldAttribute(na170, targetPlayerNum, POSITION_ID_FRONT, attr);
									changeAttackPowerFieldAttribute(na170, targetPlayerNum, POSITION_ID_REAR, attr);
								}
							}
							else if((flag & CONDITIONAL_TYPE_POSITION) == CONDITIONAL_TYPE_POSITION)
							{
								short pos = efficacyParams[5];
								if(pos == POSITION_ID_FRONT || pos == POSITION_ID_REAR)
								{
									changeAttackPowerField(na170, targetPlayerNum, pos);
								}
								else if(pos == POSITION_ID_BATTLE)
								{
									changeAttackPowerField(na170, targetPlayerNum, POSITION_ID_FRONT);
									changeAttackPowerField(na170, targetPlayerNum, POSITION_ID_REAR);
								}
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_FRONT_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na180 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeAttackPower(targetPlayerNum, targetPlayerPos, POSITION_ID_FRONT, na180);
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_REAR_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na190 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeAttackPower(targetPlayerNum, targetPlayerPos, POSITION_ID_REAR, na190);
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_ATTACK_POWER_PLAYER:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na200 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// The amount is added again on top of whatever the turn-start pass
								// added.
								btAddAttackPower[(int)targetPlayerNum] += na200;
							}
						}
						break;
					}
					case EFFICACY_TYPE_MULTIPLY_ATTACK_POWER:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na210 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								UnitCardStruct na220 = unitCards[(int)targetPlayerNum, (int)targetPlayerPos];
								// calcNowPower is read again here, so the amount reflects the
								// card's power at this point rather than the value used at turn
								// start.
								changeAttackPower(targetPlayerNum, targetPlayerPos, (short) (calcNowPower(targetPlayerNum, targetPlayerPos, (int) na220.PositionID) * na210));
								na220 = null;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_DAMAGE:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na230 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								replaceDamageNum(targetPlayerNum, na230);
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_SPEED_PLAYER:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na240 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								// Like btAddAttackPower above, the amount is summed again into the
								// side's running speed.
								btSpeed[(int)targetPlayerNum] += na240;
							}
						}
						break;
					}
					case EFFICACY_TYPE_ADD_SPEED_CARD:
					{
						if(efficacyParams[1] == (short) 0)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na250 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							short targetPlayerPos = efficacyParams[5];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeSpeed(targetPlayerNum, (int) targetPlayerPos, na250);
							}
						}
						else if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na260 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeSpeed(targetPlayerNum, na260);
							}
						}
						break;
					}
					case EFFICACY_TYPE_SPEED_DICE:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short na270 = efficacyParams[3];
							short targetPlayerNum = efficacyParams[4];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeSpeedDice(targetPlayerNum, na270);
							}
						}
						break;
					}
					case EFFICACY_TYPE_IS_CRITICAL:
					{
						if(efficacyParams[1] == (short) 1)
						{
							short flag = (short) (efficacyParams[2] & CONDITIONAL_TYPE_MASK);
							short targetPlayerNum = efficacyParams[3];
							if((flag & CONDITIONAL_TYPE_NONE) == CONDITIONAL_TYPE_NONE)
							{
								changeAttackCritical(targetPlayerNum);
							}
						}
						break;
					}
					}
				}
				type = null;
				name = null;
				skillName = null;
				efficacyParams = null;
			}
			special = null;
		}
	}
}
