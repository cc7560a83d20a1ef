// Stand-in for the standard-assets touch joystick (Joystick.js): a GUITexture stick whose position runs -1..1 on each axis.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position = Vector2.zero;

	// No finger drags here: the stick is held where the host's Horizontal and Vertical axes put it.
	void Update()
	{
		position = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
	}
}
