// Stand-in for the China Mobile billing SDK: billing answers unpaid.
public class CmBillingAndroid
{
	static CmBillingAndroid m_Instance = new CmBillingAndroid();

	public static CmBillingAndroid Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public void ExitWithUI()
	{
		throw new System.NotImplementedException("[data]");
	}
}
