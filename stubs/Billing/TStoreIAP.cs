// Stand-in for the T store in-app billing SDK (Korean operator): billing answers unpaid; calls are printed.
using UnityEngine;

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

	// Binds the SDK to the current page's activity.
	public void InitActivity()
	{
		Debug.Log("[TStore] init activity");
	}
}
