using UnityEngine;
using System.Collections.Generic;

public class AITable
{
	public Dictionary<int, AIEntry> m_mapEntry = new Dictionary<int, AIEntry>();
}
