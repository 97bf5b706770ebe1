// Stand-in for UNET (UnityEngine.Networking, its matchmaker UnityEngine.Networking.Match, UnityEngine.Network): a host and a client over TCP on 127.0.0.1, one player object a side, [Command] calls carried from the client to the server (Harmony stands in for UNET's weaver) and [SyncVar] fields from the server to the client, and a matchmaker on 127.0.0.1:GAME_MATCHMAKER_PORT (17667) served by the first process that needs it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using HarmonyLib;
using UnityEngine.Networking.Match;

namespace UnityEngine
{
	/// <summary>
	/// The legacy network interface; only this device's address.
	/// </summary>
	public static class Network
	{
		public static NetworkPlayer player
		{
			get { return new NetworkPlayer(); }
		}
	}

	public struct NetworkPlayer
	{
		public string ipAddress
		{
			get { return "127.0.0.1"; }
		}
	}
}

namespace UnityEngine.Networking
{
	public class NetworkMessage
	{
	}

	/// <summary>
	/// Marks a field of a NetworkBehaviour that the server sends to the client whenever it changes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SyncVarAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a method of a NetworkBehaviour that, called on the client, runs on the server's copy of the object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
	}

	/// <summary>
	/// A script of the player object.
	/// </summary>
	public class NetworkBehaviour : MonoBehaviour
	{
		public bool isServer { get; internal set; }

		public bool isLocalPlayer { get; internal set; }

		/// <summary>
		/// Called on the owner's side when its player object has been made, before its fields are first sent.
		/// </summary>
		public virtual void OnStartLocalPlayer()
		{
		}
	}

	/// <summary>
	/// The network session of this client: a host (listens, is the server) or a client (connects to one host). Each side
	/// makes its own player object, and the other side's from what it receives. The player object carries every
	/// NetworkBehaviour class of the game (what the scene's player prefab holds). The client's first message, with the
	/// Commands of its OnStartLocalPlayer, adds its player on the server; the server sends the SyncVars of both players
	/// whenever they change. While a session waits for the other side, a frame lasts at least its simulated time in
	/// real time, so waits run on the clock of the other process.
	/// </summary>
	public class NetworkManager : MonoBehaviour
	{
		static NetworkManager instance;
		static Type[] playerTypes;

		public string networkAddress = "localhost";
		public int networkPort = 7777;

		TcpListener listener;
		Connection peer;
		readonly ConcurrentQueue<TcpClient> arrived = new ConcurrentQueue<TcpClient>();
		CancellationTokenSource connecting;
		bool hosting;
		bool clientStarted;
		GameObject localPlayer;
		GameObject remotePlayer;
		string sentState;
		JsonArray commands;
		MatchInfo hostedMatch;
		Stopwatch paceClock;
		float paceFrom;

		/// <summary>
		/// The session; made (on an object kept across scenes) at first use, as the scene would hold it.
		/// </summary>
		public static NetworkManager singleton
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("NetworkManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<NetworkManager>();
				}
				return instance;
			}
		}

		/// <summary>
		/// Makes every Command of the player object go through CommandPrefix, as UNET's weaver does.
		/// </summary>
		static NetworkManager()
		{
			Harmony harmony = new Harmony("UnityEngine.Networking");
			foreach (MethodInfo command in PlayerTypes().SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)).Where(m => m.IsDefined(typeof(CommandAttribute), true)))
			{
				harmony.Patch(command, prefix: new HarmonyMethod(typeof(NetworkManager).GetMethod(nameof(CommandPrefix), BindingFlags.Static | BindingFlags.NonPublic)));
			}
		}

		/// <summary>
		/// Runs a Command where it is called on the server; on the client, queues it for the server instead.
		/// </summary>
		static bool CommandPrefix(NetworkBehaviour __instance, MethodBase __originalMethod, object[] __args)
		{
			if (__instance.isServer)
			{
				return true;
			}
			ParameterInfo[] ps = __originalMethod.GetParameters();
			instance.commands?.Add(new JsonObject { ["type"] = __originalMethod.DeclaringType.Name, ["name"] = __originalMethod.Name, ["args"] = new JsonArray(ps.Select((p, i) => JsonSerializer.SerializeToNode(__args[i], p.ParameterType)).ToArray()) });
			return false;
		}

		public void StartHost()
		{
			StartHost(networkPort);
		}

		internal void StartHost(int port)
		{
			Stop();
			try
			{
				listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
			}
			catch (SocketException e)
			{
				listener = null;
				Debug.LogError("StartHost: port " + port + ": " + e.Message);
				return;
			}
			hosting = true;
			TcpListener accepting = listener;
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						arrived.Enqueue(accepting.AcceptTcpClient());
					}
				}
				catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
				{
				}
			}) { IsBackground = true, Name = "NetworkManager host" }.Start();
			localPlayer = Spawn(true);
		}

		public void StartClient()
		{
			StartClient(networkAddress, networkPort);
		}

		internal void StartClient(string address, int port)
		{
			Stop();
			clientStarted = true;
			CancellationTokenSource cancel = connecting = new CancellationTokenSource();
			new Thread(() =>
			{
				while (!cancel.IsCancellationRequested)
				{
					TcpClient client = new TcpClient();
					try
					{
						client.Connect(address, port);
						arrived.Enqueue(client);
						return;
					}
					catch (SocketException)
					{
						client.Dispose();
						cancel.Token.WaitHandle.WaitOne(200);
					}
				}
			}) { IsBackground = true, Name = "NetworkManager client" }.Start();
		}

		public void StopHost()
		{
			if (hosting)
			{
				Stop();
			}
		}

		public void StopClient()
		{
			if (clientStarted)
			{
				Stop();
			}
		}

		/// <summary>
		/// Ends the session: connections closed, both player objects destroyed, a hosted match taken off the matchmaker.
		/// </summary>
		void Stop()
		{
			if (listener != null)
			{
				listener.Stop();
				listener = null;
			}
			if (connecting != null)
			{
				connecting.Cancel();
				connecting = null;
			}
			if (peer != null)
			{
				peer.Close();
				peer = null;
			}
			while (arrived.TryDequeue(out TcpClient late))
			{
				late.Dispose();
			}
			if (hostedMatch != null)
			{
				Matchmaker.Destroy(hostedMatch);
				hostedMatch = null;
			}
			Destroy(localPlayer);
			Destroy(remotePlayer);
			localPlayer = remotePlayer = null;
			hosting = clientStarted = false;
			sentState = null;
			commands = null;
		}

		public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (success)
			{
				StartHost(matchInfo.port);
				if (hosting)
				{
					hostedMatch = matchInfo;
				}
			}
		}

		public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
		{
		}

		public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
		{
			if (success)
			{
				StartClient(matchInfo.address, matchInfo.port);
			}
		}

		private void Update()
		{
			while (arrived.TryDequeue(out TcpClient client))
			{
				if (peer != null || !(hosting || clientStarted))
				{
					client.Dispose();
					continue;
				}
				peer = new Connection(client);
				if (!hosting)
				{
					commands = new JsonArray();
					localPlayer = Spawn(true);
					peer.Send(new JsonObject { ["commands"] = commands }.ToJsonString());
					commands = new JsonArray();
				}
				sentState = null;
			}
			if (peer != null)
			{
				while (peer.Incoming.TryDequeue(out string line))
				{
					JsonObject message = (JsonObject)JsonNode.Parse(line);
					remotePlayer = remotePlayer ?? Spawn(false);
					if (hosting)
					{
						foreach (JsonObject command in ((JsonArray)message["commands"]).Cast<JsonObject>())
						{
							Run(remotePlayer, command);
						}
					}
					else
					{
						Apply(remotePlayer, (JsonObject)message["host"]);
						if (message["client"] != null)
						{
							Apply(localPlayer, (JsonObject)message["client"]);
						}
					}
				}
				if (hosting)
				{
					string state = new JsonObject { ["host"] = State(localPlayer), ["client"] = remotePlayer == null ? null : State(remotePlayer) }.ToJsonString();
					if (state != sentState)
					{
						peer.Send(state);
						sentState = state;
					}
				}
				else if (commands.Count > 0)
				{
					peer.Send(new JsonObject { ["commands"] = commands }.ToJsonString());
					commands = new JsonArray();
				}
				if (peer.Closed)
				{
					peer.Close();
					peer = null;
					Destroy(remotePlayer);
					remotePlayer = null;
					if (!hosting)
					{
						Stop();
					}
				}
			}
			Pace();
		}

		/// <summary>
		/// While the session waits for the other side, holds the frame until real time has caught up with simulated time.
		/// </summary>
		void Pace()
		{
			if (!(hosting || clientStarted) || remotePlayer != null)
			{
				paceClock = null;
				return;
			}
			if (paceClock == null)
			{
				paceClock = Stopwatch.StartNew();
				paceFrom = Time.time;
			}
			double ahead = Time.time - paceFrom - paceClock.Elapsed.TotalSeconds;
			if (ahead > 0)
			{
				Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}

		/// <summary>
		/// A player object: this side's (local) or the other side's.
		/// </summary>
		GameObject Spawn(bool local)
		{
			GameObject go = new GameObject("Player(Clone)");
			foreach (Type type in PlayerTypes())
			{
				go.AddComponent(type);
			}
			foreach (NetworkBehaviour b in go.GetComponents<NetworkBehaviour>())
			{
				b.isServer = hosting;
				b.isLocalPlayer = local;
			}
			if (local)
			{
				foreach (NetworkBehaviour b in go.GetComponents<NetworkBehaviour>())
				{
					b.OnStartLocalPlayer();
				}
			}
			return go;
		}

		static Type[] PlayerTypes()
		{
			if (playerTypes == null)
			{
				Assembly self = typeof(NetworkBehaviour).Assembly;
				playerTypes = AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => a == self || a.GetReferencedAssemblies().Any(r => r.FullName == self.FullName))
					.SelectMany(a => a.GetTypes())
					.Where(t => typeof(NetworkBehaviour).IsAssignableFrom(t) && t != typeof(NetworkBehaviour) && !t.IsAbstract)
					.ToArray();
			}
			return playerTypes;
		}

		static IEnumerable<KeyValuePair<string, Tuple<NetworkBehaviour, FieldInfo>>> SyncVars(GameObject player)
		{
			foreach (NetworkBehaviour b in player.GetComponents<NetworkBehaviour>())
			{
				foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsDefined(typeof(SyncVarAttribute), true))
					{
						yield return new KeyValuePair<string, Tuple<NetworkBehaviour, FieldInfo>>(b.GetType().Name + "." + f.Name, Tuple.Create(b, f));
					}
				}
			}
		}

		/// <summary>
		/// Runs a Command the client sent on the server's copy of its player.
		/// </summary>
		static void Run(GameObject player, JsonObject command)
		{
			Type type = PlayerTypes().First(t => t.Name == (string)command["type"]);
			MethodInfo method = type.GetMethod((string)command["name"], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			ParameterInfo[] ps = method.GetParameters();
			method.Invoke(player.GetComponent(type), ps.Select((p, i) => command["args"][i]?.Deserialize(p.ParameterType)).ToArray());
		}

		static JsonObject State(GameObject player)
		{
			JsonObject state = new JsonObject();
			foreach (var v in SyncVars(player))
			{
				state[v.Key] = JsonSerializer.SerializeToNode(v.Value.Item2.GetValue(v.Value.Item1), v.Value.Item2.FieldType);
			}
			return state;
		}

		static void Apply(GameObject player, JsonObject state)
		{
			foreach (var v in SyncVars(player))
			{
				if (state.TryGetPropertyValue(v.Key, out JsonNode value))
				{
					v.Value.Item2.SetValue(v.Value.Item1, value == null ? null : value.Deserialize(v.Value.Item2.FieldType));
				}
			}
		}

		/// <summary>
		/// The TCP connection to the other side: one JSON line a message, read in the background.
		/// </summary>
		sealed class Connection
		{
			readonly TcpClient client;
			readonly StreamWriter writer;
			public readonly ConcurrentQueue<string> Incoming = new ConcurrentQueue<string>();
			volatile bool closed;

			public Connection(TcpClient client)
			{
				this.client = client;
				client.NoDelay = true;
				writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
				StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
				new Thread(() =>
				{
					try
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							Incoming.Enqueue(line);
						}
					}
					catch (Exception e) when (e is IOException || e is ObjectDisposedException)
					{
					}
					closed = true;
				}) { IsBackground = true, Name = "NetworkManager connection" }.Start();
			}

			/// <summary>
			/// True when the other side has gone and every message it sent has been taken.
			/// </summary>
			public bool Closed
			{
				get { return closed && Incoming.IsEmpty; }
			}

			public void Send(string line)
			{
				try
				{
					writer.WriteLine(line);
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException)
				{
					closed = true;
				}
			}

			public void Close()
			{
				closed = true;
				client.Dispose();
			}
		}
	}
}

