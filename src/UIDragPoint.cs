using UnityEngine;

// Lets the player drag the children of the widget beside it: a touch that begins on the widget
// moves them by the distance the finger travels.
public class UIDragPoint : MonoBehaviour
{
	private Vector2 m_vDragValue;

	private bool m_bDragging;

	private Vector2 m_vLastTouch;

	public Vector2 DragValue
	{
		get
		{
			return m_vDragValue;
		}
	}

	private void Update()
	{
		if (Input.touchCount == 0)
		{
			m_bDragging = false;
			return;
		}
		Touch touch = Input.GetTouch(0);
		// In layout units, as the widget rects are.
		Matrix4x4 m = CUICommon.GUIMatrix;
		Vector2 pos = new Vector2((touch.position.x - m.m03) / m.m00, (Screen.height - touch.position.y - m.m13) / m.m11);
		if (touch.phase == TouchPhase.Began)
		{
			UIBase ui = GetComponent<UIBase>();
			m_bDragging = ui != null && ui.CalScreenRect().Contains(pos);
		}
		else if (m_bDragging)
		{
			m_vDragValue += pos - m_vLastTouch;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				m_bDragging = false;
			}
		}
		m_vLastTouch = pos;
	}
}
