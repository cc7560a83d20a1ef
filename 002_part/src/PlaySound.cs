using UnityEngine;

// Sound and music switches are kept in prefs.
public static class PlaySound
{
	public static bool IsSoundEnabled
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool IsMusicEnabled
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static void EnableSound(bool enable)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void EnableMusic(bool enable)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void PlayGlobalSound(string name)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void PlayTitleMusic()
	{
		throw new System.NotImplementedException("[data]");
	}
}
