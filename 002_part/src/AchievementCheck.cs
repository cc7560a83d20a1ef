using UnityEngine;
using System.Collections.Generic;

public class AchievementCheck
{
	// Fills vAll with the player's current achievements, and vComplete (when given) with the
	// completed ones.
	public static void LoadAchievementFromPlayerPrefs(List<AchievementTableEntry> vAll, List<AchievementTableEntry> vComplete)
	{
		throw new System.NotImplementedException("[menus]");
	}

	public static void ReassignQuest(int iLevel)
	{
		throw new System.NotImplementedException("[menus]");
	}
}
