using System;
using System.Diagnostics;
using System.IO;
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

	/// <summary>
	/// A new install; with seed "player", one whose player exists and finished the tutorial.
	/// </summary>
	public static PlayerRun Start(string script, string seed = null, params string[] env)
	{
		return new PlayerRun().Again(script, seed, env);
	}

	/// <summary>
	/// Starts the program again on the same install.
	/// </summary>
	public PlayerRun Again(string script, string seed = null, params string[] env)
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
		using Process p = Process.Start(info);
		var stderr = p.StandardError.ReadToEndAsync();
		p.StandardInput.Write(script.Replace("\t", ""));
		p.StandardInput.Close();
		Output = p.StandardOutput.ReadToEnd() + stderr.Result;
		p.WaitForExit();
		ExitCode = p.ExitCode;
		return this;
	}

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
