using UnityEngine;
using System.Collections.Generic;

public class CItemNameTable
{
	public Dictionary<int, ItemNameTableEntry> m_mapEntry = new Dictionary<int, ItemNameTableEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
