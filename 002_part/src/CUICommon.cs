using UnityEngine;

// The screens are laid out for BaseX x BaseY and scaled to the real screen.
public static class CUICommon
{
	public const float BaseX = 1024.0f;
	public const float BaseY = 768.0f;

	public static float ScaleX
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static float ScaleY
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static Vector3 vScale
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static Matrix4x4 GUIMatrix
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static float OffsetX
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool Is960x640
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static bool Is1136x640
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static Rect NearScreen(Rect rect)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static Rect Scale(Rect rect)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void Scale(GUITexture texture)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawLabel(Rect rect, string text)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawLabel(Rect rect, string text, string style)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawLabel(Rect rect, string text, GUIStyle style)
	{
		throw new System.NotImplementedException("[data]");
	}

	// The rect widens to the text.
	public static void DrawFlexibleLabel(ref Rect rect, string text, string style)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawFlexibleLabel(Rect rect, string text, string style)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawLabelWithDynamicFont(Rect rect, string text, int size)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawLabelWithDynamicFont(Rect rect, string text, string style)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawLabelWithDynamicFont(Rect rect, string text, string font, int size, TextAnchor alignment, Color color)
	{
		throw new System.NotImplementedException("[data]");
	}

	// At native size.
	public static void DrawTexture(Texture texture)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawTexture(Texture texture, Vector2 position)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawTexture(Texture texture, Vector2 position, float scale)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawTexture(Texture texture, float x, float y, float width, float height)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawMask(Rect rect)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawMask(Rect rect, float alpha)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void DrawFontTexture(Texture texture, float x, float y)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static Texture2D GetDynamicFontTexture(string text, string font, int size, int width, int height)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void LoadingIcon(Vector2 position)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static Vector2 WorldToGUIPoint(Vector3 position, Camera camera)
	{
		throw new System.NotImplementedException("[data]");
	}

	// Swap a component's font and texture fields for the current language's from a Resources folder.
	public static void AutoReplaceAllFontsAndTextures(MonoBehaviour component, string path)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void AutoReplaceAllTextures(MonoBehaviour component, string path)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void ClearFonts()
	{
		throw new System.NotImplementedException("[data]");
	}
}
