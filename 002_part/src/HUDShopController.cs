using UnityEngine;

// The shop opened from the battle HUD; its close and quit buttons reach HUDController by SendMessage.
public class HUDShopController : MonoBehaviour
{
	public void OpenHUDShop(int part_id, CMainPlayer pc)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void CloseHUDShop()
	{
		throw new System.NotImplementedException("[hud]");
	}
}
