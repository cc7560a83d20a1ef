using UnityEngine;

// A passive skill or timed buff on a player: adds its value to one attribute each time the
// player's attributes are recalculated.
public class InfluenceUnit
{
	public CPlayer m_pPlayer;					// whose attributes it changes
	public int m_iAttr;							// GlobeVar.PAR_* index
	public int m_iValue;						// added to that attribute
	public string m_sBuff = string.Empty;		// shown on the HUD; empty for a silent passive
	public float m_fEndTime = -1f;				// Time.time it runs out; below 0 for no end

	public void DoEffect()
	{
		if (m_fEndTime >= 0 && Time.time >= m_fEndTime)
			return;
		m_pPlayer.m_Attr[m_iAttr] += m_iValue;
	}

	public string GetBuffString()
	{
		return m_sBuff;
	}

	// The time left as m:ss; empty for one with no end.
	public string GetCountDownTimeString()
	{
		if (m_fEndTime < 0)
			return string.Empty;
		int left = Mathf.CeilToInt(Mathf.Max(0, m_fEndTime - Time.time));
		return string.Format("{0}:{1:00}", left / 60, left % 60);
	}
}
