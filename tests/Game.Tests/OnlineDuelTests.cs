using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// Job 26: two players, each its own process with its own install, meet through SceneMatching and
/// fight one battle to the same result.
/// </summary>
public class OnlineDuelTests
{
	const string ToMatching = StartTests.ToMyPage + "tap /SceneMyPage ButtonPvp\nuntil SceneCardMenu 30\nrun 1\ntap /SceneCardMenu ButtonActionDuel\nuntil SceneMatching 30\nrun 1\n";
	const string ToResult = "until SceneBattle 60\nscreen\nuntil SceneResult 900\nrun 3\nscreen\n";
	const string Arena = "/SceneResult/uGUI/Canvas/arena_point_info/point_bg/Text1: ";

	[Fact]
	public void FreeMatchingBringsTwoPlayersIntoOneBattleWithOneResult()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string matchmaker = "GAME_MATCHMAKER_PORT=" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		PlayerRun host = new PlayerRun();
		PlayerRun client = new PlayerRun();
		host.Begin("player", matchmaker).Send(ToMatching + "tap /SceneMatching OnClick_Matching\nrun 1\nscreen\n");
		host.WaitFor("/SceneMatching/status_message: 待機中…", 120);
		client.Begin("player", matchmaker).Send(ToMatching + "tap /SceneMatching OnClick_Matching\n" + ToResult);
		host.Send(ToResult);
		foreach (PlayerRun run in new[] { host.End(), client.End() }) {
			run.Ok().Has("scene: SceneBattle").Has("/SceneBattle/uGUI/Canvas/player1/name: テスター").Has("scene: SceneResult");
		}
		string[] results = { "勝利", "敗北", "引き分け" };
		int hostResult = System.Array.FindIndex(results, r => host.Output.Contains(Arena + r));
		int clientResult = System.Array.FindIndex(results, r => client.Output.Contains(Arena + r));
		Assert.True(hostResult >= 0 && clientResult == (hostResult == 2 ? 2 : 1 - hostResult), host.Output + "\n----\n" + client.Output);
	}
}
