using UnityEngine;

public class CUIToggle
{
	public Rect m_Rect;

	public string Label { get; set; }

	public string Style { get; set; }

	public bool Enable { get; set; }

	public void DrawToggle(float x, float y, bool bLock)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
