using UnityEngine;

// The silver earned in battle and the reward rate bonus, drawn on the battle HUD: the silver icon, the amount
// (counting up to what was added) and the bonus in percent ("+25%") while there is one.
public class HUDRewardText
{
	private Texture m_tSilver = null;
	private Rect m_rIcon = new Rect(0, 0, 26, 22);
	private Rect m_rSilver = new Rect(0, 0, 120, 24);
	private Rect m_rRate = new Rect(0, 0, 80, 24);
	private int m_iSilver = 0;		// the silver got
	private int m_iShowSilver = 0;	// the silver shown, counting up to m_iSilver
	private int m_iRatePercent = 0;

	public void Init(HUDController owner)
	{
		m_tSilver = owner.rewardSilverTexture;
	}

	public void Release()
	{
		m_tSilver = null;
	}

	public void SetPosition(float x, float y)
	{
		m_rIcon.x = x;
		m_rIcon.y = y;
		m_rSilver.x = x + 30;
		m_rSilver.y = y;
		m_rRate.x = x + 30;
		m_rRate.y = y + 24;
	}

	// The amount shows at once.
	public void SetReward(int silver, int rate_percent)
	{
		m_iSilver = m_iShowSilver = silver;
		m_iRatePercent = rate_percent;
	}

	public void AddSilver(int silver)
	{
		m_iSilver += silver;
	}

	// The bonus in percent.
	public void SetRewardRate(float rate)
	{
		m_iRatePercent = Mathf.RoundToInt(rate);
	}

	// A fifth of what is left a frame, at least 1.
	public void Update()
	{
		if (m_iShowSilver < m_iSilver)
			m_iShowSilver += Mathf.Max(1, (m_iSilver - m_iShowSilver) / 5);
	}

	public void OnGUI()
	{
		GUI.DrawTexture(m_rIcon, m_tSilver);
		GUI.Label(m_rSilver, m_iShowSilver.ToString("N0"), "RewardText");
		if (m_iRatePercent != 0)
			GUI.Label(m_rRate, (m_iRatePercent > 0 ? "+" : string.Empty) + m_iRatePercent + "%", "RewardRateText");
	}
}
