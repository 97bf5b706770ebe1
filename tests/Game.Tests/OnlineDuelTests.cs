/*
 * Starts two Player processes, each with its own install, and gives both the same matchmaker and
 * server ports from FreePort. The host waits in matching; the client renames itself, auto-builds
 * its deck and joins. A polling loop calls Step on each side, picking cards whenever the selection
 * is open, until both show the result. The test then checks that each side sees the other's name
 * and HP and that the two results mirror each other.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// Two players, each its own process with its own install on one game server, meet through
/// SceneMatching and fight one battle, each picking its own cards, to the same result.
/// </summary>
public class OnlineDuelTests
{
	const string ToMatching = "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuDuelArena\nuntil SceneCardMenu 30\nrun 1\n";
	const string Matching = "tap /SceneCardMenu ButtonActionDuel\nuntil SceneMatching 30\nrun 1\ntap /SceneMatching OnClick_Matching\nrun 1\nscreen\n";
	const string Rename = "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuProfile\nuntil SceneProfile 30\nrun 1\n" +
		"tap /SceneProfile OnClick_name_change\ntype /SceneProfile/input_name ミズキ\ntap /SceneProfile OnClick_name_ok\nrun 2\n";
	const string DeckAuto = "tap /SceneCardMenu OnClick_DeckAuto\ntap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 2\n";
	const string Pick = "tap /SceneBattle OnClick_Card 0\ntap /SceneBattle OnClick_Card 1\ntap /SceneBattle OnClick_Attack\n";
	const string Player1 = "/SceneBattle/uGUI/Canvas/player1/";
	const string Arena = "/SceneResult/uGUI/Canvas/arena_point_info/point_bg/Text1: ";

	static int FreePort()
	{
		// Binding port 0 lets the system choose a free loopback port. It is read back and released
		// for the game to use.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>
	/// Runs a second and looks at the screen: picks units 0 and 1 when the card selection is open.
	/// </summary>
	/// <returns>1 when it picked, 0 when not, -1 once the result is shown.</returns>
	static int Step(PlayerRun run, ref int probes)
	{
		run.Send("run 1\nscreen\nrun 0\n");
		// The trailing "run 0" marks the end of this step's output. Waiting for its probes-th echo
		// means the screen dump just requested is complete.
		string output = run.WaitFor("> run 0\n", 300, ++probes);
		if (output.Contains("scene: SceneResult")) {
			return -1;
		}
		// Only the latest dump decides whether the card selection is open now.
		string screen = output.Substring(output.LastIndexOf("> screen"));
		if (!screen.Contains("/SceneBattle/uGUI/Canvas/select/card1/text")) {
			return 0;
		}
		run.Send(Pick);
		return 1;
	}

	[Fact]
	public void TwoInstallsOnOneServerMeetAndEachPicksItsCardsToOneResult()
	{
		string[] env = { "GAME_MATCHMAKER_PORT=" + FreePort(), "GAME_SERVER_PORT=" + FreePort() };
		PlayerRun host = new PlayerRun();
		PlayerRun client = new PlayerRun();
		host.Begin("player", env).Send(StartTests.ToMyPage + ToMatching + Matching);
		host.WaitFor("/SceneMatching/status_message: 待機中…", 120);
		// The client starts with no seed, as a fresh install. The ミズキ name lets the host check
		// that it sees its opponent.
		client.Begin(null, env).Send(StartTests.ToMyPage + Rename + ToMatching + DeckAuto + Matching + "until SceneBattle 120\n");
		host.Send("until SceneBattle 120\n");
		PlayerRun[] runs = { host, client };
		int[] probes = new int[2], picks = new int[2];
		bool[] done = new bool[2];
		for (int i = 0; i < 600 && !(done[0] && done[1]); i++) {
			for (int k = 0; k < 2; k++) {
				// A side that has reached its result is no longer stepped. Its n is 0, so picks
				// stay unchanged.
				int n = done[k] ? 0 : Step(runs[k], ref probes[k]);
				done[k] |= n < 0;
				picks[k] += System.Math.Max(n, 0);
			}
		}
		client.Send("run 3\nscreen\n").End();
		host.Send("run 3\nscreen\n").End();
		// Each side's player1 panel shows the opponent: the host sees the renamed client with 1500
		// HP, and the client sees テスター with 1260 HP.
		host.Ok().Has(Player1 + "name: ミズキ").Has(Player1 + "hp: 1500/1500");
		client.Ok().Has(Player1 + "name: テスター").Has(Player1 + "hp: 1260/1260");
		Assert.True(picks[0] > 0 && picks[1] > 0);
		string[] results = { "勝利", "敗北", "引き分け" };
		int hostResult = System.Array.FindIndex(results, r => host.Output.Contains(Arena + r));
		int clientResult = System.Array.FindIndex(results, r => client.Output.Contains(Arena + r));
		// Index 0, 1 and 2 are win, loss and draw. The client must mirror the host: a draw stays
		// 2, and 1 − hostResult turns a win (0) into a loss (1) and back.
		Assert.True(hostResult >= 0 && clientResult == (hostResult == 2 ? 2 : 1 - hostResult), host.Output + "\n----\n" + client.Output);
	}
}
