using UnityEngine;
using System.Collections.Generic;

// The player's achievements (quests) live in the prefs: "Achievement" + ID holds the progress in
// percent of each achievement given to the player, "AchievementReceived" + ID is set once its reward
// is claimed. The achievements themselves come from Resources/achievement.txt.
public class AchievementCheck
{
	private static AchievementTable m_pTable = null;

	private static AchievementTable Table
	{
		get
		{
			if (m_pTable == null)
			{
				m_pTable = new AchievementTable();
				m_pTable.ParseText(((TextAsset)Resources.Load("achievement", typeof(TextAsset))).text);
			}
			return m_pTable;
		}
	}

	private static List<int> _SortedIDs()
	{
		List<int> ids = new List<int>(Table.m_mapEntry.Keys);
		ids.Sort();
		return ids;
	}

	// Fills vAll with the player's current achievements, and vComplete (when given) with the
	// completed ones (progress 100 or more), in ID order.
	public static void LoadAchievementFromPlayerPrefs(List<AchievementTableEntry> vAll, List<AchievementTableEntry> vComplete)
	{
		foreach (int id in _SortedIDs())
		{
			string Sig = "Achievement" + id;
			if (!MPlayerPrefab.HasKey(Sig))
				continue;
			AchievementTableEntry entry = Table.m_mapEntry[id];
			vAll.Add(entry);
			if (vComplete != null && MPlayerPrefab.GetInt(Sig, 0) >= 100)
				vComplete.Add(entry);
		}
	}

	// Starts the achievements over for a player of that level: every progress and claim is dropped,
	// and the achievements given from that level or below start again at 0.
	public static void ReassignQuest(int iLevel)
	{
		foreach (int id in _SortedIDs())
		{
			MPlayerPrefab.DeleteKey("AchievementReceived" + id);
			MPlayerPrefab.DeleteKey("Achievement" + id);
			if (Table.m_mapEntry[id].m_iLevel <= iLevel)
				MPlayerPrefab.SetInt("Achievement" + id, 0);
		}
	}
}
