// Stand-in for CryptoPlayerPrefs, the outside code that stores PlayerPrefs values: here they are
// stored through PlayerPrefs as they are.
using UnityEngine;

public static class CryptoPlayerPrefs {
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static void Save() { PlayerPrefs.Save(); }
}
