// Stand-in for the UniVersionManager plug-in: the app version from the GAME_APP_VERSION setting (default "1.0.0").
using System;

/// <summary>
/// Gives the version of the installed app.
/// </summary>
public static class UniVersionManager
{
	public static string GetVersion()
	{
		string version = Environment.GetEnvironmentVariable("GAME_APP_VERSION");
		return string.IsNullOrEmpty(version) ? "1.0.0" : version;
	}
}
