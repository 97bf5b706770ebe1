/*
 * Plays the game through scripted player sessions. Each test joins command strings (tap a handler,
 * touch, key, run, until a scene, screen) into one script for PlayerRun.Start, then calls Ok() and
 * Has(...) on the run. Shared pieces lead to the card menu, start a duel, switch the duel option
 * to auto speed with navigation off, and reach and confirm the result scene. Assertions read
 * run.Screens, where index i is the dump taken by the i-th screen command in the script, and read
 * the PlayerPrefs.txt left in run.DataDir.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// From the start: the tutorial duel and its wrap-up, a free duel fought to the end, the
/// result with the soul draw, the in-battle duel option; and the branches they rest on.
/// </summary>
public class BattleTests
{
	/// <summary>
	/// Path prefix of the duel option window; each toggle tap below appends its own sub-path to it.
	/// </summary>
	const string Option = "/MainFrame/uGUI/SubCanvas/DuelOption/Window/";
	/// <summary>
	/// Reuses the route to the card menu from DuelMenuTests, then closes the web view that is still
	/// open there.
	/// </summary>
	const string ToCardMenu = DuelMenuTests.ToCardMenu + "tap /MainFrame CloseWebView\n";
	/// <summary>
	/// Taps the duel button and waits for SceneBattle, so every script that uses this piece is
	/// inside a battle afterwards.
	/// </summary>
	const string Duel = "tap /SceneCardMenu ButtonActionDuel\nuntil SceneBattle 60\nrun 1\n";
	/// <summary>
	/// The back key opens the duel option; auto speed and navigation off; the back key closes it.
	/// </summary>
	const string Auto = "key Escape\nrun 0.5\ntap " + Option + "DuelSpeed/ToggleGroup/ToggleAuto set_isOn True\ntap " + Option + "DuelSpeed/ToggleGroup/ToggleNormal set_isOn False\n"
		+ "tap " + Option + "DuelNavi/ToggleGroup/ToggleON set_isOn False\ntap " + Option + "DuelNavi/ToggleGroup/ToggleOFF set_isOn True\nkey Escape\nrun 0.5\n";
	/// <summary>
	/// Each use ends in a screen command, so it adds one entry to run.Screens.
	/// </summary>
	const string ToResult = "until SceneResult 120\nrun 5\nscreen\n";
	/// <summary>
	/// Confirms the score and dumps the screen again, so this piece also adds one entry to
	/// run.Screens.
	/// </summary>
	const string ScoreOk = "tap /SceneResult OnClick_score_ok_button\nrun 5\nscreen\n";

	/// <summary>
	/// Taps on the screen, one every 0.6 s: each moves a navigation bubble on.
	/// </summary>
	static string Taps(int n)
	{
		// Taps(3), for example, gives three touch-and-run pairs, 1.8 s of simulated play in all.
		return string.Concat(Enumerable.Repeat("touch /MainFrame\nrun 0.6\n", n));
	}

	static int Number(string screen, string pattern)
	{
		// Number reads the first capture group as an int; on a miss, the assert message carries
		// the whole dump so the failing screen can be seen.
		Match m = Regex.Match(screen, pattern);
		Assert.True(m.Success, pattern + " in:\n" + screen);
		return int.Parse(m.Groups[1].Value);
	}

	[Fact]
	public void TutorialDuelShowsItsBubblesThenWrapUpEndsInMyPage()
	{
		// The introduction is stepped through with this tap, 17 times before the card menu and
		// three more times after the wrap-up.
		string intro = "tap /SceneTutorial ButtonActionIntroduction\n";
		PlayerRun run = PlayerRun.Start(TitleTutorialTests.ToCreated
			+ string.Concat(Enumerable.Repeat(intro, 17)) + "until SceneCardMenu 60\nrun 2\n" + Taps(4) + Duel + "screen\n" + Taps(8)
			+ "tap /SceneBattle OnClick_Card 2\n" + Taps(8) + "tap /SceneBattle OnClick_Card 1\n" + Taps(8) + "tap /SceneBattle OnClick_Attack\nrun 2\nscreen\n" + Taps(6)
			+ "key Escape\nrun 0.5\ntap " + Option + "DuelSpeed/ToggleGroup/ToggleAuto set_isOn True\ntap " + Option + "DuelSpeed/ToggleGroup/ToggleNormal set_isOn False\nkey Escape\n"
			+ Taps(100) + ToResult + ScoreOk + Taps(3) + "tap /SceneResult OnClick_exp_ok_button\nrun 1\ntap /SceneResult OnClick_dont_use_button\nrun 1\nscreen\n"
			+ "tap /SceneResult OnClick_use_button\nrun 2\n" + Taps(30) + "until SceneTutorial 30\nrun 1\nscreen\n" + intro + intro + intro + "until SceneMyPage 60\nrun 1\n").Ok()
			.Has("battle_tutorial/message: さて、デュエル開始じゃな。").Has("battle_tutorial/message: まずは先攻、後攻を\\n速度判定で決めるんじゃ")
			.Has("battle_tutorial_controller/message: デュエルをすると、自分と").Has("/SceneResult/soul_gacha_message: なんと！ソウルが")
			.Has("Introduction01/TextBox/Text: ｢以上でチュートリアルは終了に");
		// The stub writes PlayerPrefs as key, tab, type letter and value, so this line is what
		// SetInt("TutorialState", 10) leaves in the file.
		Assert.Contains("TutorialState\ti:10", File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt")));
	}

	[Fact]
	public void FreeDuelIsFoughtTurnByTurnToAWinnerThenTheResultGoesBack()
	{
		// This script takes four screen dumps in order: battle start, after the first attack, the
		// result, and after the score.
		PlayerRun run = PlayerRun.Start(ToCardMenu + Duel + "screen\n" + Taps(8) + "tap /SceneBattle OnClick_Card 0\ntap /SceneBattle OnClick_Card 1\n" + Taps(8)
			+ "tap /SceneBattle OnClick_Attack\n" + Taps(20) + "screen\n" + Auto + Taps(10) + ToResult + ScoreOk
			+ "tap /SceneResult OnClick_exp_ok_button\nuntil SceneDuelMenu 30\n", "player").Ok();
		string[] screens = run.Screens;
		Assert.Contains("/SceneBattle/uGUI/Canvas/player1/hp: 1510/1510", screens[0]);
		Assert.Contains("/SceneBattle/uGUI/Canvas/select/card1/text: 紅蓮の剣士 カグラ 60/30 AP0/1", screens[0]);
		int hp = Number(screens[1], @"player0/hp: (\d+)/1260");
		Assert.True(hp < 1260, screens[1]);
		// The damage label must equal the HP lost; for example, hp 1100 of 1260 requires damage
		// 160.
		Assert.Equal(1260 - hp, Number(screens[1], @"player0/damage/text: (\d+)"));
		Assert.Contains("/SceneResult/judge: [judge_sprite2]", screens[2]);
		Assert.Equal(0, Number(screens[2], @"score_bg/Text1a: (\d+)"));
		// Text3n must be ten times Text3a; for example, 7 requires 70.
		Assert.Equal(Number(screens[2], @"score_bg/Text3a: (\d+)") * 10, Number(screens[2], @"score_bg/Text3n: (\d+)"));
		Assert.Contains("/SceneResult/player_add_exp: Exp+30", screens[3]);
		// A duel that is not won shows no soul draw anywhere in the output.
		Assert.DoesNotContain("soul_gacha_message", run.Output);
	}

	[Fact]
	public void WonDuelShowsScoreAndExpThenSoulCardsBringTheOpponentsCards()
	{
		PlayerRun run = PlayerRun.Start(ToCardMenu + "tap /SceneCardMenu OnClick_DeckChange 2\n" + Duel + Auto + Taps(10) + ToResult + ScoreOk
			+ "tap /SceneResult OnClick_exp_ok_button\nrun 1\nscreen\ntap /SceneResult OnClick_use_button\nrun 2\nscreen\n" + Taps(12) + "until SceneDuelMenu 30\nrun 1\nscreen\n", "player").Ok();
		string[] screens = run.Screens;
		Assert.Contains("/SceneResult/judge: [judge_sprite1]", screens[0]);
		Assert.Contains("/SceneResult/rank_image: [rank_sprite0]", screens[0]);
		Assert.Contains("/SceneResult/player_add_exp: Exp+100", screens[1]);
		Assert.Contains("/SceneResult/soul_gacha_message: なんと！ソウルが5つ出現しておる。", screens[2]);
		// Five screens are dumped here: the result, the exp after the score, the soul draw offer,
		// its outcome after using soul cards, and the header back in the duel menu.
		Assert.Contains("/SceneResult/gacha_result_message: ソウルの封印に成功したぞ！\\n雷鳴の魔導士 ライが手に入ったのじゃ！", screens[3]);
		Assert.Contains("/MainFrame/uGUI/Canvas/Header/SoulCardNum: 0", screens[4]);
	}

	[Fact]
	public void SoulCardsShortOfTheSoulsOfferThePurchase()
	{
		// With only 4 soul cards, using them opens the general-purpose window, and its YES button
		// leads to the soul card purchase list.
		PlayerRun.Start(ToCardMenu + "tap /SceneCardMenu OnClick_DeckChange 2\n" + Duel + Auto + Taps(10) + ToResult + ScoreOk
			+ "tap /SceneResult OnClick_exp_ok_button\nrun 1\ntap /SceneResult OnClick_use_button\nrun 1\nscreen\n"
			+ "tap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 2\nscreen\n", "refill").Ok()
			.Has("/SceneResult/soul_card_num: 4").Has("Window/Message: ソウルカードが不足しています。\\nソウルカードを購入しますか？")
			.Has("SoulPurchaseWindow/Window/ScrollView/Viewport/Content/ButtonSoulCard/Title: ソウルカード5枚");
	}

	[Fact]
	public void DuelOptionShowsDeckInfoAndCardDetailAndKeepsSpeedAndNavi()
	{
		// dispCardInfo 0 is tapped twice to open and then close the detail, and the third screen
		// must show no detail. The two back keys at the end close the option and open it again, so
		// the last screen shows whether the toggles were kept.
		PlayerRun run = PlayerRun.Start(ToCardMenu + Duel + "key Escape\nrun 0.5\nscreen\ntap /MainFrame OnClick_dispCardInfo 0\nscreen\ntap /MainFrame OnClick_dispCardInfo 0\n"
			+ "tap /MainFrame OnClick_dispCardInfo 5\nscreen\ntap " + Option + "DuelSpeed/ToggleGroup/ToggleX2 set_isOn True\ntap " + Option + "DuelNavi/ToggleGroup/ToggleON set_isOn False\n"
			+ "tap " + Option + "DuelNavi/ToggleGroup/ToggleOFF set_isOn True\nkey Escape\nrun 0.5\nkey Escape\nrun 0.5\nscreen\n", "player").Ok();
		string[] screens = run.Screens;
		Assert.Contains("/SceneBattle/uGUI/CanvasCardDetail/deck_info/player0/card1: 紅蓮の剣士 カグラ", screens[0]);
		Assert.Contains("/SceneBattle/uGUI/CanvasCardDetail/deck_info/player0/card5: ファイアボール", screens[0]);
		// The opponent's deck is hidden, shown as ？？？.
		Assert.Contains("/SceneBattle/uGUI/CanvasCardDetail/deck_info/player1/card1: ？？？", screens[0]);
		Assert.Contains("card_detail/UnitDetail(Clone)/cardName/Text: 紅蓮の剣士 カグラ", screens[1]);
		Assert.DoesNotContain("card_detail/", screens[2]);
		Assert.Contains(Option + "DuelSpeed/ToggleGroup/ToggleX2: on", screens[3]);
		Assert.Contains(Option + "DuelNavi/ToggleGroup/ToggleOFF: on", screens[3]);
		string prefs = File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"));
		// Choosing ToggleX2 must be stored as the int 2 under DuelOptionSpeed.
		Assert.Contains("DuelOptionSpeed\ti:2", prefs);
		Assert.Contains("BattleTutorialFlag25\ti:1", prefs);
	}
}
