using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

// The screens are laid out for BaseX x BaseY and scaled to the real screen: stretched to it, except on
// 960x640 and 1136x640 where the layout keeps its aspect, scaled to the screen height and centred.
public static class CUICommon
{
	public const float BaseX = 1024.0f;
	public const float BaseY = 768.0f;

	// Dynamic-font styles and text textures made for the current language, dropped by ClearFonts.
	private static Dictionary<string, GUIStyle> m_mapFontStyle = new Dictionary<string, GUIStyle>();
	private static Dictionary<string, Texture2D> m_mapFontTexture = new Dictionary<string, Texture2D>();
	private static Texture2D m_tMask = null;

	public static float ScaleX
	{
		get
		{
			return Screen.width / BaseX;
		}
	}

	public static float ScaleY
	{
		get
		{
			return Screen.height / BaseY;
		}
	}

	public static Vector3 vScale
	{
		get
		{
			return new Vector3(ScaleX, ScaleY, 1.0f);
		}
	}

	public static Matrix4x4 GUIMatrix
	{
		get
		{
			if (Is960x640 || Is1136x640)
				return Matrix4x4.TRS(new Vector3(OffsetX * ScaleY, 0, 0), Quaternion.identity, new Vector3(ScaleY, ScaleY, 1.0f));
			return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, vScale);
		}
	}

	// How far right the centred layout starts, in layout units (0 where the layout is stretched).
	public static float OffsetX
	{
		get
		{
			if (Is960x640 || Is1136x640)
				return (Screen.width / ScaleY - BaseX) / 2.0f;
			return 0.0f;
		}
	}

	public static bool Is960x640
	{
		get
		{
			return Screen.width == 960 && Screen.height == 640;
		}
	}

	public static bool Is1136x640
	{
		get
		{
			return Screen.width == 1136 && Screen.height == 640;
		}
	}

	// The layout rect moved to whole screen pixels.
	public static Rect NearScreen(Rect rect)
	{
		Rect screen = Scale(rect);
		screen = new Rect(Mathf.Round(screen.x), Mathf.Round(screen.y), Mathf.Round(screen.width), Mathf.Round(screen.height));
		Matrix4x4 m = GUIMatrix;
		return new Rect((screen.x - m.m03) / m.m00, (screen.y - m.m13) / m.m11, screen.width / m.m00, screen.height / m.m11);
	}

	// A layout rect in screen pixels.
	public static Rect Scale(Rect rect)
	{
		Matrix4x4 m = GUIMatrix;
		return new Rect(rect.x * m.m00 + m.m03, rect.y * m.m11 + m.m13, rect.width * m.m00, rect.height * m.m11);
	}

	// Scales a GUITexture laid out in layout units to the screen.
	public static void Scale(GUITexture texture)
	{
		texture.pixelInset = Scale(texture.pixelInset);
	}

	public static void DrawLabel(Rect rect, string text)
	{
		GUI.Label(rect, text, GUI.skin.label);
	}

	public static void DrawLabel(Rect rect, string text, string style)
	{
		GUI.Label(rect, text, style);
	}

	public static void DrawLabel(Rect rect, string text, GUIStyle style)
	{
		GUI.Label(rect, text, style);
	}

	// The rect takes the width of the text, so the next text can start at its xMax.
	public static void DrawFlexibleLabel(ref Rect rect, string text, string style)
	{
		GUIStyle guiStyle = style;
		rect.width = guiStyle.CalcSize(new GUIContent(text)).x;
		GUI.Label(rect, text, guiStyle);
	}

	public static void DrawFlexibleLabel(Rect rect, string text, string style)
	{
		DrawFlexibleLabel(ref rect, text, style);
	}

	public static void DrawLabelWithDynamicFont(Rect rect, string text, int size)
	{
		GUI.Label(rect, text, _FontStyle(GUI.skin.label, string.Empty, size));
	}

	public static void DrawLabelWithDynamicFont(Rect rect, string text, string style)
	{
		GUI.Label(rect, text, style);
	}

	public static void DrawLabelWithDynamicFont(Rect rect, string text, string font, int size, TextAnchor alignment, Color color)
	{
		GUIStyle guiStyle = _FontStyle(GUI.skin.label, font, size);
		guiStyle.alignment = alignment;
		guiStyle.normal.textColor = color;
		GUI.Label(rect, text, guiStyle);
	}

	// At native size.
	public static void DrawTexture(Texture texture)
	{
		DrawTexture(texture, Vector2.zero, 1.0f);
	}

	public static void DrawTexture(Texture texture, Vector2 position)
	{
		DrawTexture(texture, position, 1.0f);
	}

	public static void DrawTexture(Texture texture, Vector2 position, float scale)
	{
		if (texture == null)
			return;
		GUI.DrawTexture(new Rect(position.x, position.y, texture.width * scale, texture.height * scale), texture);
	}

	public static void DrawTexture(Texture texture, float x, float y, float width, float height)
	{
		GUI.DrawTexture(new Rect(x, y, width, height), texture);
	}

	public static void DrawMask(Rect rect)
	{
		DrawMask(rect, 0.5f);
	}

	// Darkens the rect: black at the given opacity.
	public static void DrawMask(Rect rect, float alpha)
	{
		if (m_tMask == null)
		{
			m_tMask = new Texture2D(1, 1);
			m_tMask.name = "Mask";
			m_tMask.SetPixels(new Color[] { Color.black });
			m_tMask.Apply();
		}
		Color color = GUI.color;
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(rect, m_tMask);
		GUI.color = color;
	}

	public static void DrawFontTexture(Texture texture, float x, float y)
	{
		DrawTexture(texture, new Vector2(x, y));
	}

	// The text drawn into a texture of the given size, named after the text.
	public static Texture2D GetDynamicFontTexture(string text, string font, int size, int width, int height)
	{
		string key = font + "|" + size + "|" + width + "x" + height + "|" + text;
		Texture2D texture;
		if (!m_mapFontTexture.TryGetValue(key, out texture) || texture == null)
		{
			texture = new Texture2D(width, height);
			texture.name = text;
			m_mapFontTexture[key] = texture;
		}
		return texture;
	}

	public static void LoadingIcon(Vector2 position)
	{
		DrawTexture(Resources.Load("ScenePageData/Common/LoadingIcon", typeof(Texture2D)) as Texture, position);
	}

	// A world point seen by the camera, in layout units from the top left.
	public static Vector2 WorldToGUIPoint(Vector3 position, Camera camera)
	{
		Vector3 screen = camera.WorldToScreenPoint(position);
		Matrix4x4 m = GUIMatrix;
		return new Vector2((screen.x - m.m03) / m.m00, (Screen.height - screen.y - m.m13) / m.m11);
	}

	// Swaps the component's textures for the current language's: the path names the default
	// language's folder (".../ENG/"), each texture field gets the texture of its name from the current
	// language's folder beside it (a blank placeholder where that folder has no such texture). There
	// are no fonts to swap in this build.
	public static void AutoReplaceAllFontsAndTextures(MonoBehaviour component, string path)
	{
		AutoReplaceAllTextures(component, path);
	}

	public static void AutoReplaceAllTextures(MonoBehaviour component, string path)
	{
		string folder = path.TrimEnd('/');
		folder = folder.Substring(0, folder.LastIndexOf('/') + 1) + MutiLanguage.GetCurLanguage() + "/";
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type type = component.GetType(); type != null && type.Assembly != typeof(MonoBehaviour).Assembly; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(flags))
			{
				if (typeof(Texture).IsAssignableFrom(field.FieldType))
				{
					Texture texture = field.GetValue(component) as Texture;
					if (texture != null)
						field.SetValue(component, _LanguageTexture(folder, texture, field.FieldType));
				}
				else if (field.FieldType.IsArray && typeof(Texture).IsAssignableFrom(field.FieldType.GetElementType()))
				{
					System.Array textures = field.GetValue(component) as System.Array;
					if (textures == null)
						continue;
					for (int i = 0; i < textures.Length; ++i)
					{
						Texture texture = textures.GetValue(i) as Texture;
						if (texture != null)
							textures.SetValue(_LanguageTexture(folder, texture, field.FieldType.GetElementType()), i);
					}
				}
			}
		}
	}

	public static void ClearFonts()
	{
		m_mapFontStyle.Clear();
		m_mapFontTexture.Clear();
	}

	private static Texture _LanguageTexture(string folder, Texture texture, System.Type type)
	{
		System.Type loadType = type.IsAssignableFrom(typeof(Texture2D)) ? typeof(Texture2D) : type;
		return Resources.Load(folder + texture.name, loadType) as Texture;
	}

	private static GUIStyle _FontStyle(GUIStyle baseStyle, string font, int size)
	{
		string key = baseStyle.name + "|" + font + "|" + size;
		GUIStyle style;
		if (!m_mapFontStyle.TryGetValue(key, out style))
		{
			style = new GUIStyle(baseStyle);
			style.fontSize = size;
			m_mapFontStyle[key] = style;
		}
		return style;
	}
}
