using UnityEngine;

// The companion's and the PvP enemy's walk: listening on a target or following it.
public class WalkAround : MonoBehaviour
{
	public enum eType
	{
		listen,
		follow,
	}

	public void ChangeTarget(GameObject target)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void SetWalkMode(int mode)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void SetAttackRange(float range)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public void FayAwayTarget(float distance)
	{
		throw new System.NotImplementedException("[enemies]");
	}

	public bool IsMoving()
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
