using UnityEngine;

public class InfluenceUnit
{
	public void DoEffect()
	{
		throw new System.NotImplementedException("[player]");
	}

	public string GetBuffString()
	{
		throw new System.NotImplementedException("[player]");
	}

	public string GetCountDownTimeString()
	{
		throw new System.NotImplementedException("[player]");
	}
}
