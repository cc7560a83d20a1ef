using UnityEngine;

public class CMiscEntry
{
	public int m_iID;
	// Indexed from 1 by the callers.
	public int[] m_Params;
}
