using UnityEngine;

// The first touch, or the mouse where there is no touch.
public static class MGameInput
{
	public static bool IsTouchBegan()
	{
		if (Input.touchCount > 0)
			return Input.GetTouch(0).phase == TouchPhase.Began;
		return Input.GetMouseButtonDown(0);
	}

	// Bottom-left origin.
	public static Vector2 Position
	{
		get
		{
			if (Input.touchCount > 0)
				return Input.GetTouch(0).position;
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}

	public static Vector2 PositionFromLeftTop
	{
		get
		{
			Vector2 position = Position;
			return new Vector2(position.x, Screen.height - position.y);
		}
	}
}
