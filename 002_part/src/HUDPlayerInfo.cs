using UnityEngine;

// The player's panel shown beside the battle HUD's shop.
public class HUDPlayerInfo : MonoBehaviour
{
	public void Open(CMainPlayer pc)
	{
		throw new System.NotImplementedException("[hud]");
	}
}
