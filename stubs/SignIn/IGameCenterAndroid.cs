// Stand-in for the Android game-center sign-in SDK (OpenFeint).
public class IGameCenterAndroid : IGameCenter
{
	public void StartAuthorize()
	{
		throw new System.NotImplementedException("[data]");
	}
}
