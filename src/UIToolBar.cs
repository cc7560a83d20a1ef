/*
 * Makes a list of CUIToggle items act as radio buttons. OnGUI draws each toggle offset by the
 * toolbar's origin, passing Lock to each, and takes the enabled one as the selection while
 * switching the rest off. IsChange reports whether the selection moved during the latest OnGUI
 * pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIToolBar : UIBase
{
    public List<CUIToggle> m_listToggle = new List<CUIToggle>();

    private int m_iSelect;

    private GUISkin m_Skin;

    private bool m_bChange;

    private bool m_bLock;

    public int Select
    {
        get { return m_iSelect; }
    }

    public GUISkin Skin
    {
        get { return m_Skin; }
        set { m_Skin = value; }
    }

    public bool IsChange
    {
        get { return m_bChange; }
    }

    public bool Lock
    {
        set { m_bLock = value; }
    }

    private void OnDestroy()
    {
        MRelease.ClearAllObjectPoint(this);
    }

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void OnGUI()
    {
        if (m_Skin)
        {
            GUI.skin = m_Skin;
        }
        GUI.matrix = CUICommon.GUIMatrix;
        bool bEnable = false;
        // Reset on every pass, so IsChange is true only for the pass in which a different index
        // became enabled.
        m_bChange = false;
        for (int i = 0; i < m_listToggle.Count; i++)
		{
            m_listToggle[i].DrawToggle(m_Rect.x, m_Rect.y,m_bLock);
            if (m_listToggle[i].Enable)
            {
                bEnable = true;
                if (m_iSelect != i)
                {
                    m_bChange=true;
                }
                m_iSelect = i;
                for (int j = 0; j < m_listToggle.Count; j++)
                {
                    if (j != i)
                    {
                        m_listToggle[j].Enable = false;
                    }
                }
            }
		}
        // If no toggle is enabled after the loop, the last selection is forced back on and
        // redrawn, so one stays selected; this indexes the list directly and needs at least one
        // toggle.
        if (!bEnable)
        {
            m_listToggle[m_iSelect].Enable = true;
            m_listToggle[m_iSelect].DrawToggle(m_Rect.x, m_Rect.y, m_bLock);
        }
    }

    public void Add(Rect rect, string sLabel, string sStyle)
    {
        CUIToggle cToggle = new CUIToggle();
        cToggle.m_Rect = rect;
        cToggle.Style = sStyle;
        cToggle.Label = sLabel;
        // Only the first toggle added starts enabled, matching m_iSelect's initial 0.
        cToggle.Enable = m_listToggle.Count == 0;
        m_listToggle.Add(cToggle);
    }
}
