/*
 * Maps parsed AISummonEntry rows by m_iID; with a repeated id the last row wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class AISummonTable
{
	public Dictionary<int, AISummonEntry> m_mapEntry = new Dictionary<int, AISummonEntry>();

	public void ParseText(string text)
	{
		foreach (AISummonEntry entry in CommonData.ParseRows<AISummonEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
