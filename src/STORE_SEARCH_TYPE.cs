/*
 * Store list filters; members count up from 0 (eAll) to 7.
 */
using UnityEngine;

public enum STORE_SEARCH_TYPE
{
	eAll,
	eWeapon,
	eArmor,
	eItem,
	eBank,
	eUnlocked,
	eOwned,
	eEquipped,
}
