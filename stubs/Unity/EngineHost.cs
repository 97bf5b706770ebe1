// Stand-in of the Unity engine (UnityEngine): the run-time host, i.e. the frame loop the Player drives (scenes, life cycle, coroutines, input).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Drives the engine: boots a scene, runs frames of simulated time, feeds input.</summary>
	public static class EngineHost
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<string, AsyncOperation>> sceneLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly List<KeyValuePair<string, GameObject>> scenes = new List<KeyValuePair<string, GameObject>>();
		static readonly List<WWW> requests = new List<WWW>();
		static readonly Queue<KeyValuePair<GameObject, bool>> touches = new Queue<KeyValuePair<GameObject, bool>>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, Type> sceneTypes = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static Transform touched;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>Raised with the scene's name when a scene has been loaded (its root object made and awoken).</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>Names of the loaded scenes, in load order.</summary>
		public static IReadOnlyList<string> LoadedScenes
		{
			get { return scenes.Where(s => !s.Value.destroyed).Select(s => s.Key).ToList(); }
		}

		/// <summary>Loads the boot scene now.</summary>
		public static void Boot(string sceneName)
		{
			LoadSceneNow(sceneName, null);
		}

		/// <summary>Holds the key down during the next frame.</summary>
		public static void KeyDown(KeyCode key)
		{
			pendingKeys.Add(key);
		}

		/// <summary>Presses (down) or releases the finger on the target, taking effect at the next frame (one event a frame).
		/// While pressed and in the frame of the release, Physics2D.Raycast reports the target.</summary>
		public static void Touch(GameObject target, bool down)
		{
			touches.Enqueue(new KeyValuePair<GameObject, bool>(target, down));
		}

		/// <summary>One frame: time += 1/60 s; answers of pending requests; Start then Update of active, enabled behaviours;
		/// coroutines; due destroys; pending scene loads. An exception of game code propagates out.</summary>
		public static void Frame()
		{
			Time.frames++;
			// Simulated time moves a fixed 1/60 s per frame, so frame 60 reads exactly one second.
			// Unity's Time.time follows real elapsed time instead.
			Time.seconds = Time.frames / 60.0;
			BeginInput();
			WaitRequests();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || b.started || !b.onState) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.destroyed && b.started && b.onState) Call(b, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (co.lastFrame < Time.frames && co.Ready) co.Step();
			}
			ProcessDestroys();
			ProcessSceneLoads();
			coroutines.RemoveAll(c => c.done);
			EndInput();
		}

		static void BeginInput()
		{
			Input.keys.Clear();
			Input.keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
			if (touches.Count == 0) return;
			KeyValuePair<GameObject, bool> t = touches.Dequeue();
			touched = t.Key != null ? t.Key.transform : null;
			Input.down = t.Value;
			Input.up = !t.Value;
		}

		static void EndInput()
		{
			Input.keys.Clear();
			Input.down = false;
			if (Input.up) touched = null;
			Input.up = false;
		}

		internal static Transform TouchedTransform
		{
			get { return touched != null && touched.gameObject.activeInHierarchy ? touched : null; }
		}

		internal static void Track(WWW www)
		{
			lock (requests) requests.Add(www);
		}

		static void WaitRequests()
		{
			WWW[] pending;
			lock (requests)
			{
				requests.RemoveAll(w => w.isDone);
				pending = requests.ToArray();
			}
			// Unlike Unity, which never holds a frame for a web request, each frame here blocks
			// for up to 40 seconds on all pending requests, so their answers arrive before
			// coroutines are stepped later in the same frame.
			Task.WaitAll(pending.Select(w => w.Task).ToArray(), TimeSpan.FromSeconds(40));
		}

		internal static GameObject[] RootsSnapshot()
		{
			return roots.Where(r => !r.destroyed).ToArray();
		}

		internal static void AddRoot(GameObject go)
		{
			if (!roots.Contains(go)) roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
		}

		internal static void Register(MonoBehaviour b)
		{
			behaviours.Add(b);
		}

		static void Call(MonoBehaviour b, string message)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[(type, message)] = m;
			}
			if (m == null) return;
			object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
			if (result is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
		}

		/// <summary>Brings the behaviours of the object and its children in line with their activity: Awake, OnEnable, OnDisable, coroutines stopped when inactive.</summary>
		internal static void Reconcile(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			go.CollectComponents(typeof(MonoBehaviour), true, list);
			foreach (MonoBehaviour b in list) Reconcile(b);
		}

		internal static void Reconcile(Component c)
		{
			if (!(c is MonoBehaviour b) || b.destroyed || b.gameObject == null || b.gameObject.InAsset) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed) return;
				active = b.gameObject.activeInHierarchy;
			}
			bool on = active && b.enabled && b.awoken;
			if (on && !b.onState)
			{
				b.onState = true;
				Call(b, "OnEnable");
			}
			else if (!on && b.onState)
			{
				b.onState = false;
				Call(b, "OnDisable");
			}
			if (!active) StopCoroutines(b);
		}

		static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine co in coroutines)
			{
				if (ReferenceEquals(co.owner, b)) co.done = true;
			}
		}

		internal static void StartCoroutine(Coroutine co)
		{
			co.Step();
			if (!co.done) coroutines.Add(co);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.seconds + t));
		}

		static void ProcessDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				var due = destroys.Where(d => d.Value <= Time.seconds + 1e-6).ToList();
				if (due.Count == 0) return;
				destroys.RemoveAll(d => d.Value <= Time.seconds + 1e-6);
				foreach (var d in due) DestroyNow(d.Key);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			switch (o)
			{
				case GameObject go:
					DestroyGameObject(go);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not allowed.");
					break;
				case Component c:
					c.gameObject.components.Remove(c);
					DestroyComponents(new List<Component> { c });
					break;
				default:
					o.destroyed = true;
					break;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			Transform parent = go.transform.parentTransform;
			if (parent != null) parent.children.Remove(go.transform);
			else roots.Remove(go);
			var all = new List<Component>();
			go.CollectComponents(typeof(Component), true, all);
			DestroyComponents(all);
			MarkDestroyed(go);
		}

		static void DestroyComponents(List<Component> list)
		{
			foreach (Component c in list)
			{
				if (c is MonoBehaviour b && b.onState)
				{
					b.onState = false;
					Call(b, "OnDisable");
				}
			}
			foreach (Component c in list)
			{
				if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
			}
			foreach (Component c in list)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b)
				{
					StopCoroutines(b);
					behaviours.Remove(b);
				}
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b) StopCoroutines(b);
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void QueueSceneLoad(string name, AsyncOperation op)
		{
			sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
		}

		static void ProcessSceneLoads()
		{
			while (sceneLoads.Count > 0)
			{
				var s = sceneLoads[0];
				sceneLoads.RemoveAt(0);
				LoadSceneNow(s.Key, s.Value);
			}
		}

		static void LoadSceneNow(string name, AsyncOperation op)
		{
			// Unity would load the scene's saved objects. Here a scene is only an empty root
			// object carrying the component class named like the scene, if such a class exists,
			// and every queued load completes at the end of the frame in which it was queued.
			var root = new GameObject(name, false) { blank = true };
			roots.Add(root);
			scenes.Add(new KeyValuePair<string, GameObject>(name, root));
			Type type = SceneType(name);
			if (type != null) root.AddComponent(type);
			if (op != null) op.done = true;
			SceneLoaded?.Invoke(name);
		}

		internal static bool UnloadScene(string name)
		{
			int i = scenes.FindLastIndex(s => s.Key == name);
			if (i < 0) return false;
			GameObject root = scenes[i].Value;
			scenes.RemoveAt(i);
			DestroyGameObject(root);
			return true;
		}

		/// <summary>The component class named like the scene, searched in the loaded assemblies and those they reference.</summary>
		static Type SceneType(string name)
		{
			if (sceneTypes.TryGetValue(name, out Type found)) return found;
			var seen = new HashSet<string>();
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0 && found == null)
			{
				Assembly a = queue.Dequeue();
				if (!seen.Add(a.FullName) || a.IsDynamic) continue;
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) found = t;
				foreach (AssemblyName r in a.GetReferencedAssemblies())
				{
					if (seen.Contains(r.FullName) || r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib") continue;
					try
					{
						queue.Enqueue(Assembly.Load(r));
					}
					catch (Exception e) when (e is System.IO.FileNotFoundException || e is BadImageFormatException || e is System.IO.FileLoadException)
					{
					}
				}
			}
			sceneTypes[name] = found;
			return found;
		}
	}
}
