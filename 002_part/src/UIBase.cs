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

	public Rect CalTargetRect()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public Rect CalScreenRect()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	protected virtual void UIUpdate()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void UIFrameUpdate()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public virtual GUI.WindowFunction GetWindowUpdateFun()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public static void ExplorUI(Transform t, ExplorTransform fnExplor, UIBase parentUI, UIBase startUI)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
