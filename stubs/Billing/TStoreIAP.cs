// Stand-in for the T store in-app billing SDK (Korean operator): billing answers unpaid.
public class TStoreIAP
{
	static TStoreIAP m_Instance = new TStoreIAP();

	public static TStoreIAP Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public void InitActivity()
	{
		throw new System.NotImplementedException("[data]");
	}
}
