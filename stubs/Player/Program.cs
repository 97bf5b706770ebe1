// Stand-in of the Unity player: boots the scene "MainFrame" in the engine stand-in, with the
// game-server stand-in in-process (or the one another player's process serves on that port), and
// runs frames driven by typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const int FPS = 60;

	public static int Main(string[] args)
	{
		string dataDir = Environment.GetEnvironmentVariable("GAME_DATA") ?? "gamedata";
		int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "18080", out int port);
		using var server = GameServerStandIn.GameServer.Start(port, dataDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", (server == null ? port : server.Port).ToString());
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		EngineHost.SceneLoaded += name => Console.WriteLine("scene: " + name);
		try {
			EngineHost.Boot("MainFrame");
			string line;
			while ((line = input.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0) {
					continue;
				}
				Console.WriteLine("> " + line);
				if (!Run(line)) {
					break;
				}
			}
		} catch (Exception e) {
			Console.WriteLine("FAILED: " + e);
			return 1;
		}
		if (EngineHost.QuitRequested) {
			Console.WriteLine("application quit");
		}
		return 0;
	}

	/// <summary>
	/// Runs one typed command; false ends the run (quit, or the game quit).
	/// </summary>
	static bool Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
		case "run":
			Frames((int)(Seconds(w, 1, 1) * FPS));
			break;
		case "until":
			double limit = Seconds(w, 2, 60);
			for (int i = 0; !IsInitialized(w[1]); i++) {
				if (i >= limit * FPS) {
					throw new Exception("until: " + w[1] + " not reached in " + limit + " s");
				}
				Frames(1);
			}
			break;
		case "tap":
			Tap(Find(w[1]), w.Skip(2).ToArray());
			Frames(1);
			break;
		case "touch":
			GameObject target = Find(w[1]);
			EngineHost.Touch(target, true);
			Frames(Math.Max(1, (int)(Seconds(w, 2, 0.1) * FPS)));
			EngineHost.Touch(target, false);
			Frames(1);
			break;
		case "key":
			EngineHost.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			Frames(2);
			break;
		case "type":
			Find(w[1]).GetComponent<InputField>().text = line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim();
			Frames(1);
			break;
		case "scene":
			Singleton<SceneController>.Instance.SetNextSceneName(w[1]);
			Frames(1);
			break;
		case "screen":
			Screen();
			break;
		case "quit":
			return false;
		default:
			throw new Exception("unknown command: " + w[0]);
		}
		return !EngineHost.QuitRequested;
	}

	static double Seconds(string[] w, int index, double fallback)
	{
		return w.Length > index ? double.Parse(w[index], CultureInfo.InvariantCulture) : fallback;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineHost.QuitRequested; i++) {
			EngineHost.Frame();
		}
	}

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) {
			throw new Exception("no object " + path);
		}
		return go;
	}

	static bool IsInitialized(string scene)
	{
		GameObject root = GameObject.Find("/" + scene);
		SceneObject so = root == null ? null : Get<SceneObject>(root);
		return so != null && so.IsInitialized();
	}

	/// <summary>
	/// Calls a public method of a component of the object, as a button bound in the scene would
	/// ("Class.Method" names the component when several have the method); with no method, invokes
	/// the object's Button.onClick.
	/// </summary>
	static void Tap(GameObject go, string[] args)
	{
		if (args.Length == 0) {
			go.GetComponent<Button>().onClick.Invoke();
			return;
		}
		List<Component> components = go.GetComponents<Component>().ToList();
		Type named = args[0].Contains('.') ? typeof(SceneObject).Assembly.GetType(args[0].Split('.')[0]) : null;
		if (named != null && !components.Any(c => named.IsInstanceOfType(c))) {
			components.Add(go.GetComponent(named));
		}
		foreach (Component c in components) {
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != args[0] && c.GetType().Name + "." + m.Name != args[0] || ps.Length != args.Length - 1) {
					continue;
				}
				object[] values = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++) {
					Type t = ps[i].ParameterType;
					values[i] = t.IsEnum ? Enum.Parse(t, args[i + 1]) : Convert.ChangeType(args[i + 1], t, CultureInfo.InvariantCulture);
				}
				object result = m.Invoke(c, values);
				if (result is System.Collections.IEnumerator routine) {
					((MonoBehaviour)c).StartCoroutine(routine);
				}
				return;
			}
		}
		throw new Exception("no method " + args[0] + " on " + go.name);
	}

	/// <summary>
	/// Prints the loaded scenes and every active Text, Image (shown, with its tint), Slider and Toggle under the scene roots and /MainFrame.
	/// </summary>
	static void Screen()
	{
		Console.WriteLine("scenes: " + string.Join(", ", EngineHost.LoadedScenes));
		foreach (string root in EngineHost.LoadedScenes.Distinct()) {
			GameObject go = GameObject.Find("/" + root);
			if (go != null) {
				Print(go.transform, "/" + root);
			}
		}
	}

	/// <summary>
	/// A component the object has, without the blank scene adding one.
	/// </summary>
	static T Get<T>(GameObject go) where T : Component
	{
		return go.GetComponents<T>().FirstOrDefault();
	}

	static void Print(Transform t, string path)
	{
		if (!t.gameObject.activeInHierarchy) {
			return;
		}
		Text text = Get<Text>(t.gameObject);
		if (text != null && !string.IsNullOrEmpty(text.text)) {
			Console.WriteLine(path + ": " + text.text.Replace("\n", "\\n"));
		}
		Image image = Get<Image>(t.gameObject);
		if (image != null && image.enabled && image.sprite != null) {
			Color c = image.color;
			string tint = c.r < 1f || c.g < 1f || c.b < 1f ? string.Format(CultureInfo.InvariantCulture, " tint {0:0.##},{1:0.##},{2:0.##}", c.r, c.g, c.b) : "";
			Console.WriteLine(path + ": [" + image.sprite.name + (image.fillAmount < 1f ? " " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + tint + "]");
		}
		Slider slider = Get<Slider>(t.gameObject);
		if (slider != null) {
			Console.WriteLine(path + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
		}
		Toggle toggle = Get<Toggle>(t.gameObject);
		if (toggle != null) {
			Console.WriteLine(path + ": " + (toggle.isOn ? "on" : "off"));
		}
		foreach (Transform child in t) {
			Print(child, path + "/" + child.name);
		}
	}
}
