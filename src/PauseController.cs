using UnityEngine;

// Whether the battle is paused: the whole game while time stands still, the player's input while the fighting shop
// is open.
public class PauseController : MonoBehaviour
{
	public GameObject m_pShop = null;	// the fighting shop

	public bool IsPauseGame
	{
		get
		{
			return Time.timeScale == 0f;
		}
	}

	public bool IsPauseInput
	{
		get
		{
			return m_pShop != null && m_pShop.activeSelf;
		}
	}
}
