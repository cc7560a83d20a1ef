// Stand-in for the XMotionTrail motion trail plug-in: the weapon trail switched on while an attack swings.
using UnityEngine;

public class XMotionTrail : MonoBehaviour
{
	public bool m_turnOn = false;
}
