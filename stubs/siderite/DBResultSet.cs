// Stand-in for the DB client library (siderite): a reply of the game server, rows of one or more result sets.
using System.Collections.Generic;
using System.Globalization;

public class DBResultSet
{
	class CResult
	{
		public int m_iColumnCount;
		public List<object[]> m_vRows = new List<object[]>();
	}

	List<CResult> m_vResults = new List<CResult>();
	int m_iResult = 0;
	int m_iRow = -1;

	// Server side: starts the next result set of the reply, with its column count.
	public void AddResult(int iColumnCount)
	{
		m_vResults.Add(new CResult { m_iColumnCount = iColumnCount });
	}

	// Server side: a row of the last result set.
	public void AddRow(params object[] fields)
	{
		m_vResults[m_vResults.Count - 1].m_vRows.Add(fields);
	}

	CResult Current
	{
		get
		{
			return m_iResult < m_vResults.Count ? m_vResults[m_iResult] : null;
		}
	}

	// Moves to the next row of the current result set; false when there is none.
	public bool FetchRow()
	{
		if (Current == null || m_iRow + 1 >= Current.m_vRows.Count)
			return false;
		m_iRow++;
		return true;
	}

	// Moves to the next result set; false when there is none.
	public bool HasMoreResult()
	{
		if (m_iResult + 1 >= m_vResults.Count)
			return false;
		m_iResult++;
		m_iRow = -1;
		return true;
	}

	public int RowCount()
	{
		return Current == null ? 0 : Current.m_vRows.Count;
	}

	public int ColumnCount()
	{
		return Current == null ? 0 : Current.m_iColumnCount;
	}

	// A field of the row FetchRow moved to.
	public object GetField(int index)
	{
		return Current.m_vRows[m_iRow][index];
	}

	public int GetFieldInt(int index)
	{
		return System.Convert.ToInt32(GetField(index), CultureInfo.InvariantCulture);
	}

	public string GetFieldString(int index)
	{
		return System.Convert.ToString(GetField(index), CultureInfo.InvariantCulture);
	}

	public double GetFieldDouble(int index)
	{
		return System.Convert.ToDouble(GetField(index), CultureInfo.InvariantCulture);
	}
}
