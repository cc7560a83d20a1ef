/*
 * Item name rows parsed from text, keyed by each row's id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CItemNameTable
{
	public Dictionary<int, ItemNameTableEntry> m_mapEntry = new Dictionary<int, ItemNameTableEntry>();

	public void ParseText(string text)
	{
		// Duplicate ids keep the last row parsed.
		foreach (ItemNameTableEntry entry in CommonData.ParseRows<ItemNameTableEntry>(text))
			m_mapEntry[entry.m_iID] = entry;
	}
}
