// Stand-in for the Facebook sign-in SDK.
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

	public void StartAuthorize()
	{
		throw new System.NotImplementedException("[data]");
	}
}
