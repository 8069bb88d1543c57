using System;

/// <summary>
/// Bools, longs and int arrays on top of the game's PlayerPrefs, so every key written here is
/// tracked for save/load. A long is kept as two ints, key_lowBits and key_highBits.
/// </summary>
public static class PlayerPrefsX {

	public static bool GetBool(string key, bool defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static long GetLong(string key, long defaultValue = 0L) {
		if (!PlayerPrefs.HasKey(key + "_lowBits") || !PlayerPrefs.HasKey(key + "_highBits")) {
			return defaultValue;
		}
		uint low = (uint)PlayerPrefs.GetInt(key + "_lowBits");
		long high = PlayerPrefs.GetInt(key + "_highBits");
		return (high << 32) | low;
	}

	public static void SetLong(string key, long value) {
		PlayerPrefs.SetInt(key + "_lowBits", (int)(value & 0xFFFFFFFF));
		PlayerPrefs.SetInt(key + "_highBits", (int)(value >> 32));
	}

	/// <summary>
	/// The array is one comma-separated string; a missing or empty key gives an empty array.
	/// </summary>
	public static int[] GetIntArray(string key) {
		string value = PlayerPrefs.GetString(key, "");
		if (value == "") {
			return new int[0];
		}
		return Array.ConvertAll(value.Split(','), int.Parse);
	}

	public static void SetIntArray(string key, int[] value) {
		PlayerPrefs.SetString(key, string.Join(",", value));
	}
}
