/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, keyed by a passphrase. Both methods
 * derive the key the same way, with PasswordDeriveBytes over the passphrase, the ASCII salt, the
 * hash name and the iteration count, so a round trip needs identical parameters on both sides.
 * Encrypt returns Base64 ciphertext; Decrypt takes that Base64 and returns the UTF-8 plaintext.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
namespace ScenarioBuilder.License
{
	public class DataCrypt
	{
		public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
		{
			// The IV is the ASCII bytes of initVector; its length must equal the block size, 16
			// bytes for the default 128-bit block, or CreateEncryptor throws.
			byte[] bytes = Encoding.ASCII.GetBytes(initVector);
			byte[] bytes2 = Encoding.ASCII.GetBytes(saltValue);
			byte[] bytes3 = Encoding.UTF8.GetBytes(plainText);
			PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, bytes2, hashAlgorithm, passwordIterations);
			// keySize is in bits, so 256 asks for 32 bytes; it must be a Rijndael key size (128,
			// 192 or 256).
			byte[] bytes4 = passwordDeriveBytes.GetBytes(keySize / 8);
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			rijndaelManaged.Mode = CipherMode.CBC;
			ICryptoTransform transform = rijndaelManaged.CreateEncryptor(bytes4, bytes);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			cryptoStream.Write(bytes3, 0, bytes3.Length);
			// FlushFinalBlock writes the last padded block; without it the output is short of that
			// block and cannot be decrypted.
			cryptoStream.FlushFinalBlock();
			byte[] inArray = memoryStream.ToArray();
			memoryStream.Close();
			cryptoStream.Close();
			return Convert.ToBase64String(inArray);
		}

		public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(initVector);
			byte[] bytes2 = Encoding.ASCII.GetBytes(saltValue);
			// Input that is not valid Base64 throws here, before any key is derived.
			byte[] array = Convert.FromBase64String(cipherText);
			PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, bytes2, hashAlgorithm, passwordIterations);
			byte[] bytes3 = passwordDeriveBytes.GetBytes(keySize / 8);
			RijndaelManaged rijndaelManaged = new RijndaelManaged();
			rijndaelManaged.Mode = CipherMode.CBC;
			ICryptoTransform transform = rijndaelManaged.CreateDecryptor(bytes3, bytes);
			MemoryStream memoryStream = new MemoryStream(array);
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read);
			// Plaintext is never longer than its ciphertext, so a buffer of the ciphertext length
			// holds it, and count gives the bytes actually read for decoding.
			byte[] buffer = new byte[array.Length];
			int count = cryptoStream.Read(buffer, 0, buffer.Length);
			memoryStream.Close();
			cryptoStream.Close();
			return Encoding.UTF8.GetString(buffer, 0, count);
		}
	}
}
