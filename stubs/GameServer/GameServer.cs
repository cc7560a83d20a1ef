// Stand-in for the game's online server (K1 server): server-action rows, PvP players, lists, rewards and backups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

// Seeded from GameServerSeed.json beside this file; each request answers at once with a DBResultSet,
// in the column orders the game reads. Days (free attempts, the daily claim, yesterday's kills) follow
// the server's own clock.
public static class GameServer
{
	class CAction
	{
		public int m_iID;
		public string m_sStartDate, m_sEndDate, m_sStartTime, m_sEndTime;
		public double[] m_fBonus = new double[12];		// camelot, arena, arena02, pvp: silver, exp, fp each
	}

	class CReward
	{
		public string m_sName;		// JSON: the name by language
		public int m_iTopPercent;	// the tier holds daily ranks within this top percentage
		public int m_iGem, m_iHonor, m_iSilver;
	}

	class CPlayer
	{
		public string m_sID, m_sName;
		public int m_iLevel;
		public int[] m_iEquipID = new int[8];
		public int m_iOnslaught = 1, m_iWave = 1;
		public int m_iKills, m_iPastKills, m_iFree;
		public int m_iDayStartKills;
		public DateTime m_Day;
		public DateTime m_ClaimedDay;
	}

	// The server's clock: the real clock unless a run sets its own time.
	public static DateTime? ServerTime;

	static List<CAction> m_vAction;
	static List<CReward> m_vReward;
	static List<CPlayer> m_vPlayer;
	static Dictionary<string, string> m_mapBackup;
	static int m_iFreePerDay;

	static GameServer()
	{
		Load();
	}

	static DateTime Now
	{
		get
		{
			return ServerTime ?? DateTime.Now;
		}
	}

