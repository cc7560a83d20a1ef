// Stand-in for the Facebook sign-in SDK: authorizing signs the device's account in at once.
using UnityEngine;

public class IFacebook
{
	static IFacebook m_Instance = new IFacebook();

	public static IFacebook Instance
	{
		get
		{
			return m_Instance;
		}
	}

	// The device's account, and whether it is signed in.
	public string m_sPlayerID = "FB:1000001";
	public string m_sPlayerAlias = "Placeholder Knight";
	public bool m_bLoggedIn;

	// Signs in and keeps the account's id and name as the device's CurrentPlayer / CurrentPlayerName.
	public void StartAuthorize()
	{
		m_bLoggedIn = true;
		MPlayerPrefab.SetStringUnique("CurrentPlayer", m_sPlayerID);
		MPlayerPrefab.SetStringUnique("CurrentPlayerName", m_sPlayerAlias);
		Debug.Log("[Facebook] signed in as " + m_sPlayerAlias);
	}
}
