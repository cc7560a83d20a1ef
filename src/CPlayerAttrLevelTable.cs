/*
 * Attribute-level rows parsed from text, keyed by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPlayerAttrLevelTable
{
	public Dictionary<int, CPlayerAttrLevelEntry> m_mapEntry = new Dictionary<int, CPlayerAttrLevelEntry>();

	public void ParseText(string text)
	{
		// Each parsed row replaces any earlier row with the same id.
		foreach (CPlayerAttrLevelEntry entry in CommonData.ParseRows<CPlayerAttrLevelEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
