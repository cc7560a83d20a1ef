/*
 * An item's row: kind, part, model, icon and sound names, and the stats it grants.
 */
using UnityEngine;

public class ItemTableEntry
{
	public int m_iID;
	public int m_iType;
	/// <summary>
	/// The battle shop's tab for consumables; for a weapon, its weapon type
	/// (GlobeVar.WEAPON_TYPE_*).
	/// </summary>
	public int m_iPartID;
	public int m_iNameID;
	public string m_sModelName;
	public string m_sIcon;
	public string m_sShopSFX;
	public string m_sSFX1;
	public string m_sSFX2;
	public string m_sSFX3;
	public string m_sSFX4;
	public string m_sSFX5;
	public string m_sSFX6;
	public int m_iMaxHP;
	public int m_iAtk;
	public int m_iDef;
	public int m_iPenetrate;
	public int m_iArmor;
	public int m_iMoveSpeed;
	public int m_iAtkSpeed;
	public int m_iAngryCharge;
	public int m_iKnightCharge;
	public int m_iMusoSkillID;
}
