using UnityEngine;

public class NPC006Controller : MonoBehaviour
{
	public bool IsJumping()
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
