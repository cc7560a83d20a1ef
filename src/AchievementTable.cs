/*
 * Maps parsed AchievementTableEntry rows by m_iID; AchievementCheck fills it once from the
 * achievement resource, and a repeated id keeps its last row.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementTable
{
	public Dictionary<int, AchievementTableEntry> m_mapEntry = new Dictionary<int, AchievementTableEntry>();

	public void ParseText(string text)
	{
		foreach (AchievementTableEntry entry in CommonData.ParseRows<AchievementTableEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
