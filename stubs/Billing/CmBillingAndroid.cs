// Stand-in for the China Mobile billing SDK: billing answers unpaid; its exit dialog is taken as confirmed.
using UnityEngine;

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

	// The SDK's exit dialog, then the game quits.
	public void ExitWithUI()
	{
		Debug.Log("[CmBilling] exit dialog");
		Application.Quit();
	}
}
