/*
 * Store categories numbered 0 to 4, one per StorePage tab.
 */
using UnityEngine;

public enum STORE_CATEGORY
{
	eWeapon = 0,
	eArmor = 1,
	eHorse = 2,
	eItem = 3,
	eBank = 4,
}
