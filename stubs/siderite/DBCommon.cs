// Stand-in for the DB client library (siderite): the network state.
public static class DBCommon
{
	public static bool IsConnectedToInternet
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}
}
