// Stand-in for the Tapjoy ad SDK: no ads are shown.
public static class ITapjoyAD
{
	public static void HideAD()
	{
		throw new System.NotImplementedException("[data]");
	}
}
