/*
 * Holds a hurt flag, a distance and an attacker position, zeroed by default.
 */
using UnityEngine;

public class CHurtInfo
{
	public bool m_bHurt = false;
	public float m_fDistance = 0;
	public Vector3 m_AttackerPos = Vector3.zero;
}
