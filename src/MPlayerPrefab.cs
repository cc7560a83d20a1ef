using UnityEngine;
using System.Collections.Generic;
using LitJson;

// The saved game on PlayerPrefs. Every key set here is listed in the prefs (SaveKeys_Int,
// SaveKeys_String), so the saved game can be listed, backed up and wiped as a whole. The ...Unique
// members are for keys that belong to the device, not to the saved game: they go straight to
// PlayerPrefs and stay off the lists.
public static class MPlayerPrefab
{
	private const string INT_KEYS = "SaveKeys_Int";
	private const string STRING_KEYS = "SaveKeys_String";
	private const string BACKUP_TIME = "BackupTime";

	// Keeps the key lists in step with the prefs: names whose key is gone are dropped.
	public static void CheckInit()
	{
		foreach (string list in new string[] { INT_KEYS, STRING_KEYS })
		{
			List<string> keys = _GetKeys(list);
			keys.RemoveAll(delegate(string key) { return !PlayerPrefs.HasKey(key); });
			_SetKeys(list, keys);
		}
	}

	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		_AddKey(INT_KEYS, key);
		_RemoveKey(STRING_KEYS, key);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		// The time of the last backup tells of the device's backups, not of the game they hold.
		if (key == BACKUP_TIME)
			return;
		_AddKey(STRING_KEYS, key);
		_RemoveKey(INT_KEYS, key);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
		_RemoveKey(INT_KEYS, key);
		_RemoveKey(STRING_KEYS, key);
	}

	// Wipes the saved game; the device's keys stay.
	public static void DeleteAll()
	{
		foreach (string list in new string[] { INT_KEYS, STRING_KEYS })
		{
			foreach (string key in _GetKeys(list))
				PlayerPrefs.DeleteKey(key);
			PlayerPrefs.DeleteKey(list);
		}
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	public static string GetStringUnique(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static string GetStringUnique(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetStringUnique(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void SetIntUnique(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static bool HasKeyUnique(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	// The saved game as a JSON array of two objects: the int keys, then the string keys, each in key
	// order.
	public static string GetKeyList()
	{
		JsonWriter writer = new JsonWriter();
		writer.WriteArrayStart();
		writer.WriteObjectStart();
		foreach (string key in _SortedKeys(INT_KEYS))
		{
			writer.WritePropertyName(key);
			writer.Write(PlayerPrefs.GetInt(key, 0));
		}
		writer.WriteObjectEnd();
		writer.WriteObjectStart();
		foreach (string key in _SortedKeys(STRING_KEYS))
		{
			writer.WritePropertyName(key);
			writer.Write(PlayerPrefs.GetString(key, string.Empty));
		}
		writer.WriteObjectEnd();
		writer.WriteArrayEnd();
		return writer.ToString();
	}

	// Replaces the saved game with a list made by GetKeyList and saves the prefs.
	public static void LoadGameFromiCloud(string keylist)
	{
		JsonData data = JsonMapper.ToObject(keylist);
		DeleteAll();
		if (data.Count > 0)
		{
			foreach (string key in data[0].Keys)
			{
				JsonData value = data[0][key];
				SetInt(key, value.IsLong ? (int)(long)value : (int)value);
			}
		}
		if (data.Count > 1)
		{
			foreach (string key in data[1].Keys)
				SetString(key, (string)data[1][key]);
		}
		Save();
	}

	private static List<string> _GetKeys(string list)
	{
		List<string> keys = new List<string>();
		foreach (string key in PlayerPrefs.GetString(list, string.Empty).Split('\n'))
		{
			if (key.Length > 0)
				keys.Add(key);
		}
		return keys;
	}

	private static void _SetKeys(string list, List<string> keys)
	{
		PlayerPrefs.SetString(list, string.Join("\n", keys.ToArray()));
	}

	private static List<string> _SortedKeys(string list)
	{
		List<string> keys = _GetKeys(list);
		keys.Sort(System.StringComparer.Ordinal);
		return keys;
	}

	private static void _AddKey(string list, string key)
	{
		List<string> keys = _GetKeys(list);
		if (!keys.Contains(key))
		{
			keys.Add(key);
			_SetKeys(list, keys);
		}
	}

	private static void _RemoveKey(string list, string key)
	{
		List<string> keys = _GetKeys(list);
		if (keys.Remove(key))
			_SetKeys(list, keys);
	}
}
