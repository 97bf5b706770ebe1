/*
 * Holds the battle manager's helpers that change stats, and the steps that set up a battle. The
 * change helpers edit one card's attack values in unitCards: the stored front and rear slots, the
 * in-battle BaseAttackPower and AttackPower, and skill bonus indices 0 and 1. Other helpers edit
 * card speed, AP and CP, the dice counts and each player's damage modifiers. phasePreStartOfBattle
 * resets every per-battle value and applies each player's paramSkill bonuses to HP and base
 * attack. In each turn, phaseStartOfTurn advances the turn and restarts the logs, then
 * phasePostSelectUnit places the chosen cards, fills the reserve and fires automatic specials.
 * exerciseSpecialEfficacy re-arms spent triggers.
 */
using UnityEngine;

using System;

public partial class BTManager : MonoBehaviour {

	// ==========================================================================================================
	// 関数.


	/// <summary>カード等の攻撃力を変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="position">前衛/後衛/両方(0/1/2).</param>
	/// <param name="num">値.</param>
	void changeAttackPower(short pID, short cIdx, short position, short num) {

		// Only the stored slot named by position changes. Any value other than POSITION_ID_FRONT
		// or POSITION_ID_REAR falls to the else branch and changes both slots.
		if (position == POSITION_ID_FRONT) {

			unitCards[pID, cIdx].FrontAttackPower += num;

		} else if (position == POSITION_ID_REAR) {

			unitCards[pID, cIdx].RearAttackPower += num;

		} else {

			// 前衛と後衛別に攻撃力を保持しておく.
			unitCards[pID, cIdx].FrontAttackPower += num;
			unitCards[pID, cIdx].RearAttackPower  += num;
		}

		// 現在の戦闘中の攻撃力を変更する.
		// 指定されたポジションの値、もしくは現在のポジションと同じだった場合、現在の攻撃力を変更する.
		if ((unitCards[pID, cIdx].PositionID == POSITION_ID_FRONT && 0 <= System.Array.IndexOf(new short[]{POSITION_ID_FRONT, POSITION_ID_BATTLE}, position))
			|| (unitCards[pID, cIdx].PositionID == POSITION_ID_REAR && 0 <= System.Array.IndexOf(new short[]{POSITION_ID_REAR, POSITION_ID_BATTLE}, position))) {

			// AttackPower moves only when the card's PositionID matches the slot named by
			// position, or when position is POSITION_ID_BATTLE. For example, a front card given
			// position REAR and num 5 gains 5 RearAttackPower, but its AttackPower is unchanged.
			unitCards[pID, cIdx].AttackPower += num;
		}
	}


	/// <summary>カード等の攻撃力を変更する(ポジション固定).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="num">値.</param>
	void changeAttackPower(short pID, short cIdx, short num) {

		// 前衛と後衛別に攻撃力を保持しておく.
		unitCards[pID, cIdx].FrontAttackPower += num;
		// Both slots and AttackPower take the same num with no PositionID check, so a reserve
		// card's AttackPower changes too.
		unitCards[pID, cIdx].RearAttackPower  += num;

		// 現在の戦闘中の攻撃力を変更する.
		unitCards[pID, cIdx].AttackPower += num;
	}


	/// <summary>カード等の攻撃力を変更する(指定された数値に変更させる).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="num">値.</param>
	void changeAttackPowerReplace(short pID, short cIdx, short num) {

		// Overwrites the current base, AttackPower and both stored slots with num.
		// FrontBaseAttackPower and RearBaseAttackPower are left as they were, so
		// changeAttackPowerPosition can later reload a base that differs from num.
		unitCards[pID, cIdx].BaseAttackPower	= num;
		unitCards[pID, cIdx].AttackPower		= num;

		unitCards[pID, cIdx].FrontAttackPower	= num;
		unitCards[pID, cIdx].RearAttackPower	= num;
	}


	/// <summary>カード等の攻撃力を変更する(ポジションを中心に行っているので前衛後衛反対にする).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	void changeAttackPower(short pID, short cIdx) {

		// 基本攻撃力は前衛後衛を入れ替えない.
		// 攻撃力を入れ替える.
		short tmp = unitCards[pID, cIdx].FrontAttackPower;
		// Calling this twice restores the original values. BaseAttackPower and AttackPower are not
		// touched here, so the current values stay until a slot is read again.
		unitCards[pID, cIdx].FrontAttackPower = unitCards[pID, cIdx].RearAttackPower;
		unitCards[pID, cIdx].RearAttackPower  = tmp;

		// skillParamAttackPower別の値を入れ替える.
		int skillTmp = skillParamAttackPower[pID, cIdx, 0];
		// Index 0 of the skill arrays pairs with the front slot and index 1 with the rear slot, as
		// in changeAttackPowerPosition, so they are swapped along with the powers.
		skillParamAttackPower[pID, cIdx, 0] = skillParamAttackPower[pID, cIdx, 1];
		skillParamAttackPower[pID, cIdx, 1] = skillTmp;


