using UnityEngine;

// The store for the app type, the purchase flags and the licence cache, kept apart from the profile data.
public static class PlayerPrefsExt {

	public enum BOOL_EXT { FALSE = 0, TRUE = 1 }

	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	public static void Save() { PlayerPrefs.Save(); }
}
