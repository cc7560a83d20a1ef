using UnityEngine;

public class CCharacterAttr : MonoBehaviour
{
	public enum ATTR
	{
		ATTR_LEVEL = 0,
		ATTR_MONEY,
		ATTR_HONOR,
		ATTR_GOLD,
	}

	// The PC_ prefs key suffix of each ATTR, e.g. "PC_Lv" for the level.
	public static string[] m_AttrString = {
		"Lv",
		"Money",
		"Honor",
		"Gold",
	};

	public int[] m_Attr;

	public int HP
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public int MaxHP
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public float MoveSpeed
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public float AttackSpeed
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public bool IsPC
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public bool IsFriend
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public bool IsMonster
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public bool IsPvpEnemy
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public float MonsterMoveScale
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public float MonsterAttackRangeScale
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}
}
