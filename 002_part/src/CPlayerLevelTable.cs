using UnityEngine;
using System.Collections.Generic;

public class CPlayerLevelTable
{
	public Dictionary<int, CPlayerLevelEntry> m_mapEntry = new Dictionary<int, CPlayerLevelEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
