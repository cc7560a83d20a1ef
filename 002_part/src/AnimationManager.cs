using UnityEngine;

// The frame data of the attack poses: animation events and attack ranges.
public static class AnimationManager
{
	public static void InitAnimationEvent(string pose_name, Animation anim)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public static BscFrameData GetAnimationEvent(string pose_name, float time, int index)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public static float GetPoseAttackRange(string pose_name)
	{
		throw new System.NotImplementedException("[battle]");
	}
}
