using UnityEngine;

public class PauseController : MonoBehaviour
{
	public bool IsPauseGame
	{
		get
		{
			throw new System.NotImplementedException("[battle]");
		}
	}

	public bool IsPauseInput
	{
		get
		{
			throw new System.NotImplementedException("[battle]");
		}
	}
}
