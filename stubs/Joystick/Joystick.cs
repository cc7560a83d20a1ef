// Stand-in for the standard-assets touch joystick (Joystick.js): a GUITexture stick whose position runs -1..1 on each axis.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position = Vector2.zero;
}
