// Stand-in for MiniJSON (MiniJSON.Json): reads JSON into Dictionary<string, object>, List<object>, long, double, string, bool and null, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	/// <summary>
	/// Reads the first JSON value of a text; what follows it is ignored.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Integers become long and other numbers double. Null or malformed text gives null.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				Utf8JsonReader reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json));
				using (JsonDocument document = JsonDocument.ParseValue(ref reader))
				{
					return toObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object toObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dictionary[property.Name] = toObject(property.Value);
				}
				return dictionary;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(toObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long integer;
				if (element.TryGetInt64(out integer))
				{
					return integer;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
