using UnityEngine;

// The damage of a hit and whether it staggers its target.
public static class FightingFomula
{
	// Attack against defence (atk * atk / (atk + def)), less the armour the attacker does not penetrate, one
	// percent a point up to 90; at least 1.
	public static int ComputerDamage(string pose_name, CCharacterAttr attacker, CCharacterAttr defender)
	{
		int atk = attacker.m_Attr[GlobeVar.PAR_ATK];
		int def = Mathf.Max(0, defender.m_Attr[GlobeVar.PAR_DEF]);
		if (atk <= 0)
			return 1;
		float damage = (float)atk * atk / (atk + def);
		int armor = defender.m_Attr[GlobeVar.PAR_ARMOR] - attacker.m_Attr[GlobeVar.PAR_PENETRATE];
		damage *= 1 - Mathf.Clamp(armor, 0, 90) * 0.01f;
		return Mathf.Max(1, Mathf.RoundToInt(damage));
	}

	// A hit staggers when the attacker's penetration reaches the defender's armour; a stagger knocks back 0.3, or 1 from
	// horseback.
	public static CHurtInfo ComputerHurtPose(string pose_name, CCharacterAttr defender, CCharacterAttr attacker, bool mixed)
	{
		CHurtInfo info = new CHurtInfo();
		info.m_bHurt = attacker.m_Attr[GlobeVar.PAR_PENETRATE] >= defender.m_Attr[GlobeVar.PAR_ARMOR];
		info.m_fDistance = mixed ? 1f : 0.3f;
		return info;
	}
}