	// (Re)starts the server from its seed file: every change since is dropped.
	public static void Load()
	{
		Dictionary<string, object> seed = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(SeedPath()));
		m_iFreePerDay = Int(seed["free_per_day"]);
		m_vAction = new List<CAction>();
		foreach (Dictionary<string, object> a in (List<object>)seed["actions"])
		{
			CAction action = new CAction { m_iID = Int(a["id"]), m_sStartDate = (string)a["start_date"], m_sEndDate = (string)a["end_date"],
				m_sStartTime = (string)a["start_time"], m_sEndTime = (string)a["end_time"] };
			string[] keys = { "camelot", "arena", "arena02", "pvp" };
			for (int i = 0; i < keys.Length; i++)
			{
				List<object> bonus = (List<object>)a[keys[i]];
				for (int j = 0; j < 3; j++)
					action.m_fBonus[i * 3 + j] = Convert.ToDouble(bonus[j], CultureInfo.InvariantCulture);
			}
			m_vAction.Add(action);
		}
		m_vReward = new List<CReward>();
		foreach (Dictionary<string, object> r in (List<object>)seed["rewards"])
		{
			m_vReward.Add(new CReward { m_sName = LitJson.JsonMapper.ToJson(r["name"]), m_iTopPercent = Int(r["top_percent"]),
				m_iGem = Int(r["gem"]), m_iHonor = Int(r["honor"]), m_iSilver = Int(r["silver"]) });
		}
		m_vPlayer = new List<CPlayer>();
		foreach (Dictionary<string, object> p in (List<object>)seed["players"])
		{
			CPlayer player = new CPlayer { m_sID = (string)p["id"], m_sName = (string)p["name"], m_iLevel = Int(p["level"]),
				m_iOnslaught = Int(p["onslaught"]), m_iWave = Int(p["wave"]), m_iKills = Int(p["kills"]),
				m_iPastKills = Int(p["past_kills"]), m_iFree = Int(p["free"]), m_Day = DateTime.MinValue, m_ClaimedDay = DateTime.MinValue };
			player.m_iDayStartKills = player.m_iKills;
			List<object> equip = (List<object>)p["equip"];
			for (int i = 0; i < player.m_iEquipID.Length; i++)
				player.m_iEquipID[i] = Int(equip[i]);
			m_vPlayer.Add(player);
		}
		m_mapBackup = new Dictionary<string, string>();
	}

	// The account signs in to the server: one row (account id), none without an id.
	public static DBResultSet Login(string sPlayerID)
	{
		DBResultSet rs = new DBResultSet();
		rs.AddResult(1);
		if (!string.IsNullOrEmpty(sPlayerID))
			rs.AddRow(sPlayerID);
		return rs;
	}

	// Every action row: id, start date, end date, start time, end time, camelot silver/exp/fp,
	// arena silver/exp/fp, arena02 silver/exp/fp, the server's day, the server's time, pvp silver/exp/fp.
	public static DBResultSet QueryServerAction()
	{
		DateTime now = Now;
		DBResultSet rs = new DBResultSet();
		rs.AddResult(19);
		foreach (CAction a in m_vAction)
		{
			object[] row = new object[19];
			row[0] = a.m_iID;
			row[1] = a.m_sStartDate;
			row[2] = a.m_sEndDate;
			row[3] = a.m_sStartTime;
			row[4] = a.m_sEndTime;
			for (int i = 0; i < 9; i++)
				row[5 + i] = a.m_fBonus[i];
			row[14] = now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			row[15] = now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			for (int i = 0; i < 3; i++)
				row[16 + i] = a.m_fBonus[9 + i];
			rs.AddRow(row);
		}
		return rs;
	}

	// Adds or updates the player's PvP row.
	public static void UpdatePvpPlayer(string sUID, string sName, int iLevel, int[] iEquipID, int iKills)
	{
		CPlayer player = FindPlayer(sUID);
		if (player == null)
		{
			player = new CPlayer { m_sID = sUID, m_iFree = m_iFreePerDay, m_Day = Now.Date, m_ClaimedDay = DateTime.MinValue, m_iDayStartKills = iKills };
			m_vPlayer.Add(player);
		}
		player.m_sName = sName;
		player.m_iLevel = iLevel;
		player.m_iEquipID = (int[])iEquipID.Clone();
		player.m_iKills = iKills;
	}

	// The player's row (see PlayerRow); none for an unknown player.
	public static DBResultSet GetPvpPlayer(string sUID)
	{
		DBResultSet rs = new DBResultSet();
		rs.AddResult(17);
		CPlayer player = FindPlayer(sUID);
		if (player != null)
			rs.AddRow(PlayerRow(player));
		return rs;
	}

	// Four result sets: the ten others nearest the player's rank (by rank), the top ten others,
	// the reward tiers (name JSON, gem, honor, silver), and one row: the player's reward tier
	// (1-based, 0 for none), players ranked yesterday, all players, the player's kills yesterday,
	// the player's rank yesterday (0 when unranked).
	public static DBResultSet GetPvpList(string sUID)
	{
		List<CPlayer> ranked = Ranked();
		CPlayer me = FindPlayer(sUID);
		List<CPlayer> others = ranked.Where(p => p != me).ToList();
		int myRank = me == null ? ranked.Count + 1 : ranked.IndexOf(me) + 1;

		DBResultSet rs = new DBResultSet();
		rs.AddResult(17);
		foreach (CPlayer p in others.OrderBy(p => Math.Abs(ranked.IndexOf(p) + 1 - myRank)).Take(10).OrderBy(p => ranked.IndexOf(p)))
			rs.AddRow(PlayerRow(p));
		rs.AddResult(17);
		foreach (CPlayer p in others.Take(10))
			rs.AddRow(PlayerRow(p));
		rs.AddResult(4);
		foreach (CReward r in m_vReward)
			rs.AddRow(r.m_sName, r.m_iGem, r.m_iHonor, r.m_iSilver);
		rs.AddResult(5);
		List<CPlayer> daily = DailyRanked();
		int dailyRank = daily.IndexOf(me) + 1;
		rs.AddRow(RewardTier(me), daily.Count, ranked.Count, me == null ? 0 : me.m_iPastKills, dailyRank);
		return rs;
	}

	// A challenge takes one of today's free attempts; past zero it goes negative.
	public static void UpdatePvpChallenge(string sUID)
	{
		CPlayer player = FindPlayer(sUID);
		if (player == null)
			return;
		NewDay(player);
		player.m_iFree--;
	}

	// Claims today's reward of the player's tier; false without a tier or when already claimed today.
	public static bool ReceivePvpReward(string sUID)
	{
		CPlayer player = FindPlayer(sUID);
		if (player == null || RewardTier(player) == 0 || player.m_ClaimedDay == Now.Date)
			return false;
		player.m_ClaimedDay = Now.Date;
		return true;
	}

	// Keeps the saved game under the account id; one row echoing id and key list.
	public static DBResultSet BackupSaveData(string sID, string sKeylist)
	{
		m_mapBackup[sID] = sKeylist;
		DBResultSet rs = new DBResultSet();
		rs.AddResult(2);
		rs.AddRow(sID, sKeylist);
		return rs;
	}

	// One row: account id, key list, picture path (none is ever sent, so empty); no row without a backup.
	public static DBResultSet BackupLoadData(string sID)
	{
		DBResultSet rs = new DBResultSet();
		rs.AddResult(3);
		string keylist;
		if (m_mapBackup.TryGetValue(sID, out keylist))
			rs.AddRow(sID, keylist, string.Empty);
		return rs;
	}

	// id, name, level, eight equipment ids, onslaught, wave, kills, rank, free attempts left today,
	// claimed today (1) or not (0).
	static object[] PlayerRow(CPlayer p)
	{
		NewDay(p);
		List<object> row = new List<object> { p.m_sID, p.m_sName, p.m_iLevel };
		foreach (int id in p.m_iEquipID)
			row.Add(id);
		row.Add(p.m_iOnslaught);
		row.Add(p.m_iWave);
		row.Add(p.m_iKills);
		row.Add(Ranked().IndexOf(p) + 1);
		row.Add(p.m_iFree);
		row.Add(p.m_ClaimedDay == Now.Date ? 1 : 0);
		return row.ToArray();
	}

	// By kills, then level, then id.
	static List<CPlayer> Ranked()
	{
		return m_vPlayer.OrderByDescending(p => p.m_iKills).ThenByDescending(p => p.m_iLevel).ThenBy(p => p.m_sID, StringComparer.Ordinal).ToList();
	}

	// The players with kills yesterday, by those kills.
	static List<CPlayer> DailyRanked()
	{
		foreach (CPlayer p in m_vPlayer)
			NewDay(p);
		return m_vPlayer.Where(p => p.m_iPastKills > 0).OrderByDescending(p => p.m_iPastKills).ThenBy(p => p.m_sID, StringComparer.Ordinal).ToList();
	}

	// 1-based tier of the player's daily rank percentage; 0 when unranked or past every tier.
	static int RewardTier(CPlayer player)
	{
		List<CPlayer> daily = DailyRanked();
		int rank = daily.IndexOf(player) + 1;
		if (rank == 0)
			return 0;
		int percent = Math.Max(1, 100 * rank / daily.Count);
		for (int i = 0; i < m_vReward.Count; i++)
		{
			if (percent <= m_vReward[i].m_iTopPercent)
				return i + 1;
		}
		return 0;
	}

	// On the first request of a server day: yesterday's kills are counted, the free attempts refilled.
	// A seeded player's figures are those of the first day the server sees.
	static void NewDay(CPlayer p)
	{
		DateTime today = Now.Date;
		if (p.m_Day == DateTime.MinValue)
			p.m_Day = today;
		if (p.m_Day == today)
			return;
		p.m_iPastKills = p.m_Day == today.AddDays(-1) ? p.m_iKills - p.m_iDayStartKills : 0;
		p.m_iDayStartKills = p.m_iKills;
		p.m_iFree = m_iFreePerDay;
		p.m_Day = today;
	}

	static CPlayer FindPlayer(string sUID)
	{
		return m_vPlayer.FirstOrDefault(p => p.m_sID == sUID);
	}

	static int Int(object value)
	{
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	// stubs/GameServer/GameServerSeed.json, found upwards from the current or the program's folder.
	static string SeedPath()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string file = Path.Combine(d.FullName, "stubs", "GameServer", "GameServerSeed.json");
				if (File.Exists(file))
					return file;
			}
		}
		throw new FileNotFoundException("stubs/GameServer/GameServerSeed.json");
	}
}
