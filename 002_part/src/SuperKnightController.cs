using UnityEngine;

public class SuperKnightController : MonoBehaviour
{
	public float GetSpeed()
	{
		throw new System.NotImplementedException("[samples]");
	}

	public bool IsJumping()
	{
		throw new System.NotImplementedException("[samples]");
	}
}
