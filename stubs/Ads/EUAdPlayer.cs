// Stand-in for the EU operator's ad SDK (MADS): no ads are shown.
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
		throw new System.NotImplementedException("[data]");
	}

	public void DisplayAdOverlay(ADZONE zone)
	{
		throw new System.NotImplementedException("[data]");
	}

	public void CloseAds()
	{
		throw new System.NotImplementedException("[data]");
	}

	public void ButtonRegister()
	{
		throw new System.NotImplementedException("[data]");
	}
}
