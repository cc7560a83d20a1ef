using UnityEngine;
using System.Collections.Generic;

public class AIBehaviorTable
{
	public Dictionary<int, AIBehaviorEntry> m_mapEntry = new Dictionary<int, AIBehaviorEntry>();

	// The behaviour used when no other passes its condition.
	public AIBehaviorEntry m_pNullAI = null;
}
