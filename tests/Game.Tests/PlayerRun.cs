using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// Runs the start (stubs/Player, with the game-server stand-in in-process on a free port) as its own
/// process, since the game keeps static state, feeding it typed commands.
/// </summary>
public sealed class PlayerRun
{
	public string DataDir = Directory.CreateTempSubdirectory("game-").FullName;
	public string Output;
	public int ExitCode;
	Process process;
	readonly StringBuilder output = new StringBuilder();

	/// <summary>
	/// A new install; with seed "player", one whose player exists and finished the tutorial. In the
	/// last minutes of a day it waits for the next, so that a test's runs fall on one local day (the
	/// game and the server stand-in count logins, bonuses, notices and scores by the day).
	/// </summary>
	public static PlayerRun Start(string script, string seed = null, params string[] env)
	{
		TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
		if (left < TimeSpan.FromMinutes(3)) {
			Thread.Sleep(left + TimeSpan.FromSeconds(1));
		}
		return new PlayerRun().Again(script, seed, env);
	}

	/// <summary>
	/// Starts the program again on the same install.
	/// </summary>
	public PlayerRun Again(string script, string seed = null, params string[] env)
	{
		return Begin(seed, env).Send(script).End();
	}

	/// <summary>
	/// Starts the program on this install and returns at once: Send feeds it commands, WaitFor waits
	/// for its output, End closes its input and waits for it to end (so two can run side by side).
	/// </summary>
	public PlayerRun Begin(string seed = null, params string[] env)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
		};
		info.Environment["GAME_DATA"] = DataDir;
		info.Environment["GAME_SERVER_PORT"] = "0";
		if (seed != null) {
			info.Environment["GAME_SEED"] = seed;
		}
		foreach (string pair in env) {
			info.Environment[pair.Substring(0, pair.IndexOf('='))] = pair.Substring(pair.IndexOf('=') + 1);
		}
		output.Clear();
		process = Process.Start(info);
		DataReceivedEventHandler take = (sender, e) => {
			if (e.Data != null) {
				lock (output) {
					output.Append(e.Data).Append('\n');
				}
			}
		};
		process.OutputDataReceived += take;
		process.ErrorDataReceived += take;
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		return this;
	}

	public PlayerRun Send(string script)
	{
		process.StandardInput.Write(script.Replace("\t", ""));
		process.StandardInput.Flush();
		return this;
	}

	/// <summary>
	/// The output so far, once it holds the text (count times); fails after the given real seconds or
	/// when the program has ended without it.
	/// </summary>
	public string WaitFor(string text, double seconds, int count = 1)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (true) {
			bool ended = process.WaitForExit(50);
			string now;
			lock (output) {
				now = output.ToString();
			}
			if (now.Split(text).Length > count) {
				return now;
			}
			Assert.False(ended || clock.Elapsed.TotalSeconds > seconds, "missing \"" + text + "\" in:\n" + now);
		}
	}

	public PlayerRun End()
	{
		process.StandardInput.Close();
		if (!process.WaitForExit(600000)) {
			process.Kill(true);
		}
		process.WaitForExit();
		ExitCode = process.ExitCode;
		lock (output) {
			Output = output.ToString();
		}
		process.Dispose();
		return this;
	}

	/// <summary>
	/// What each `screen` command printed, in order.
	/// </summary>
	public string[] Screens => Output.Split("> screen").Skip(1).ToArray();

	public PlayerRun Ok()
	{
		Assert.True(ExitCode == 0, Output);
		return this;
	}

	public PlayerRun Has(string text)
	{
		Assert.True(Output.Contains(text), "missing \"" + text + "\" in:\n" + Output);
		return this;
	}
}
