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

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
