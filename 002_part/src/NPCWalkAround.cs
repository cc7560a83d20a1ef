using UnityEngine;

// The monster's walk toward its target.
public class NPCWalkAround : MonoBehaviour
{
	public void ChangeTarget(GameObject target)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void FayAwayTarget(float distance)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void SetAttackRange(float range)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void UpdateRealSpeed(float scale)
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
