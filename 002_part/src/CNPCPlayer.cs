using UnityEngine;

// The companion and the PvP enemy.
public class CNPCPlayer : CPlayer
{
	public string m_sName = string.Empty;
}
