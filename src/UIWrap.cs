/*
 * Runs a caller-supplied draw delegate while visible, as a normal update or window callback, and
 * restores GUI.skin afterward so a skin the delegate sets does not affect later drawing.
 */
using UnityEngine;
public class UIWrap : UIBase {

    public delegate void UIWrapFunction();

    public UIWrapFunction m_delDraw;
    protected override void UIUpdate()
    {
        if (!m_bVisible)
        {
            return;
        }

        if (m_delDraw != null)
        {
            GUISkin oldSkin = GUI.skin;  
            m_delDraw();
            GUI.skin = oldSkin;
        }
    }

    public void UIWindowUpdate(int windowID)
    {
        UIUpdate();
    }

    public override GUI.WindowFunction GetWindowUpdateFun()
    {
        return UIWindowUpdate;
    }

    private void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
