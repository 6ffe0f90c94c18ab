using UnityEngine;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// PlayerPrefs 를 통해 값을 저장하되, 키 이름은 해시로, 값은 인코딩하여 저장하고
/// keys 로 만든 검증값을 함께 남긴다. 검증이 맞지 않는 (변조된) 값은 기본값으로 돌려준다.
/// Stored entry: PlayerPrefs[md5(key)] = base64(value) + ":" + md5(type, key, value, keys).
/// </summary>
public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	private const string TYPE_STRING = "s";
	private const string TYPE_INT = "i";

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(StoreKey(key));
	}

	public static void SetString(string key, string value)
	{
		Save(key, TYPE_STRING, value ?? string.Empty);
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		string value;
		if (Load(key, TYPE_STRING, out value))
		{
			return value;
		}
		return defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		Save(key, TYPE_INT, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetInt(string key, int defaultValue)
	{
		string value;
		int result;
		if (Load(key, TYPE_INT, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return defaultValue;
	}

	private static void Save(string key, string type, string value)
	{
		string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		PlayerPrefs.SetString(StoreKey(key), encoded + ":" + Check(key, type, value));
	}

	private static bool Load(string key, string type, out string value)
	{
		value = null;
		string stored = PlayerPrefs.GetString(StoreKey(key), string.Empty);
		int split = stored.IndexOf(':');
		if (split < 0)
		{
			return false;
		}

		try
		{
			value = Encoding.UTF8.GetString(Convert.FromBase64String(stored.Substring(0, split)));
		}
		catch (FormatException)
		{
			value = null;
			return false;
		}

		if (stored.Substring(split + 1) != Check(key, type, value))
		{
			Debug.Log("EncryptedPlayerPrefs: the value of " + key + " does not pass its check");
			value = null;
			return false;
		}
		return true;
	}

	private static string StoreKey(string key)
	{
		return Md5(key ?? string.Empty);
	}

	private static string Check(string key, string type, string value)
	{
		string secret = keys != null ? string.Join("|", keys) : string.Empty;
		return Md5(type + "|" + key + "|" + value + "|" + secret);
	}

	private static string Md5(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}
}
