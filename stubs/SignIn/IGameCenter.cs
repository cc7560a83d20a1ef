// Stand-in for the Game Center sign-in SDK; on this platform its instance is the Android one.
public class IGameCenter
{
	static IGameCenter m_Instance = new IGameCenterAndroid();

	public static IGameCenter Instance
	{
		get
		{
			return m_Instance;
		}
	}

	// The device's account, and whether it is signed in (a run signs in through StartAuthorize).
	public string m_sPlayerID = "G:1000001";
	public string m_sPlayerAlias = "Placeholder Knight";
	public bool m_bLoggedIn;
}
