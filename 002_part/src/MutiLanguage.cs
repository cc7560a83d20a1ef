using UnityEngine;

// The language of the UI texts, kept in prefs.
public static class MutiLanguage
{
	public static string GetCurLanguage()
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void SetNextLanguage(bool forward)
	{
		throw new System.NotImplementedException("[data]");
	}
}
