/*
 * Drives the shop, soul card, arena exchange and summon screens by concatenating script text onto
 * StartTests.ToMyPage, so every run starts at boot. Each test then checks the dumped screen text
 * through Has. The seed passed with the script picks the server data: "player" has coins, "broke"
 * has too few and "capped" is at the limits. ShopPaidTests does not go through PlayerRun: it calls
 * Program.Main itself on the shared BuyCoins script and then reads the console output and the
 * server-state file.
 */
using System;
using System.IO;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// From the start: buy coins through the age check (billing answers unpaid), soul cards,
/// arena exchange and summon, with the shortages and caps they check.
/// </summary>
public class ShopTests
{
	/// <summary>
	/// Root of the windows opened over MainFrame; the tap paths below append a window path to it.
	/// </summary>
	const string Sub = "/MainFrame/uGUI/SubCanvas/";
	/// <summary>
	/// The To* constants chain, so tap order matters: My Page, then the shop menu, then one
	/// sub-shop. Each one waits on its scene before the next tap.
	/// </summary>
	const string ToShopMenu = StartTests.ToMyPage + "tap /MainFrame ButtonActionShop\nuntil SceneShopMenu 30\nrun 1\n";
	const string ToCoinShop = ToShopMenu + "tap /SceneShopMenu ButtonActionPCShop\nuntil ScenePCShop 30\nrun 1\n";
	/// <summary>
	/// A single tap with no run after it. BuyCoins taps it twice: first it opens the age check,
	/// then, once registered, the confirmation.
	/// </summary>
	const string TapCoins = "tap " + Sub + "PurchaseWindow/Window/ScrollView/Viewport/Content/ButtonPurchase ButtonAction\n";
	const string ToSoulShop = ToShopMenu + "tap /SceneShopMenu ButtonActionSoulCard\nuntil SceneSoulCard 30\nrun 1\n";
	const string TapSoulCards = "tap " + Sub + "SoulPurchaseWindow/Window/ScrollView/Viewport/Content/ButtonSoulCard ButtonAction\n";
	const string ToExchange = ToShopMenu + "tap /SceneShopMenu ButtonActionTrade\nuntil SceneExchange 30\nrun 1\n";
	const string ToSummon = StartTests.ToMyPage + "tap /MainFrame ButtonActionSummon\nuntil SceneSummonMenu 30\nrun 1\n";
	const string Summon = "tap /SceneSummonMenu ";
	/// <summary>
	/// Answers YES on the MainFrame general-purpose dialog. The shortage tests use it to take the
	/// offer of the coin shop.
	/// </summary>
	const string Yes = "tap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 1\n";
	/// <summary>
	/// From the coin shop: the first product, the age check with April 1990, the product again and YES.
	/// </summary>
	public const string BuyCoins = ToCoinShop + TapCoins + "tap " + Sub + "AgeVerification/Window/DropdownYear set_value 30\ntap /MainFrame OnChangeValueDropdownYear\n" +
		"tap " + Sub + "AgeVerification/Window/DropdownMonth set_value 3\ntap /MainFrame OnChangeValueDropdownMonth\n" +
		"tap /MainFrame ButtonActionRegistration 0\nscreen\ntap /MainFrame ButtonActionRegistration 1\nrun 1\n" +
		TapCoins + "screen\ntap /MainFrame ButtonActionPCPurchaseConfirmationYES\nrun 1\nscreen\n";

	[Fact]
	public void CoinPurchasePassesTheAgeCheckAndFailsUnpaid()
	{
		PlayerRun run = PlayerRun.Start(BuyCoins, "player").Ok()
			.Has("ButtonPurchase/Price: 価格：600円").Has("ButtonPurchase/FreePC: おまけ：20個").Has("AgeConfirmation/Window/Date: 1990年4月")
			.Has("PCPurchaseConfirmation/Window/Content/ButtonPurchase(Clone)/Price: 価格：120円")
			.Has("IAP: purchase of coin_100 not paid").Has("GeneralPurposeWindow(Clone)/Window/Message: 購入が行えませんでした。");
		// The server state records no deposit, the counterpart of the paid test's check.
		Assert.Contains("\"deposited\": false", File.ReadAllText(Path.Combine(run.DataDir, "server-state.json")));
	}

