using UnityEngine;
using System.Collections.Generic;

// One AI behaviour: the actions (pose or skill ids) it runs, then its cool-down.
public class AIBehaviorEntry
{
	public int m_iID;
	public List<int> m_vAction = new List<int>();
	public float m_fCDTime;
	public float m_fGoBack;
	public float m_fAttackRangeParam;

	public bool CheckCondition(int hp_rate, float target_distance, bool first)
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
