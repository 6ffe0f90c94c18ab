/*
 * Decrypts Base64 text as AES in CBC mode, using a fixed key and IV kept as ASCII strings, and
 * returns the plaintext read from the crypto stream.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class EncryptionSolveController: MonoBehaviour {

	private string decryptKey = "DECRYPT_KEY_PLACEHOLDER";
	private string decryptIv = "DECRYPT_IV_PLACEHOLDER";

	public string Decrypt(string textToDecrypt)
	{
		var keyBytes = Encoding.ASCII.GetBytes(decryptKey);
		var ivBytes = Encoding.ASCII.GetBytes(decryptIv);
		
		// The key and IV passed to CreateDecryptor are the ones used for decryption.
		using(var rijndaelManaged = new RijndaelManaged { Key = keyBytes, IV = ivBytes, Mode = CipherMode.CBC })
		{
			rijndaelManaged.BlockSize = 128;
			rijndaelManaged.KeySize = 256;
			using(var memoryStream = new MemoryStream(Convert.FromBase64String(textToDecrypt)))
			using(var cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(keyBytes, ivBytes), CryptoStreamMode.Read))
			{
				// Invalid Base64 throws in Convert.FromBase64String, and bad padding throws
				// CryptographicException while reading; neither exception is caught here.
				return new StreamReader(cryptoStream).ReadToEnd();
			}
		}
		
	}

	
}
