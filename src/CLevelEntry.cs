using UnityEngine;

// One group of a level's wave (Resources/level): m_iNumber monsters of m_iMonsterID, or the PvP enemy of saved slot
// m_iPvpSlot, each with AI m_iAI.
public class CLevelEntry
{
	public int m_iLevel;
	public int m_iWave;
	public int m_iMonsterID;
	public int m_iPvpSlot;
	public int m_iAI;
	public int m_iNumber;
}
