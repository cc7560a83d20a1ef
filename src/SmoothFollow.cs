using UnityEngine;

// The battle camera: keeps its angle and stays height above and distance behind its target, and shakes on demand.
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 5f;
	public float height = 6f;

	private Vector3 m_vPosition;		// where the camera stands without its shake
	private float m_fShakeTime = -1;	// time into the running shake; below 0 when none runs
	private int m_iShakeMode;
	private float m_fFadeIn;
	private float m_fDuration;
	private float m_fFadeOut;
	private float m_fAmp;
	private float m_fFreq;

	void Awake()
	{
		m_vPosition = transform.position;
	}

	// Without a target (the camera let free) it stays where it was.
	void LateUpdate()
	{
		if (target)
			m_vPosition = target.position + new Vector3(0, height, -distance);

		Vector3 shake = Vector3.zero;
		if (m_fShakeTime >= 0)
		{
			m_fShakeTime += Time.deltaTime;
			float t = m_fShakeTime;
			float end = m_fFadeIn + m_fDuration + m_fFadeOut;
			if (t >= end)
			{
				m_fShakeTime = -1;
			}
			else
			{
				float fade = 1;
				if (t < m_fFadeIn)
					fade = t / m_fFadeIn;
				else if (t > m_fFadeIn + m_fDuration)
					fade = (end - t) / m_fFadeOut;
				float offset = m_fAmp * fade * Mathf.Sin(2 * Mathf.PI * m_fFreq * t);
				// Mode 0 shakes up and down, 1 side to side, any other both.
				if (m_iShakeMode != 1)
					shake += transform.up * offset;
				if (m_iShakeMode != 0)
					shake += transform.right * offset;
			}
		}
		transform.position = m_vPosition + shake;
	}

	// A short light shake, as when a hit lands.
	public void DoShake()
	{
		DoShake(0, 0, 0.1f, 0.1f, 0.05f, 25);
	}

	// Shakes for fade_in + duration + fade_out seconds, amp at most, freq times a second; a new shake replaces the last.
	public void DoShake(int mode, float fade_in, float duration, float fade_out, float amp, float freq)
	{
		m_iShakeMode = mode;
		m_fFadeIn = fade_in;
		m_fDuration = duration;
		m_fFadeOut = fade_out;
		m_fAmp = amp;
		m_fFreq = freq;
		m_fShakeTime = 0;
	}
}
