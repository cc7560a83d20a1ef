/*
 * Level rows parsed from text, keyed by level id; CMainPlayer.AddExp stops levelling when the next
 * level has no row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPlayerLevelTable
{
	public Dictionary<int, CPlayerLevelEntry> m_mapEntry = new Dictionary<int, CPlayerLevelEntry>();

	public void ParseText(string text)
	{
		foreach (CPlayerLevelEntry entry in CommonData.ParseRows<CPlayerLevelEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
