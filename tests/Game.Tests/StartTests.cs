using Xunit;

/// <summary>
/// Boot, title and a new install from the start, and the protocol branches they rest on.
/// </summary>
public class StartTests
{
	public const string ToTitle = "until SceneTitle 30\nrun 1\n";
	public const string LoadingWindow = "/SceneLoading/uGUI/SubCanvas/GeneralPurposeWindow(Clone)/Window/";
	public const string Download = "run 3\ntap " + LoadingWindow + "ButtonGeneralPurposeWindowOK ButtonAction\n";
	/// <summary>
	/// From the boot to SceneMyPage for a player who exists (seed "player").
	/// </summary>
	public const string ToMyPage = ToTitle + "tap /SceneTitle TapScreen\n" + Download + "until SceneMyPage 60\nrun 1\n";
	/// <summary>
	/// The same on an install that has been there before: no download this time.
	/// </summary>
	public const string ToMyPageAgain = ToTitle + "tap /SceneTitle TapScreen\nuntil SceneMyPage 60\nrun 1\n";
	/// <summary>
	/// The general-purpose dialog opened over MainFrame (append the button).
	/// </summary>
	public const string Window = "/MainFrame/uGUI/SubCanvas/GeneralPurposeWindow(Clone)/Window/";

	[Fact]
	public void BootRunsTheLogoThenLoadsTheTitle()
	{
		PlayerRun.Start("until SceneLogo 10\nrun 3\nscreen\n" + ToTitle).Ok().Has("scenes: MainFrame, SceneLogo\n").Has("scene: SceneTitle");
	}

	[Fact]
	public void TitleShowsPlayerIdAndVersionAndANewerClientShowsTheUpdateDialog()
	{
		PlayerRun run = PlayerRun.Start(ToMyPage, "player").Ok();
		run.Again(ToTitle + "screen\n").Ok().Has("/SceneTitle/uGUI/Canvas/AppVer: Ver 1.0.0").Has("/SceneTitle/uGUI/Canvas/PlayerID: プレイヤーID:P0001001");
		run.Again("run 5\nscreen\ntap " + LoadingWindow + "ButtonGeneralPurposeWindowOK ButtonAction\nrun 1\n", null, "GAME_CLIENT_VERSION=2.0.0").Ok()
			.Has("Window/Title: アップデート").Has("OpenURL: https://play.google.com/");
	}

	[Fact]
	public void NewInstallEndsInTutorialAndACreatedPlayerInMyPageWithItsData()
	{
		PlayerRun.Start(ToTitle + "tap /SceneTitle TapScreen\n" + Download + "until SceneTutorial 60\n").Ok();
		PlayerRun.Start(ToMyPage + "screen\n", "player").Ok().Has("Header/PlayerName: テスター").Has("Header/PlayerMoney: 2000");
	}

	[Fact]
	public void FailedRequestIsShownAndSentAgain()
	{
		PlayerRun.Start("run 5\nscreen\ntap " + LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nuntil SceneTitle 10\n", null, "GAME_FAULTS=http:2002").Ok()
			.Has("Window/Message: 通信エラーが発生しました。\\n電波状況の良いところでプレイしてください。\\nボタンを押すと再通信します。");
	}

	[Fact]
	public void RebootResultCodeReturnsToTitle()
	{
		PlayerRun run = PlayerRun.Start(ToMyPage + "run 2\ntap " + LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nuntil SceneTitle 20\n", "player", "GAME_FAULTS=result:4100=10001").Ok();
		Assert.True(run.Output.LastIndexOf("scene: SceneTitle") > run.Output.IndexOf("scene: SceneMyPage"), run.Output);
	}
}
