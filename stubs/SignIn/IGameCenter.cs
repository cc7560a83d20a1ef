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
}
