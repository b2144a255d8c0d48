/*
 * Encrypts strings with TripleDES into base64 text and decrypts them back. Both methods build the
 * same cipher from the password: the MD5 hash of its UTF-8 bytes as a 16-byte key, plus a fixed
 * IV. A string therefore decrypts only with the password used to encrypt it. Null or empty input
 * gives an empty string in both directions. Decryption also turns every failure into an empty
 * string, while encryption lets exceptions through.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
	/// <summary>
	/// De/-Encrypts passed strings
	/// </summary>
	/// <example>
	/// <code>
	/// string ein = "1234567";
	/// System.Diagnostics.Debug.WriteLine("EIN: " + ein);
	/// string sEncryptedString = Encrypter.EncryptString(ein, "abgabe");
	/// System.Diagnostics.Debug.WriteLine("Encrypted: " + sEncryptedString);
	/// string auss = Encrypter.DecryptString(sEncryptedString, "abgabe");
	/// System.Diagnostics.Debug.WriteLine("AUS: " + auss);
	/// </code>
	/// </example>
	public class Encrypter
	{
		public static string StandardCryptPass
		{
			get
			{
				// Returns a constant, so every caller that uses it shares one key.
				return "YOUR_CRYPT_PASSWORD";
			}
		}

		/// <summary>
		/// Encrypts a string
		/// </summary>
		/// <param name="plainMessage">Plain input-string</param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Encrypted string in a base64 coded string. If the input is null or empty, an empty string is returned!</returns>
		/// <example>
		/// <code>
		/// var encryptedString = EncryptString(plainString, Encrypter.StandardCryptPass); 
		/// </code>
		/// </example>
		public static string EncryptString(string plainMessage, string password)
		{
			using (LogManager.GetTracer (Logger))
			{
				if (!string.IsNullOrEmpty(plainMessage))
				{
					TripleDESCryptoServiceProvider tdsp = new TripleDESCryptoServiceProvider();
					// The IV must match the one in DecryptString; with a fixed IV, equal
					// plaintexts under equal passwords give equal output.
					tdsp.IV = new byte[8];

					// The key CryptDeriveKey("RC2", "MD5", 128) derives: the MD5 hash of the password's
					// UTF-8 bytes. Mono has no CryptDeriveKey.
					tdsp.Key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password));

					// The capacity is only an initial size; the stream grows as needed.
					MemoryStream ms = new MemoryStream(plainMessage.Length * 2);
					CryptoStream encStream = new CryptoStream(ms, tdsp.CreateEncryptor(), CryptoStreamMode.Write);

					byte[] plainBytes = Encoding.UTF8.GetBytes(plainMessage);
					encStream.Write(plainBytes, 0, plainBytes.Length);
					// FlushFinalBlock writes the last padded block, which would otherwise be
					// missing. For example, the 7 bytes of "1234567" pad to one 8-byte block,
					// which becomes 12 base64 characters.
					encStream.FlushFinalBlock();

					byte[] encryptedBytes = new byte[ms.Length];
					ms.Position = 0;
					// The bytes are read back before encStream is closed, because closing the
					// CryptoStream also closes ms.
					ms.Read(encryptedBytes, 0, (int)ms.Length);
					encStream.Close();

					string encStr = Convert.ToBase64String(encryptedBytes);
					Logger.Info("Plain inputstring successfully encrypted.");
					return encStr;
				}
				else
				{
					return "";
				}
			}

		}

		/// <summary>
		/// Decryptes a string
		/// </summary>
		/// <param name="encryptedBase64"></param>
		/// <param name="password">Password for encryption/decryption</param>
		/// <returns>Decrypted string. If the string cannot be decrypted, then the function returns an empty string! If an error occurs, an empty string is returned!</returns>
		/// <example>
		/// <code>
		/// var decryptedString = DecryptString(encryptedString, Encrypter.StandardCryptPass); 
		/// </code>
		/// </example>
		public static string DecryptString(string encryptedBase64, string password)
		{
			using (LogManager.GetTracer (Logger))
			{
				if (!string.IsNullOrEmpty(encryptedBase64))
				{
					try
					{
						TripleDESCryptoServiceProvider tdsp = new TripleDESCryptoServiceProvider();
						tdsp.IV = new byte[8];

						// The key and IV are built exactly as in EncryptString; any difference
						// makes decryption fail or yield other bytes.
						tdsp.Key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(password));

						byte[] encryptedBytes = Convert.FromBase64String(encryptedBase64);

						// The base64 length is an upper bound on the plaintext size, since both
						// decoding and unpadding only shrink the data.
						MemoryStream undecryptedBytesStream = new MemoryStream(encryptedBase64.Length);
						CryptoStream decStream = new CryptoStream(undecryptedBytesStream, tdsp.CreateDecryptor(), CryptoStreamMode.Write);

						decStream.Write(encryptedBytes, 0, encryptedBytes.Length);
						// Padding is removed here; a wrong password or altered input usually fails
						// at this point with a CryptographicException.
						decStream.FlushFinalBlock();

						byte[] plainBytes = undecryptedBytesStream.ToArray();
						decStream.Close();

						string str = Encoding.UTF8.GetString(plainBytes);
						Logger.Info("Encrypted String successfully decrypted.");
						return str;
					}
					catch (Exception e)
					{
						// Invalid base64, padding errors and other failures are logged and end in
						// the empty string below, so callers cannot tell a failure from an empty
						// plaintext.
						Logger.Error("Error decrypting: " + e.Message);
					}

					return "";
				}
				return "";
			}
		}

		private static readonly ILog Logger = LogManager.GetLogger (typeof(Encrypter));
	}
}
