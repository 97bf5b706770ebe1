// Stand-in of the game server, its session bridge and its resource (static) server: one plain HTTP server on 127.0.0.1.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;
using System.Xml;

namespace GameServerStandIn
{
	/// <summary>
	/// The HTTP side: routes by path (the client's WWW maps every https://HOST/path to this server), the protocol's
	/// encryption with the project's EncodeAes, the static files and the generated images.
	/// Routes: /api/environment/ (record 2001), POST /native/session (bridge), POST /api/protocol/nosessioncheck and
	/// /api/protocol/ (form pid, param), GET /static/android/{file}, GET of a .png path (a blank image).
	/// </summary>
	public sealed class GameServer : IDisposable
	{
		const string ApiVersion = "0.1";
		const string Header = "X-Dramevio-BridgeApplication-";

		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		readonly HashSet<string> faults = new HashSet<string>((Environment.GetEnvironmentVariable("GAME_FAULTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries));
		readonly Handlers game;
		readonly string resourceVersion;

		/// <summary>The client version the server reports as current (record 2005 and the ClientVersion-android header).</summary>
		readonly string clientVersion = Environment.GetEnvironmentVariable("GAME_CLIENT_VERSION") ?? Environment.GetEnvironmentVariable("GAME_APP_VERSION") ?? "1.0.0";

		/// <summary>The port the server listens on.</summary>
		public int Port { get; }

		/// <summary>
		/// Starts the server on 127.0.0.1:port (0 = a free port); null when that port is served already, by another
		/// player's process, whose server is then this one's too. State is kept in dataDir/server-state.json; a fresh
		/// state is seeded from data/seed.json, or from data/seed-{seed}.json when seed (default: env GAME_SEED) names one.
		/// </summary>
		public static GameServer Start(int port, string dataDir, string seed = null)
		{
			try {
				return new GameServer(port, dataDir, seed ?? Environment.GetEnvironmentVariable("GAME_SEED"));
			} catch (HttpListenerException) when (port != 0) {
				return null;
			}
		}

		GameServer(int port, string dataDir, string seed)
		{
			if (port == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Port = port;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			string data = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "data");
			Directory.CreateDirectory(dataDir);
			game = new Handlers(data, Path.Combine(dataDir, "server-state.json"), seed, "http://127.0.0.1:" + port, clientVersion);
			BuildFiles(data);
			resourceVersion = new SlicingBy8().CalcCRC32(files["GameResourceList.txt"]).ToString("x");
			new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		void Serve()
		{
			while (true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;
				}
				try {
					Answer(context);
				} catch (Exception e) {
					Console.WriteLine("GameServer: " + context.Request.Url + ": " + e);
					try {
						context.Response.StatusCode = 500;
					} catch (Exception) {
					}
				}
				try {
					context.Response.Close();
				} catch (Exception) {
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			if (path == "/native/session") {
				Send(context, "application/json", Encoding.UTF8.GetBytes(game.Bridge()));
			} else if (path == "/api/environment/") {
				Protocol(context, null, body);
			} else if (path == "/api/protocol/nosessioncheck" || path == "/api/protocol/") {
				Protocol(context, path, body);
			} else if (path.StartsWith("/static/android/") && files.TryGetValue(Path.GetFileName(path), out byte[] file)) {
				lock (faults) {
					if (faults.Remove("file:" + Path.GetFileName(path))) {
						file = (byte[])file.Clone();
						file[file.Length - 1] ^= 0xFF;
					}
				}
				Send(context, "application/octet-stream", file);
			} else if (path.EndsWith(".png")) {
				Send(context, "image/png", Png(path));
			} else {
				context.Response.StatusCode = 404;
			}
		}

		static void Send(HttpListenerContext context, string type, byte[] bytes)
		{
			context.Response.ContentType = type;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// The protocol, encrypted as the client's Product server type does it: endpoint null is the environment call.
		/// nosessioncheck uses EncodeAes's default key, /protocol/ the bridge's sharedSecurityKey of the session named in
		/// the SessionId header; headers always use the default key. The environment reply is read by the client with its
		/// sharedSecurityKey, still null (the default key) at that time.
		/// </summary>
		void Protocol(HttpListenerContext context, string endpoint, string body)
		{
			HttpListenerRequest request = context.Request;
			string session = EncodeAes.DecryptString(request.Headers[Header + "SessionId"], EncodeAes.eEncodeType.URLSafe);
			string key = endpoint == "/api/protocol/" ? game.SharedKey(session) : null;
			Handlers.Reply reply;
			if (endpoint == null) {
				reply = game.Environment();
			} else {
				NameValueCollection form = HttpUtility.ParseQueryString(body);
				int pid = int.Parse(EncodeAes.DecryptString(form["pid"], EncodeAes.eEncodeType.URLSafe, key));
				string fault;
				lock (faults) {
					fault = faults.FirstOrDefault(f => f == "http:" + pid || f.StartsWith("result:" + pid + "="));
					faults.Remove(fault ?? "");
				}
				if (fault != null && fault.StartsWith("http:")) {
					context.Response.StatusCode = 500;
					return;
				} else if (fault != null) {
					reply = Handlers.Fail(pid, (ResultCode)int.Parse(fault.Substring(fault.IndexOf('=') + 1)));
				} else {
					reply = game.Call(pid, EncodeAes.DecryptString(form["param"], EncodeAes.eEncodeType.URLSafe, key), EncodeAes.DecryptString(request.Headers[Header + "MyNativeUserId"], EncodeAes.eEncodeType.URLSafe));
				}
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<int, JsonObject> record in reply.Records) {
				string json = EncodeAes.EncryptString(Json(record.Value), EncodeAes.eEncodeType.URLSafe, key);
				text.Append(text.Length == 0 ? "" : "#").Append(record.Key).Append(';').Append(json);
			}
			context.Response.Headers[Header + "API-Version"] = ApiVersion;
			context.Response.Headers[Header + "GameResource-Version"] = resourceVersion;
			context.Response.Headers[Header + "ClientVersion-android"] = clientVersion;
			if (!string.IsNullOrEmpty(reply.Session ?? session)) {
				context.Response.Headers[Header + "SessionId"] = reply.Session ?? session;
			}
			Send(context, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text.ToString()));
		}

		internal static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		internal static string Json(JsonNode node)
		{
			return node.ToJsonString(jsonOptions);
		}

		/// <summary>
		/// The files under static_url/android/: the master XML files, the CRI cue sheets of data/sound/ (a cue list
		/// name.txt with its name.acb and name.awb, which the audio stand-in does not read), zip bundles built from data/bundles/{bundle}/
		/// (entry = file name without extension), blank sprite bundles listed in data/bundles/sprites.txt, card art
		/// bundles expansion{Version}_m/_l named from the master data, and GameResourceList.txt listing them all.
		/// </summary>
		void BuildFiles(string data)
		{
			foreach (string file in Directory.GetFiles(Path.Combine(data, "master"), "*.xml")) {
				files[Path.GetFileName(file)] = File.ReadAllBytes(file);
			}
			foreach (string file in Directory.GetFiles(Path.Combine(data, "sound"))) {
				files[Path.GetFileName(file)] = File.ReadAllBytes(file);
			}
			SortedDictionary<string, SortedDictionary<string, byte[]>> bundles = new SortedDictionary<string, SortedDictionary<string, byte[]>>(StringComparer.Ordinal);
			Func<string, SortedDictionary<string, byte[]>> bundle = name => {
				if (!bundles.ContainsKey(name)) {
					bundles[name] = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
				}
				return bundles[name];
			};
			foreach (string dir in Directory.GetDirectories(Path.Combine(data, "bundles"))) {
				foreach (string file in Directory.GetFiles(dir)) {
					bundle(Path.GetFileName(dir))[Path.GetFileNameWithoutExtension(file)] = File.ReadAllBytes(file);
				}
			}
			foreach (string line in File.ReadAllLines(Path.Combine(data, "bundles", "sprites.txt"))) {
				int colon = line.IndexOf(':');
				if (line.StartsWith("#") || colon < 0) {
					continue;
				}
				foreach (string asset in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
					bundle(line.Substring(0, colon).Trim())[asset] = new byte[0];
				}
			}
			foreach (var card in Cards(data, "UnitMasterData.xml", "UnitData", "UnitID", "U").Concat(Cards(data, "SPCardMasterData.xml", "SPCardData", "SPCardID", "S"))) {
				bundle("expansion" + card.Value + "_m")[card.Key + "m"] = new byte[0];
				bundle("expansion" + card.Value + "_l")[card.Key + "l"] = new byte[0];
			}
			foreach (var pair in bundles) {
				files[pair.Key] = Zip(pair.Value);
			}
			StringBuilder list = new StringBuilder().Append(files.Count).Append('\n');
			foreach (string name in files.Keys.OrderBy(n => n, StringComparer.Ordinal)) {
				list.Append(name).Append(',').Append(new SlicingBy8().CalcCRC32(files[name]).ToString("x")).Append(',').Append(files[name].Length).Append('\n');
			}
			files["GameResourceList.txt"] = Encoding.UTF8.GetBytes(list.ToString());
		}

		/// <summary>Sprite name prefix (U0001 / S0001) and Version of every card in a master file.</summary>
		static IEnumerable<KeyValuePair<string, string>> Cards(string data, string file, string tag, string idTag, string prefix)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(Path.Combine(data, "master", file));
			foreach (XmlElement card in xml.GetElementsByTagName(tag)) {
				yield return new KeyValuePair<string, string>(prefix + int.Parse(card[idTag].InnerText).ToString("D4"), card["Version"].InnerText);
			}
		}

		/// <summary>A zip with fixed entry times, so the same files give the same bytes (and CRC) on every start.</summary>
		static byte[] Zip(SortedDictionary<string, byte[]> entries)
		{
			MemoryStream stream = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true)) {
				foreach (var pair in entries) {
					ZipArchiveEntry entry = zip.CreateEntry(pair.Key, CompressionLevel.Optimal);
					entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
					using (Stream output = entry.Open()) {
						output.Write(pair.Value, 0, pair.Value.Length);
					}
				}
			}
			return stream.ToArray();
		}

		/// <summary>
		/// A black PNG for an image path: the size comes from a "_WxH" suffix (e.g. banner_1_391x161.png), else 256x256.
		/// </summary>
		static byte[] Png(string path)
		{
			int width = 256, height = 256;
			string name = Path.GetFileNameWithoutExtension(path);
			string[] size = name.Substring(name.LastIndexOf('_') + 1).Split('x');
			if (size.Length == 2 && int.TryParse(size[0], out int w) && int.TryParse(size[1], out int h)) {
				width = w;
				height = h;
			}
			byte[] raw = new byte[(width * 3 + 1) * height];
			MemoryStream idat = new MemoryStream();
			using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Fastest, true)) {
				z.Write(raw, 0, raw.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BinaryPrimitives.WriteUInt32BigEndian(header, (uint)width);
			BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(4), (uint)height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", idat.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			BinaryPrimitives.WriteUInt32BigEndian(chunk, (uint)data.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(chunk, 4);
			data.CopyTo(chunk, 8);
			BinaryPrimitives.WriteUInt32BigEndian(chunk.AsSpan(data.Length + 8), new SlicingBy8().CalcCRC32(chunk[4..^4]));
			png.Write(chunk);
		}
	}
}
