using UnityEngine;

public class CUIFadeInOut : MonoBehaviour
{
	public delegate void OnGUIFade(float fFadeFactor);

	public OnGUIFade m_fnOnGUI;

	public void Hide()
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void FadeIn(float fTime)
	{
		throw new System.NotImplementedException("[widgets]");
	}

	public void FadeOut(float fTime)
	{
		throw new System.NotImplementedException("[widgets]");
	}
}
