using UnityEngine;
using System.Collections.Generic;

// The language of the UI texts, kept in prefs (a device setting, not part of the saved game).
public static class MutiLanguage
{
	public static string GetCurLanguage()
	{
		return PlayerPrefs.GetString("Language", "ENG");
	}

	// Steps to the next language the UI texts have, or the previous one when reverse; the texts follow.
	public static void SetNextLanguage(bool reverse)
	{
		if (CommonData.ReadyToUse)
		{
			List<string> vLanguage = CommonData.m_pUIContentTable.m_vLanguage;
			int idx = Mathf.Max(vLanguage.IndexOf(GetCurLanguage()), 0);
			idx = (idx + (reverse ? vLanguage.Count - 1 : 1)) % vLanguage.Count;
			PlayerPrefs.SetString("Language", vLanguage[idx]);
			PlayerPrefs.Save();
			CommonData.m_pUIContentTable.m_mapEntry.Clear();
			CommonData.m_pUIContentTable.ParseText(((TextAsset)Resources.Load("ui_content")).text);
		}
	}
}
