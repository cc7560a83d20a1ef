// Stand-in for the Tapjoy ad SDK: no ads are shown; calls are printed.
using UnityEngine;

public static class ITapjoyAD
{
	public static void HideAD()
	{
		Debug.Log("[Tapjoy] hide ad");
	}
}
