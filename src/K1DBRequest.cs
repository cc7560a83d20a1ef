using UnityEngine;
using System.Collections.Generic;

// Client of the game server: each request's reply reaches its callback on a later frame.
public static class K1DBRequest
{
	public delegate void ResultCallback(DBResultSet rs);

	// Set by the PvP page when the player's PvP data changed; the next UpdatePvpPlayer sends it.
	public static bool IsPvpDataDirty = false;

	static bool m_bLoggedInK1Server = false;
	static string m_sSentPvpPlayer = null;
	static CReplies m_pReplies = null;

	// Kept across scenes; hands each reply to its callback on a frame after the one that asked.
	class CReplies : MonoBehaviour
	{
		public List<KeyValuePair<float, System.Action>> m_vPending = new List<KeyValuePair<float, System.Action>>();

		void Update()
		{
			List<KeyValuePair<float, System.Action>> due = m_vPending.FindAll(r => r.Key < Time.realtimeSinceStartup);
			m_vPending.RemoveAll(r => r.Key < Time.realtimeSinceStartup);
			foreach (KeyValuePair<float, System.Action> reply in due)
				reply.Value();
		}
	}

	static void Reply(System.Action deliver)
	{
		if (m_pReplies == null)
		{
			GameObject go = new GameObject("K1DBRequest");
			Object.DontDestroyOnLoad(go);
			m_pReplies = go.AddComponent<CReplies>();
		}
		m_pReplies.m_vPending.Add(new KeyValuePair<float, System.Action>(Time.realtimeSinceStartup, deliver));
	}

	// While the device is offline (DBCommon) no request reaches the game server: each answers as a failed one.
	static T Send<T>(System.Func<T> request, T failed)
	{
		return DBCommon.IsConnectedToInternet ? request() : failed;
	}

	static string PvpUID
	{
		get
		{
			return MPlayerPrefab.GetString("PvP_UID", string.Empty);
		}
	}

	// Logs the signed-in account (CurrentPlayer) in to the game server; IsLoggedInK1Server turns true with the reply.
	public static void Login()
	{
		DBResultSet rs = Send(() => GameServer.Login(MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty)), new DBResultSet());
		Reply(delegate() {
			m_bLoggedInK1Server = rs.FetchRow();
		});
	}

	// The sign-in stand-in's state.
	public static bool IsLoggedInGameCenter
	{
		get
		{
			return IGameCenter.Instance.m_bLoggedIn || IFacebook.Instance.m_bLoggedIn;
		}
	}

	public static bool IsLoggedInK1Server
	{
		get
		{
			return m_bLoggedInK1Server;
		}
	}

	public static void QueryServerAction(ResultCallback callback)
	{
		DBResultSet rs = Send(() => GameServer.QueryServerAction(), new DBResultSet());
		Reply(delegate() {
			callback(rs);
		});
	}

	public static void GetPvpPlayer(ResultCallback callback)
	{
		DBResultSet rs = Send(() => GameServer.GetPvpPlayer(PvpUID), new DBResultSet());
		Reply(delegate() {
			callback(rs);
		});
	}

	public static void GetPvpList(ResultCallback callback)
	{
		DBResultSet rs = Send(() => GameServer.GetPvpList(PvpUID), new DBResultSet());
		Reply(delegate() {
			callback(rs);
		});
	}

	// Sends the player's PvP name, level, gear and kill record, when they changed or IsPvpDataDirty is set;
	// never without a PvP id and name.
	public static void UpdatePvpPlayer(CMainPlayer player)
	{
		string uid = PvpUID;
		string name = MPlayerPrefab.GetString("PvP_Name", string.Empty);
		if (uid == string.Empty || name.Trim() == string.Empty)
			return;
		int level = player.m_Attr[GlobeVar.PAR_LV];
		int kills = MPlayerPrefab.GetInt("Record_PvP_Kill", 0);
		string sent = uid + "|" + name + "|" + level + "|" + string.Join(",", player.m_iEquipID) + "|" + kills;
		if (!IsPvpDataDirty && sent == m_sSentPvpPlayer)
			return;
		if (!Send(() => { GameServer.UpdatePvpPlayer(uid, name, level, player.m_iEquipID, kills); return true; }, false))
			return;
		m_sSentPvpPlayer = sent;
		IsPvpDataDirty = false;
	}

	// A challenge takes one of today's free attempts.
	public static void UpdatePvpChallenge()
	{
		Send(() => { GameServer.UpdatePvpChallenge(PvpUID); return true; }, false);
	}

	// Claims today's PvP reward; the callback gets whether the server granted it.
	public static void ReceivePvpReward(System.Action<bool> callback)
	{
		bool granted = Send(() => GameServer.ReceivePvpReward(PvpUID), false);
		Reply(delegate() {
			callback(granted);
		});
	}

	public static void BackupSaveData(string id, string keylist, ResultCallback callback)
	{
		DBResultSet rs = Send(() => GameServer.BackupSaveData(id, keylist), new DBResultSet());
		Reply(delegate() {
			callback(rs);
		});
	}

	public static void BackupLoadData(string id, ResultCallback callback)
	{
		DBResultSet rs = Send(() => GameServer.BackupLoadData(id), new DBResultSet());
		Reply(delegate() {
			callback(rs);
		});
	}
}
