/*
 * Static helpers over PlayerPrefs: read an int with a default, or store an int and save.
 */
using UnityEngine;

public class PlayerUtils
{
	public PlayerUtils()
	{
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
