// Stand-in of the Unity engine (UnityEngine): assets (Sprite, Texture, TextAsset), Resources and AssetBundle (a zip file).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	/// <summary>An image; only its size is known.</summary>
	public class Texture : Object
	{
		[NonSerialized] internal int widthValue = 8;
		[NonSerialized] internal int heightValue = 8;

		public int width
		{
			get { return widthValue; }
		}

		public int height
		{
			get { return heightValue; }
		}
	}

	/// <summary>A 2D image (the size read from PNG or JPEG data, else Unity's 8 x 8 placeholder).</summary>
	public sealed class Texture2D : Texture
	{
		internal static Texture2D FromBytes(byte[] data)
		{
			var t = new Texture2D();
			if (data == null) return t;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				t.widthValue = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				t.heightValue = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF)
					{
						i++;
						continue;
					}
					int marker = data[i + 1];
					int len = data[i + 2] << 8 | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3)
					{
						t.heightValue = data[i + 5] << 8 | data[i + 6];
						t.widthValue = data[i + 7] << 8 | data[i + 8];
						break;
					}
					i += 2 + len;
				}
			}
			return t;
		}
	}

	/// <summary>A sprite: a name (blank sprites are named after what asked for them) and its texture.</summary>
	public class Sprite : Object
	{
		[NonSerialized] internal Texture textureValue;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			if (texture == null) throw new ArgumentNullException("texture");
			return new Sprite { textureValue = texture, name = texture.name };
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

		internal static void Reset()
		{
			loaded.Clear();
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			if (loaded.TryGetValue(key, out Object o) && o) return o;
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

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { done = true };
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
				byte[] data = Entry(name);
				return (T)(Object)new Sprite { name = name, textureValue = Texture2D.FromBytes(data) };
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
