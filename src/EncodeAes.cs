using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES encryption of the protocol text against the production server: the pid and param fields
/// of each request, the payload of each reply record, and the names and dates inside replies.
/// The AES-256 key is the SHA-256 of the key text (UTF-8); each call draws a random 16-byte IV,
/// which goes in front of the CBC cipher text (PKCS7 padding), and the whole is written as text
/// by the encode type.
/// </summary>
public static class EncodeAes
{
	/// <summary>
	/// How the encrypted bytes are written as text.
	/// </summary>
	public enum eEncodeType
	{
		/// <summary>
		/// Base64 with '-' and '_' in place of '+' and '/' and no '=' padding (RFC 4648
		/// base64url), so the text passes through URLs, form fields and the '#' and ';' of the
		/// reply records unchanged.
		/// </summary>
		URLSafe
	}

	/// <summary>
	/// The key used before the session bridge hands out sharedSecurityKey: the environment call,
	/// the nosessioncheck requests and their replies, and the names and dates inside replies.
	/// </summary>
	private const string DEFAULT_KEY = "default-shared-security-key";

	/// <summary>
	/// Encrypts text with the default key.
	/// </summary>
	/// <returns>The encrypted text.</returns>
	/// <param name="text">Plain text.</param>
	/// <param name="encodeType">Encode type.</param>
	public static string EncryptString (string text, eEncodeType encodeType)
	{
		return EncryptString (text, encodeType, DEFAULT_KEY);
	}

	/// <summary>
	/// Encrypts text with the key; a null key means the default key. A null text gives null.
	/// </summary>
	/// <returns>The encrypted text.</returns>
	/// <param name="text">Plain text.</param>
	/// <param name="encodeType">Encode type.</param>
	/// <param name="key">Key text.</param>
	public static string EncryptString (string text, eEncodeType encodeType, string key)
	{
		if (text == null) {
			return null;
		}
		using (Aes aes = Aes.Create ()) {
			aes.Key = makeKey (key);
			byte[] iv = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create ()) {
				rng.GetBytes (iv);
			}
			aes.IV = iv;
			byte[] plain = Encoding.UTF8.GetBytes (text);
			byte[] cipher;
			using (ICryptoTransform encryptor = aes.CreateEncryptor ()) {
				cipher = encryptor.TransformFinalBlock (plain, 0, plain.Length);
			}
			byte[] data = new byte[iv.Length + cipher.Length];
			Buffer.BlockCopy (iv, 0, data, 0, iv.Length);
			Buffer.BlockCopy (cipher, 0, data, iv.Length, cipher.Length);
			return Convert.ToBase64String (data).TrimEnd ('=').Replace ('+', '-').Replace ('/', '_');
		}
	}

	/// <summary>
	/// Decrypts text made by EncryptString with the default key.
	/// </summary>
	/// <returns>The plain text.</returns>
	/// <param name="text">Encrypted text.</param>
	/// <param name="encodeType">Encode type.</param>
	public static string DecryptString (string text, eEncodeType encodeType)
	{
		return DecryptString (text, encodeType, DEFAULT_KEY);
	}

	/// <summary>
	/// Decrypts text made by EncryptString with the same key; a null key means the default key.
	/// Null or empty text is given back as it is; text that was not made with this key throws.
	/// </summary>
	/// <returns>The plain text.</returns>
	/// <param name="text">Encrypted text.</param>
	/// <param name="encodeType">Encode type.</param>
	/// <param name="key">Key text.</param>
	public static string DecryptString (string text, eEncodeType encodeType, string key)
	{
		if (string.IsNullOrEmpty (text)) {
			return text;
		}
		string base64 = text.Replace ('-', '+').Replace ('_', '/');
		byte[] data = Convert.FromBase64String (base64.PadRight (base64.Length + (4 - base64.Length % 4) % 4, '='));
		using (Aes aes = Aes.Create ()) {
			aes.Key = makeKey (key);
			byte[] iv = new byte[16];
			Buffer.BlockCopy (data, 0, iv, 0, 16);
			aes.IV = iv;
			byte[] plain;
			using (ICryptoTransform decryptor = aes.CreateDecryptor ()) {
				plain = decryptor.TransformFinalBlock (data, 16, data.Length - 16);
			}
			return Encoding.UTF8.GetString (plain);
		}
	}

	/// <summary>
	/// Decrypts a text field of a reply (a player name, a message, a date): the server encrypts
	/// these with the default key and writes them URL-safe, inside a payload that is itself
	/// encrypted in production. Null stays null.
	/// </summary>
	/// <returns>The plain text.</returns>
	/// <param name="text">Encrypted text.</param>
	public static string DecryptURLString (string text)
	{
		return DecryptString (text, eEncodeType.URLSafe, DEFAULT_KEY);
	}

	private static byte[] makeKey (string key)
	{
		using (SHA256 sha = SHA256.Create ()) {
			return sha.ComputeHash (Encoding.UTF8.GetBytes (key ?? DEFAULT_KEY));
		}
	}
}
