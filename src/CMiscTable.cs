/*
 * Misc rows parsed from text, keyed by id; a repeated id keeps the last row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CMiscTable
{
	public Dictionary<int, CMiscEntry> m_mapEntry = new Dictionary<int, CMiscEntry>();

	public void ParseText(string text)
	{
		foreach (CMiscEntry entry in CommonData.ParseRows<CMiscEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
