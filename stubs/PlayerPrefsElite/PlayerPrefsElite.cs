// Stand-in for PlayerPrefsElite: PlayerPrefs values with an HMAC-SHA256 signature, so a value changed behind its back fails Verify.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class PlayerPrefsElite {
	// The key index picks one of these secrets.
	static readonly string[] secrets = {
		"c7f1-amber-ledger-0",
		"9a3e-quiet-ledger-1",
		"52bd-hidden-ledger-2",
		"e804-silent-ledger-3"
	};

	public static void SetInt(string key, int value, int keyIndex = 0) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetString(SigKey(key), Sign(key, "i" + value.ToString(CultureInfo.InvariantCulture), keyIndex));
	}

	public static void SetFloat(string key, float value, int keyIndex = 0) {
		PlayerPrefs.SetFloat(key, value);
		// Signed over the value as PlayerPrefs hands it back.
		PlayerPrefs.SetString(SigKey(key), Sign(key, FloatText(PlayerPrefs.GetFloat(key)), keyIndex));
	}

	public static bool VerifyInt(string key, int keyIndex = 0) {
		if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(SigKey(key))) return false;
		return Matches(key, "i" + PlayerPrefs.GetInt(key).ToString(CultureInfo.InvariantCulture), keyIndex);
	}

	public static bool VerifyFloat(string key, int keyIndex = 0) {
		if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(SigKey(key))) return false;
		return Matches(key, FloatText(PlayerPrefs.GetFloat(key)), keyIndex);
	}

	static string SigKey(string key) {
		return key + "_sig";
	}

	static string FloatText(float f) {
		return "f" + f.ToString("R", CultureInfo.InvariantCulture);
	}

	static bool Matches(string key, string valueText, int keyIndex) {
		byte[] expected = Encoding.ASCII.GetBytes(Sign(key, valueText, keyIndex));
		byte[] stored = Encoding.ASCII.GetBytes(PlayerPrefs.GetString(SigKey(key)));
		return CryptographicOperations.FixedTimeEquals(expected, stored);
	}

	static string Sign(string key, string valueText, int keyIndex) {
		string secret = secrets[((keyIndex % secrets.Length) + secrets.Length) % secrets.Length];
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret))) {
			byte[] mac = hmac.ComputeHash(Encoding.UTF8.GetBytes(key + "\n" + valueText));
			return Convert.ToHexString(mac);
		}
	}
}
