// Stand-in for the native bridge of the device: system message box and iCloud save/load.
using System.IO;
using UnityEngine;

public static class ServerInterface
{
	// The iCloud stand-in: the saved game kept in this local file.
	public static string iCloudFilePath = "icloud.json";

	// The system message box: printed, and recorded for the host.
	public static void MessageBox(string title, string message)
	{
		string line = "[MessageBox] " + title + ": " + message;
		EngineHost.Events.Add(line);
		System.Console.WriteLine(line);
	}

	public static void iCloudSaveGame(string keylist)
	{
		File.WriteAllText(iCloudFilePath, keylist);
		Debug.Log("[iCloud] saved the game to " + iCloudFilePath);
	}

	// The saved game comes back into the prefs.
	public static void iCloudLoadGame()
	{
		if (!File.Exists(iCloudFilePath))
		{
			Debug.Log("[iCloud] no saved game in " + iCloudFilePath);
			return;
		}
		MPlayerPrefab.LoadGameFromiCloud(File.ReadAllText(iCloudFilePath));
		Debug.Log("[iCloud] loaded the game from " + iCloudFilePath);
	}
}
