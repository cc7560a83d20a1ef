using UnityEngine;
using System.Collections.Generic;

// Times named sections of the frame in debug mode and shows the last time of each.
public class MProfile : MonoBehaviour
{
	private static Dictionary<string, float> m_mapBegin = new Dictionary<string, float>();
	private static Dictionary<string, float> m_mapTime = new Dictionary<string, float>();

	// The settings file's debug switch.
	public static bool IsActive
	{
		get
		{
			return CommonData.Settings["Debug"] == "1";
		}
	}

	public static void Begin(string section)
	{
		if (IsActive)
			m_mapBegin[section] = Time.realtimeSinceStartup;
	}

	public static void End(string section)
	{
		float begin;
		if (IsActive && m_mapBegin.TryGetValue(section, out begin))
			m_mapTime[section] = Time.realtimeSinceStartup - begin;
	}

	void OnGUI()
	{
		if (!IsActive)
			return;
		GUI.depth = int.MinValue;
		float y = 0;
		foreach (KeyValuePair<string, float> section in m_mapTime)
		{
			GUI.Label(new Rect(0, y, 400, 20), section.Key + " " + (section.Value * 1000.0f).ToString("0.0") + " ms", GUI.skin.label);
			y += 20;
		}
	}
}
