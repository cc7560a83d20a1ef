/*
 * One summon row, kept by m_iID in AISummonTable.
 */
using UnityEngine;

public class AISummonEntry
{
	public int m_iID;
	public int m_iMonsterID;
	public int m_iMonsterAI;
	public int m_iNumber;
	public float m_fTime;
	public bool m_bInside;
}
