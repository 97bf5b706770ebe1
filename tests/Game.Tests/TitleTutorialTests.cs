/*
 * Covers boot-to-title paths: resource download, web pages, quitting and tutorial player creation.
 * Runs without a seed start as a new install. GAME_FAULTS injects download or result-code faults
 * so that retries and refusals are taken. ToNameEntry and ToCreated chain onto StartTests
 * constants, and only ToCreated is public.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// From the start: resource download, web pages, quit, tutorial player creation; and the branches they rest on.
/// </summary>
public class TitleTutorialTests
{
	/// <summary>
	/// One tap on the introduction; the last test repeats it 16 times to finish the tutorial.
	/// </summary>
	const string Intro = "tap /SceneTutorial ButtonActionIntroduction\n";
	/// <summary>
	/// The typed name and a newline must be appended.
	/// </summary>
	const string Name = "type /SceneTutorial/uGUI/Canvas/PlayerCreate/03/InputField ";
	/// <summary>
	/// Sends the entered name for checking.
	/// </summary>
	const string Check = "tap /SceneTutorial InputTextPlayerName\nrun 1\n";
	/// <summary>
	/// From a new install through the intro, sex and face to the name entry (state 3).
	/// </summary>
	const string ToNameEntry = StartTests.ToTitle + "tap /SceneTitle TapScreen\n" + StartTests.Download + "until SceneTutorial 60\nrun 1\n" + Intro + Intro + "run 4\n"
		+ "tap /SceneTutorial ButtonActionFemale\nrun 2\ntap /SceneTutorial ButtonActionNext\nrun 2\ntap /SceneTutorial ButtonActionFemaleFace 2\ntap /SceneTutorial ButtonActionOK\nrun 3\n";
	/// <summary>
	/// From a new install to the name ユウキ checked and confirmed (the player is created by the intro that follows).
	/// </summary>
	public const string ToCreated = ToNameEntry + Name + "ユウキ\n" + Check + "tap /SceneTutorial ButtonActionOK\nrun 3\n";

	/// <summary>
	/// The file fault damages UnitMasterData.xml. After Retry the game must still reach My Page.
	/// </summary>
	[Fact]
	public void ResourcesAreListedCheckedAndSavedAndADamagedOneIsFetchedAgain()
	{
		PlayerRun run = PlayerRun.Start(StartTests.ToTitle + "tap /SceneTitle TapScreen\n" + StartTests.Download + "run 3\nscreen\n"
			+ "tap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nuntil SceneMyPage 60\nrun 1\nscreen\n", "player", "GAME_FAULTS=file:UnitMasterData.xml").Ok()
			.Has("Window/Title: 通信エラー").Has("Header/PlayerTitle: 駆け出しデュエリスト");
		// The first line of the list is skipped; the rest are resource entries.
		string[] listed = File.ReadAllLines(Path.Combine(run.DataDir, "DownloadGameResourceList.txt")).Skip(1).ToArray();
		Assert.Contains(listed, l => l.StartsWith("UnitMasterData.xml,"));
		// Downloaded and saved lists must hold the same lines in any order, so the file fetched
		// again was saved.
		Assert.Equal(listed.OrderBy(l => l), File.ReadAllLines(Path.Combine(run.DataDir, "SavedGameResourceList.txt")).OrderBy(l => l));
	}

	[Fact]
	public void WebPagesOpenTheAddressTheCodeBuildsAndClose()
	{
		// Opens with one Escape, then opens and closes each of the six menu pages.
		string menu = "key Escape\nrun 0.5\n";
		foreach (string entry in new[] { "Information", "Community", "Manual", "Other", "Backup", "Credit" }) {
			menu += "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenu" + entry + "\ntap /MainFrame CloseWebView\n";
		}
		// The title pages are visited first; ToMyPage is then cut past ToTitle, because the script
		// is already on the title.
		PlayerRun run = PlayerRun.Start(StartTests.ToTitle + "tap /SceneTitle ButtonActionTakeover\nkey Escape\nrun 0.5\ntap /SceneTitle ButtonActionBackup\ntap /MainFrame CloseWebView\n"
			+ "tap /SceneTitle ButtonActionSupportCenter\ntap /MainFrame CloseWebView\n" + StartTests.ToMyPage.Substring(StartTests.ToTitle.Length) + menu, "player").Ok()
			.Has("WebView: https://transfer.example/ntv/116/update/top?UUID=").Has("WebView: https://transfer.example/ntv/116/reg/top?UUID=").Has("/web/howto\n")
			.Has("/web/info?pid=P0001001\n").Has("/web/community?pid=P0001001\n").Has("/web/howto?pid=P0001001\n").Has("/web/link?pid=P0001001\n")
			.Has("WebView: https://backup.example/ntv/116/reg/top?UUID=").Has("&type=2&pid=P0001001\n").Has("/web/credit?pid=P0001001\n");
		// Equal counts of shown and hidden lines mean every page opened was closed.
		Assert.Equal(run.Output.Split("WebView visible: true").Length, run.Output.Split("WebView visible: false").Length);
	}

	[Fact]
	public void BackKeyOnTitleAsksToQuitNoStaysYesQuits()
	{
		// The first Escape and NO keep the game running; the second Escape and YES quit it.
		PlayerRun run = PlayerRun.Start(StartTests.ToTitle + "key Escape\nrun 0.5\nscreen\ntap " + StartTests.Window + "ButtonGeneralPurposeWindowNO ButtonAction\nrun 1\nscreen\n"
			+ "key Escape\nrun 0.5\ntap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 1\n").Ok()
			.Has("Window/Message: アプリケーションを終了しますか？").Has("application quit");
		// Exactly two screen dumps were taken.
		Assert.Equal(2, run.Output.Split("scenes: ").Length - 1);
		// The last dump, taken after NO, must no longer ask to quit.
		Assert.DoesNotContain("終了しますか", run.Output.Substring(run.Output.LastIndexOf("scenes: ")));
	}

	[Fact]
	public void BackKeyOnMyPageClosesItsWindowsThenAsksToQuit()
	{
		// The first two Escapes close My Page's windows, and the third brings the quit question.
		PlayerRun.Start(StartTests.ToMyPage + "run 1\nkey Escape\nrun 0.5\nkey Escape\nrun 0.5\nkey Escape\nrun 0.5\ntap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 1\n", "player").Ok()
			.Has("application quit");
	}

	[Fact]
	public void TutorialRefusesAnEmptyOrRejectedNameAndCreatesThePlayerWithAGoodOne()
	{
		// OK on a refused name, then OK on its error dialog.
		string refused = "tap /SceneTutorial ButtonActionOK\nrun 1\ntap " + StartTests.Window + "ButtonGeneralPurposeWindowOK ButtonAction\n";
		// Four attempts: empty, ユウキ, バカ and ユウキ again. The GAME_FAULTS entries turn earlier checks
		// into refusals, and only the last attempt is expected to be confirmed and greeted.
		PlayerRun run = PlayerRun.Start(ToNameEntry + Name + "\n" + Check + "tap " + StartTests.Window + "ButtonGeneralPurposeWindowOK ButtonAction\n"
			+ Name + "ユウキ\n" + Check + refused
			+ Name + "バカ\n" + Check + "tap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nrun 1\n" + refused
			+ Name + "ユウキ\n" + Check + "tap /SceneTutorial ButtonActionOK\nrun 3\nscreen\n" + string.Concat(Enumerable.Repeat(Intro, 16)) + "run 2\n", null, "GAME_FAULTS=result:5005=10027,result:5000=10027").Ok()
			.Has("Introduction01/TextBox/Text: ｢ユウキ様ですね｣");
		// No greeting may come before the final name is typed.
		Assert.DoesNotContain("様ですね", run.Output.Substring(0, run.Output.LastIndexOf("> type ")));
		// Finishing the intro leaves the tutorial state at 8 in the saved prefs.
		Assert.Contains("TutorialState\ti:8", File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt")));
		Assert.Contains("\"name\": \"ユウキ\"", File.ReadAllText(Path.Combine(run.DataDir, "server-state.json")));
	}
}
