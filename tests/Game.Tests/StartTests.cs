using Xunit;

/// <summary>
/// Jobs 1-3 from the start, and the protocol branches they rest on.
/// </summary>
public class StartTests
{
	public const string ToTitle = "until SceneTitle 30\nrun 1\n";
	public const string Download = "run 3\ntap /SceneLoading/uGUI/SubCanvas/GeneralPurposeWindow(Clone)/Window/ButtonGeneralPurposeWindowOK ButtonAction\n";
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
	public void TitleShowsVersionAndPlayerIdAfterLogin()
	{
		PlayerRun run = PlayerRun.Start(ToMyPage, "player").Ok();
		run.Again(ToTitle + "screen\n").Ok().Has("/SceneTitle/uGUI/Canvas/AppVer: Ver 1.0.0").Has("/SceneTitle/uGUI/Canvas/PlayerID: ");
	}
}
