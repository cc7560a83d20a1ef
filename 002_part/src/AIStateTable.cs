using UnityEngine;
using System.Collections.Generic;

public class AIStateTable
{
	public Dictionary<int, AIStateEntry> m_mapEntry = new Dictionary<int, AIStateEntry>();
}
