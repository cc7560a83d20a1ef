using UnityEngine;

// One animation clip name: the pose m_iPoseID played with weapon type m_iWeaponType.
public class CPoseEntry
{
	public int m_iID;
	public int m_iPoseID;
	public int m_iWeaponType;
	public string m_sPoseName;
}
