using UnityEngine;
using System.Collections.Generic;

// One AI: the behaviours it picks from, its state changes, its summon and its wait time.
public class AIEntry
{
	public int m_iID;
	public List<int> m_vBehavior = new List<int>();
	public List<int> m_vAIStateID = new List<int>();
	public int m_iSummonID;
	public float m_fWaitTime;
}
