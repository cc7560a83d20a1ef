using UnityEngine;
using System.Collections.Generic;

public class CPoseTable
{
	public Dictionary<int, CPoseEntry> m_mapEntry = new Dictionary<int, CPoseEntry>();

	public string GetPoseName(int pose_id, int weapon_type)
	{
		throw new System.NotImplementedException("[data]");
	}

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
