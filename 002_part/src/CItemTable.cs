using UnityEngine;
using System.Collections.Generic;

public class CItemTable
{
	public Dictionary<int, ItemTableEntry> m_mapEntry = new Dictionary<int, ItemTableEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
