// Stand-in of the Unity engine (UnityEngine): assets (Texture2D, Sprite, TextAsset), Resources and AssetBundle (a zip file).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>A 2D image; only its size is known: read from PNG data, else Unity's 8 x 8 placeholder.</summary>
	public sealed class Texture2D : Object
	{
		public int width { get; private set; } = 8;

		public int height { get; private set; } = 8;

		internal static Texture2D FromBytes(byte[] data)
		{
			var t = new Texture2D();
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				t.width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				t.height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return t;
		}
	}

	/// <summary>A sprite: only a name (blank sprites are named after what asked for them).</summary>
	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null) throw new ArgumentNullException("texture");
			return new Sprite { name = texture.name };
		}
	}

	/// <summary>A text asset.</summary>
	public class TextAsset : Object
	{
		[NonSerialized] internal string textValue = "";

		public string text
		{
			get { return textValue; }
		}
	}

	/// <summary>The Resources folder: there is none, so a load gives a blank object of the asked type (the same one for the same path).</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			if (loaded.TryGetValue(key, out Object o) && o != null) return o;
			string shortName = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
			{
				o = new GameObject(shortName, false) { isAsset = true, blank = true };
			}
			else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				var go = new GameObject(shortName, false) { isAsset = true, blank = true };
				o = go.GetComponent(systemTypeInstance);
			}
			else
			{
				o = (Object)Activator.CreateInstance(systemTypeInstance, true);
				o.name = shortName;
			}
			loaded[key] = o;
			return o;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	/// <summary>An asset bundle: here a zip file whose entries are the assets.</summary>
	public sealed class AssetBundle : Object
	{
		[NonSerialized] readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Opens the zip; null (with an error log) when the file is missing or not a zip.</summary>
		public static AssetBundle LoadFromFile(string path)
		{
			try
			{
				var bundle = new AssetBundle { name = Path.GetFileName(path) };
				using (ZipArchive zip = ZipFile.OpenRead(path))
				{
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						using (Stream s = e.Open())
						using (var ms = new MemoryStream())
						{
							s.CopyTo(ms);
							bundle.entries[e.FullName] = ms.ToArray();
						}
					}
				}
				return bundle;
			}
			catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
		}

		byte[] Entry(string assetName)
		{
			if (entries.TryGetValue(assetName, out byte[] data)) return data;
			foreach (var pair in entries)
			{
				string file = Path.GetFileName(pair.Key);
				if (string.Equals(file, assetName, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileNameWithoutExtension(file), assetName, StringComparison.OrdinalIgnoreCase))
				{
					return pair.Value;
				}
			}
			return null;
		}

		/// <summary>A TextAsset with the entry's text (null if there is no such entry), or a blank sprite of that name.</summary>
		public T LoadAsset<T>(string name) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				byte[] data = Entry(name);
				if (data == null) return null;
				string text = new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
				return (T)(Object)new TextAsset { name = name, textValue = text };
			}
			if (typeof(T) == typeof(Sprite))
			{
				return (T)(Object)new Sprite { name = name };
			}
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			entries.Clear();
			destroyed = true;
		}
	}
}
