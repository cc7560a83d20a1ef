using UnityEngine;

public class SuperCorpseController : MonoBehaviour
{
	public bool IsJumping()
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
