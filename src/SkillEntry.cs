/*
 * A skill's id, icon and pose ids; m_vPose starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillEntry
{
	public int m_iID;
	public string m_sIcon;
	public List<int> m_vPose = new List<int>();
}
