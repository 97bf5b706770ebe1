// Stand-in of the Unity engine (UnityEngine): WWW and WWWForm over real HTTP (System.Net.Http), hosts mapped to 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]

namespace UnityEngine
{
	/// <summary>A web request, sent at once in the background; done when the answer has arrived.</summary>
	public sealed class WWW
	{
		static readonly byte[] NoBytes = new byte[0];
		readonly Task task;
		volatile bool done;
		byte[] bytesValue = NoBytes;
		string errorValue;
		Dictionary<string, string> headersValue = new Dictionary<string, string>();
		Texture2D textureValue;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		/// <summary>A POST of postData (GET when null) with the given request headers.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			task = Task.Run(() => Run(url, postData, headers));
			EngineHost.Track(this);
		}

		internal Task Task
		{
			get { return task; }
		}

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			// Jumps from 0 to 1 when the answer is in; Unity's progress also moves through values
			// in between during the download.
			get { return done ? 1f : 0f; }
		}

		/// <summary>Null on success; "404 Not Found" for an HTTP error status; the failure message when no answer came.</summary>
		public string error
		{
			get { return done ? errorValue : null; }
		}

		public byte[] bytes
		{
			get { return done ? bytesValue : NoBytes; }
		}

		public string text
		{
			get { return done ? Encoding.UTF8.GetString(bytesValue).TrimStart('\uFEFF') : ""; }
		}

		/// <summary>Response headers, and "STATUS" with the status line.</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { return done ? headersValue : new Dictionary<string, string>(); }
		}

		/// <summary>The answer as an image (only its size is read).</summary>
		public Texture2D texture
		{
			get
			{
				if (!done || errorValue != null) return null;
				return textureValue ??= Texture2D.FromBytes(bytesValue);
			}
		}

		async Task Run(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = url.Substring("file://".Length);
					if (File.Exists(path)) bytesValue = File.ReadAllBytes(path);
					else errorValue = "Couldn't open file " + path;
					return;
				}
				using (var client = new HttpClient(new SocketsHttpHandler { UseProxy = false, UseCookies = false }) { Timeout = TimeSpan.FromSeconds(30) })
				using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, HostMap.Rewrite(url)))
				{
					if (postData != null) request.Content = new ByteArrayContent(postData);
					bool contentType = false;
					if (headers != null)
					{
						foreach (var h in headers)
						{
							if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
							{
								if (request.Content == null) continue;
								request.Content.Headers.Remove(h.Key);
								request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
								contentType |= h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase);
							}
							else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
					if (request.Content != null && !contentType) request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						bytesValue = await response.Content.ReadAsByteArrayAsync();
						headersValue = FromMessage(response);
						int code = (int)response.StatusCode;
						if (code >= 400) errorValue = code + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				errorValue = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host (" + e.Message + ")";
				bytesValue = NoBytes;
			}
			finally
			{
				done = true;
			}
		}

		static Dictionary<string, string> FromMessage(HttpResponseMessage response)
		{
			var d = new Dictionary<string, string>();
			d["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
			foreach (var h in response.Headers) d[h.Key] = string.Join(", ", h.Value);
			foreach (var h in response.Content.Headers) d[h.Key] = string.Join(", ", h.Value);
			return d;
		}
	}

	/// <summary>The host map: GAME_HOST_MAP ("host=127.0.0.1:port,..."), else every *.example host goes to 127.0.0.1:GAME_SERVER_PORT (18080).</summary>
	static class HostMap
	{
		internal static Uri Rewrite(string url)
		{
			var uri = new Uri(url);
			string target = Mapped(uri.Host);
			if (target == null && uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
			{
				string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
				target = "127.0.0.1:" + (string.IsNullOrEmpty(port) ? "18080" : port);
			}
			if (target == null) return uri;
			return new Uri("http://" + target + uri.PathAndQuery);
		}

		/// <summary>The 127.0.0.1:port GAME_HOST_MAP gives for the host, else null.</summary>
		internal static string Mapped(string host)
		{
			string target = null;
			foreach (string entry in (Environment.GetEnvironmentVariable("GAME_HOST_MAP") ?? "").Split(','))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0 && string.Equals(entry.Substring(0, eq).Trim(), host, StringComparison.OrdinalIgnoreCase))
				{
					target = entry.Substring(eq + 1).Trim();
				}
			}
			return target;
		}
	}

	/// <summary>Form fields of a POST, url-encoded.</summary>
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
