/*
 * Horse skill rows parsed from text, keyed by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CHorseSkillTable
{
	public Dictionary<int, HorseSkillEntry> m_mapEntry = new Dictionary<int, HorseSkillEntry>();

	public void ParseText(string text)
	{
		// A repeated id keeps the last row parsed.
		foreach (HorseSkillEntry entry in CommonData.ParseRows<HorseSkillEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
