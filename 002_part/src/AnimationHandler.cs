using UnityEngine;

// Base of the character animations: the player object, effects and sounds.
public class AnimationHandler : MonoBehaviour
{
	public CPlayer playerObject = null;

	protected void InitSFX()
	{
		throw new System.NotImplementedException("[battle]");
	}

	protected void InitSound(int channel_count)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void PlayMySFX(string sfx, float time)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void PlayMySFX(string sfx, float time, bool follow)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void PlayMySFX(string sfx, float time, Vector3 position)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void PlayMySound(string sound)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void PlayMySound(string sound, int channel)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public GameObject CreateMySFX(string sfx)
	{
		throw new System.NotImplementedException("[battle]");
	}

	protected void SetAnimationState(string anim, int layer, WrapMode wrap_mode, bool enable)
	{
		throw new System.NotImplementedException("[battle]");
	}

	protected void UpdateSoul()
	{
		throw new System.NotImplementedException("[battle]");
	}

	protected void OnEventHitSound(AnimationEvent evt)
	{
		throw new System.NotImplementedException("[battle]");
	}

	protected void OnEventHitSFX(AnimationEvent evt)
	{
		throw new System.NotImplementedException("[battle]");
	}
}
