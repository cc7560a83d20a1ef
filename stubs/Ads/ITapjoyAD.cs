// Stand-in for the Tapjoy ad SDK: no ads are shown; calls are printed.
using UnityEngine;

public static class ITapjoyAD
{
	public static void HideAD()
	{
		Debug.Log("[Tapjoy] hide ad");
	}

	// The offer wall: printed and recorded for the host; no offers are shown.
	public static void ShowOffers()
	{
		string line = "[Tapjoy] show offers";
		EngineHost.Events.Add(line);
		System.Console.WriteLine(line);
	}
}
