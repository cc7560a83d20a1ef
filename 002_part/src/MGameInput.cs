using UnityEngine;

public static class MGameInput
{
	public static bool IsTouchBegan()
	{
		throw new System.NotImplementedException("[data]");
	}

	// Bottom-left origin.
	public static Vector2 Position
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static Vector2 PositionFromLeftTop
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}
}
