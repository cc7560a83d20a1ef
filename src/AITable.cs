/*
 * Maps parsed AIEntry rows by m_iID; a repeated id keeps its last row.
 */
using UnityEngine;
using System.Collections.Generic;

public class AITable
{
	public Dictionary<int, AIEntry> m_mapEntry = new Dictionary<int, AIEntry>();

	public void ParseText(string text)
	{
		foreach (AIEntry entry in CommonData.ParseRows<AIEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
