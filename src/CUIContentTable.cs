using UnityEngine;
using System.Collections.Generic;

// The header names m_iID, then one column a language (ENG, TW, ...); m_Text holds the current
// language's text.
public class CUIContentTable
{
	public Dictionary<int, CUIContentEntry> m_mapEntry = new Dictionary<int, CUIContentEntry>();
	// The languages the texts have, in column order, and the one m_Text holds.
	public List<string> m_vLanguage = new List<string>();
	public string m_sLanguage = string.Empty;

	public void ParseText(string text)
	{
		List<string[]> rows = CommonData.SplitRows(text);
		string[] header = rows[0];
		m_vLanguage.Clear();
		for (int i = 1; i < header.Length; ++i)
			m_vLanguage.Add(header[i].Trim());
		m_sLanguage = MutiLanguage.GetCurLanguage();
		// A language the texts lack reads the first language's column.
		int column = m_vLanguage.IndexOf(m_sLanguage) + 1;
		if (column < 1)
			column = 1;
		for (int r = 1; r < rows.Count; ++r)
		{
			CUIContentEntry entry = new CUIContentEntry();
			entry.m_iID = int.Parse(rows[r][0], System.Globalization.CultureInfo.InvariantCulture);
			entry.m_Text = column < rows[r].Length ? rows[r][column] : string.Empty;
			m_mapEntry[entry.m_iID] = entry;
		}
	}
}
