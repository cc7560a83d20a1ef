using UnityEngine;

// One AI state change: while the character's HP rate (percent) and its target's distance are within the entry's
// ranges, attribute m_iAttr (2 attack speed, 4 move speed) is scaled by m_iParam / 10000; m_bEffect shows it.
public class AIStateEntry
{
	public int m_iID;
	public int m_iAttr;
	public int m_iParam;
	public bool m_bEffect;
	public int m_iHPRateMin;
	public int m_iHPRateMax;
	public float m_fDistanceMin;
	public float m_fDistanceMax;

	public bool CheckCondition(int hp_rate, float target_distance)
	{
		return hp_rate >= m_iHPRateMin && hp_rate <= m_iHPRateMax && target_distance >= m_fDistanceMin && target_distance <= m_fDistanceMax;
	}
}
