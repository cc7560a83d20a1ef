using UnityEngine;

// One animation event of a pose: int, float and string parameters.
public class BscFrameData
{
	public int IP1;
	public int IP2;
	public int IP3;
	public int IP4;
	public int IP5;
	public float FP1;
	public float FP2;
	public float FP3;
	public float FP4;
	public float FP5;
	public string SP1;
	public string SP2;
	public string SP3;
	public string SP4;
	public string SP5;
}
