/*
 * Jumps by scene name to the SpriteStudio debug viewer, steps its prefabs with Next and Escape,
 * ends back at My Page, then loads the empty debug scene. The checks look at the order of printed
 * effect names.
 */
using Xunit;

/// <summary>
/// The debug scenes, loaded by name.
/// </summary>
public class DebugSceneTests
{
	[Fact]
	public void SpriteStudioViewerCyclesPrefabsAndEndsInMyPageAndTheEmptyDebugSceneLoads()
	{
		PlayerRun run = PlayerRun.Start(StartTests.ToMyPage + "run 1\nscene SceneDebugSpriteStudio\nuntil SceneDebugSpriteStudio 20\nrun 1\nkey Escape\n" +
			"tap /SceneDebugSpriteStudio ButtonActionNext\nscreen\nkey Escape\nkey Escape\nscreen\ntap /SceneDebugSpriteStudio ButtonActionEnd\nuntil SceneMyPage 20\nrun 2\n" +
			"scene SceneDebug\nuntil SceneDebug 20\nrun 2\n", "player").Ok();
		string output = run.Output;
		int next = output.IndexOf("CurrentEffectName: SpriteStudioAnimationObjects2\n");
		// The trailing newline keeps Objects2 from matching Objects20 and the like. Objects16 must
		// come after it, and My Page must appear after both.
		Assert.True(next > 0 && output.IndexOf("CurrentEffectName: SpriteStudioAnimationObjects16\n", next) > next, output);
		Assert.True(output.LastIndexOf("scene: SceneMyPage") > next, output);
	}
}
