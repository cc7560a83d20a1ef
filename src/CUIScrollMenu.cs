using UnityEngine;

// A grid of m_iColCount x m_iRowCount cells of m_fGridWidth x m_fGridHeight seen through
// m_rFrameRect. The current cell (iColIdx, iRowIdx) sits at the frame's top-left; a drag moves the
// grid along one axis and lets it snap to the nearest cell when the finger lifts.
public class CUIScrollMenu : MonoBehaviour
{
	public delegate void OnGUIBegin();
	public delegate void OnGUICell(int iColIdx, int iRowIdx);
	public delegate void OnGUIEnd();
	public delegate void OnMoved(float x, float y);

	private const float DefaultSpeed = 1500.0f;

	// How far a finger must travel before a touch counts as a drag.
	private const float DragThreshold = 5.0f;

	public string m_sName = string.Empty;

	public Rect m_rFrameRect;

	public float m_fGridWidth;

	public float m_fGridHeight;

	public int m_iColCount = 1;

	public int m_iRowCount = 1;

	public OnGUIBegin m_fnOnGUIBegin;

	public OnGUICell m_fnOnGUI;

	public OnGUIEnd m_fnOnGUIEnd;

	// Called with how far a drag moved the grid.
	public OnMoved m_fnOnMoved;

	public bool bLocked = false;

	public bool bAlwaysDraggableY = false;

	// The grid stays where a drag leaves it instead of snapping to a cell.
	public bool bNoPeposition = false;

	// How far the grid has moved left and up, and where it is heading.
	private Vector2 m_vPos;
	private Vector2 m_vTarget;
	private Vector2 m_vSpeed;

	private bool m_bTouching = false;
	private bool m_bDragged = false;
	private bool m_bDragX = false;
	private Vector2 m_vTouchStart;
	private Vector2 m_vTouchLast;

	// True from the moment a touch becomes a drag until the frame after the finger lifts, so the tap
	// that ends a drag can be told from a plain tap.
	public bool bDragged
	{
		get
		{
			return m_bDragged;
		}
	}

	public int iColIdx
	{
		get
		{
			return _Index(m_vTarget.x, m_fGridWidth, m_iColCount);
		}
	}

	public int iRowIdx
	{
		get
		{
			return _Index(m_vTarget.y, m_fGridHeight, m_iRowCount);
		}
	}

	private float MaxX
	{
		get
		{
			return Mathf.Max(0.0f, Mathf.Max((m_iColCount - 1) * m_fGridWidth, m_iColCount * m_fGridWidth - m_rFrameRect.width));
		}
	}

	private float MaxY
	{
		get
		{
			return Mathf.Max(0.0f, Mathf.Max((m_iRowCount - 1) * m_fGridHeight, m_iRowCount * m_fGridHeight - m_rFrameRect.height));
		}
	}

	private bool CanDragX
	{
		get
		{
			return !bLocked && m_iColCount * m_fGridWidth > m_rFrameRect.width;
		}
	}

	private bool CanDragY
	{
		get
		{
			return !bLocked && (bAlwaysDraggableY || m_iRowCount * m_fGridHeight > m_rFrameRect.height);
		}
	}

	private static int _Index(float fPos, float fGrid, int iCount)
	{
		if (fGrid <= 0.0f || iCount <= 0)
		{
			return 0;
		}
		return Mathf.Clamp(Mathf.FloorToInt(fPos / fGrid + 0.5f), 0, iCount - 1);
	}

	private static float _MoveTowards(float fFrom, float fTo, float fStep)
	{
		if (Mathf.Abs(fTo - fFrom) <= fStep)
		{
			return fTo;
		}
		return fFrom + (fTo > fFrom ? fStep : -fStep);
	}

	// Takes new counts or sizes: the grid keeps its place as far as the new size allows, and a
	// drag or move under way ends.
	public void Initialize()
	{
		m_bTouching = false;
		m_vPos.x = Mathf.Clamp(m_vPos.x, 0.0f, MaxX);
		m_vPos.y = Mathf.Clamp(m_vPos.y, 0.0f, MaxY);
		m_vTarget = m_vPos;
	}

	public void GotoCol(int iCol)
	{
		GotoCol(iCol, DefaultSpeed);
	}

	// Moves at fSpeed units a second; float.MaxValue jumps at once.
	public void GotoCol(int iCol, float fSpeed)
	{
		m_vTarget.x = Mathf.Clamp(iCol, 0, Mathf.Max(0, m_iColCount - 1)) * m_fGridWidth;
		m_vSpeed.x = fSpeed;
		if (fSpeed >= float.MaxValue)
		{
			m_vPos.x = m_vTarget.x;
		}
	}

