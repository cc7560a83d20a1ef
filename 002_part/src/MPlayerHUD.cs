using UnityEngine;

public class MPlayerHUD : MonoBehaviour
{
	public void SetPlayer(CMainPlayer player)
	{
		throw new System.NotImplementedException("[player]");
	}
}
