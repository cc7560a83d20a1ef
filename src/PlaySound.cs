using UnityEngine;

// Sound and music switches are kept in prefs (device settings, not part of the saved game); the game's
// own sounds and music play through one AudioSource on a kept object.
public static class PlaySound
{
	private static AudioSource m_pSource = null;

	public static bool IsSoundEnabled
	{
		get
		{
			return PlayerPrefs.GetInt("SoundEnabled", 1) == 1;
		}
	}

	public static bool IsMusicEnabled
	{
		get
		{
			return PlayerPrefs.GetInt("MusicEnabled", 1) == 1;
		}
	}

	public static void EnableSound(bool enable)
	{
		PlayerPrefs.SetInt("SoundEnabled", enable ? 1 : 0);
		PlayerPrefs.Save();
	}

	// Turning music off stops what is playing.
	public static void EnableMusic(bool enable)
	{
		PlayerPrefs.SetInt("MusicEnabled", enable ? 1 : 0);
		PlayerPrefs.Save();
		if (!enable && m_pSource != null)
			m_pSource.Stop();
	}

	// Plays Resources/Sound/<name> once, when sound is on.
	public static void PlayGlobalSound(string name)
	{
		if (!IsSoundEnabled)
			return;
		Source.PlayOneShot(Resources.Load("Sound/" + name, typeof(AudioClip)) as AudioClip);
	}

	// Loops Resources/Music/title, when music is on.
	public static void PlayTitleMusic()
	{
		if (!IsMusicEnabled)
			return;
		Source.clip = Resources.Load("Music/title", typeof(AudioClip)) as AudioClip;
		Source.loop = true;
		Source.Play();
	}

	private static AudioSource Source
	{
		get
		{
			if (m_pSource == null)
			{
				GameObject obj = new GameObject("PlaySound");
				Object.DontDestroyOnLoad(obj);
				m_pSource = obj.AddComponent<AudioSource>();
			}
			return m_pSource;
		}
	}
}
