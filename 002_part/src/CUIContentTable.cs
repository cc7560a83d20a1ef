using UnityEngine;
using System.Collections.Generic;

public class CUIContentTable
{
	public Dictionary<int, CUIContentEntry> m_mapEntry = new Dictionary<int, CUIContentEntry>();

	public void ParseText(string text)
	{
		throw new System.NotImplementedException("[data]");
	}
}
