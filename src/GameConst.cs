using UnityEngine;

public class GameConst
{
	public enum WEAPON_TYPE
	{
		WEAPON_SWORD = 1,
	}

	// The horse's own poses.
	public enum STATE_POSE_ID
	{
		WAIT = 5,
		RUN = 102,
	}

	public enum HORSE_POSE_ID
	{
		SKILL_01 = 701,
		SKILL_02 = 702,
		SKILL_03 = 703,
	}

	// The rider's attacks and skill on horseback.
	public enum ATK_POSE_ID
	{
		ATK_01 = 311,
		ATK_02 = 312,
		ATK_03 = 313,
		ATK_04 = 314,
	}

	public enum SKL_POSE_ID
	{
		SKILL_01 = 601,
	}
}
