using UnityEngine;
using System.Collections.Generic;

public class AISummonTable
{
	public Dictionary<int, AISummonEntry> m_mapEntry = new Dictionary<int, AISummonEntry>();
}
