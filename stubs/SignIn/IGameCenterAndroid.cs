// Stand-in for the Android game-center sign-in SDK (OpenFeint): authorizing signs the device's account in at once.
using UnityEngine;

public class IGameCenterAndroid : IGameCenter
{
	// Signs in and keeps the account's id and name as the device's CurrentPlayer / CurrentPlayerName.
	public void StartAuthorize()
	{
		m_bLoggedIn = true;
		MPlayerPrefab.SetStringUnique("CurrentPlayer", m_sPlayerID);
		MPlayerPrefab.SetStringUnique("CurrentPlayerName", m_sPlayerAlias);
		Debug.Log("[GameCenter] signed in as " + m_sPlayerAlias);
	}
}
