using UnityEngine;

// A showcase entry's state; states 1-6 are labelled by UI texts 1200-1205.
public enum STORE_ITEM_STATE
{
	eNone = 0,
	eEquipped = 1,
	eOwned = 2,
	eSale = 3,
	eLimitedTime = 4,
	eNew = 5,
	eEvent = 6,
}
