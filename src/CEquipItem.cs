using UnityEngine;

public class CEquipItem
{
	// Index of each equipment id in CPlayer.m_iEquipID.
	public enum EType
	{
		BAODY = 0,
		HEAD = 1,
		ARMGUARD = 2,
		LEGGUARD = 3,
		LONGCAPE = 4,
		WEAPON = 5,
		SHIELD = 6,
		RIDING = 7,
	}
}
