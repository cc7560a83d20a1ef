/*
 * Skill rows parsed from text, keyed by id; a repeated id keeps the last row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSkillTable
{
	public Dictionary<int, SkillEntry> m_mapEntry = new Dictionary<int, SkillEntry>();

	public void ParseText(string text)
	{
		foreach (SkillEntry entry in CommonData.ParseRows<SkillEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
