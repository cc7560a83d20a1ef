using UnityEngine;

// Calls m_fnOnGUI each GUI pass with the fade factor (0 hidden .. 1 shown) as GUI.color's alpha.
public class CUIFadeInOut : MonoBehaviour
{
	public delegate void OnGUIFade(float fFadeFactor);

	public OnGUIFade m_fnOnGUI;

	private float m_fFadeFactor = 1.0f;

	// Change of the factor a second: above 0 fading in, below 0 fading out.
	private float m_fFadeSpeed = 0.0f;

	public void Hide()
	{
		m_fFadeFactor = 0.0f;
		m_fFadeSpeed = 0.0f;
	}

	// Up to fully shown over fTime seconds.
	public void FadeIn(float fTime)
	{
		m_fFadeSpeed = fTime > 0.0f ? 1.0f / fTime : float.MaxValue;
	}

	public void FadeOut(float fTime)
	{
		m_fFadeSpeed = fTime > 0.0f ? -1.0f / fTime : -float.MaxValue;
	}

	private void Update()
	{
		if (m_fFadeSpeed == 0.0f)
		{
			return;
		}
		m_fFadeFactor = Mathf.Clamp01(m_fFadeFactor + m_fFadeSpeed * Time.deltaTime);
		if (m_fFadeFactor <= 0.0f || m_fFadeFactor >= 1.0f)
		{
			m_fFadeSpeed = 0.0f;
		}
	}

	private void OnGUI()
	{
		if (m_fnOnGUI == null)
		{
			return;
		}
		GUI.matrix = CUICommon.GUIMatrix;
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_fFadeFactor);
		m_fnOnGUI(m_fFadeFactor);
	}
}
