// Stand-in of the Unity engine (UnityEngine): Application, SystemInfo, Screen, Time, Input, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The install: data folders from GAME_DATA, quit, open URL, language.</summary>
	public static class Application
	{
		/// <summary>GAME_DATA (default ./gamedata), made absolute and created.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(path)) path = "gamedata";
				path = Path.GetFullPath(path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>GAME_DATA/cache, created.</summary>
		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>The device's language: Japanese, the game's own.</summary>
		public static SystemLanguage systemLanguage
		{
			// Always Japanese in this stub; Unity reports the device's language.
			get { return SystemLanguage.Japanese; }
		}

		public static void Quit()
		{
			// Only sets a flag for EngineHost; Unity's Quit ends the player.
			EngineHost.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL; Unity opens it.
			Console.WriteLine("OpenURL: " + url);
		}
	}

	/// <summary>Languages of the device.</summary>
	public enum SystemLanguage
	{
		Japanese = 22,
	}

	/// <summary>The device: a fixed Android phone.</summary>
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "StandIn Phone"; }
		}

		public static string operatingSystem
		{
			get { return "Android OS 8.0.0 / API-26 (STANDIN)"; }
		}
	}

	/// <summary>Screen size from GAME_SCREEN ("640x960" by default).</summary>
	public static class Screen
	{
		static int Part(int index, int fallback)
		{
			string s = Environment.GetEnvironmentVariable("GAME_SCREEN");
			if (string.IsNullOrEmpty(s)) return fallback;
			string[] parts = s.ToLowerInvariant().Split('x');
			return parts.Length == 2 && int.TryParse(parts[index].Trim(), out int v) && v > 0 ? v : fallback;
		}

		public static int width
		{
			get { return Part(0, 640); }
		}

		public static int height
		{
			get { return Part(1, 960); }
		}
	}

	/// <summary>Simulated time: each frame lasts 1/60 s.</summary>
	public static class Time
	{
		internal const float Step = 1f / 60f;
		internal static int frames;
		internal static double seconds;

		public static float deltaTime
		{
			// A fixed 1/60 s; in Unity, deltaTime is the measured time of the last frame.
			get { return Step; }
		}

		public static float time
		{
			get { return (float)seconds; }
		}
	}

	/// <summary>Key codes.</summary>
	public enum KeyCode
	{
		Escape = 27,
	}

	/// <summary>Keys and the mouse (finger), fed by EngineHost.KeyDown and EngineHost.Touch.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool down, up;

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		/// <summary>The finger is at the centre of the screen.</summary>
		public static Vector3 mousePosition
		{
			// Always the screen centre in this stub; Unity gives the pointer's real position.
			get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); }
		}
	}

	/// <summary>Log to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("LOG: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}

	/// <summary>Preferences kept in persistentDataPath/PlayerPrefs.txt (one "key\ttype\tvalue" a line), written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				string path = FilePath;
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, string>();
				loadedFrom = path;
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
				return values;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static void Set(string key, string typedValue)
		{
			Values[key] = typedValue;
			// Writes the file on every change; Unity keeps changes in memory until Save or quit.
			Save();
		}

		static string Get(string key, char type)
		{
			return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
		}

		public static void Save()
		{
			Dictionary<string, string> v = Values;
			File.WriteAllLines(FilePath, v.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, 'i');
			return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, 'f');
			return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s:" + (value ?? ""));
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, 's') ?? defaultValue;
		}
	}
}
