using UnityEngine;

// Client of the game server: each request's reply reaches its callback on a later frame.
public static class K1DBRequest
{
	public delegate void ResultCallback(DBResultSet rs);

	public static bool IsPvpDataDirty = false;

	public static void Login()
	{
		throw new System.NotImplementedException("[data]");
	}

	// The sign-in stand-in's state.
	public static bool IsLoggedInGameCenter
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool IsLoggedInK1Server
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static void QueryServerAction(ResultCallback callback)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void GetPvpPlayer(ResultCallback callback)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void GetPvpList(ResultCallback callback)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void UpdatePvpPlayer(CMainPlayer player)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void UpdatePvpChallenge()
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void ReceivePvpReward(System.Action<bool> callback)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void BackupSaveData(string id, string keylist, ResultCallback callback)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void BackupLoadData(string id, ResultCallback callback)
	{
		throw new System.NotImplementedException("[data]");
	}
}
