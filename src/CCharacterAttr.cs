using UnityEngine;

// The attributes of a character on the battlefield. A player's character shares the player's m_Attr
// array (CPlayer assigns it), so it always sees the current values.
public class CCharacterAttr : MonoBehaviour
{
	// The saved player's prefs keys: "PC_" + m_AttrString[attr]. The equipment keys run in the order
	// of CPlayer.m_iEquipID, and ATTR_ITEM is the prefix of the per-item counts ("PC_Item_30101").
	public enum ATTR
	{
		ATTR_LEVEL = 0,
		ATTR_MONEY,
		ATTR_HONOR,
		ATTR_GOLD,
		ATTR_EXP,
		ATTR_ATK_LV,
		ATTR_MAX_HP_LV,
		ATTR_PENETRATE_LV,
		ATTR_ARMOR_LV,
		ATTR_BODY,
		ATTR_HEAD,
		ATTR_LEG,
		ATTR_SHOULDER,
		ATTR_BACK,
		ATTR_WEAPON_A,
		ATTR_WEAPON_B,
		ATTR_HORSE,
		ATTR_HEALTH_ITEM,
		ATTR_ANGRY_ITEM,
		ATTR_KNIGHT_ITEM,
		ATTR_ITEM,
	}

	// The PC_ prefs key suffix of each ATTR, e.g. "PC_Lv" for the level.
	public static string[] m_AttrString = {
		"Lv",
		"Money",
		"Honor",
		"Gold",
		"Exp",
		"AtkLv",
		"MaxHPLv",
		"PenetrateLv",
		"ArmorLv",
		"Body",
		"Head",
		"Leg",
		"Shoulder",
		"Back",
		"WeaponA",
		"WeaponB",
		"Horse",
		"HealthItem",
		"AngryItem",
		"KnightItem",
		"Item_",
	};

	public int[] m_Attr;

	// A monster's speed and attack range against the table values; set on the monster.
	public float m_fMonsterMoveScale = 1f;
	public float m_fMonsterAttackRangeScale = 1f;

	// The player object that built this character (CPlayer sets its animation handler's
	// playerObject): the main player, or a companion or PvP enemy. Monsters have none.
	private CPlayer Owner
	{
		get
		{
			AnimationHandler handler = GetComponent(typeof(AnimationHandler)) as AnimationHandler;
			if (handler == null)
				return null;
			return handler.playerObject;
		}
	}

	public int HP
	{
		get
		{
			return m_Attr[GlobeVar.PAR_HP];
		}
	}

	public int MaxHP
	{
		get
		{
			return m_Attr[GlobeVar.PAR_MAX_HP];
		}
	}

	// Move and attack speed in units of 1/10000 over the base rate: 1500 gives 1.15.
	public float MoveSpeed
	{
		get
		{
			return 1 + m_Attr[GlobeVar.PAR_MOVE_SPEED] * 0.0001f;
		}
	}

	public float AttackSpeed
	{
		get
		{
			return 1 + m_Attr[GlobeVar.PAR_ATK_SPEED] * 0.0001f;
		}
	}

	public bool IsPC
	{
		get
		{
			return Owner is CMainPlayer;
		}
	}

	// Another player's character: the companion, or in a PvP battle the enemy.
	public bool IsFriend
	{
		get
		{
			CPlayer owner = Owner;
			return owner != null && !(owner is CMainPlayer) && !MainController.pvp;
		}
	}

	public bool IsMonster
	{
		get
		{
			return Owner == null;
		}
	}

	public bool IsPvpEnemy
	{
		get
		{
			CPlayer owner = Owner;
			return owner != null && !(owner is CMainPlayer) && MainController.pvp;
		}
	}

	public float MonsterMoveScale
	{
		get
		{
			return m_fMonsterMoveScale;
		}
	}

	public float MonsterAttackRangeScale
	{
		get
		{
			return m_fMonsterAttackRangeScale;
		}
	}
}
