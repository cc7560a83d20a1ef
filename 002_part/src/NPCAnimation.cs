using UnityEngine;

// The monster's animations.
public class NPCAnimation : AnimationHandler
{
	public AnimationState lastAtk = null;
	public AnimationState lastHit = null;
	public AnimationState lastOnstage = null;
	public int iWeaponType = 1;

	public bool Dead
	{
		get
		{
			throw new System.NotImplementedException("[enemies]");
		}
	}

	public bool IsOnStage
	{
		get
		{
			throw new System.NotImplementedException("[enemies]");
		}
	}

	public void UpdateAtkSpeed(float speed)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void PlayMySFX(string sfx)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public bool IsInvincible()
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
