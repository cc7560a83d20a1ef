/*
 * An item's display name and tip; the shop looks it up by item id.
 */
using UnityEngine;

public class ItemNameTableEntry
{
	public int m_iID;
	public string m_sName;
	public string m_sTip;
}
