using UnityEngine;
using System.Collections.Generic;

public class CSkillTable
{
	public Dictionary<int, SkillEntry> m_mapEntry = new Dictionary<int, SkillEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
