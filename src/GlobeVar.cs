using UnityEngine;

public class GlobeVar
{
	// Equipment ids (CPlayer.m_iEquipID, 8 of them): slots 0-4 are the body parts, 5 and 6 the two
	// weapons, and the horse sits at index EQUIP_PART_NUM.
	public const int EQUIP_PART_NUM = 7;
	public const int EQUIP_PART_ITEM_TYPE_WEAPON_1 = 5;
	public const int EQUIP_PART_ITEM_TYPE_WEAPON_2 = 6;
	// Item part ids: armour parts are 0-4, the horse part is 5.
	public const int EQUIP_PART_ITEM_TYPE_HORSE = 5;

	// Item types (ItemTableEntry.m_iType).
	public const int ITEM_TYPE_WEAPON = 1;
	public const int ITEM_TYPE_PC_EQUIP = 2;

	// Weapon types (a weapon's ItemTableEntry.m_iPartID) run from 1 to WEAPON_TYPE_NUM: 1 sword,
	// 2 spear, 3-5 the lance-like weapons; the animations take types 1-5.
	public const int WEAPON_TYPE_1 = 1;
	public const int WEAPON_TYPE_2 = 2;
	public const int WEAPON_TYPE_NUM = 5;

	public const int CHARACTER_FINAL_LEVEL = 50;

	public const int CHARACTER_ATTRIBUTE_1 = 1;
	public const int CHARACTER_ATTRIBUTE_4 = 4;

	// Attribute indexes (CPlayer.m_Attr, ROLE_TOTAL_PROPERTY_NUM of them). Indexes below
	// PAR_ALL_PROPERTY_NUM are kept; the rest are rebuilt by CPlayer._CalculateAttr. Indexes 17, 23
	// and 26 are rebuilt ones that take the friend bonuses, indexed by number in CPlayer.
	public const int PAR_LV = 0;
	public const int PAR_HP = 1;
	public const int PAR_INIT_ANGRY = 2;
	public const int PAR_INIT_KNIGHT = 3;
	public const int PAR_FEATURE = 4;
	public const int PAR_EXT_BONUS_ATK_LV = 5;
	public const int PAR_EXT_BONUS_MAX_HP_LV = 6;
	public const int PAR_EXT_BONUS_PENETRATE_LV = 7;
	public const int PAR_EXT_BONUS_ARMOR_LV = 8;
	public const int PAR_ALL_PROPERTY_NUM = 9;
	public const int PAR_MAX_HP = 9;
	public const int PAR_ATK = 10;
	public const int PAR_DEF = 11;
	public const int PAR_PENETRATE = 12;
	public const int PAR_ARMOR = 13;
	public const int PAR_MOVE_SPEED = 14;
	public const int PAR_ATK_SPEED = 15;
	public const int PAR_CHARGE_ANGRY = 16;
	public const int PAR_CHARGE_KNIGHT = 18;
	public const int PAR_REVISE_HP = 19;
	public const int ROLE_TOTAL_PROPERTY_NUM = 33;

	public enum PC_MODE
	{
		PC_MODE_NONE = 0,
		PC_MODE_SINGLE = 1,
		PC_MODE_KNIGHT = 2,
	}
}
