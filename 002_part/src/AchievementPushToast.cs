using UnityEngine;

// The toast that announces an achievement reached during battle.
public class AchievementPushToast : MonoBehaviour
{
	public void SetPlayer(CMainPlayer pc)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void GUIDraw()
	{
		throw new System.NotImplementedException("[hud]");
	}
}
