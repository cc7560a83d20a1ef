using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public void DoShake()
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void DoShake(int mode, float fade_in, float duration, float fade_out, float amp, float freq)
	{
		throw new System.NotImplementedException("[battle]");
	}
}
