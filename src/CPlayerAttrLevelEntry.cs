/*
 * One row keyed by id, with attack, max HP, penetration and armour values.
 */
using UnityEngine;

public class CPlayerAttrLevelEntry
{
	public int m_iID;
	public int m_iAtk;
	public int m_iMaxHP;
	public int m_iPenetrate;
	public int m_iArmor;
}
