using UnityEngine;

public class CUIToggle
{
	public Rect m_Rect;

	public string Label { get; set; }

	// Name of the style in the current skin.
	public string Style { get; set; }

	public bool Enable { get; set; }

	// Drawn at m_Rect moved by (x, y); a click switches it on or off unless locked.
	public void DrawToggle(float x, float y, bool bLock)
	{
		Rect rect = new Rect(m_Rect.x + x, m_Rect.y + y, m_Rect.width, m_Rect.height);
		GUIStyle style = string.IsNullOrEmpty(Style) ? GUI.skin.button : GUI.skin.GetStyle(Style);
		bool bEnabled = GUI.enabled;
		GUI.enabled = bEnabled && !bLock;
		if (GUI.Button(rect, Label, style))
		{
			Enable = !Enable;
		}
		GUI.enabled = bEnabled;
	}
}
