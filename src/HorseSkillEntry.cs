/*
 * Holds one horse skill's id, range, hit and rush factors, and sound names.
 */
using UnityEngine;

public class HorseSkillEntry
{
	public int m_iID;
	public float m_fAtkRange;
	public float m_fHitFactor;
	public float m_fRushFactor;
	public string m_sRunSFX;
	public string m_sUniqueSFX;
}
