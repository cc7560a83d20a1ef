/*
 * Draws a styled IMGUI button with m_strCaption at CalTargetRect while visible and calls OnClick
 * with itself when it is pressed; inside a window it supplies UIWindowUpdate, which runs
 * UIFrameUpdate, as its callback.
 */
using UnityEngine;

public class UITextureButton : UIBase
{
    public delegate void ClickEvent(UITextureButton ui);

    public string m_strCaption;

    public GUIStyle m_BtnStyle;

    public ClickEvent OnClick;

    protected override void UIUpdate()
    {
        if (m_bVisible)
        {
            // A null OnClick leaves the press with no effect.
            if (GUI.Button(CalTargetRect(), m_strCaption, m_BtnStyle) && OnClick != null)
            {
                OnClick(this);
            }
        }
    }

    public void UIWindowUpdate(int windowID)
    {
        UIFrameUpdate();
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
