using UnityEngine;

public class CUIScrollMenu : MonoBehaviour
{
	public delegate void OnGUIBegin();
	public delegate void OnGUICell(int iColIdx, int iRowIdx);
	public delegate void OnGUIEnd();
	public delegate void OnMoved(float x, float y);

	public string m_sName = string.Empty;

	public Rect m_rFrameRect;

	public float m_fGridWidth;

	public float m_fGridHeight;

	public int m_iColCount = 1;

	public int m_iRowCount = 1;

	public OnGUIBegin m_fnOnGUIBegin;

	public OnGUICell m_fnOnGUI;

	public OnGUIEnd m_fnOnGUIEnd;

	public OnMoved m_fnOnMoved;

	public bool bLocked = false;

	public bool bAlwaysDraggableY = false;

	public bool bNoPeposition = false;

	public bool bDragged
	{
		get
		{
			throw new System.NotImplementedException("[widgets]");
		}
	}

	public int iColIdx
	{
		get
		{
			throw new System.NotImplementedException("[widgets]");
		}
	}

	public int iRowIdx
	{
		get
		{
			throw new System.NotImplementedException("[widgets]");
		}
	}

	public void Initialize()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void GotoCol(int iCol)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void GotoCol(int iCol, float fSpeed)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void GotoRow(int iRow)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void GotoRow(int iRow, float fSpeed)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void UserMoveX(float x)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
