/*
 * Drives the duel menu and free duel setup from boot through scripted runs on the "player" or
 * "progress" seed. The tests check ranks, the opponent and deck panels, the long press detail and
 * the tutorial. Regex counts how often the tutorial message appears. Again checks the tutorial
 * flag that stays on the install.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// From the start: the duel menu's ranks and the free duel setup, with the unranked
/// periods, the opponent change, the deck change and auto deck, the card long press and its tutorial.
/// </summary>
public class DuelMenuTests
{
	const string Menu = "/SceneCardMenu/";
	const string Duel = "tap /MainFrame ButtonActionDuel\nuntil SceneDuelMenu 30\nrun 1\n";
	/// <summary>
	/// Confirms the duel menu, waits for SceneCardMenu, then runs 2 before the next command.
	/// </summary>
	const string CardMenu = "tap /SceneDuelMenu DuelConfirmationButtonAction\nuntil SceneCardMenu 30\nrun 2\n";
	const string ToDuelMenu = StartTests.ToMyPage + Duel;
	/// <summary>
	/// From the boot to the free duel setup (the day's notice still open).
	/// </summary>
	public const string ToCardMenu = ToDuelMenu + CardMenu;

	[Fact]
	public void DuelMenuShowsDayWeekAndMonthRanks()
	{
		// The "progress" seed has day, week and month ranks 2, 3 and 4. The "player" seed below
		// has none and shows a dash.
		PlayerRun.Start(ToDuelMenu + "screen\n", "progress").Ok()
			.Has("/SceneDuelMenu/rank_day: 2位").Has("/SceneDuelMenu/rank_week: 3位").Has("/SceneDuelMenu/rank_month: 4位");
	}

	[Fact]
	public void FreeDuelSetupShowsOpponentDeckStatsAndBothSkills()
	{
		// Shows the opponent, the player's deck stats per unit, and both sides' skill lines: p0 at
		// Lv.1, and p1, named like the opponent, at Lv.2.
		PlayerRun.Start(ToCardMenu + "tap /SceneCardMenu OnClick_SkillCheck\nscreen\n", "player").Ok()
			.Has(Menu + "battle_player_name: アキラ").Has(Menu + "battle_player_level: Lv.12").Has(Menu + "battle_player_title: ストーリーの旅人")
			.Has(Menu + "deck_name: スターター").Has(Menu + "deck_hp: 1260").Has(Menu + "cp: チャージ 1").Has(Menu + "card_unit1: [U0001m]")
			.Has(Menu + "unit_hp1: 320").Has(Menu + "unit_front1: 60").Has(Menu + "unit_back1: 30").Has(Menu + "unit_speed1: 40")
			.Has(Menu + "p0_skill1_name: 「ファーストストライク」 Lv.1").Has(Menu + "p1_name: アキラ").Has(Menu + "p1_skill1_name: 「ファーストストライク」 Lv.2");
	}

	[Fact]
	public void UnrankedPeriodsShowDash()
	{
		PlayerRun.Start(ToDuelMenu + "screen\n", "player").Ok()
			.Has("/SceneDuelMenu/rank_day: -位").Has("/SceneDuelMenu/rank_week: -位").Has("/SceneDuelMenu/rank_month: -位");
	}

	[Fact]
	public void OpponentChangeTakesTheNextRivalAndItsLineup()
	{
		// Changing opponent moves to the next rival, and Lineup then requests that rival's page
		// (2002).
		PlayerRun run = PlayerRun.Start(ToCardMenu + "tap /SceneCardMenu OnClick_BattlePlayerChange\nrun 2\nscreen\ntap /SceneCardMenu OnClick_Lineup\n", "player").Ok()
			.Has(Menu + "battle_player_name: ユウナ").Has(Menu + "battle_player_level: Lv.8").Has("/web/soul/rival/2002?pid=");
		// Checks the order: the first opponent must be printed before the new one.
		Assert.True(run.Output.IndexOf("battle_player_name: アキラ") < run.Output.IndexOf("battle_player_name: ユウナ"), run.Output);
	}

	[Fact]
	public void DeckChangeShowsThatDeckAndAutoDeckRebuildsIt()
	{
		// "OnClick_DeckChange 2" shows deck 2 (HP 1440). Auto deck with YES then rebuilds it (HP
		// 1500). Has searches the whole output, so both states must appear.
		PlayerRun.Start(ToCardMenu + "tap /SceneCardMenu OnClick_DeckChange 2\nscreen\ntap /SceneCardMenu OnClick_DeckAuto\n" +
			"tap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 2\nscreen\n", "player").Ok()
			.Has(Menu + "deck_name: デッキ2").Has(Menu + "deck_hp: 1440").Has(Menu + "card_unit2: [U0004m]")
			.Has(Menu + "deck_hp: 1500").Has(Menu + "card_unit2: [U0006m]").Has(Menu + "card_sp: [S0001m]");
	}

	[Fact]
	public void OnlyALongPressOpensTheCardDetail()
	{
		// A 0.5-second touch on unit 1 is too short to open anything. The 1.5-second holds on unit
		// 2 and the SP slot open their details.
		PlayerRun run = PlayerRun.Start(ToCardMenu + "touch /SceneCardMenu/card_unit1 0.5\nrun 1\nscreen\ntouch /SceneCardMenu/card_unit2 1.5\ntouch /SceneCardMenu/card_sp 1.5\nrun 1\nscreen\n", "player").Ok()
			.Has(Menu + "card_unit2: [U0002m]").Has("UnitDetail(Clone)/cardNo/Text: U0002").Has("SPCardDetail(Clone)/cardNo/Text: S0001");
		// No U0001 detail appears anywhere, so the short touch opened nothing.
		Assert.DoesNotContain("cardNo/Text: U0001", run.Output);
	}

	[Fact]
	public void CardMenuTutorialRunsByTapsOnceOnThisDevice()
	{
		string tap = "touch /SceneCardMenu/background_image\nrun 1\n";
		// The first three taps keep the tutorial up for one dump; after the fourth it is gone.
		// Assert.Single requires exactly one message line.
		PlayerRun run = PlayerRun.Start(ToCardMenu + tap + tap + tap + "screen\n" + tap + "screen\n", "player").Ok()
			.Has("battle_tutorial_controller/message: ピリオドゼロは俗にいう");
		Assert.Single(Regex.Matches(run.Output, "battle_tutorial_controller/message"));
		// A restart on the same install reaches the card menu with no tutorial, since its shown
		// flag stays on the install.
		Assert.DoesNotContain("battle_tutorial_controller", run.Again(StartTests.ToMyPageAgain + Duel + CardMenu + "screen\n").Ok().Output);
	}
}
