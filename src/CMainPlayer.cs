using UnityEngine;
using System.Collections.Generic;

// The saved player: its level, experience, wallet, gear and items live in the PC_* prefs.
public class CMainPlayer : CPlayer
{
	public int m_iGameMoney = 0;				// silver
	public int m_iFriendPoint = 0;				// honor
	public int m_iDiamond = 0;

	public Dictionary<int, int> m_mapItem = new Dictionary<int, int>();	// owned items and their counts
	public int[] m_iEquipItemID = new int[3];	// equipped consumables by part: health, angry gauge, knight gauge

	private static string _Key(CCharacterAttr.ATTR attr)
	{
		return "PC_" + CCharacterAttr.m_AttrString[(int)attr];
	}

	// The item table's type of the consumables (health, angry gauge and knight gauge items by part).
	private const int ITEM_TYPE_CONSUMABLE = 3;

	private static bool _IsConsumable(ItemTableEntry pItem)
	{
		return pItem.m_iType == ITEM_TYPE_CONSUMABLE;
	}

	/// <summary>
	/// A new player starts at level 1 with an empty wallet; missing or bad gear falls back to the
	/// defaults of misc 11001 (CheckEquipID), and the main weapon is put in hand. HP is full.
	/// </summary>
	public void LoadData()
	{
		m_Attr[GlobeVar.PAR_LV] = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_LEVEL), 1);
		m_lExp = long.Parse(MPlayerPrefab.GetString(_Key(CCharacterAttr.ATTR.ATTR_EXP), "0"));
		m_iGameMoney = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_MONEY), 0);
		m_iFriendPoint = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_HONOR), 0);
		m_iDiamond = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_GOLD), 0);

		m_Attr[GlobeVar.PAR_EXT_BONUS_ATK_LV] = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_ATK_LV), 0);
		m_Attr[GlobeVar.PAR_EXT_BONUS_MAX_HP_LV] = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_MAX_HP_LV), 0);
		m_Attr[GlobeVar.PAR_EXT_BONUS_PENETRATE_LV] = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_PENETRATE_LV), 0);
		m_Attr[GlobeVar.PAR_EXT_BONUS_ARMOR_LV] = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_ARMOR_LV), 0);

		for (int i = 0; i != m_iEquipID.Length; ++i)
			m_iEquipID[i] = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_BODY + i), 0);
		CheckEquipID();
		m_iCurrentWeapon = m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1];

		m_mapItem.Clear();
		foreach (int item_id in CommonData.m_pItemTable.m_mapEntry.Keys)
		{
			string key = _Key(CCharacterAttr.ATTR.ATTR_ITEM) + item_id;
			if (MPlayerPrefab.HasKey(key))
				m_mapItem[item_id] = MPlayerPrefab.GetInt(key, 0);
		}

		for (int part = 0; part != m_iEquipItemID.Length; ++part)
		{
			int item_id = MPlayerPrefab.GetInt(_Key(CCharacterAttr.ATTR.ATTR_HEALTH_ITEM + part), 0);
			m_iEquipItemID[part] = _IsConsumableOfPart(item_id, part) ? item_id : _FirstConsumableOfPart(part);
		}

		_CalculateAttr();
		m_Attr[GlobeVar.PAR_HP] = m_Attr[GlobeVar.PAR_MAX_HP];
	}

	private bool _IsConsumableOfPart(int item_id, int part)
	{
		ItemTableEntry pItem;
		return CommonData.m_pItemTable.m_mapEntry.TryGetValue(item_id, out pItem) && _IsConsumable(pItem) && pItem.m_iPartID == part;
	}

	// The default consumable of a part: the lowest id of that part in the item table, 0 if none.
	private int _FirstConsumableOfPart(int part)
	{
		int found = 0;
		foreach (ItemTableEntry pItem in CommonData.m_pItemTable.m_mapEntry.Values)
		{
			if (_IsConsumable(pItem) && pItem.m_iPartID == part && (found == 0 || pItem.m_iID < found))
				found = pItem.m_iID;
		}
		return found;
	}

	public void SaveData()
	{
		SaveExpMoneyData();

		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_ATK_LV), m_Attr[GlobeVar.PAR_EXT_BONUS_ATK_LV]);
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_MAX_HP_LV), m_Attr[GlobeVar.PAR_EXT_BONUS_MAX_HP_LV]);
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_PENETRATE_LV), m_Attr[GlobeVar.PAR_EXT_BONUS_PENETRATE_LV]);
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_ARMOR_LV), m_Attr[GlobeVar.PAR_EXT_BONUS_ARMOR_LV]);

		for (int i = 0; i != m_iEquipID.Length; ++i)
			MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_BODY + i), m_iEquipID[i]);

		foreach (KeyValuePair<int, int> item in m_mapItem)
			MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_ITEM) + item.Key, item.Value);

		for (int part = 0; part != m_iEquipItemID.Length; ++part)
			MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_HEALTH_ITEM + part), m_iEquipItemID[part]);

		MPlayerPrefab.Save();
	}

	// Level, experience and the wallet only.
	public void SaveExpMoneyData()
	{
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_LEVEL), m_Attr[GlobeVar.PAR_LV]);
		MPlayerPrefab.SetString(_Key(CCharacterAttr.ATTR.ATTR_EXP), m_lExp.ToString());
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_MONEY), m_iGameMoney);
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_HONOR), m_iFriendPoint);
		MPlayerPrefab.SetInt(_Key(CCharacterAttr.ATTR.ATTR_GOLD), m_iDiamond);
	}

	/// <summary>
	/// Each time the experience reaches the next level's (GetLvUpExp) and that level is in the table, the level goes
	/// up with the rest carried over and the attributes of the new level. Saved with the wallet; true when the level
	/// went up.
	/// </summary>
	public override bool AddExp(int values)
	{
		int level = LV;
		m_lExp += values;
		while (GetLvUpExp() > 0 && m_lExp >= GetLvUpExp() && CommonData.m_pPlayerLevelTable.m_mapEntry.ContainsKey(LV + 1))
		{
			m_lExp -= GetLvUpExp();
			m_Attr[GlobeVar.PAR_LV]++;
		}
		if (LV != level)
			_CalculateAttr();
		SaveExpMoneyData();
		return LV != level;
	}

	public void AddGameMoney(int values)
	{
		m_iGameMoney += values;
	}

	public void AddDiamond(int values)
	{
		m_iDiamond += values;
	}

	public void AddFriendPoint(int values)
	{
		m_iFriendPoint += values;
	}

	// Pays in diamonds; false, with nothing taken, when there are not enough.
	public bool ExpendMoney(int values)
	{
		if (m_iDiamond < values)
			return false;
		m_iDiamond -= values;
		return true;
	}

	// Pays in a store entry's money kind (1 silver, 2 honor, 3 diamonds); false, with nothing taken,
	// when there is not enough or the kind is paid elsewhere.
	public bool PayMoney(int money_type, int cost)
	{
		switch (money_type)
		{
		case 1:
			if (m_iGameMoney < cost)
				return false;
			AddGameMoney(-cost);
			return true;
		case 2:
			if (m_iFriendPoint < cost)
				return false;
			AddFriendPoint(-cost);
			return true;
		case 3:
			return ExpendMoney(cost);
		}
		return false;
	}

	public int GetItemCount(int item_id)
	{
		int count;
		if (m_mapItem.TryGetValue(item_id, out count))
			return count;
		return 0;
	}

	// Gear being worn counts as owned.
	public bool HaveItem(int item_id)
	{
		return GetItemCount(item_id) > 0 || IsEquiped(item_id);
	}

	/// <summary>
	/// A consumable goes into the slot of its part. A weapon becomes the main weapon and is put in
	/// hand; other gear takes its part's slot (a horse the horse slot), and the gear taken off stays
	/// owned. A built avatar is reloaded, and the attributes are recalculated. Unknown ids and other
	/// items are ignored.
	/// </summary>
	public void EquipItem(int item_id)
	{
		ItemTableEntry pItem;
		if (!CommonData.m_pItemTable.m_mapEntry.TryGetValue(item_id, out pItem))
			return;

		if (_IsConsumable(pItem))
		{
			if (pItem.m_iPartID >= 0 && pItem.m_iPartID < m_iEquipItemID.Length)
				m_iEquipItemID[pItem.m_iPartID] = item_id;
			return;
		}

		int slot;
		if (pItem.m_iType == GlobeVar.ITEM_TYPE_WEAPON)
		{
			slot = GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1;
			// Making the sub weapon the main one swaps the two, so no weapon is worn twice.
			if (m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2] == item_id)
				m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2] = m_iEquipID[slot];
		}
		else if (pItem.m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP)
			return;
		else if (pItem.m_iPartID == GlobeVar.EQUIP_PART_ITEM_TYPE_HORSE)
			slot = GlobeVar.EQUIP_PART_NUM;
		else if (pItem.m_iPartID >= 0 && pItem.m_iPartID < GlobeVar.EQUIP_PART_ITEM_TYPE_HORSE)
			slot = pItem.m_iPartID;
		else
			return;
		// Gear taken off stays owned: the starting gear was worn without being bought.
		if (GetItemCount(m_iEquipID[slot]) == 0)
			m_mapItem[m_iEquipID[slot]] = 1;
		m_iEquipID[slot] = item_id;

		m_iCurrentWeapon = m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1];
		if (m_iMode != (int)GlobeVar.PC_MODE.PC_MODE_NONE)
			ReLoadAvatar();
		_CalculateAttr();
	}

	// Whether it is one of the equipped consumables.
	public bool IsEquippedItem(int item_id)
	{
		foreach (int id in m_iEquipItemID)
		{
			if (id != 0 && id == item_id)
				return true;
		}
		return false;
	}

	public int GetEquipHealthItem()
	{
		return m_iEquipItemID[0];
	}

	public int GetEquipAngryGaugeItem()
	{
		return m_iEquipItemID[1];
	}

	public int GetEquipKnightGaugeItem()
	{
		return m_iEquipItemID[2];
	}

	/// <summary>
	/// The owned health item that heals most (its m_iMaxHP), the lower id on a tie; the equipped one
	/// when none is owned.
	/// </summary>
	public int GetHadBestHealthItem()
	{
		int best = 0;
		int best_heal = 0;
		foreach (KeyValuePair<int, int> item in m_mapItem)
		{
			ItemTableEntry pItem;
			if (item.Value <= 0 || !CommonData.m_pItemTable.m_mapEntry.TryGetValue(item.Key, out pItem))
				continue;
			if (!_IsConsumable(pItem) || pItem.m_iPartID != 0)
				continue;
			if (best == 0 || pItem.m_iMaxHP > best_heal || (pItem.m_iMaxHP == best_heal && item.Key < best))
			{
				best = item.Key;
				best_heal = pItem.m_iMaxHP;
			}
		}
		if (best == 0)
			return GetEquipHealthItem();
		return best;
	}
}
