/*
 * Store rows parsed from text, kept both in a map by id and in one list per category, in the
 * text's order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CStoreTable
{
	public Dictionary<int, StoreTableEntry> m_mapEntry = new Dictionary<int, StoreTableEntry>();
	public List<StoreTableEntry> m_vWeapon = new List<StoreTableEntry>();
	public List<StoreTableEntry> m_vArmor = new List<StoreTableEntry>();
	public List<StoreTableEntry> m_vHorse = new List<StoreTableEntry>();
	public List<StoreTableEntry> m_vItem = new List<StoreTableEntry>();
	public List<StoreTableEntry> m_vBank = new List<StoreTableEntry>();

	// An entry's m_iType picks its category: 1 weapon, 2 armour, 3 horse, 4 item, 5 bank.
	public void ParseText(string text)
	{
		foreach (StoreTableEntry entry in CommonData.ParseRows<StoreTableEntry>(text))
		{
			// The map keeps the last row of a repeated id, while the list keeps every row, so a
			// duplicate id appears twice in its category.
			m_mapEntry[entry.m_iID] = entry;
			// Types outside 1 to 5 are only in the map.
			switch (entry.m_iType)
			{
			case 1:
				m_vWeapon.Add(entry);
				break;
			case 2:
				m_vArmor.Add(entry);
				break;
			case 3:
				m_vHorse.Add(entry);
				break;
			case 4:
				m_vItem.Add(entry);
				break;
			case 5:
				m_vBank.Add(entry);
				break;
			}
		}
	}
}