	public void GotoRow(int iRow)
	{
		GotoRow(iRow, DefaultSpeed);
	}

	public void GotoRow(int iRow, float fSpeed)
	{
		m_vTarget.y = Mathf.Clamp(iRow, 0, Mathf.Max(0, m_iRowCount - 1)) * m_fGridHeight;
		m_vSpeed.y = fSpeed;
		if (fSpeed >= float.MaxValue)
		{
			m_vPos.y = m_vTarget.y;
		}
	}

	// Moves the grid by x as a drag would, without telling m_fnOnMoved; it then glides back to its
	// column unless GotoCol picks another.
	public void UserMoveX(float x)
	{
		m_vPos.x = Mathf.Clamp(m_vPos.x + x, 0.0f, MaxX);
	}

	private void Update()
	{
		_UpdateTouch();
		if (!(m_bTouching && m_bDragged))
		{
			m_vPos.x = _MoveTowards(m_vPos.x, m_vTarget.x, m_vSpeed.x * Time.deltaTime);
			m_vPos.y = _MoveTowards(m_vPos.y, m_vTarget.y, m_vSpeed.y * Time.deltaTime);
		}
	}

	private void _UpdateTouch()
	{
		if (Input.touchCount == 0)
		{
			_Release();
			m_bDragged = false;
			return;
		}
		Touch touch = Input.GetTouch(0);
		// In layout units, as m_rFrameRect is.
		Matrix4x4 m = CUICommon.GUIMatrix;
		Vector2 pos = new Vector2((touch.position.x - m.m03) / m.m00, (Screen.height - touch.position.y - m.m13) / m.m11);
		switch (touch.phase)
		{
			case TouchPhase.Began:
				m_bDragged = false;
				m_bTouching = (CanDragX || CanDragY) && m_rFrameRect.Contains(pos);
				m_vTouchStart = pos;
				m_vTouchLast = pos;
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				_Drag(pos);
				break;
			default:
				_Drag(pos);
				_Release();
				break;
		}
	}

	private void _Drag(Vector2 pos)
	{
		if (!m_bTouching)
		{
			return;
		}
		if (!m_bDragged)
		{
			float fDX = pos.x - m_vTouchStart.x;
			float fDY = pos.y - m_vTouchStart.y;
			if (Mathf.Abs(fDX) < DragThreshold && Mathf.Abs(fDY) < DragThreshold)
			{
				return;
			}
			// A drag follows the axis it starts along.
			m_bDragged = true;
			m_bDragX = CanDragX && (!CanDragY || Mathf.Abs(fDX) >= Mathf.Abs(fDY));
		}
		Vector2 vOld = m_vPos;
		if (m_bDragX)
		{
			m_vPos.x = Mathf.Clamp(m_vPos.x - (pos.x - m_vTouchLast.x), 0.0f, MaxX);
		}
		else
		{
			m_vPos.y = Mathf.Clamp(m_vPos.y - (pos.y - m_vTouchLast.y), 0.0f, MaxY);
		}
		m_vTouchLast = pos;
		m_vTarget = m_vPos;
		if (m_fnOnMoved != null && m_vPos != vOld)
		{
			m_fnOnMoved(m_vPos.x - vOld.x, m_vPos.y - vOld.y);
		}
	}

	private void _Release()
	{
		if (!m_bTouching)
		{
			return;
		}
		m_bTouching = false;
		if (m_bDragged && !bNoPeposition)
		{
			GotoCol(iColIdx);
			GotoRow(iRowIdx);
		}
	}

	private void OnGUI()
	{
		GUI.matrix = CUICommon.GUIMatrix;
		if (m_fnOnGUIBegin != null)
		{
			m_fnOnGUIBegin();
		}
		if (m_fnOnGUI != null)
		{
			GUI.BeginGroup(m_rFrameRect);
			for (int iCol = 0; iCol < m_iColCount; iCol++)
			{
				float x = iCol * m_fGridWidth - m_vPos.x;
				if (x + m_fGridWidth <= 0.0f || x >= m_rFrameRect.width)
				{
					continue;
				}
				for (int iRow = 0; iRow < m_iRowCount; iRow++)
				{
					float y = iRow * m_fGridHeight - m_vPos.y;
					if (y + m_fGridHeight <= 0.0f || y >= m_rFrameRect.height)
					{
						continue;
					}
					GUI.BeginGroup(new Rect(x, y, m_fGridWidth, m_fGridHeight));
					m_fnOnGUI(iCol, iRow);
					GUI.EndGroup();
				}
			}
			GUI.EndGroup();
		}
		if (m_fnOnGUIEnd != null)
		{
			m_fnOnGUIEnd();
		}
	}
}
