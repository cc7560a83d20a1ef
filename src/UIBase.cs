using UnityEngine;

public class UIBase : MonoBehaviour
{
	public delegate bool ExplorTransform(UIBase currentUI, UIBase parentUI, UIBase startUI);

	public Rect m_Rect;

	public bool m_bVisible = true;

	public bool m_bIsWindow = false;

	public bool IsWindow
	{
		get
		{
			return m_bIsWindow;
		}
	}

	// Screen position of the window that holds this widget.
	public Vector2 WindowPos { get; set; }

	// Offset given by a non-window parent (its rect plus its drag).
	public Vector2 ModifyPos { get; set; }

	// Where the widget is drawn, in the coordinates of the window that holds it (or of the screen).
	public Rect CalTargetRect()
	{
		return new Rect(m_Rect.x + ModifyPos.x, m_Rect.y + ModifyPos.y, m_Rect.width, m_Rect.height);
	}

	public Rect CalScreenRect()
	{
		Rect rect = CalTargetRect();
		rect.x += WindowPos.x;
		rect.y += WindowPos.y;
		return rect;
	}

	// A plain widget draws nothing of its own.
	protected virtual void UIUpdate()
	{
	}

	public void UIFrameUpdate()
	{
		UIUpdate();
	}

	// What a window calls to draw this widget inside it; null for a widget that is not drawn in windows.
	public virtual GUI.WindowFunction GetWindowUpdateFun()
	{
		return null;
	}

	// Visits the widget on t and then its children, depth first. Where fnExplor returns false the
	// children below that widget are skipped. An object without a widget passes its parent on.
	public static void ExplorUI(Transform t, ExplorTransform fnExplor, UIBase parentUI, UIBase startUI)
	{
		UIBase ui = t.GetComponent<UIBase>();
		if (ui != null)
		{
			if (!fnExplor(ui, parentUI, startUI))
			{
				return;
			}
			parentUI = ui;
		}
		for (int i = 0; i < t.GetChildCount(); i++)
		{
			Transform childT = t.GetChild(i);
			if (childT != null)
			{
				ExplorUI(childT, fnExplor, parentUI, startUI);
			}
		}
	}

	// A widget under a window is drawn by that window; the others draw themselves.
	private bool _IsInWindow()
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			UIBase ui = t.GetComponent<UIBase>();
			if (ui != null && ui.IsWindow)
			{
				return true;
			}
		}
		return false;
	}

	private void OnGUI()
	{
		if (_IsInWindow())
		{
			return;
		}
		GUI.matrix = CUICommon.GUIMatrix;
		UIFrameUpdate();
	}
}
