using UnityEngine;
using Xunit;

/// <summary>
/// BTManager's rules on fixed decks and seed, run through its phase driver procPhase.
/// </summary>
public class BattleRulesTests
{
	static UnitCardStruct Unit(int id, short hp, short power)
	{
		return new UnitCardStruct { Identification = id, Name = "U" + id, HP = hp, FrontBaseAttackPower = power, RearBaseAttackPower = power, BaseSpeed = 10, NeedAP = 5 };
	}

	/// <summary>
	/// A CPU battle set up as SceneBattle does: four units a side, SP cards, names, seed.
	/// </summary>
	static BTManager Battle(short userPower, short cpuPower, UnitCardStruct userFront = null, UnitCardStruct cpuFront = null)
	{
		BTManager bt = new GameObject("bt").AddComponent<BTManager>();
		bt.init();
		for (int i = 0; i < 4; i++)
		{
			bt.setUserUnitCard(i, (i == 0 && userFront != null) ? userFront : Unit(100 + i, 100, userPower));
			bt.setCpuUnitCard(i, (i == 0 && cpuFront != null) ? cpuFront : Unit(200 + i, 100, cpuPower));
		}
		bt.setUserSPCard(0, new SPCardStruct());
		bt.setCpuSPCard(0, new SPCardStruct());
		bt.setPlayerName(BTManager.PLAYER_ID_USER, "me");
		bt.setPlayerName(BTManager.PLAYER_ID_CPU, "npc");
		bt.setCpuBattle();
		bt.initRandom(7);
		return bt;
	}

	/// <summary>
	/// Runs phases (units 0 and 1 in front and rear on both sides) until stop or the end.
	/// </summary>
	static int Run(BTManager bt, int stop = BTManager.PHASE_ID_POST_END_OF_BATTLE)
	{
		for (int n = 0; n < 20000; n++)
		{
			int[] param = (bt.getNextPhaseID() == BTManager.PHASE_ID_POST_SELECT_CARD) ? new int[] { 0, 1, 0, 1 } : null;
			int phase = bt.procPhase(param);
			Assert.NotEqual(BTManager.PHASE_ID_THROW_EXCEPTION, phase);
			if (phase == stop || phase == BTManager.PHASE_ID_POST_END_OF_BATTLE)
			{
				return phase;
			}
		}
		throw new Xunit.Sdk.XunitException("battle did not end");
	}

	[Fact]
	public void SideAtZeroHpLoses()
	{
		BTManager bt = Battle(60, 10);
		Run(bt);
		Assert.Equal(1, bt.battleResult);
		Assert.Equal(0, bt.getNowHP(BTManager.PLAYER_ID_CPU));
		Assert.True(bt.getNowHP(BTManager.PLAYER_ID_USER) > 0);
		int[] figures = bt.getBattleResultParam(BTManager.PLAYER_ID_USER);
		Assert.Equal(bt.getNowHP(BTManager.PLAYER_ID_USER), figures[0]);
		Assert.True(figures[1] >= 400);
		Assert.Contains("&t1p0=190;", bt.getBattleLog());

		bt = Battle(10, 60);
		Run(bt);
		Assert.Equal(2, bt.battleResult);
		Assert.Equal(0, bt.getNowHP(BTManager.PLAYER_ID_USER));

		// Efficacy 151 sets the opponent's HP to exactly 0 in the special phase, and the end line
		// for that side goes into the special phase log.
		UnitCardStruct doom = Unit(301, 100, 10);
		doom.NeedAP = 0;
		doom.SpecialEfficacyID = new int[] { 151 };
		doom.SpecialEfficacyParam = new short[][] { new short[] { 1, 0 } };
		bt = Battle(10, 10, doom);
		Run(bt);
		Assert.Equal(1, bt.battleResult);
		Assert.Contains("&t1a0c2=71;1;0", bt.getBattleLog());
	}

	[Fact]
	public void DrawWhenBothFall()
	{
		// An always-on unit (NeedAP -1) whose efficacy 74 rolls 1 die times 1000 as damage to both
		// players when it is set, before anyone attacks.
		UnitCardStruct bomb = Unit(300, 100, 10);
		bomb.NeedAP = -1;
		bomb.SpecialEffectID = 1;
		bomb.SpecialEfficacyID = new int[] { 74 };
		bomb.SpecialEfficacyParam = new short[][] { new short[] { 1, BTManager.PLAYER_ID_ALL, 1000 } };
		BTManager bt = Battle(10, 10, bomb);
		Run(bt);
		Assert.Equal(3, bt.battleResult);
		Assert.Equal(0, bt.getNowHP(BTManager.PLAYER_ID_USER));
		Assert.Equal(0, bt.getNowHP(BTManager.PLAYER_ID_CPU));
	}

