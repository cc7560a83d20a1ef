/*
 * Holds what one store slot shows: its ids and kinds, display text kept as strings, an icon
 * texture, state flags and parameter lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CShowcaseEntry
{
	public int m_iStoreID;
	public int m_iItemID;
	public int m_iType;
	public int m_iPart;
	public int m_iState;
	public int m_iMoneyType;
	public string m_sName = string.Empty;
	public string m_sTip = string.Empty;
	public string m_sIcon = string.Empty;
	/// <summary>
	/// Cost, price, level limit and counts are kept as display strings, not numbers.
	/// </summary>
	public string m_sCost = string.Empty;
	public string m_sNewPrice = string.Empty;
	public string m_sLvLimit = string.Empty;
	public string m_sItemNumber = string.Empty;
	public string m_sItemCount = string.Empty;
	public bool m_bIconCover;
	public bool m_bOwner;
	public bool m_bLocked;
	public bool m_bVisible;
	public Texture m_tIcon;
	/// <summary>
	/// The parameter lists start empty and are filled by whatever builds the entry.
	/// </summary>
	public List<string> m_vBaseParams = new List<string>();
	public List<string> m_vParams = new List<string>();
	public List<string> m_vCompare = new List<string>();
	public List<bool> m_vPlus = new List<bool>();
}
