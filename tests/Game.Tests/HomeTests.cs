/*
 * Drives the home screen, present box, options, coin info, shop hub and back key from boot through
 * scripted runs. Some tests read server-state.json from the install's data directory to see what
 * the server recorded. Others set GAME_FAULTS to make requests fail. Home closes the day's notice
 * and login bonus with two Escapes. HomeAgain restarts on the same install, so the notice and
 * daily checks are seen from a second launch.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// From the start (home, present box, options, coin balance, shop hub, back key), and the rules
/// they rest on: soul-card refill by time, present count, daily login check.
/// </summary>
public class HomeTests
{
	/// <summary>
	/// From the boot to SceneMyPage, then the back key closes the day's notice and login bonus.
	/// </summary>
	const string Home = StartTests.ToMyPage + "key Escape\nkey Escape\n";
	/// <summary>
	/// The program started again on the same install.
	/// </summary>
	const string HomeAgain = StartTests.ToMyPageAgain + "run 2\n";
	const string Option = "/MainFrame/uGUI/SubCanvas/Option/Window/";
	const string OpenOption = "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuOption\n";
	const string OpenPresentBox = "tap /SceneMyPage ButtonActionPresentBox\nrun 2\n";

	/// <summary>
	/// Reads the server's saved state from the run's DataDir, which Again keeps, so it reflects
	/// every launch on that install.
	/// </summary>
	static string ServerState(PlayerRun run)
	{
		return File.ReadAllText(Path.Combine(run.DataDir, "server-state.json"));
	}

	[Fact]
	public void HomeShowsBonusNoticeBadgesAndNavigatorThenHidesTheNoticeForToday()
	{
		// The first launch shows the notice page, the login bonus, a badge of 5 presents and 5+0
		// soul cards. Turning the "today" toggle on before closing hides the notice for the rest
		// of the day.
		PlayerRun run = PlayerRun.Start(StartTests.ToMyPage + "screen\n"
			+ "tap /MainFrame/uGUI/SubCanvas/WebView/today set_isOn True\ntap /MainFrame OnValueChangedToday\ntap /MainFrame CloseWebView\n"
			+ "tap /SceneMyPage ButtonActionEventRight\ntap /SceneMyPage/uGUI/Canvas/EventBannerScrollView/ButtonLeft\n", "player").Ok()
			.Has("WebView: http://127.0.0.1:").Has("/web/info/1").Has("LoginBonus/Blooming/Text: ログインボーナス\\n今日は\\n強化ポイント")
			.Has("ButtonPresent/Badge/Num: 5").Has("Footer/ShopButton/ButtonImage: [EventSprite]").Has("Header/SoulCardNum: 5+0")
			.Has("MessageBG/ScrollView/Viewport/Content/Message: ようこそ！まずはストーリーを進めてみよう。");
		// Again replaces Output with the second launch only, so the checks below see just that
		// launch.
		run.Again(HomeAgain + "screen\n").Ok();
		Assert.DoesNotContain("/web/info/1", run.Output);
		Assert.DoesNotContain("LoginBonus/Blooming", run.Output);
	}

	[Fact]
	public void PresentReceivedIsCountedAndTheListFetchedAgain()
	{
		// Receives the first present (3 soul cards), closes the message, and dumps the list
		// fetched again.
		PlayerRun run = PlayerRun.Start(Home + OpenPresentBox
			+ "tap /SceneMyPage/uGUI/SubCanvas/PresentBox/Window/ScrollView/Viewport/Content/ButtonPresent ButtonAction\nrun 2\nscreen\nkey Escape\nrun 2\nscreen\n", "player").Ok();
		string[] screens = run.Screens;
		Assert.Contains("ReceivePresent/Window/Message: 1個のプレゼントを受けとりました。", screens[0]);
		// Five soul cards plus the 3 received show as 5+3, and the badge drops from 5 to 4.
		Assert.Contains("Header/SoulCardNum: 5+3", screens[0]);
		Assert.Contains("ButtonPresent/Badge/Num: 4", screens[0]);
		Assert.DoesNotContain("ButtonPresent/Title: ソウルカード x3", screens[1]);
		Assert.Contains("ButtonPresent/Title: 強化ポイント x1000", screens[1]);
	}

	[Fact]
	public void OptionsAreSentOnCloseAndKeptAcrossARestart()
	{
		// Sets the three sliders and the Lobi toggle, then closes options. The push setting, left
		// untouched, is recorded as 1.
		PlayerRun run = PlayerRun.Start(Home + OpenOption + "tap " + Option + "BGM/Slider set_value 0.3\ntap " + Option + "SE/Slider set_value 0.5\n"
			+ "tap " + Option + "Voice/Slider set_value 0.7\ntap " + Option + "Lobi/ToggleGroup/ToggleON set_isOn True\ntap /MainFrame CloseOption\nrun 1\n", "player").Ok();
		Assert.Contains("\"push_notification\": 1", ServerState(run));
		// After a restart the options show the saved values. Turning push off and closing then
		// records 0.
		run.Again(HomeAgain + "tap /MainFrame CloseWebView\n" + OpenOption + "screen\ntap " + Option + "PUSH/ToggleGroup/ToggleON set_isOn False\ntap /MainFrame CloseOption\nrun 1\n").Ok()
			.Has("BGM/Slider: 0.3").Has("SE/Slider: 0.5").Has("Voice/Slider: 0.7").Has("Lobi/ToggleGroup/ToggleON: on");
		Assert.Contains("\"push_notification\": 0", ServerState(run));
	}

	[Fact]
	public void CoinBalanceShowsPaidFreeAndTotalInMenuAndProfile()
	{
		// Both the menu's coin info and the profile show 500 and 1500, which add up to the total
		// of 2000.
		PlayerRun.Start(Home + "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuPCInfo\nscreen\nkey Escape\n"
			+ "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuProfile\nuntil SceneProfile 30\ntap /SceneProfile OnClick_coin_info\nscreen\n", "player").Ok()
			.Has("CoinInfo/text1n: 500").Has("CoinInfo/text2n: 1500").Has("CoinInfo/text3n: 2000")
			.Has("/SceneProfile/coin_info_text1n: 500").Has("/SceneProfile/coin_info_text2n: 1500").Has("/SceneProfile/coin_info_text3n: 2000");
	}

	[Fact]
	public void ShopHubOpensEachShopAndGoesBack()
	{
		// Each shop opens from the hub, and Escape returns to SceneShopMenu. One price line is
		// checked per shop.
		PlayerRun.Start(Home + "tap /MainFrame ButtonActionShop\nuntil SceneShopMenu 30\nrun 1\n"
			+ "tap /SceneShopMenu ButtonActionSoulCard\nuntil SceneSoulCard 30\nrun 1\nscreen\nkey Escape\nuntil SceneShopMenu 30\nrun 1\n"
			+ "tap /SceneShopMenu ButtonActionTrade\nuntil SceneExchange 30\nrun 1\nscreen\nkey Escape\nuntil SceneShopMenu 30\nrun 1\n"
			+ "tap /SceneShopMenu ButtonActionPCShop\nuntil ScenePCShop 30\nrun 1\nscreen\nkey Escape\nuntil SceneShopMenu 30\nrun 1\n", "player").Ok()
			.Has("ButtonSoulCard/Price: 価格：50PC").Has("ButtonArenaExchange/Price: 価格：50pt").Has("ButtonPurchase/Price: 価格：120円");
	}

	[Fact]
	public void BackKeyClosesTheTopWindowFirstThenGoesBack()
	{
		// Opens the menu, then coin info, then the menu again. The first Escape closes only the
		// menu, the second closes coin info while the shop scene stays, and the third goes back to
		// My Page.
		PlayerRun run = PlayerRun.Start(Home + "tap /MainFrame ButtonActionShop\nuntil SceneShopMenu 30\nrun 1\n"
			+ "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuPCInfo\ntap /MainFrame ButtonActionMenu\n"
			+ "key Escape\nscreen\nkey Escape\nscreen\nkey Escape\nuntil SceneMyPage 30\n", "player").Ok();
		string[] screens = run.Screens;
		Assert.Contains("CoinInfo/text3n: 2000", screens[0]);
		Assert.DoesNotContain("CoinInfo", screens[1]);
		Assert.Contains("scenes: MainFrame, SceneLoading, SceneShopMenu", screens[1]);
	}

	[Fact]
	public void FreeSoulCardsComeBackOnePerHalfHour()
	{
		// The "refill" seed holds 4 free soul cards, so the header shows a countdown in minutes
		// and seconds to the next one.
		PlayerRun run = PlayerRun.Start(StartTests.ToMyPage + "screen\n", "refill").Ok();
		Assert.Matches(@"Header/SoulCardNum: 4 \[\d+:\d\d\]\+0", run.Output);
	}

	[Fact]
	public void ReceivingAllCountsEveryPresentAndMergesLikeRows()
	{
		// Receive all reports five presents. Like rows merge, so the 強化ポイント row sums to 1200 and
		// no PresentInfo_4 row appears.
		PlayerRun run = PlayerRun.Start(Home + OpenPresentBox + "tap /SceneMyPage ReceiveButtonAction PresentBox 0\nrun 2\nscreen\n", "player").Ok()
			.Has("ReceivePresent/Window/Message: 5個のプレゼントを受けとりました。").Has("PresentInfo_1: 強化ポイント  × 1200").Has("Header/PlayerMoney: 2100");
		Assert.DoesNotContain("PresentInfo_4", run.Output);
	}

	[Fact]
	public void FailedDailyCheckLeavesTheHeaderAndFooterUsable()
	{
		// The fault makes the daily check's result fail with that code. After Retry, the footer's
		// story button must still reach SceneStoryMenu.
		PlayerRun.Start(StartTests.ToMyPage + "run 2\ntap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nrun 2\n"
			+ "tap /MainFrame ButtonActionStory\nuntil SceneStoryMenu 30\n", "player", "GAME_FAULTS=result:28000=10024").Ok();
	}

	[Fact]
	public void LoginCheckIsSentOncePerDay()
	{
		// With HTTP fault 3012 the day's login check fails and shows the error window.
		PlayerRun run = PlayerRun.Start(StartTests.ToMyPage + "run 2\nscreen\ntap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nrun 3\n", "player", "GAME_FAULTS=http:3012").Ok()
			.Has("Window/Message: 通信エラーが発生しました。");
		// A second launch on the same day, with the same fault, reaches home with no error,
		// because the check is not sent again that day.
		run.Again(HomeAgain + "screen\n", "player", "GAME_FAULTS=http:3012").Ok().Has("Content/Message: ようこそ！");
		Assert.DoesNotContain("通信エラー", run.Output);
	}
}
