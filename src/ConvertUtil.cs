/// <summary>
/// Converts between comma-separated text and byte, short or int arrays, in both directions. Parsing
/// splits on commas and parses each piece into an array of the same length, so "1,2,3" becomes
/// {1,2,3}. An empty piece, as in "1,,2", a non-number or a value out of the type's range makes
/// Parse throw. Formatting joins the elements with commas and no spaces, so the output of each
/// ToCSVString can be read back by the matching parser. Null or empty input gives null in both
/// directions, not an empty result.
/// </summary>
public class ConvertUtil
{
	public ConvertUtil ()
	{
	}

	/// <summary>
	/// Tobytes the array.
	/// </summary>
	/// <returns>The byte array.</returns>
	/// <param name="param">Parameter.</param>
	public static byte[] ToByteArray (string param)
	{
		if (param == null || param.Length == 0) {
			return null;
		}
		string[] splits = param.Split (',');
		byte[] buf = new byte[splits.Length];
		for (int i = 0; i < splits.Length; i++) {
			buf [i] = byte.Parse (splits [i]);
		}
		return buf;
	}

	/// <summary>
	/// Tos the short array.
	/// </summary>
	/// <returns>The short array.</returns>
	/// <param name="param">Parameter.</param>
	public static short[] ToShortArray (string param)
	{
		if (param == null || param.Length == 0) {
			return null;
		}
		string[] splits = param.Split (',');
		short[] buf = new short[splits.Length];
		for (int i = 0; i < splits.Length; i++) {
			buf [i] = short.Parse (splits [i]);
		}
		return buf;
	}

	/// <summary>
	/// Tos the int array.
	/// </summary>
	/// <returns>The int array.</returns>
	/// <param name="param">Parameter.</param>
	public static int[] ToIntArray (string param)
	{
		if (param == null || param.Length == 0) {
			return null;
		}
		string[] splits = param.Split (',');
		int[] buf = new int[splits.Length];
		for (int i = 0; i < splits.Length; i++) {
			buf [i] = int.Parse (splits [i]);
		}
		return buf;
	}

	public static string ToCSVString (byte[] param)
	{
		if (param == null || param.Length == 0) {
			return null;
		}
		string result = string.Empty;
		for (int i = 0; i < param.Length; i++) {
			if (i != 0) {
				result += ",";
			}
			result += param[i];
		}
		return result;
	}

	public static string ToCSVString (short[] param)
	{
		if (param == null || param.Length == 0) {
			return null;
		}
		string result = string.Empty;
		for (int i = 0; i < param.Length; i++) {
			if (i != 0) {
				result += ",";
			}
			result += param[i];
		}
		return result;
	}

	public static string ToCSVString (int[] param)
	{
		if (param == null || param.Length == 0) {
			return null;
		}
		string result = string.Empty;
		for (int i = 0; i < param.Length; i++) {
			if (i != 0) {
				result += ",";
			}
			result += param[i];
		}
		return result;
	}
}
