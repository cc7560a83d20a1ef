// Stand-in for the native bridge of the device: system message box and iCloud save/load.
public static class ServerInterface
{
	public static void MessageBox(string title, string message)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void iCloudSaveGame(string keylist)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void iCloudLoadGame()
	{
		throw new System.NotImplementedException("[data]");
	}
}
