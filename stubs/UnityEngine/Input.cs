// Stand-in for the Unity engine: Input, axes and buttons set by the host, a queued tap as mouse click and touch, a held touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		private static readonly Dictionary<string, bool> s_Buttons = new Dictionary<string, bool>();
		private static bool s_bMouseDown;
		private static Vector3 s_MousePosition = Vector3.zero;
		private static Touch[] s_Touches = new Touch[0];
		private static Vector2? s_HeldTouch;
		private static Vector2? s_LastHeldTouch;

		// Host side: an axis value (Horizontal, Vertical), held until changed.
		public static void SetAxis(string axisName, float value)
		{
			s_Axes[axisName] = value;
		}

		// Host side: a button held (Fire1, Fire2, Jump) until released.
		public static void SetButton(string buttonName, bool pressed)
		{
			s_Buttons[buttonName] = pressed;
		}

		// Host side: a finger held at a screen point (top-left origin) from the next frame on, moved by
		// later calls and lifted by null; it is touch 0, began, moved or stationary, then ended.
		public static void SetTouch(Vector2? point)
		{
			s_HeldTouch = point;
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetButton(string buttonName)
		{
			bool v;
			return s_Buttons.TryGetValue(buttonName, out v) && v;
		}

		// Bottom-left origin, as the engine gives it.
		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_bMouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_bMouseDown;
		}

		public static int touchCount
		{
			get { return s_Touches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return s_Touches[index];
		}

		// The queued tap (top-left origin) becomes this frame's mouse-button-down and one began touch.
		internal static void BeginFrame(Vector2? click)
		{
			s_bMouseDown = false;
			s_Touches = new Touch[0];
			if (click.HasValue)
			{
				Vector2 p = new Vector2(click.Value.x, Screen.height - click.Value.y);
				s_bMouseDown = true;
				s_MousePosition = new Vector3(p.x, p.y, 0f);
				Touch t = new Touch();
				t.m_Position = p;
				t.m_Phase = TouchPhase.Began;
				s_Touches = new Touch[] { t };
			}
			else if (s_HeldTouch.HasValue || s_LastHeldTouch.HasValue)
			{
				Vector2 at = s_HeldTouch ?? s_LastHeldTouch.Value;
				Touch t = new Touch();
				t.m_Position = new Vector2(at.x, Screen.height - at.y);
				if (!s_HeldTouch.HasValue)
					t.m_Phase = TouchPhase.Ended;
				else if (!s_LastHeldTouch.HasValue)
					t.m_Phase = TouchPhase.Began;
				else
					t.m_Phase = at == s_LastHeldTouch.Value ? TouchPhase.Stationary : TouchPhase.Moved;
				s_Touches = new Touch[] { t };
			}
			s_LastHeldTouch = s_HeldTouch;
		}

		internal static void ResetState()
		{
			s_Axes.Clear();
			s_Buttons.Clear();
			s_bMouseDown = false;
			s_MousePosition = Vector3.zero;
			s_Touches = new Touch[0];
			s_HeldTouch = null;
			s_LastHeldTouch = null;
		}
	}

	public struct Touch
	{
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public Vector2 position
		{
			get { return m_Position; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
