using UnityEngine;

public static class FightingFomula
{
	public static int ComputerDamage(string pose_name, CCharacterAttr attacker, CCharacterAttr defender)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public static CHurtInfo ComputerHurtPose(string pose_name, CCharacterAttr defender, CCharacterAttr attacker, bool mixed)
	{
		throw new System.NotImplementedException("[battle]");
	}
}
