using UnityEngine;

// The saved game on PlayerPrefs. The ...Unique members are for keys that belong to the device, not to
// the saved game.
public static class MPlayerPrefab
{
	public static void CheckInit()
	{
		throw new System.NotImplementedException("[data]");
	}

	public static int GetInt(string key, int defaultValue)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void SetInt(string key, int value)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static string GetString(string key)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static string GetString(string key, string defaultValue)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void SetString(string key, string value)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static bool HasKey(string key)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DeleteKey(string key)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DeleteAll()
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void Save()
	{
		throw new System.NotImplementedException("[data]");
	}

	public static string GetStringUnique(string key)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static string GetStringUnique(string key, string defaultValue)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void SetIntUnique(string key, int value)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static bool HasKeyUnique(string key)
	{
		throw new System.NotImplementedException("[data]");
	}

	// The saved game as a JSON array of objects, the first holding the int keys.
	public static string GetKeyList()
	{
		throw new System.NotImplementedException("[data]");
	}

	// Writes a list made by GetKeyList back into the prefs.
	public static void LoadGameFromiCloud(string keylist)
	{
		throw new System.NotImplementedException("[data]");
	}
}
