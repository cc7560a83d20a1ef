/*
 * A store table row; sorting orders rows by m_iID only.
 */
using UnityEngine;

public class StoreTableEntry : System.IComparable<StoreTableEntry>
{
	public int m_iID;
	public int m_iItemID;
	public int m_iType;
	public int m_iPartID;
	public int m_iEnable;
	public int m_iLvLimit;
	public int m_iMoneyType;
	public int m_iNums;
	public int m_iState;
	public float m_fCost;

	// Store lists run in id order.
	public int CompareTo(StoreTableEntry other)
	{
		// Rows with equal ids compare as equal; a null other throws.
		return m_iID.CompareTo(other.m_iID);
	}
}
