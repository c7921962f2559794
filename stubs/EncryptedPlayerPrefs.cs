// Replacement for the EncryptedPlayerPrefs library: values are stored through PlayerPrefs beside a
// check made from `keys`, so a value changed outside it reads back as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys = new string[0];

	static string Check(string key, string value)
	{
		string secret = keys.Length == 0 ? "" : keys[Math.Abs(key.Length) % keys.Length];
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(secret + "\n" + key + "\n" + value));
		return Convert.ToHexString(hash);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + ".check", Check(key, value));
	}

	public static string GetString(string key, string defaultValue = "")
	{
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		string value = PlayerPrefs.GetString(key);
		return PlayerPrefs.GetString(key + ".check") == Check(key, value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

	public static int GetInt(string key, int defaultValue = 0)
	{
		return int.TryParse(GetString(key, null), out int v) ? v : defaultValue;
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.DeleteKey(key + ".check");
	}
}
