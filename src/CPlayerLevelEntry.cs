/*
 * One level row keyed by id, with max HP, attack and a long experience value.
 */
using UnityEngine;

public class CPlayerLevelEntry
{
	public int m_iID;
	public int m_iMaxHP;
	public int m_iAtk;
	public long m_lExp;
}
