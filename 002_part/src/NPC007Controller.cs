using UnityEngine;

public class NPC007Controller : MonoBehaviour
{
	public bool IsJumping()
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
