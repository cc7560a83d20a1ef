/*
 * One AI state change (AIStateEntry) held with a flag, false until set.
 */
using UnityEngine;

public class AIState
{
	public AIStateEntry m_pAIStateEntry = null;
	public bool m_bDoing = false;
}
