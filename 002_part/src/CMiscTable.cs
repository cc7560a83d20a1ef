using UnityEngine;
using System.Collections.Generic;

public class CMiscTable
{
	public Dictionary<int, CMiscEntry> m_mapEntry = new Dictionary<int, CMiscEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
