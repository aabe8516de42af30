using UnityEngine;

// Preferencias del juego, guardadas a traves de PlayerPrefs

public class PlayerPrefsCustom
{
	public static string GetString (string key, string defaultValue)
	{
		// Returns defaultValue when the key was never set.
		return PlayerPrefs.GetString (key, defaultValue);
	}

	public static void SetString (string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}
}
