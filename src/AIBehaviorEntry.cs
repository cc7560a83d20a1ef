using UnityEngine;
using System.Collections.Generic;

// One AI behaviour: the actions (pose or skill ids) it runs, then its cool-down. It may be picked while the
// character's HP rate (percent) and its target's distance are within the entry's ranges; a m_bFirst one only as
// the first pick.
public class AIBehaviorEntry
{
	public int m_iID;
	public List<int> m_vAction = new List<int>();
	public float m_fCDTime;
	public float m_fGoBack;
	public float m_fAttackRangeParam;
	public int m_iHPRateMin;
	public int m_iHPRateMax;
	public float m_fDistanceMin;
	public float m_fDistanceMax;
	public bool m_bFirst;

	public bool CheckCondition(int hp_rate, float target_distance, bool first)
	{
		return (first || !m_bFirst) && hp_rate >= m_iHPRateMin && hp_rate <= m_iHPRateMax
			&& target_distance >= m_fDistanceMin && target_distance <= m_fDistanceMax;
	}
}