namespace UnityEngine.Networking.Match
{
	/// <summary>
	/// A match this client created or joined: where its host listens.
	/// </summary>
	public class MatchInfo
	{
		internal ulong networkId;
		internal string address;
		internal int port;
		internal string service;
	}

	public class MatchInfoSnapshot
	{
		public ulong networkId { get; internal set; }
		public string name { get; internal set; }
	}

	/// <summary>
	/// The matchmaker client: requests to the matchmaker stand-in, answered to the callback in a later frame.
	/// </summary>
	public class NetworkMatch : MonoBehaviour
	{
		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		public Uri baseUri;

		public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
		{
			JsonObject request = new JsonObject { ["name"] = matchNameFilter ?? "", ["page"] = startPageNumber, ["size"] = resultPageSize };
			StartCoroutine(Request("ListMatchRequest", request, (service, answer) => callback(true, "", ((JsonArray)answer["matches"]).Select(m => new MatchInfoSnapshot { networkId = (ulong)m["networkId"], name = (string)m["name"] }).ToList()), error => callback(false, error, null)));
		}

		public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			JsonObject request = new JsonObject { ["name"] = matchName, ["size"] = matchSize };
			StartCoroutine(Request("CreateMatchRequest", request, (service, answer) => callback(true, "", Info(service, answer)), error => callback(false, error, null)));
		}