		// スキルアビリティのパワー加減算の持続系(スキルを使う最中でも入れ替える必要があるためisConfirmの判定はしない)
		skillTmp = skillParamAttackPowerEternal[pID, cIdx, 0];
		skillParamAttackPowerEternal[pID, cIdx, 0] = skillParamAttackPowerEternal[pID, cIdx, 1];
		skillParamAttackPowerEternal[pID, cIdx, 1] = skillTmp;
	}


	/// <summary>カード等の攻撃力を変更する(ポジション固定による指定（現在の攻撃力の値で前衛後衛も同時に変更させる）).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="position">前衛/後衛/両方(0/1/2).</param>
	void changeAttackPowerPosition(short pID, short cIdx, short position) {

		// 入り替える方の攻撃力を固定にして、入り替える方のは固定化値にする.
		if (position == POSITION_ID_REAR) {

			// The rear values are copied over the front ones. Afterwards both slots, both skill
			// indices and, for a fielded card, the current values all hold the rear figures. A
			// position that is neither front nor rear changes nothing.
			unitCards[pID, cIdx].FrontAttackPower = unitCards[pID, cIdx].RearAttackPower;

			// skillParamAttackPower別の値を入れ替える.
			skillParamAttackPower[pID, cIdx, 0] = skillParamAttackPower[pID, cIdx, 1];

			// スキルアビリティのパワー加減算の持続系(スキルを使う最中でも入れ替える必要があるためisConfirmの判定はしない)
			skillParamAttackPowerEternal[pID, cIdx, 0] = skillParamAttackPowerEternal[pID, cIdx, 1];


			// Only a card placed at the front or rear has its current values reloaded; a reserve
			// card keeps its BaseAttackPower and AttackPower.
			if (unitCards[pID, cIdx].PositionID == POSITION_ID_FRONT || unitCards[pID, cIdx].PositionID == POSITION_ID_REAR) {
				unitCards[pID, cIdx].BaseAttackPower = unitCards[pID, cIdx].RearBaseAttackPower;
				unitCards[pID, cIdx].AttackPower     = unitCards[pID, cIdx].RearAttackPower;
			}

		} else if (position == POSITION_ID_FRONT) {

			// Mirror of the rear case: the front values overwrite the rear slot and skill index 1.
			unitCards[pID, cIdx].RearAttackPower = unitCards[pID, cIdx].FrontAttackPower;

			// skillParamAttackPower別の値を入れ替える.
			skillParamAttackPower[pID, cIdx, 1] = skillParamAttackPower[pID, cIdx, 0];

			// スキルアビリティのパワー加減算の持続系(スキルを使う最中でも入れ替える必要があるためisConfirmの判定はしない)
			skillParamAttackPowerEternal[pID, cIdx, 1] = skillParamAttackPowerEternal[pID, cIdx, 0];


			if (unitCards[pID, cIdx].PositionID == POSITION_ID_FRONT || unitCards[pID, cIdx].PositionID == POSITION_ID_REAR) {
				unitCards[pID, cIdx].BaseAttackPower = unitCards[pID, cIdx].FrontBaseAttackPower;
				unitCards[pID, cIdx].AttackPower = unitCards[pID, cIdx].FrontAttackPower;
			}
		}
	}


	/// <summary>カード等の攻撃力を変更する(値の倍数).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="position">前衛/後衛/両方(0/1/2).</param>
	/// <param name="num">値(倍数).</param>
	void changeAttackPowerMultiply(short pID, short cIdx, short position, int num) {

		// 対象の時点での攻撃力.
		short nowParam = (short)(calcNowPower(pID, cIdx         ) * num);
		// All three products are computed before any slot changes, so the both-slots branch reads
		// values its own first addition has not touched. The short cast wraps results outside the
		// short range.
		short nowFront = (short)(calcNowPower(pID, cIdx, POSITION_ID_FRONT) * num);
		short nowRear  = (short)(calcNowPower(pID, cIdx, POSITION_ID_REAR ) * num);


		// 引数と「現在のポジション」と「実際のポジション」を意識する.

		// 前衛にカードを配置した時に前衛扱いならbattleの対象になるのでnowParamの値、違うならnowFrontの値.
		// 後衛にカードを配置した時に後衛扱いならbattleの対象になるのでnowParamの値、違うならnowRearの値.
		// 同時にカードを置き換えた時は時は配置しているカード別の現在の数値.

		if (position == POSITION_ID_FRONT) {

			// The product is added, not assigned, so num 1 adds one more copy of the current
			// power. For a front card where calcNowPower(pID, cIdx) returns 30, FrontAttackPower
			// grows by 30. The no-position figure is used when the card sits in the slot being
			// changed, and the slot figure otherwise.
			unitCards[pID, cIdx].FrontAttackPower += unitCards[pID, cIdx].PositionID == POSITION_ID_FRONT ? nowParam : nowFront;

		} else if (position == POSITION_ID_REAR) {

			unitCards[pID, cIdx].RearAttackPower  += unitCards[pID, cIdx].PositionID == POSITION_ID_REAR  ? nowParam : nowRear;

		} else {

			// 前衛と後衛別に攻撃力を保持しておく.
			unitCards[pID, cIdx].FrontAttackPower += unitCards[pID, cIdx].PositionID == POSITION_ID_FRONT ? nowParam : nowFront;
			unitCards[pID, cIdx].RearAttackPower  += unitCards[pID, cIdx].PositionID == POSITION_ID_REAR  ? nowParam : nowRear;
		}

		// 現在の戦闘中の攻撃力を変更する.
		if (unitCards[pID, cIdx].PositionID == POSITION_ID_FRONT && position != POSITION_ID_REAR) {

			// AttackPower is assigned from the changed slot rather than incremented, so it
			// realigns with that slot when the card sits in a slot this call changed.
			unitCards[pID, cIdx].AttackPower = unitCards[pID, cIdx].FrontAttackPower;
		}

		if (unitCards[pID, cIdx].PositionID == POSITION_ID_REAR && position != POSITION_ID_FRONT) {

			unitCards[pID, cIdx].AttackPower = unitCards[pID, cIdx].RearAttackPower;
		}
	}


	/// <summary>カードのスピードを変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="speed">値.</param>
	void changeSpeed(short pID, int cIdx, short speed) {
		// Card speed never drops below 0: speed 3 plus -5 gives 0.
		unitCards[pID, cIdx].Speed = (short)(Mathf.Max(0, unitCards[pID, cIdx].Speed + speed));
	}


	/// <summary>プレイヤー(手持ちカード)のスピードを変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="speed">値.</param>
	void changeSpeed(short pID, short speed) {
		// Unlike the card overload, the player-level speed has no floor.
		paramSpeed[pID] += speed;
	}



	/// <summary>カードの必要アビリティポイント.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="point">値.</param>
	void changeAbirityPoint(short pID, int cIdx, short point) {
		// Cards with NeedAP -1 are skipped; these are the cards phasePostSelectUnit fires
		// automatically. Otherwise AP is clamped to 0..999, so 995 plus 10 gives 999.
		if (unitCards[pID, cIdx].NeedAP != -1) {
			unitCards[pID, cIdx].AP = (short)(Mathf.Max(0, Mathf.Min(999, unitCards[pID, cIdx].AP + point)));
		}
	}


	/// <summary>カードの必要アビリティポイント(指定のポイント数に変更).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="point">値.</param>
	void changeAbirityPointReplace(short pID, int cIdx, short point) {
		if (unitCards[pID, cIdx].NeedAP != -1) {
			// Assigns rather than adds, with the same 0..999 clamp and the same NeedAP -1
			// exemption.
			unitCards[pID, cIdx].AP = (short)(Mathf.Max(0, Mathf.Min(999, point)));
		}
	}


	/// <summary>カードのSPカードのポイント.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="point">値.</param>
	void changeSpecialPoint(short pID, int cIdx, short point) {
		// CP gets the 0..999 clamp but, unlike AP, no NeedAP check.
		spCard[pID, cIdx].CP = (short)(Mathf.Max(0, Mathf.Min(999, spCard[pID, cIdx].CP + point)));
	}




	/// <summary>クリティカルダイスの数値を変える.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="dice">値.</param>
	/// <returns>-nの指定だった場合に、切り捨てられた数値を返す(0/-1から始まって-1する).</returns>
	short changeCriticalDice(short pID, short dice) {

		// r first holds the old count, so the change actually applied can be worked out after the
		// floor of 1.
		short r = (short)btCriticalDiceNum[pID];
		btCriticalDiceNum[pID] = (Mathf.Max(1, btCriticalDiceNum[pID] + dice));

		// 返り値の整理.
		if (dice < 0) {
			// For a cut, the return value is the change actually made. An old count of 3 with dice
			// -5 floors at 1 and returns -2; an old count of 3 with -1 returns -1. A raise is
			// never capped, so dice itself is returned.
			r = (short)(btCriticalDiceNum[pID] - r);

		} else {

			r = dice;
		}

		return r;
	}


	/// <summary>スピードダイスの数値を変える.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="dice">値.</param>
	void changeSpeedDice(short pID, short dice) {

		// Same floor of 1 as the critical dice, but nothing is returned.
		btSpeedDiceNum[pID] = (Mathf.Max(1, btSpeedDiceNum[pID] + dice));
	}


	/// <summary>カードの属性を変える.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="aID">int; 属性ID.</param>
	void changeAttribute(short pID, short cIdx, short aID) {

		// The short is narrowed to byte, so only IDs 0..255 are stored unchanged.
		unitCards[pID, cIdx].AttributeID = (byte)aID;
	}


	/// <summary>カードのタイブを変える.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="cIdx">対象のカード.</param>
	/// <param name="tID">int; タイプID.</param>
	void changeTribe(short pID, short cIdx, short tID) {

		// Same byte narrowing as the attribute ID.
		unitCards[pID, cIdx].TribeID = (byte)tID;
	}


	/// <summary>ダメージを変更させる.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="num">短整数; 入れ替え数値. +5とかで使う.</param>
	void replaceDamageNum(short pID, short num) {

		// The flat damage bonus accumulates across calls and is reset to 0 by
		// phasePreStartOfBattle.
		btAddDamage[pID] += num;
	}


	/// <summary>ダメージをパーセントで変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="percent">短整数; 入れ替え数値(%指定).</param>
	void replaceDamagePercent(short pID, short percent) {

		// Overwrites rather than compounds: calls with 150 and then 120 leave 120. The value
		// starts at 100 each battle.
		btMagDamage[pID] = percent;
	}


	/// <summary>ダメージを受けた時の軽減を変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="percent">短整数; 入れ替え数値(%指定).</param>
	void replaceReductionDamagePercent(short pID, short percent) {

		// Compounds onto the current value using integer math: from 100, a percent of 50 gives 50,
		// and a second 50 gives 25. The product is computed as int before it is narrowed.
		btRedDamage[pID] = (short)(btRedDamage[pID] * percent / 100);
	}


	/// <summary>攻撃ダメージを変更させる.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="num">短整数; 入れ替え数値. +5とかで使う.</param>
	void replaceAttackDamageNum(short pID, short num) {

		// The flat attack-damage bonus accumulates and is reset to 0 each battle.
		btAddAttackDamage[pID] += num;
	}


	/// <summary>攻撃ダメージをパーセントで変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="percent">短整数; 入れ替え数値(%指定).</param>
	void replaceAttackDamagePercent(short pID, short percent) {
	}


	/// <summary>クリティカルダメージを変更させる(パーセント指定を使う前提で設計されているので、これは動かない)(マジックナンバーの60%を加算させる).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="num">短整数; 入れ替え数値. +5とかで使う.</param>
	void replaceCriticalDamageNum(short pID, short num) {
	}


	/// <summary>クリティカルダメージをパーセントで変更する.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="percent">短整数; 入れ替え数値(%指定).</param>
	void replaceCriticalDamagePercent(short pID, short percent) {

		// Overwrites the critical factor, which phasePreStartOfBattle starts at 2.
		btMagCriticalDamage[pID] = percent;
	}


	/// <summary>必殺技発動ダメージを変更させる.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="num">短整数; 入れ替え数値. +5とかで使う.</param>
	void replaceSpecialDamageNum(short pID, short num) {

		// The flat special-damage bonus accumulates and is reset to 0 each battle.
		btAddSpecialDamage[pID] += num;
	}


	/// <summary>必殺技発動ダメージ.</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	/// <param name="percent">短整数; 入れ替え数値(%指定).</param>
	void replaceSpecialDamagePercent(short pID, short percent) {

		// Overwrites the special-damage percent, which starts at 100 each battle.
		btMagSpecialDamage[pID] = percent;
	}


	/// <summary>攻撃フェイズの攻撃力を大きく変更する(クリティカルON).</summary>
	/// <param name="pID">対象のプレイヤーID.</param>
	void changeAttackCritical(short pID) {

		// In this code, only phasePreStartOfBattle clears this flag again.
		btCritical[pID] = true;
	}


	// ターンが始まる前に行われる.
	void phasePreStartOfBattle() {

		// フェイズIDをクリア.
		stackPhaseID.Clear();


		// Every log buffer and its line counter is emptied here. phaseStartOfTurn repeats the same
		// reset each turn, except for battleLog itself.
		battleLog.Clear();


		battleLogTurnInitial[PLAYER_ID_USER] = string.Empty;
		battleLogTurnInitial[PLAYER_ID_CPU ] = string.Empty;

		battleLogTurnInitialSpecialEfficacyCard[PLAYER_ID_USER] = string.Empty;
		battleLogTurnInitialSpecialEfficacyCard[PLAYER_ID_CPU ] = string.Empty;

		battleLogSPBoosterExercisePhase	= string.Empty;

		battleLogSpecialPhase[PLAYER_ID_USER] = string.Empty;
		battleLogSpecialPhase[PLAYER_ID_CPU ] = string.Empty;

		battleLogAttackPhase[PLAYER_ID_USER] = string.Empty;
		battleLogAttackPhase[PLAYER_ID_CPU ] = string.Empty;

		battleLogLineNoSPBoosterExercisePhase = 0;

		battleLogLineNoSpecialPhase[PLAYER_ID_USER] = 0;
		battleLogLineNoSpecialPhase[PLAYER_ID_CPU ] = 0;

		battleLogLineNoAttackPhase[PLAYER_ID_USER] = 0;
		battleLogLineNoAttackPhase[PLAYER_ID_CPU ] = 0;



		// ターン数は0から始まる.
		nowTurnNum = 0;


		// HP is copied from paramInitHP before the skill loop, so each HP case below copies
		// paramHP again after changing paramInitHP.
		paramHP[PLAYER_ID_USER] = paramInitHP[PLAYER_ID_USER];
		paramHP[PLAYER_ID_CPU ] = paramInitHP[PLAYER_ID_CPU ];


		btSpeed[PLAYER_ID_USER] = 0;
		btSpeed[PLAYER_ID_CPU ] = 0;


		btAddAttackPower[PLAYER_ID_USER] = 0;
		btAddAttackPower[PLAYER_ID_CPU ] = 0;

		btCritical[PLAYER_ID_USER] = false;
		btCritical[PLAYER_ID_CPU ] = false;

		btAddDamage[PLAYER_ID_USER] = 0;
		btAddDamage[PLAYER_ID_CPU ] = 0;

		btAddAttackDamage[PLAYER_ID_USER] = 0;
		btAddAttackDamage[PLAYER_ID_CPU ] = 0;

		// Percent modifiers start at 100, meaning no change, and flat bonuses start at 0.
		btMagDamage[PLAYER_ID_USER] = 100;
		btMagDamage[PLAYER_ID_CPU ] = 100;

		btRedDamage[PLAYER_ID_USER] = 100;
		btRedDamage[PLAYER_ID_CPU ] = 100;


		// マジックナンバーはコード内では60％を意識させたいが、管理は2%として内部で管理すること.
		btMagCriticalDamage[PLAYER_ID_USER] = 2;
		btMagCriticalDamage[PLAYER_ID_CPU ] = 2;
		paramCriticalAddMagnification[PLAYER_ID_USER] = 0;
		paramCriticalAddMagnification[PLAYER_ID_CPU ] = 0;


		btAddSpecialDamage[PLAYER_ID_USER] = 0;
		btAddSpecialDamage[PLAYER_ID_CPU ] = 0;

		btMagSpecialDamage[PLAYER_ID_USER] = 100;
		btMagSpecialDamage[PLAYER_ID_CPU ] = 100;


		// 全効果一覧.
		btAllSpecialEfficacy.Clear();


		// ターン開始時に処理されるものの効果設定値リスト.
		btSpecialTriggerTurnStart.Clear();

		// 効果発動用リスト.
		btSpecialTriggerCritical[PLAYER_ID_USER].Clear();
		btSpecialTriggerCritical[PLAYER_ID_CPU ].Clear();

		btSpecialTriggerAttack[PLAYER_ID_USER].Clear();
		btSpecialTriggerAttack[PLAYER_ID_CPU ].Clear();

		btSpecialTriggerAttackEnd[PLAYER_ID_USER].Clear();
		btSpecialTriggerAttackEnd[PLAYER_ID_CPU ].Clear();

		btSpecialTriggerDamage[PLAYER_ID_USER].Clear();
		btSpecialTriggerDamage[PLAYER_ID_CPU ].Clear();
		btTriggerDamageOrder.Clear();

		btSpecialTriggerSpecial[PLAYER_ID_USER].Clear();
		btSpecialTriggerSpecial[PLAYER_ID_CPU ].Clear();

		btSpecialTriggerLog[PLAYER_ID_USER].Clear();
		btSpecialTriggerLog[PLAYER_ID_CPU ].Clear();



		// バトル開始前の登録というかスキルアビリティの初期設定水準を調整する.
		for (short pID = 0; pID < 2; ++pID) {

			// プレイヤー別の効果リスト.
			for (int i = 0; i < paramSkill[pID].Count; ++i) {

				// 設定値.
				var s = paramSkill[pID][i];

				// 効果IDで処理を分岐.
				switch (s[0]) {

				// 属性限定でのコンディションボーナス(自分の成長設定値に対してnだけ体力を増加する）.
				case 10:
					// s[0] selects the effect and s[1] is its level n. Here HP grows by 5n, so n 4
					// adds 20.
					paramInitHP[pID] += (short)(5 * s[1]);
					paramHP[pID] = paramInitHP[pID];
					break;


				// 属性限定フォーメーション(同じ種類のカードに対して+nずつ攻撃力を増加する）.
				case 11:

					// 種類を属性とした場合.
					for (int c = 0; c < 4; ++c) {
						// Each loop covers hand cards 0..3 and changes only the stored base slots,
						// which phasePostSelectUnit later copies into BaseAttackPower. Cases 11 to
						// 13 raise the front base by n for sky, ground and sea cards; cases 14 to
						// 16 raise the rear base.
						if (unitCards[pID, c].AttributeID == CARD_ATTRIBUTE_ID_SKY) { 
							unitCards[pID, c].FrontBaseAttackPower += (short)(1 * s[1]);
						}
					}
					break;

				case 12:

					// 種類を属性とした場合.
					for (int c = 0; c < 4; ++c) {
						if (unitCards[pID, c].AttributeID == CARD_ATTRIBUTE_ID_GROUND) {
							unitCards[pID, c].FrontBaseAttackPower += (short)(1 * s[1]);
						}
					}
					break;

				case 13:

					// 種類を属性とした場合.
					for (int c = 0; c < 4; ++c) {
						if (unitCards[pID, c].AttributeID == CARD_ATTRIBUTE_ID_SEA) {
							unitCards[pID, c].FrontBaseAttackPower += (short)(1 * s[1]);
						}
					}
					break;

				case 14:

					// 種類を属性とした場合.
					for (int c = 0; c < 4; ++c) {
						if (unitCards[pID, c].AttributeID == CARD_ATTRIBUTE_ID_SKY) {
							unitCards[pID, c].RearBaseAttackPower += (short)(1 * s[1]);
						}
					}
					break;

				case 15:

					// 種類を属性とした場合.
					for (int c = 0; c < 4; ++c) {
						if (unitCards[pID, c].AttributeID == CARD_ATTRIBUTE_ID_GROUND) {
							unitCards[pID, c].RearBaseAttackPower += (short)(1 * s[1]);
						}
					}
					break;


				case 16:

					// 種類を属性とした場合.
					for (int c = 0; c < 4; ++c) {
						if (unitCards[pID, c].AttributeID == CARD_ATTRIBUTE_ID_SEA) {
							unitCards[pID, c].RearBaseAttackPower += (short)(1 * s[1]);
						}
					}
					break;


				// Adds 100 + 10n to HP, so n 3 gives 130.
				case 22:

					// 自分の成長設定値に対してnだけ体力を増加する.
					paramInitHP[pID] += (short)(100 + 10 * s[1]);
					paramHP[pID] = paramInitHP[pID];
					break;


				// (カットイン専用枠)リザーブ呪(自分の育成設定値に対してnだけ体力を減少する）.
				case 37:

					// Lowers HP by 50 + 10n with no floor, so a large n can leave initial HP at or
					// below 0.
					paramInitHP[pID] -= (short)(50 + 10 * s[1]);
					paramHP[pID] = paramInitHP[pID];

					break;


				// (カットイン専用枠)リザーブ呪(自分の体力を+100し、自分の全カードの前衛後衛のパワーを+10する。その後、自分のディフェンスが+2される)
				case 36:

					// Case 36 ignores the level: it adds a fixed 100 HP, 10 to both base slots of
					// all four cards, and 2 to paramDefense.
					paramInitHP[pID] += 100;
					paramHP[pID] = paramInitHP[pID];


					for (int h = 0; h < 4; ++h) {
						unitCards[pID, h].FrontBaseAttackPower += 10;
						unitCards[pID, h].RearBaseAttackPower  += 10;
					}
					paramDefense[pID] += 2;

					break;
				}
			}
		}


	}


	// 行動開始のフェイズ.
	void phaseStartOfTurn() {

		// ターン番号.
		nowTurnNum++;

		// The turn count goes from 0 to 1 on the first call. The line is assigned, not appended,
		// so each turn it restarts with the turn number and each player's current HP passed
		// through Integer.toHexstring. phasePostSelectUnit later appends the field card IDs.
		battleLogTurnInitial[PLAYER_ID_USER] = "&t" + nowTurnNum + "p0=" + Integer.toHexstring(paramHP[PLAYER_ID_USER]) + ";";
		battleLogTurnInitial[PLAYER_ID_CPU]  = "&t" + nowTurnNum + "p1=" + Integer.toHexstring(paramHP[PLAYER_ID_CPU]) + ";";

		// Per-turn logs and line counters restart just as in phasePreStartOfBattle.
		battleLogTurnInitialSpecialEfficacyCard[PLAYER_ID_USER] = string.Empty;
		battleLogTurnInitialSpecialEfficacyCard[PLAYER_ID_CPU ] = string.Empty;

		battleLogSPBoosterExercisePhase	= string.Empty;

		battleLogSpecialPhase[PLAYER_ID_USER] = string.Empty;
		battleLogSpecialPhase[PLAYER_ID_CPU ] = string.Empty;

		battleLogAttackPhase[PLAYER_ID_USER] = string.Empty;
		battleLogAttackPhase[PLAYER_ID_CPU ] = string.Empty;

		battleLogLineNoSPBoosterExercisePhase = 0;

		battleLogLineNoSpecialPhase[PLAYER_ID_USER] = 0;
		battleLogLineNoSpecialPhase[PLAYER_ID_CPU ] = 0;

		battleLogLineNoAttackPhase[PLAYER_ID_USER] = 0;
		battleLogLineNoAttackPhase[PLAYER_ID_CPU ] = 0;

	}


	// バトル開始時のカードの手札選択値処理.
	void phasePostSelectUnit(int[] param) {

		// プレイヤーで選択されたカード.
		// - バトル場にカード情報を登録させて、IsConfirm 確定させる.
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT]			 = unitCards[PLAYER_ID_USER, param[PLAYER_ID_USER * 2 + 0]];
		// param holds four hand indices: param[pID*2] is a player's front pick and param[pID*2+1]
		// is the rear pick.
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].PositionID = POSITION_ID_FRONT;

		battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR]			 = unitCards[PLAYER_ID_USER, param[PLAYER_ID_USER * 2 + 1]];
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR].PositionID = POSITION_ID_REAR;

		battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].IsConfirm = true;
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR].IsConfirm  = true;

		// Base and current attack are loaded from the slot matching where each card was placed, so
		// the Front/RearBaseAttackPower bonuses from phasePreStartOfBattle take effect here.
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].BaseAttackPower = battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].FrontBaseAttackPower;
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR ].BaseAttackPower = battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR ].RearBaseAttackPower;

		battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].AttackPower = battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].FrontAttackPower;
		battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR ].AttackPower = battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR ].RearAttackPower;


		// Player speed restarts at 0 on each selection.
		paramSpeed[PLAYER_ID_USER] = 0;


		// プレイリストにのっている手持ちカードは確定させずにリストへ追加して予約登録させる.
		int a = 0;
		// a walks hand indices 0..3 and b counts reserve slots. Cards not picked for front or rear
		// fill the reserve in hand order, so picks 2 and 0 put cards 1 and 3 into reserve slots 0
		// and 1. If both picks name the same card, three cards go to the reserve.
		for (int b = 0; a < 4; a++) {
			if ((param[PLAYER_ID_USER * 2] != a) && (param[PLAYER_ID_USER * 2 + 1] != a)) {
				reserveUnitCards[PLAYER_ID_USER, b] = unitCards[PLAYER_ID_USER, a];
				// b advances only after a card is stored, which keeps the reserve slots packed.
				reserveUnitCards[PLAYER_ID_USER, b++].PositionID = POSITION_ID_RESERVE;
			}
		}




		// プレイヤーで選択されたカード.
		// - バトル場にカード情報を登録させて、IsConfirm 確定させる.
		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT]			 = unitCards[PLAYER_ID_CPU, param[PLAYER_ID_CPU * 2 + 0]];
		// The CPU side repeats the user steps using its own picks at param[PLAYER_ID_CPU*2] and
		// the index after it.
		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].PositionID = POSITION_ID_FRONT;

		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR]			 = unitCards[PLAYER_ID_CPU, param[PLAYER_ID_CPU * 2 + 1]];
		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR].PositionID  = POSITION_ID_REAR;

		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].IsConfirm = true;
		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR].IsConfirm  = true;

		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].BaseAttackPower = battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].FrontBaseAttackPower;
		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR ].BaseAttackPower = battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR ].RearBaseAttackPower;

		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].AttackPower = battleUnitCards[PLAYER_ID_CPU, POSITION_ID_FRONT].FrontAttackPower;
		battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR ].AttackPower = battleUnitCards[PLAYER_ID_CPU, POSITION_ID_REAR ].RearAttackPower;


		paramSpeed[PLAYER_ID_CPU] = 0;


		// プレイリストにのっている手持ちカードは確定させずにリストへ追加して予約登録させる.
		int c = 0;
		// Same reserve fill as the user loop, with c as the hand index and g as the slot.
		for (int g = 0; c < 4; c++) {
			if ((param[PLAYER_ID_CPU * 2] != c) && (param[PLAYER_ID_CPU * 2 + 1] != c)) {
				reserveUnitCards[PLAYER_ID_CPU, g] = unitCards[PLAYER_ID_CPU, c];
				reserveUnitCards[PLAYER_ID_CPU, g++].PositionID = POSITION_ID_RESERVE;
			}
		}

		// Appends the front and then the rear card Identification to each player's turn log
		// started in phaseStartOfTurn, so that call must come first each turn.
		battleLogTurnInitial[PLAYER_ID_USER] += Integer.toHexstring(battleUnitCards[PLAYER_ID_USER, POSITION_ID_FRONT].Identification) + ";";
		battleLogTurnInitial[PLAYER_ID_USER] += Integer.toHexstring(battleUnitCards[PLAYER_ID_USER, POSITION_ID_REAR ].Identification) + ";";
		battleLogTurnInitial[PLAYER_ID_CPU ] += Integer.toHexstring(battleUnitCards[PLAYER_ID_CPU,  POSITION_ID_FRONT].Identification) + ";";
		battleLogTurnInitial[PLAYER_ID_CPU ] += Integer.toHexstring(battleUnitCards[PLAYER_ID_CPU,  POSITION_ID_REAR ].Identification) + ";";


		// SPブースター演習.
		for (short b = 0; b < 2; ++b) {

			// 行動順のプレイヤーID.
			short pID = battleOrder[b];

			// Players are handled in battleOrder. A field card with NeedAP -1 and a nonzero
			// SpecialEffectID fires its special at once, front before rear, without spending AP.
			if (battleUnitCards[pID, POSITION_ID_FRONT].NeedAP == -1 && battleUnitCards[pID, POSITION_ID_FRONT].SpecialEffectID != 0) {
				useCardSpecial(pID, battleUnitCards[pID, POSITION_ID_FRONT]);
			}

			if (battleUnitCards[pID, POSITION_ID_REAR].NeedAP == -1 && battleUnitCards[pID, POSITION_ID_REAR].SpecialEffectID != 0) {
				useCardSpecial(pID, battleUnitCards[pID, POSITION_ID_REAR]);
			}

		}
	}


	///<summary>
	/// スキルアビリティ効果発動（手札選択後にターン開始からダメージ計算フェイズに提出するまでの間）
	///</summary>
	void exerciseSpecialEfficacy() {

		// ターン開始.
		if (btSpecialTriggerTurnStart != null) {
			// A negative second element marks a setting as used, and flipping it positive re-arms
			// it. The count is read once before the loop, and null entries are skipped.
			int MAX_2CNT = btSpecialTriggerTurnStart.Count;
			for (var i = 0; i < MAX_2CNT; ++i) {
				short[] cdone = btSpecialTriggerTurnStart[i];
				// 使用済み(負数)の設定値を正数に戻す.
				if (cdone != null && cdone[1] < 0) {
					cdone[1] *= -1;
				}
			}
		}


		// プレイヤー別の効果リスト.
		for (short pID = 0; pID < 2; ++pID) {

			// プレイヤー別の効果リスト.
			if (btSpecialTriggerCritical[pID] != null) {
				// The same re-arming runs over each per-player trigger list: critical, attack,
				// attack end, damage and special.
				int MAX_2CNT = btSpecialTriggerCritical[pID].Count;
				for (var i = 0; i < MAX_2CNT; ++i) {
					short[] cdone = btSpecialTriggerCritical[pID][i];
					// 使用済み(負数)の設定値を正数に戻す.
					if (cdone != null && cdone[1] < 0) {
						cdone[1] *= -1;
					}
				}
			}

			if (btSpecialTriggerAttack[pID] != null) {
				int MAX_2CNT = btSpecialTriggerAttack[pID].Count;
				for (var i = 0; i < MAX_2CNT; ++i) {
					short[] cdone = btSpecialTriggerAttack[pID][i];
					// 使用済み(負数)の設定値を正数に戻す.
					if (cdone != null && cdone[1] < 0) {
						cdone[1] *= -1;
					}
				}
			}

			if (btSpecialTriggerAttackEnd[pID] != null) {
				int MAX_2CNT = btSpecialTriggerAttackEnd[pID].Count;
				for (var i = 0; i < MAX_2CNT; ++i) {
					short[] cdone = btSpecialTriggerAttackEnd[pID][i];
					// 使用済み(負数)の設定値を正数に戻す.
					if (cdone != null && cdone[1] < 0) {
						cdone[1] *= -1;
					}
				}
			}

			if (btSpecialTriggerDamage[pID] != null) {
				int MAX_2CNT = btSpecialTriggerDamage[pID].Count;
				for (var i = 0; i < MAX_2CNT; ++i) {
					short[] cdone = btSpecialTriggerDamage[pID][i];
					// 使用済み(負数)の設定値を正数に戻す.
					if (cdone != null && cdone[1] < 0) {
						cdone[1] *= -1;
					}
				}
			}

			if (btSpecialTriggerSpecial[pID] != null) {
				int MAX_2CNT = btSpecialTriggerSpecial[pID].Count;
				for (var i = 0; i < MAX_2CNT; ++i) {
					short[] cdone = btSpecialTriggerSpecial[pID][i];
					// 使用済み(負数)の設定値を正数に戻す.
					if (cdone != null && cdone[1] < 0) {
						cdone[1] *= -1;
					}
				}
			}


			// ログへ書き込まれる効果を対象.
			if (btSpecialTriggerLog[pID] != null) {
				int MAX_2CNT = btSpecialTriggerLog[pID].Count;
				for (var i = 0; i < MAX_2CNT; ++i) {

					string[] cdone = btSpecialTriggerLog[pID][i];
					if (cdone != null) {
						// The first field of a log entry is parsed into shorts. A negative effect
						// ID is made positive only in this parsed array, since the string cdone[0]
						// is left as is. So a used entry is still logged, and only ID 0 is
						// skipped.
						short[] effectIdAndSpSkillFlg = ConvertUtil.ToShortArray(cdone[0]);

						if ((effectIdAndSpSkillFlg[0] < 0)) {
							effectIdAndSpSkillFlg[0] *= -1;  // 負数の効果IDを正数に戻す.
						}

						// エフェクトIDが0の時は何もしない.
						if (effectIdAndSpSkillFlg[0] != 0) {
							// setSpecialInfo receives an empty byte array, the entry's second
							// field, and its third field parsed to ints.
							setSpecialInfo(new byte[]{}, cdone[1], ConvertUtil.ToIntArray(cdone[2]));
						}
					}
				}
			}



		}


	}


}
