using UnityEngine;
using System.Collections.Generic;

public class CPlayerAttrLevelTable
{
	public Dictionary<int, CPlayerAttrLevelEntry> m_mapEntry = new Dictionary<int, CPlayerAttrLevelEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
