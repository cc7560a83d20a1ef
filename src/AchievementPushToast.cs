using UnityEngine;
using System.Collections.Generic;

// The toast that announces an achievement reached during battle: the achievements the player had completed when
// the battle began are known; each one completed since (AchievementCheck) shows in turn for a few seconds with its
// icon, name and text, drawn by the HUD through GUIDraw.
public class AchievementPushToast : MonoBehaviour
{
	private const float SHOW_TIME = 3f;

	private Rect m_rBoard = new Rect(312, 150, 400, 96);
	private CMainPlayer m_PC = null;
	private List<int> m_vKnown = new List<int>();	// completed ones already shown or done before the battle
	private Queue<AchievementTableEntry> m_vToShow = new Queue<AchievementTableEntry>();
	private float m_fShowTime = 0f;

	public void SetPlayer(CMainPlayer pc)
	{
		m_PC = pc;
		m_vKnown.Clear();
		m_vToShow.Clear();
		foreach (AchievementTableEntry entry in _Completed())
			m_vKnown.Add(entry.m_iID);
	}

	List<AchievementTableEntry> _Completed()
	{
		List<AchievementTableEntry> complete = new List<AchievementTableEntry>();
		AchievementCheck.LoadAchievementFromPlayerPrefs(new List<AchievementTableEntry>(), complete);
		return complete;
	}

	void Update()
	{
		if (m_PC == null)
			return;
		foreach (AchievementTableEntry entry in _Completed())
		{
			if (!m_vKnown.Contains(entry.m_iID))
			{
				m_vKnown.Add(entry.m_iID);
				m_vToShow.Enqueue(entry);
			}
		}
		if (m_vToShow.Count > 0)
		{
			m_fShowTime += Time.deltaTime;
			if (m_fShowTime > SHOW_TIME)
			{
				m_fShowTime = 0f;
				m_vToShow.Dequeue();
			}
		}
	}

	public void GUIDraw()
	{
		if (m_vToShow.Count == 0)
			return;
		AchievementTableEntry entry = m_vToShow.Peek();
		GUI.BeginGroup(m_rBoard);
		GUI.Box(new Rect(0, 0, m_rBoard.width, m_rBoard.height), string.Empty, "AchievementToast");
		GUI.DrawTexture(new Rect(8, 8, 80, 80), (Texture)Resources.Load("AchievementIcon/" + entry.m_strIconName, typeof(Texture2D)));
		GUI.Label(new Rect(100, 8, 292, 36), entry.m_strAchievementName, "AchievementName");
		GUI.Label(new Rect(100, 48, 292, 40), entry.m_strComment, "AchievementText");
		GUI.EndGroup();
	}
}