	/// <summary>
	/// By the asserted dates, year index 30 shows 1990 and index 99 shows 2059, so the year is 1960
	/// plus the index. 2059 is not yet begun, so registration fails, Retry closes the error and
	/// TapCoins must reopen the age check.
	/// </summary>
	[Fact]
	public void AgeCheckRefusesAMonthNotBegunAndAsksAgain()
	{
		PlayerRun run = PlayerRun.Start(ToCoinShop + TapCoins + "tap " + Sub + "AgeVerification/Window/DropdownYear set_value 99\ntap /MainFrame OnChangeValueDropdownYear\n" +
			"tap /MainFrame ButtonActionRegistration 0\ntap /MainFrame ButtonActionRegistration 1\nrun 1\nscreen\n" +
			"tap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nrun 1\n" + TapCoins + "screen\n", "player").Ok()
			.Has("AgeConfirmation/Window/Date: 2059年1月").Has("Window/Title: 通信エラー");
		// The confirmation window must never appear after a refused age.
		Assert.DoesNotContain("PCPurchaseConfirmation", run.Output);
	}

	[Fact]
	public void CoinPurchaseOverTheCapIsRefused()
	{
		// With the "capped" seed the cap message appears on the first product tap, before any age
		// check.
		PlayerRun.Start(ToCoinShop + TapCoins + "screen\n", "capped").Ok().Has("Window/Message: 所持上限を超えるため、購入できません。");
	}

	[Fact]
	public void SoulCardsBoughtWithCoinsAndTooFewCoinsLeadToTheCoinShop()
	{
		// From 2000 coins, one soul card leaves 1950, so one card costs 50 PC, and the count goes
		// from 5+0 to 5+1.
		PlayerRun.Start(ToSoulShop + "screen\n" + TapSoulCards + "screen\ntap /MainFrame ButtonActionSoulPurchaseConfirmationYES\nrun 1\nscreen\n", "player").Ok()
			.Has("ButtonSoulCard/Title: ソウルカード10枚").Has("ButtonSoulCard/Price: 価格：450PC").Has("Header/SoulCardNum: 5+0")
			.Has("SoulPurchaseConfirmation/Window/Content/ButtonSoulCard(Clone)/Title: ソウルカード1枚")
			.Has("Header/PlayerMoney: 1950").Has("Header/SoulCardNum: 5+1");
		// This message escapes its line break as \\n, while the summon shortage message does not,
		// so each is matched exactly as dumped. YES lands on the coin shop with its 120 yen
		// product.
		PlayerRun.Start(ToSoulShop + TapSoulCards + "screen\n" + Yes + "screen\n", "broke").Ok()
			.Has("Window/Message: ピリオドコイン(PC)が不足しています。\\nピリオドコイン(PC)を購入しますか？").Has("PurchaseWindow/Window/ScrollView/Viewport/Content/ButtonPurchase/Price: 価格：120円");
	}

	[Fact]
	public void SoulCardsOverTheCapAreRefused()
	{
		// The "capped" seed already shows 5+999 soul cards, so the first tap is refused.
		PlayerRun.Start(ToSoulShop + TapSoulCards + "screen\n", "capped").Ok().Has("Header/SoulCardNum: 5+999").Has("Window/Message: 所持上限を超えるため、購入できません。");
	}

	[Fact]
	public void ArenaPointsExchangedForAnItemAndTooFewPointsShown()
	{
		// One exchange takes the points from 100 to 50 and adds a soul card. The later
		// ReceiveButtonActionEX tap is then expected to report too few points.
		PlayerRun.Start(ToExchange + "screen\ntap " + Sub + "ArenaPointExchangeWindow/Window/ScrollView/Viewport/Content/ButtonArenaExchange ButtonAction\nscreen\n" +
			"tap /MainFrame ButtonActionArenaPointExchangeConfirmationYES\nrun 1\nscreen\ntap /MainFrame ReceiveButtonActionEX ButtonArenaExchange 2\nscreen\n", "player").Ok()
			.Has("ButtonArenaExchange/Title: 翠風の弓兵 ハヤテ").Has("ButtonArenaExchange/Limit: 残り2/2").Has("ArenaPointWaku/Num: 100")
			.Has("ArenaPointExchangeConfirmation/Window/Message: ソウルカードを購入します。\\nよろしいですか？")
			.Has("ArenaPointWaku/Num: 50").Has("Header/SoulCardNum: 5+1").Has("Window/Message: アリーナポイントが不足しています。");
	}

