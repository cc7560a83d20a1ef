using UnityEngine;

// Another player in the battle: the companion (a saved friend) or a PvP enemy (a saved PvpEnemy_* slot).
public class CNPCPlayer : CPlayer
{
	public string m_sName = string.Empty;

	// From the saved keys prefix + key + suffix (Friend_Level, PvpEnemy_WeaponA_5): name, level and gear, bad gear
	// falling back as the main player's does; it enters the fight on foot with full HP.
	public void LoadData(string prefix, string suffix)
	{
		m_sName = MPlayerPrefab.GetString(prefix + "Name" + suffix, string.Empty);
		m_Attr[GlobeVar.PAR_LV] = MPlayerPrefab.GetInt(prefix + "Level" + suffix, 1);
		for (int i = 0; i != m_iEquipID.Length; ++i)
			m_iEquipID[i] = MPlayerPrefab.GetInt(prefix + CCharacterAttr.m_AttrString[(int)CCharacterAttr.ATTR.ATTR_BODY + i] + suffix, 0);
		CheckEquipID();
		m_iCurrentWeapon = m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1];
		SetEnterFightState();
		SwitchSingleMode();
		SetHP(MaxHP);
	}
}
