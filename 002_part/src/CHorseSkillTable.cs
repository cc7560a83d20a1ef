using UnityEngine;
using System.Collections.Generic;

public class CHorseSkillTable
{
	public Dictionary<int, HorseSkillEntry> m_mapEntry = new Dictionary<int, HorseSkillEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
