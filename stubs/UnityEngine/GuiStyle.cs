// Stand-in for the Unity engine: IMGUI styles, skins and contents (GUIStyle, GUIStyleState, GUISkin, GUIContent, TextAnchor).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;

		internal GUIStyleState Copy()
		{
			GUIStyleState s = new GUIStyleState();
			s.background = background;
			s.textColor = textColor;
			return s;
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}
	}

	public class GUIStyle
	{
		// Plain text metrics: every character is this wide, a line is fontSize (or this) high.
		internal const float CharWidth = 10f;
		internal const float LineHeight = 20f;

		internal static GUIStyle s_None;

		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;

		// A blank style: its normal background is a blank placeholder texture.
		public GUIStyle()
		{
			normal.background = new Texture2D(64, 64);
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			active = other.active.Copy();
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}

		internal GUIStyle(string name) : this()
		{
			this.name = name;
			normal.background.name = name;
		}

		public static GUIStyle none
		{
			get
			{
				if (s_None == null)
					s_None = new GUIStyle();
				return s_None;
			}
		}

		// A style name stands for the current skin's style of that name.
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}

		private float LinePixels
		{
			get { return fontSize > 0 ? fontSize : LineHeight; }
		}

		private static string[] Lines(GUIContent content)
		{
			string text = content == null || content.text == null ? "" : content.text;
			return text.Split('\n');
		}

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = Lines(content);
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			Vector2 size = new Vector2(longest * CharWidth, lines.Length * LinePixels);
			if (longest == 0 && content != null && content.image != null)
				size = new Vector2(content.image.width, content.image.height);
			return size;
		}

		public float CalcHeight(GUIContent content, float width)
		{
			int rows = 0;
			foreach (string line in Lines(content))
			{
				if (wordWrap && width > 0f)
					rows += Math.Max(1, (int)Math.Ceiling(line.Length * CharWidth / width));
				else
					rows++;
			}
			return rows * LinePixels;
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle("box");
		public GUIStyle label = new GUIStyle("label");
		public GUIStyle textField = new GUIStyle("textfield");
		public GUIStyle button = new GUIStyle("button");
		public GUIStyle window = new GUIStyle("window");
		public GUIStyle[] customStyles = new GUIStyle[0];

		private IEnumerable<GUIStyle> Styles()
		{
			yield return box;
			yield return label;
			yield return textField;
			yield return button;
			yield return window;
			if (customStyles != null)
			{
				foreach (GUIStyle s in customStyles)
					yield return s;
			}
		}

		// The named style (case-insensitive, as the engine), or null when the skin has none.
		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in Styles())
			{
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
					return s;
			}
			return null;
		}

		// The named style; a skin without it gets a blank one of that name, kept among its custom styles.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s != null)
				return s;
			s = new GUIStyle(styleName);
			GUIStyle[] styles = customStyles ?? new GUIStyle[0];
			Array.Resize(ref styles, styles.Length + 1);
			styles[styles.Length - 1] = s;
			customStyles = styles;
			return s;
		}
	}
}