		public void JoinMatch(ulong netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
			JsonObject request = new JsonObject { ["networkId"] = netId };
			StartCoroutine(Request("JoinMatchRequest", request, (service, answer) => callback(true, "", Info(service, answer)), error => callback(false, error, null)));
		}

		static MatchInfo Info(string service, JsonObject answer)
		{
			return new MatchInfo { networkId = (ulong)answer["networkId"], address = (string)answer["address"], port = (int)answer["port"], service = service };
		}

		IEnumerator Request(string name, JsonObject request, Action<string, JsonObject> success, Action<string> failure)
		{
			string service = Matchmaker.Service(baseUri);
			WWW www = Matchmaker.Post(service, name, request);
			yield return www;
			JsonObject answer = null;
			if (www.error == null)
			{
				answer = JsonNode.Parse(www.text) as JsonObject;
			}
			if (answer != null && (bool)answer["success"])
			{
				success(service, answer);
			}
			else
			{
				failure(www.error ?? (string)answer?["extendedInfo"] ?? "no answer");
			}
		}
	}

	/// <summary>
	/// The matchmaker stand-in: matches by name, each with the loopback port its host listens on (a free one, picked at
	/// creation). A match is listed while it has room; joining takes a place; the host's StopHost removes it. Its address
	/// is the host that GAME_HOST_MAP gives for the code's matchmaker host, else 127.0.0.1:GAME_MATCHMAKER_PORT (17667);
	/// the first process to need it serves it there, the others use it.
	/// </summary>
	static class Matchmaker
	{
		sealed class Match
		{
			public ulong Id;
			public string Name;
			public int Size;
			public int Players;
			public int Port;
		}

		static readonly object gate = new object();
		static readonly List<Match> matches = new List<Match>();
		static ulong lastId;
		static HttpListener listener;

		/// <summary>
		/// The matchmaker's address ("http://127.0.0.1:port/") for the code's base address; served here if nobody does.
		/// </summary>
		internal static string Service(Uri baseUri)
		{
			string target = baseUri == null ? null : HostMap.Mapped(baseUri.Host);
			if (target == null)
			{
				string port = Environment.GetEnvironmentVariable("GAME_MATCHMAKER_PORT");
				target = "127.0.0.1:" + (string.IsNullOrEmpty(port) ? "17667" : port);
			}
			if (target.StartsWith("127.0.0.1:"))
			{
				Serve(int.Parse(target.Substring(10)));
			}
			return "http://" + target + "/";
		}

		internal static WWW Post(string service, string name, JsonObject request)
		{
			return new WWW(service + "json/reply/" + name, Encoding.UTF8.GetBytes(request.ToJsonString()), new Dictionary<string, string> { { "Content-Type", "application/json" } });
		}

		internal static void Destroy(MatchInfo match)
		{
			Post(match.service, "DestroyMatchRequest", new JsonObject { ["networkId"] = match.networkId });
		}

		static void Serve(int port)
		{
			lock (gate)
			{
				if (listener != null)
				{
					return;
				}
				HttpListener l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try
				{
					l.Start();
				}
				catch (Exception e) when (e is HttpListenerException || e is SocketException)
				{
					l.Close();
					return;
				}
				listener = l;
			}
			new Thread(() =>
			{
				while (true)
				{
					HttpListenerContext context;
					try
					{
						context = listener.GetContext();
					}
					catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
					{
						return;
					}
					JsonObject answer;
					try
					{
						string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
						answer = Answer(context.Request.Url.AbsolutePath.Split('/').Last(), (JsonObject)JsonNode.Parse(body));
					}
					catch (Exception e) when (e is JsonException || e is InvalidCastException || e is FormatException || e is NullReferenceException)
					{
						answer = Failure("bad request");
					}
					byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
					context.Response.ContentType = "application/json";
					context.Response.ContentLength64 = bytes.Length;
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			}) { IsBackground = true, Name = "Matchmaker" }.Start();
		}

		static JsonObject Answer(string name, JsonObject request)
		{
			lock (gate)
			{
				switch (name)
				{
				case "ListMatchRequest":
				{
					string filter = (string)request["name"] ?? "";
					int page = (int)request["page"], size = (int)request["size"];
					return new JsonObject { ["success"] = true, ["matches"] = new JsonArray(matches.Where(m => m.Players < m.Size && m.Name.Contains(filter)).Skip(page * size).Take(size).Select(m => (JsonNode)new JsonObject { ["networkId"] = m.Id, ["name"] = m.Name }).ToArray()) };
				}
				case "CreateMatchRequest":
				{
					TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					Match match = new Match { Id = ++lastId, Name = (string)request["name"], Size = (int)request["size"], Players = 1, Port = ((IPEndPoint)probe.LocalEndpoint).Port };
					probe.Stop();
					matches.Add(match);
					return Joined(match);
				}
				case "JoinMatchRequest":
				{
					Match match = matches.FirstOrDefault(m => m.Id == (ulong)request["networkId"]);
					if (match == null || match.Players >= match.Size)
					{
						return Failure(match == null ? "no such match" : "match is full");
					}
					match.Players++;
					return Joined(match);
				}
				case "DestroyMatchRequest":
					matches.RemoveAll(m => m.Id == (ulong)request["networkId"]);
					return new JsonObject { ["success"] = true };
				default:
					return Failure("unknown request " + name);
				}
			}
		}

		static JsonObject Joined(Match match)
		{
			return new JsonObject { ["success"] = true, ["networkId"] = match.Id, ["address"] = "127.0.0.1", ["port"] = match.Port };
		}

		static JsonObject Failure(string info)
		{
			return new JsonObject { ["success"] = false, ["extendedInfo"] = info };
		}
	}
}
