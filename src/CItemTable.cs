/*
 * Item rows parsed from text, keyed by id; CMainPlayer looks up item types and parts here.
 */
using UnityEngine;
using System.Collections.Generic;

public class CItemTable
{
	public Dictionary<int, ItemTableEntry> m_mapEntry = new Dictionary<int, ItemTableEntry>();

	public void ParseText(string text)
	{
		foreach (ItemTableEntry entry in CommonData.ParseRows<ItemTableEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
