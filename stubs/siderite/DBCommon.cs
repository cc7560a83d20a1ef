// Stand-in for the DB client library (siderite): the network state.
public static class DBCommon
{
	// The game server stand-in runs in this process, so the network is there; a run may set false to play offline.
	public static bool IsConnectedToInternet = true;
}
