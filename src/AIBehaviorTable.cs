using UnityEngine;
using System.Collections.Generic;

public class AIBehaviorTable
{
	public Dictionary<int, AIBehaviorEntry> m_mapEntry = new Dictionary<int, AIBehaviorEntry>();

	// The behaviour used when no other passes its condition: the entry with id 0.
	public AIBehaviorEntry m_pNullAI = null;

	public void ParseText(string text)
	{
		foreach (AIBehaviorEntry entry in CommonData.ParseRows<AIBehaviorEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
		m_mapEntry.TryGetValue(0, out m_pNullAI);
	}
}
