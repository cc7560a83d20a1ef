/*
 * Maps parsed AIStateEntry rows by m_iID; a repeated id keeps its last row.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIStateTable
{
	public Dictionary<int, AIStateEntry> m_mapEntry = new Dictionary<int, AIStateEntry>();

	public void ParseText(string text)
	{
		foreach (AIStateEntry entry in CommonData.ParseRows<AIStateEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
