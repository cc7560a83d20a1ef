using UnityEngine;
using System.Collections.Generic;

public class CPoseTable
{
	public Dictionary<int, CPoseEntry> m_mapEntry = new Dictionary<int, CPoseEntry>();

	// The clip name of a pose played with a weapon type; empty when the table has none.
	public string GetPoseName(int pose_id, int weapon_type)
	{
		foreach (CPoseEntry entry in m_mapEntry.Values)
		{
			if (entry.m_iPoseID == pose_id && entry.m_iWeaponType == weapon_type)
				return entry.m_sPoseName;
		}
		return string.Empty;
	}

	public void ParseText(string text)
	{
		foreach (CPoseEntry entry in CommonData.ParseRows<CPoseEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
