/*
 * Encrypts and decrypts strings with TripleDES. The passphrase is hashed with MD5 into the key,
 * the cipher runs in ECB mode with PKCS7 padding, and the ciphertext travels as Base64. Decrypting
 * undoes Encrypting only when it is given the same passphrase.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace EncryptingAndDecrypting
{
	internal class Security
	{
		//암호화
		public static string Encrypting(string targetMessage, string PasswordKey)
		{
			//앞은 암호화의 내용, 뒤는 풀기의 암호키
			UTF8Encoding utf8 = new UTF8Encoding();
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

			// MD5 always yields 16 bytes, a valid two-key TripleDES key size, so any passphrase
			// gives a key of usable length.
			byte[] yourKey = md5.ComputeHash(utf8.GetBytes(PasswordKey));
			byte[] EncryptingMessage;

			TripleDESCryptoServiceProvider encryptor = new TripleDESCryptoServiceProvider();
			encryptor.Key = yourKey;
			encryptor.Mode = CipherMode.ECB;
			// PKCS7 always adds padding, so an empty message still encrypts to one 8-byte block,
			// which is a 12-character Base64 string.
			encryptor.Padding = PaddingMode.PKCS7;

			byte[] originalMessage = utf8.GetBytes(targetMessage);


			// 메세지잠궈
			try
			{
				ICryptoTransform encrypt = encryptor.CreateEncryptor();
				EncryptingMessage = encrypt.TransformFinalBlock(originalMessage, 0, originalMessage.Length);
			}
			finally
			{
				// Clear runs in finally, so the providers are cleared even when the transform
				// throws.
				encryptor.Clear(); md5.Clear();
			}
			return Convert.ToBase64String(EncryptingMessage);
		}


		//복호화
		public static string Decrypting(string targetMessage, string PasswordKey)
		{

			UTF8Encoding utf8 = new UTF8Encoding();
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

			byte[] yourKey = md5.ComputeHash(utf8.GetBytes(PasswordKey));

			byte[] DecryptingMessage;

			TripleDESCryptoServiceProvider encryptor = new TripleDESCryptoServiceProvider();
			encryptor.Key = yourKey;
			encryptor.Mode = CipherMode.ECB;
			encryptor.Padding = PaddingMode.PKCS7;

			// Input that is not valid Base64 throws here, before any decryption starts.
			byte[] originalMessage = Convert.FromBase64String(targetMessage);
			try
			{
				ICryptoTransform decrypt = encryptor.CreateDecryptor();
				DecryptingMessage = decrypt.TransformFinalBlock(originalMessage, 0, originalMessage.Length);
			}
			finally
			{
				encryptor.Clear(); md5.Clear();
			}

			// The bytes are read back as UTF-8, which matches how Encrypting encoded them.
			return utf8.GetString(DecryptingMessage);
		}
	}
}
