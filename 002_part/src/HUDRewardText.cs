using UnityEngine;

// The silver earned in battle and the reward rate bonus, drawn on the battle HUD.
public class HUDRewardText
{
	public void Init(HUDController owner)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void Release()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetPosition(float x, float y)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetReward(int silver, int rate_percent)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void AddSilver(int silver)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetRewardRate(float rate)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void Update()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void OnGUI()
	{
		throw new System.NotImplementedException("[hud]");
	}
}