	[Fact]
	public void TurnOrderAbilityByPowerAddsTheOwnersPowerAtTheNextTurnStart()
	{
		// Efficacy 55: the owner's speed gains its attack power (30 front + 30 rear) plus 5.
		UnitCardStruct haste = Unit(301, 100, 30);
		haste.NeedAP = 0;
		haste.SpecialEfficacyID = new int[] { 55 };
		haste.SpecialEfficacyParam = new short[][] { new short[] { 0, 5 } };
		BTManager bt = Battle(30, 30, haste);
		Run(bt, BTManager.PHASE_ID_POST_SET_ATK_ODR);
		Run(bt, BTManager.PHASE_ID_EXERCISE_SPECIAL_EFFICACY);
		Assert.Equal(20 + 65, bt.getNowSpeed(BTManager.PLAYER_ID_USER));
		Assert.Equal(20, bt.getNowSpeed(BTManager.PLAYER_ID_CPU));
	}

	[Fact]
	public void UnitAbilityRaisesPowerAsItsHandlerSays()
	{
		// Efficacy 25: every unit of the owner (player 0 relative) with attribute 0 gains 40 power.
		// NeedAP 0 makes the ability fire in the first turn's special phase.
		UnitCardStruct captain = Unit(301, 100, 30);
		captain.NeedAP = 0;
		captain.SpecialName = "Rally";
		captain.SpecialEfficacyID = new int[] { 25 };
		captain.SpecialEfficacyParam = new short[][] { new short[] { 0, 0, 40 } };
		BTManager bt = Battle(30, 30, captain);
		Run(bt, BTManager.PHASE_ID_POST_SET_ATK_ODR);
		Assert.Equal(60, bt.getNowPower(BTManager.PLAYER_ID_USER));
		Assert.Equal(60, bt.getNowPower(BTManager.PLAYER_ID_CPU));

		int phase = bt.procPhase(null);
		while (phase != BTManager.PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL && phase != BTManager.PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL)
		{
			Assert.True(phase < BTManager.PHASE_ID_PRE_ATTRIBUTE_JUDGE);
			phase = bt.procPhase(null);
		}
		Assert.Equal(BTManager.PLAYER_ID_USER, bt.nowPlayerID);
		Assert.Equal(new bool[] { true }, bt.phaseReturnValue);
		Assert.Equal(140, bt.getNowPower(BTManager.PLAYER_ID_USER));
		Assert.Equal(70, bt.calcNowPower(BTManager.PLAYER_ID_USER, 3, BTManager.POSITION_ID_FRONT));
		Assert.Equal(60, bt.getNowPower(BTManager.PLAYER_ID_CPU));
		Assert.Equal(0, bt.unitCards[BTManager.PLAYER_ID_USER, 0].AP);
		Assert.Equal("|p0Rally\n", bt.getSpecialInfo()[1]);

		// Efficacy 90 on the battle field: front and rear of the owner each gain 40 once.
		captain.SpecialEfficacyID = new int[] { 90 };
		captain.SpecialEfficacyParam = new short[][] { new short[] { 0, 0, BTManager.POSITION_ID_BATTLE, 40 } };
		bt = Battle(30, 30, captain);
		Run(bt, BTManager.PHASE_ID_POST_SET_ATK_ODR);
		do
		{
			phase = bt.procPhase(null);
		} while (phase != BTManager.PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL && phase != BTManager.PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL);
		Assert.Equal(140, bt.getNowPower(BTManager.PLAYER_ID_USER));

		// Efficacy 128 with "all": the unit adds its own power and that of all four battle units.
		captain.SpecialEfficacyID = new int[] { 128 };
		captain.SpecialEfficacyParam = new short[][] { new short[] { BTManager.PLAYER_ID_ALL, 0, BTManager.POSITION_ID_FRONT, 0, BTManager.POSITION_ID_FRONT } };
		bt = Battle(30, 30, captain);
		Run(bt, BTManager.PHASE_ID_POST_SET_ATK_ODR);
		do
		{
			phase = bt.procPhase(null);
			Assert.NotEqual(BTManager.PHASE_ID_THROW_EXCEPTION, phase);
		} while (phase != BTManager.PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL && phase != BTManager.PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL);
		Assert.Equal(210, bt.getNowPower(BTManager.PLAYER_ID_USER));
	}
}
