/*
 * Draws a GUI.Window whose content callback is rebuilt each frame from its children. UIUpdate
 * calls _ReflushUIWindowFun, which hands each child transform to ExplorUI with ExplorAddUpdate as
 * callback; that callback positions children and chains their window functions into m_WinFun,
 * which GUI.Window then invokes.
 */
using UnityEngine;

public class UIWindow : UIBase
{ 

    public int m_iWindowID;

    public string m_strCaption;

    private GUI.WindowFunction m_WinFun;

    private void _ReflushUIWindowFun()
    {
        // Cleared first so last frame's callbacks are not appended again, which would repeat every
        // child's drawing.
        m_WinFun = null;
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform childT = transform.GetChild(i);
            if (childT == null) continue;
            ExplorUI(childT, new ExplorTransform(ExplorAddUpdate), this, this);
        }
        // A window with no contributing children still gets a no-op callback.
        if (m_WinFun == null)
        {
            m_WinFun = _UIWindowUpdateDoNothing;
        }
    }

    private void _UIWindowUpdateDoNothing(int windowID)
    {
    }
    /// <summary>
    /// Returns false when the parent is hidden. Otherwise sets WindowPos to the start window's
    /// screen origin and, under a non-window parent, ModifyPos to the parent's target rect plus any
    /// UIDragPoint offset: parent at (10,20) dragged by (5,0) gives (15,20).
    /// </summary>
    public static bool ExplorAddUpdate(UIBase currentUI, UIBase parentUI, UIBase startUI)
    {
        if (parentUI != null)
        {
            if (!parentUI.m_bVisible)
            {
                return false;
            }

            Rect rectParent = startUI.CalScreenRect();
            currentUI.WindowPos = new Vector2(rectParent.x, rectParent.y);
            if (!parentUI.IsWindow)
            {
                Vector2 dragValue = new Vector2(0, 0);
                UIDragPoint dragPoint = parentUI.gameObject.GetComponent<UIDragPoint>();
                if (dragPoint != null)
                {
                    dragValue = dragPoint.DragValue;
                }
                Rect rect = parentUI.CalTargetRect();
                currentUI.ModifyPos = new Vector2(rect.x+ dragValue.x, rect.y+ dragValue.y );
            }
		}

        if (startUI != null && startUI.IsWindow)
        {
            UIWindow startW = startUI as UIWindow;
            startW.AddWindowUpdateFun(currentUI.GetWindowUpdateFun());
        }

        return true;
    }

    protected override void UIUpdate()
    {
        if (!m_bVisible)
        {
            return;
        }
        _ReflushUIWindowFun();
        GUI.Window(m_iWindowID, CalTargetRect(), m_WinFun, m_strCaption);
    }

    public void AddWindowUpdateFun(GUI.WindowFunction fun)
    {
        if (fun == null) return;
        // Combined with +=, so the callbacks run in the order they were added.
        m_WinFun += fun;
    }

    private void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }

    private void Start()
    {
        m_bIsWindow = true;
    }

    private void Update()
    {

    }
}
