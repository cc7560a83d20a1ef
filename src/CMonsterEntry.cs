using UnityEngine;

// One monster kind (Resources/monster): its prefab, its attributes by CCharacterAttr index (HP, max HP, attack,
// defence, penetration, armour), its speed and attack range against the table values, and the silver and EXP a kill
// gives.
public class CMonsterEntry
{
	public int m_iID;
	public string m_sPrefab;
	public int[] m_Attr;
	public float m_fMoveScale;
	public float m_fAttackRangeScale;
	public int m_iSilver;
	public int m_iExp;
}
