using UnityEngine;

public class AchievementTableEntry
{
	public int m_iID;
	public int m_iReward;
	public string m_strAchievementName = string.Empty;
	public string m_strComment = string.Empty;
	public string m_strIconName = string.Empty;
}
