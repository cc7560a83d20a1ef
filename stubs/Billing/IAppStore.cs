// Stand-in for the app store billing component (found by name on the AppStore object): billing answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public class IAppStore : MonoBehaviour
{
	// The store's price text by product id, as the store sent them; none unless a scene sets them.
	public Dictionary<string, string> m_mapPriceInfo = new Dictionary<string, string>();
	// The currency of the store's country.
	public string m_sCurrencySymbol = "$";

	public bool GetPriceInfo(string productId, ref string price)
	{
		string text;
		if (!m_mapPriceInfo.TryGetValue(productId, out text))
			return false;
		price = text;
		return true;
	}

	// A purchase of the product: printed and recorded for the host; billing answers unpaid, so nothing is bought.
	public void BuyProduct(string productId)
	{
		string line = "[AppStore] purchase " + productId + ": unpaid";
		EngineHost.Events.Add(line);
		System.Console.WriteLine(line);
	}

	public string CurrencySymbol
	{
		get
		{
			return m_sCurrencySymbol;
		}
	}
}
