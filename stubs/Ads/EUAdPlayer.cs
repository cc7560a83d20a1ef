// Stand-in for the EU operator's ad SDK (MADS): no ads are shown; calls are printed.
using UnityEngine;

public class EUAdPlayer
{
	public enum ADZONE
	{
		ZONE_PAUSE_INLINE,
		ZONE_OPTIONPAGE_OVERLAY,
	}

	static EUAdPlayer m_Instance = new EUAdPlayer();

	public static EUAdPlayer Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public void DisplayAdInline(ADZONE zone, int x, int y)
	{
		Debug.Log("[Ads] inline " + zone + " at " + x + ", " + y);
	}

	public void DisplayAdOverlay(ADZONE zone)
	{
		Debug.Log("[Ads] overlay " + zone);
	}

	public void CloseAds()
	{
		Debug.Log("[Ads] close");
	}

	// Registers the ad SDK's own button of the page.
	public void ButtonRegister()
	{
		Debug.Log("[Ads] button registered");
	}
}
