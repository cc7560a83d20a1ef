// Stand-in for the app store billing component (found by name on the AppStore object): billing answers unpaid.
using UnityEngine;

public class IAppStore : MonoBehaviour
{
	public bool GetPriceInfo(string productId, ref string price)
	{
		throw new System.NotImplementedException("[data]");
	}

	public string CurrencySymbol
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}
}
