// Stand-in for the DB client library (siderite): a reply of the game server, rows of one or more result sets.
public class DBResultSet
{
	// Moves to the next row of the current result set; false when there is none.
	public bool FetchRow()
	{
		throw new System.NotImplementedException("[data]");
	}

	// Moves to the next result set; false when there is none.
	public bool HasMoreResult()
	{
		throw new System.NotImplementedException("[data]");
	}

	public int RowCount()
	{
		throw new System.NotImplementedException("[data]");
	}

	public int ColumnCount()
	{
		throw new System.NotImplementedException("[data]");
	}

	public object GetField(int index)
	{
		throw new System.NotImplementedException("[data]");
	}

	public int GetFieldInt(int index)
	{
		throw new System.NotImplementedException("[data]");
	}

	public string GetFieldString(int index)
	{
		throw new System.NotImplementedException("[data]");
	}

	public double GetFieldDouble(int index)
	{
		throw new System.NotImplementedException("[data]");
	}
}
