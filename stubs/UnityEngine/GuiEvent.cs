// Stand-in for the Unity engine: the IMGUI event being processed (Event, EventType).
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		DragUpdated = 9,
		DragPerform = 10,
		Ignore = 11,
		Used = 12,
		ValidateCommand = 13,
		ExecuteCommand = 14,
		DragExited = 15,
		ContextClick = 16
	}

	public class Event
	{
		// The event of the OnGUI pass under way; null outside OnGUI.
		public static Event current { get; internal set; }

		// The point in screen coordinates (top-left origin).
		internal Vector2 m_ScreenPosition;

		public EventType type { get; set; }
		public int button { get; set; }
		public int clickCount { get; set; }

		internal Event(EventType type, Vector2 screenPosition)
		{
			this.type = type;
			m_ScreenPosition = screenPosition;
			clickCount = type == EventType.MouseDown ? 1 : 0;
		}

		// In the coordinates of the group or window being drawn, after the inverse of GUI.matrix.
		public Vector2 mousePosition
		{
			get { return GUI.ScreenToGUIPoint(m_ScreenPosition); }
		}

		public void Use()
		{
			type = EventType.Used;
		}
	}
}