	[Fact]
	public void SummonDrawsByCoinRevealsTheCardsAndOpensTheLineup()
	{
		// Coin costs are traced in the header: 2000 − 100 = 1900 after one draw and 1900 − 1000 =
		// 900 after ten. Card_9 shows that ten cards were listed. Right then Left returns to the
		// first summon before drawing.
		PlayerRun.Start(ToSummon + Summon + "ButtonActionRight\nscreen\n" + Summon + "ButtonActionLeft\n" +
			Summon + "ButtonAction1Card\nscreen\n" + Summon + "ButtonActionCoin\nrun 4.5\nscreen\nrun 3\nscreen\n" +
			Summon + "ButtonAction10Card\nscreen\n" + Summon + "ButtonActionCoin\nrun 1\n" + Summon + "ButtonActionSkip\nrun 1\nscreen\n" +
			Summon + "ButtonActionLineup\n", "player").Ok()
			.Has("PaidPCWaku/PaidPCNum: 500").Has("GachaInfo: 1回ガチャ").Has("Button1Coin/Text: 100PC")
			.Has("EffectCanvas/GetCardImage: [U0007l]").Has("GachaResult/CardList/Card_0: [U0007m]").Has("PCTicketWaku/PCNum: 1900")
			.Has("GachaInfo: 10回連続ガチャ").Has("Button10Coin/Text: 1000PC").Has("GachaResult/CardList/Card_9: [").Has("PCTicketWaku/PCNum: 900")
			.Has("KyoukaPointBG/Num: 300")
			.Has("/web/gacha/1");
	}

	[Fact]
	public void SummonDrawsByTicketAndByRecoveryTicket()
	{
		// Right moves to the second summon, whose result is named as a ticket summon and yields a
		// different card.
		PlayerRun.Start(ToSummon + Summon + "ButtonAction1Card\n" + Summon + "ButtonActionTicket\nrun 1\n" + Summon + "ButtonActionSkip\nrun 1\nscreen\n" +
			Summon + "ButtonActionRight\n" + Summon + "ButtonAction1Card\n" + Summon + "ButtonActionTicket\nrun 1\n" + Summon + "ButtonActionSkip\nrun 1\nscreen\n", "player").Ok()
			.Has("PCTicketWaku/TicketNum: 2").Has("GachaResult/CardList/Card_0: [U0007m]")
			.Has("GachaResult/GachaName: チケット召喚").Has("GachaResult/CardList/Card_0: [U0009m]");
	}

	[Fact]
	public void SummonCoinShortageOffersTheCoinShop()
	{
		// With "broke" the one-coin draw opens the shortage dialog, and YES opens the coin shop.
		PlayerRun.Start(ToSummon + Summon + "ButtonAction1Card\n" + Summon + "ButtonActionCoin\nscreen\n" + Yes + "screen\n", "broke").Ok()
			.Has("Window/Message: ピリオドコイン(PC)が不足しています。ピリオドコイン(PC)を購入しますか？").Has("ButtonPurchase/Price: 価格：120円");
	}
}

/// <summary>
/// Paid coins: only a test's own call makes the billing stand-in pay, so this one runs the start in
/// this process, alone, since the game keeps static state.
/// </summary>
[CollectionDefinition("Game in this process", DisableParallelization = true)]
[Collection("Game in this process")]
public class ShopPaidTests
{
	[Fact]
	public void PaidCoinPurchaseIsDepositedAndConfirmed()
	{
		// Gives each run a fresh data directory.
		string data = Directory.CreateTempSubdirectory("game-").FullName;
		GameServerStandIn.GameServer.Start(0, data, "player").Dispose();
		// These variables are process-wide, which is why this collection turns off parallel runs.
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", "0");
		// The game reads its script from the file path given to Main.
		File.WriteAllText(Path.Combine(data, "script"), ShopTests.BuyCoins);
		// The console is captured so the game's output can be searched, and restored at 136.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Has to come before Main so that its purchase is the one that is paid.
		UnityPurchasing.PayNextPurchaseForTest();
		int exitCode = Program.Main(new[] { Path.Combine(data, "script") });
		Console.SetOut(console);
		// On failure, the captured output becomes the assertion message.
		Assert.True(exitCode == 0, output.ToString());
		Assert.Contains("IAP: purchase of coin_100 paid", output.ToString());
		Assert.Contains("IAP: purchase of coin_100 confirmed", output.ToString());
		// The deposit of coin_100 takes the coins from 2000 to 2100.
		Assert.Contains("Header/PlayerMoney: 2100", output.ToString());
		Assert.Contains("\"deposited\": true", File.ReadAllText(Path.Combine(data, "server-state.json")));
	}
}
