using Xunit;

/// <summary>
/// Jobs 1-3 from the start, and the protocol branches they rest on.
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

	[Fact]
	public void BootShowsLogoThenTitle()
	{
		PlayerRun run = PlayerRun.Start(ToTitle + "screen\n").Ok();
		Assert.True(run.Output.IndexOf("scene: SceneLogo") < run.Output.IndexOf("scene: SceneTitle"), run.Output);
	}

	[Fact]
	public void NewerClientVersionShowsUpdateDialogThenStore()
	{
		PlayerRun.Start("run 5\nscreen\ntap " + LoadingWindow + "ButtonGeneralPurposeWindowOK ButtonAction\nrun 1\n", null, "GAME_CLIENT_VERSION=2.0.0").Ok()
			.Has("Window/Title: アップデート").Has("OpenURL: https://play.google.com/");
	}

	[Fact]
	public void NewInstallEndsInTutorial()
	{
		PlayerRun.Start(ToTitle + "tap /SceneTitle TapScreen\n" + Download + "until SceneTutorial 60\n").Ok();
	}

	[Fact]
	public void CreatedPlayerEndsInMyPageThenTitleShowsItsIdAndVersion()
	{
		PlayerRun run = PlayerRun.Start(ToMyPage + "screen\n", "player").Ok().Has("Header/PlayerName: テスター").Has("Header/PlayerMoney: 2000");
		run.Again(ToTitle + "screen\n").Ok().Has("/SceneTitle/uGUI/Canvas/AppVer: Ver 1.0.0").Has("/SceneTitle/uGUI/Canvas/PlayerID: プレイヤーID:");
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
		PlayerRun run = PlayerRun.Start(ToTitle + "tap /SceneTitle TapScreen\n" + Download + "until SceneMyPage 60\nrun 3\ntap " + LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nuntil SceneTitle 20\n", "player", "GAME_FAULTS=result:4100=10001").Ok();
		Assert.True(run.Output.LastIndexOf("scene: SceneTitle") > run.Output.IndexOf("scene: SceneMyPage"), run.Output);
	}
}
