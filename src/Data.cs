/*
 * Stores integers by key in PlayerPrefs; a key never saved reads as the given default.
 */
using UnityEngine;

public static class Data
{
	public static int LoadInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
