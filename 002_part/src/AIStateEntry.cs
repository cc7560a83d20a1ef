using UnityEngine;

// One AI state change: while its condition holds, attribute m_iAttr is scaled by m_iParam / 10000.
public class AIStateEntry
{
	public int m_iID;
	public int m_iAttr;
	public int m_iParam;
	public bool m_bEffect;

	public bool CheckCondition(int hp_rate, float target_distance)
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
