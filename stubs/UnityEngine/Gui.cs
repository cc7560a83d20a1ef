// Stand-in for the Unity engine: immediate-mode GUI (GUI): a frame's OnGUI passes, the controls, groups and windows, and what they drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static partial class GUI
	{
		public delegate void WindowFunction(int id);

		// A group or window: where its local coordinates start (before GUI.matrix) and the screen rect it clips to.
		private struct Clip
		{
			public Vector2 Offset;
			public Rect ScreenRect;
		}

		// Each behaviour's GUI.depth as its last OnGUI left it; the next frame is ordered by it.
		private static readonly Dictionary<MonoBehaviour, int> s_Depths = new Dictionary<MonoBehaviour, int>();
		private static readonly List<Clip> s_Clips = new List<Clip>();
		private static GUISkin s_Skin;
		private static GUISkin s_DefaultSkin;
		private static string s_PendingText;

		// What the last frame drew, for the host's `gui` command.
		public static readonly List<DrawItem> DrawList = new List<DrawItem>();

		public struct DrawItem
		{
			public string Kind;   // label, box, button, textfield, texture, window, guitexture, guitext
			public Rect Rect;     // screen rect
			public string Text;   // text, or the texture's name
			public override string ToString() { return Kind + " " + Rect + " " + Text; }
		}

		// Lower is in front. Set during OnGUI, it orders that behaviour from the next frame on.
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin != null)
					return s_Skin;
				if (s_DefaultSkin == null)
					s_DefaultSkin = new GUISkin();
				return s_DefaultSkin;
			}
			set { s_Skin = value; }
		}

		// Run by the frame loop once a frame: every enabled behaviour's OnGUI with its method, in creation order.
		// GUI orders them by GUI.depth, offers the queued click (top-left screen point) and typed text,
		// then records the repaint pass in DrawList.
		internal static void RunFrame(List<KeyValuePair<MonoBehaviour, MethodInfo>> onGui, Vector2? click, string typedText)
		{
			if (typedText != null)
				s_PendingText = typedText;
			DrawList.Clear();
			foreach (MonoBehaviour gone in s_Depths.Keys.Where(k => k == null).ToList())
				s_Depths.Remove(gone);

			// Back to front: the higher depth first; equal depths keep creation order, the later in front.
			List<KeyValuePair<MonoBehaviour, MethodInfo>> order = onGui.OrderByDescending(p => DepthOf(p.Key)).ToList();
			try
			{
				if (click.HasValue)
				{
					Event mouse = new Event(EventType.MouseDown, click.Value);
					for (int i = order.Count - 1; i >= 0 && mouse.type != EventType.Used; i--)
						CallOnGui(order[i], mouse);
				}

				DrawElements();
				Event repaint = new Event(EventType.Repaint, click ?? Vector2.zero);
				foreach (KeyValuePair<MonoBehaviour, MethodInfo> p in order)
					CallOnGui(p, repaint);
			}
			finally
			{
				Event.current = null;
			}
		}

		// A fresh GUI: no depths, nothing drawn, default matrix, color, enabled state and skin.
		internal static void ResetState()
		{
			s_Depths.Clear();
			s_Clips.Clear();
			DrawList.Clear();
			s_Skin = null;
			s_DefaultSkin = null;
			s_PendingText = null;
			GUIStyle.s_None = null;
			depth = 0;
			enabled = true;
			color = Color.white;
			matrix = Matrix4x4.identity;
			Event.current = null;
		}

		private static int DepthOf(MonoBehaviour mb)
		{
			int d;
			return s_Depths.TryGetValue(mb, out d) ? d : 0;
		}

		// Each OnGUI starts with the default skin, matrix, color and enabled state, and its own depth.
		private static void CallOnGui(KeyValuePair<MonoBehaviour, MethodInfo> p, Event e)
		{
			MonoBehaviour mb = p.Key;
			if (mb == null || !mb.enabled || !mb.gameObject.activeInHierarchy)
				return;
			depth = DepthOf(mb);
			s_Skin = null;
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
			s_Clips.Clear();
			Event.current = e;
			try
			{
				p.Value.Invoke(mb, null);
			}
			catch (TargetInvocationException ex)
			{
				// The script's own exception goes on to the frame loop, as the other engine calls do.
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
			finally
			{
				s_Depths[mb] = depth;
				s_Clips.Clear();
			}
		}

		// GUITextures and GUITexts are drawn before OnGUI, the higher z in front.
		private static void DrawElements()
		{
			List<Behaviour> elements = new List<Behaviour>();
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				GUITexture t = go.GetComponent<GUITexture>();
				if (t != null && t.enabled && t.texture != null)
					elements.Add(t);
				GUIText g = go.GetComponent<GUIText>();
				if (g != null && g.enabled && !string.IsNullOrEmpty(g.text))
					elements.Add(g);
			}
			foreach (Behaviour b in elements.OrderBy(b => b.transform.position.z))
			{
				// Viewport position times the screen size, bottom-left origin.
				Vector3 pos = b.transform.position;
				float x = pos.x * Screen.width;
				float y = pos.y * Screen.height;
				GUITexture t = b as GUITexture;
				if (t != null)
				{
					Rect inset = t.pixelInset;
					Rect r = new Rect(x + inset.x, Screen.height - (y + inset.y + inset.height), inset.width, inset.height);
					DrawList.Add(new DrawItem { Kind = "guitexture", Rect = r, Text = t.texture.name });
				}
				else
				{
					GUIText g = (GUIText)b;
					Vector2 size = GUIStyle.none.CalcSize(new GUIContent(g.text));
					DrawList.Add(new DrawItem { Kind = "guitext", Rect = new Rect(x, Screen.height - y, size.x, size.y), Text = g.text });
				}
			}
		}

		private static void RequireOnGUI()
		{
			if (Event.current == null)
				throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
		}

		private static Event Current
		{
			get
			{
				RequireOnGUI();
				return Event.current;
			}
		}

		private static Vector2 Offset
		{
			get { return s_Clips.Count > 0 ? s_Clips[s_Clips.Count - 1].Offset : Vector2.zero; }
		}

		// Screen point (top-left origin) to the coordinates of the group or window being drawn.
		internal static Vector2 ScreenToGUIPoint(Vector2 screen)
		{
			Matrix4x4 m = matrix;
			float det = m.m00 * m.m11 - m.m01 * m.m10;
			if (det == 0f)
				return new Vector2(float.NaN, float.NaN);
			float sx = screen.x - m.m03;
			float sy = screen.y - m.m13;
			Vector2 p = new Vector2((m.m11 * sx - m.m01 * sy) / det, (m.m00 * sy - m.m10 * sx) / det);
			return p - Offset;
		}

		private static Vector2 GUIToScreenPoint(float x, float y)
		{
			Matrix4x4 m = matrix;
			Vector2 o = Offset;
			x += o.x;
			y += o.y;
			return new Vector2(m.m00 * x + m.m01 * y + m.m03, m.m10 * x + m.m11 * y + m.m13);
		}

		private static Rect ToScreen(Rect r)
		{
			Vector2[] corners =
			{
				GUIToScreenPoint(r.xMin, r.yMin), GUIToScreenPoint(r.xMax, r.yMin),
				GUIToScreenPoint(r.xMin, r.yMax), GUIToScreenPoint(r.xMax, r.yMax)
			};
			float xMin = corners.Min(c => c.x);
			float yMin = corners.Min(c => c.y);
			return new Rect(xMin, yMin, corners.Max(c => c.x) - xMin, corners.Max(c => c.y) - yMin);
		}

		private static bool HitTest(Rect position)
		{
			Event e = Current;
			if (s_Clips.Count > 0 && !s_Clips[s_Clips.Count - 1].ScreenRect.Contains(e.m_ScreenPosition))
				return false;
			return position.Contains(e.mousePosition);
		}

		// Records a control of the repaint pass, unless its group or window clips it away entirely.
		private static void Record(string kind, Rect position, string text)
		{
			Rect r = ToScreen(position);
			if (s_Clips.Count > 0)
			{
				Rect c = s_Clips[s_Clips.Count - 1].ScreenRect;
				if (r.xMax <= c.xMin || r.xMin >= c.xMax || r.yMax <= c.yMin || r.yMin >= c.yMax)
					return;
			}
			DrawList.Add(new DrawItem { Kind = kind, Rect = r, Text = text ?? "" });
		}

		private static void PushClip(Rect position)
		{
			Clip c = new Clip();
			c.Offset = Offset + new Vector2(position.x, position.y);
			Rect r = ToScreen(position);
			if (s_Clips.Count > 0)
			{
				Rect outer = s_Clips[s_Clips.Count - 1].ScreenRect;
				float xMin = Math.Max(r.xMin, outer.xMin);
				float yMin = Math.Max(r.yMin, outer.yMin);
				r = new Rect(xMin, yMin, Math.Max(0f, Math.Min(r.xMax, outer.xMax) - xMin), Math.Max(0f, Math.Min(r.yMax, outer.yMax) - yMin));
			}
			c.ScreenRect = r;
			s_Clips.Add(c);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (Current.type == EventType.Repaint)
				Record("label", position, text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			if (Current.type == EventType.Repaint)
				Record("box", position, text);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, skin.button);
		}

		// True for the mouse-down on it, when enabled and no control in front took the click.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Event e = Current;
			if (e.type == EventType.Repaint)
				Record("button", position, text);
			else if (e.type == EventType.MouseDown && enabled && HitTest(position))
			{
				e.Use();
				return true;
			}
			return false;
		}

		// The first enabled text field drawn after the host typed text returns that text.
		public static string TextField(Rect position, string text)
		{
			Event e = Current;
			if (e.type == EventType.Repaint)
			{
				if (s_PendingText != null && enabled)
				{
					text = s_PendingText;
					s_PendingText = null;
				}
				Record("textfield", position, text);
			}
			else if (e.type == EventType.MouseDown && enabled && HitTest(position))
				e.Use();
			return text;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (Current.type == EventType.Repaint && image != null)
				Record("texture", position, image.name);
		}

		public static void BeginGroup(Rect position)
		{
			RequireOnGUI();
			PushClip(position);
		}

		public static void EndGroup()
		{
			if (s_Clips.Count > 0)
				s_Clips.RemoveAt(s_Clips.Count - 1);
		}

		// The window's function runs at once, its contents placed and clipped by the window rect (groups outside do not apply).
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Event e = Current;
			List<Clip> outer = new List<Clip>(s_Clips);
			s_Clips.Clear();
			if (e.type == EventType.Repaint)
				Record("window", clientRect, text);
			PushClip(clientRect);
			try
			{
				func(id);
			}
			finally
			{
				s_Clips.Clear();
				s_Clips.AddRange(outer);
			}
			return clientRect;
		}
	}
}
