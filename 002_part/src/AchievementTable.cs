using UnityEngine;
using System.Collections.Generic;

public class AchievementTable
{
	public Dictionary<int, AchievementTableEntry> m_mapEntry = new Dictionary<int, AchievementTableEntry>();
}
