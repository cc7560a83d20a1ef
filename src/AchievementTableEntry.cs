using UnityEngine;

public class AchievementTableEntry
{
	public int m_iID;
	public int m_iLevel;			// the player level from which the achievement is given
	public int m_iReward;			// above 999 paid as honor, else as diamonds
	public string m_strAchievementName = string.Empty;
	public string m_strComment = string.Empty;
	public string m_strIconName = string.Empty;
}
