// Stand-in for the Unity engine: the contract between the engine stand-in's parts and the host.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine stand-in: builds scenes, runs frames, queues input.
	public static partial class EngineHost
	{
		// Builds the named scene's objects; set by the host (Example) and by tests.
		public static Action<string> SceneBuilder;
		// Every line the host should print besides Debug.Log (Application.Quit, OpenURL, LoadLevel).
		public static readonly List<string> Events = new List<string>();
		public static int FrameCount;

		private static Vector2? s_QueuedClick;
		private static string s_QueuedText;

		// Clears every object, time, input, player prefs kept in memory, GUI state: a fresh engine (tests call it first).
		public static void Reset()
		{
			// Dropped without OnDisable/OnDestroy: nothing of the last run reaches the fresh one.
			foreach (GameObject go in s_Objects)
			{
				go.m_bDestroyed = true;
				foreach (Component c in go.m_Components)
					c.m_bDestroyed = true;
			}
			s_Objects.Clear();
			s_PendingDestroy.Clear();
			s_Coroutines.Clear();
			FrameCount = 0;
			Time.ResetClock();
			Input.ResetState();
			PlayerPrefs.ResetMemory();
			Resources.ResetCache();
			Application.ResetState();
			Random.InitState(0);
			GUI.ResetState();
			Events.Clear();
			s_QueuedClick = null;
			s_QueuedText = null;
		}

		// Destroys every object not kept by DontDestroyOnLoad and builds the scene.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in new List<GameObject>(s_Objects))
			{
				if (go.transform.m_Parent == null && !go.m_bKeep)
					DestroyNow(go);
			}
			if (SceneBuilder != null)
				SceneBuilder(name);
		}

		// One frame: Start, FixedUpdate, Update, coroutines, component ticks, LateUpdate, OnGUI, destroys, pending LoadLevel.
		public static void Frame()
		{
			Time.BeginFrame();
			Vector2? click = s_QueuedClick;
			string text = s_QueuedText;
			s_QueuedClick = null;
			s_QueuedText = null;
			Input.BeginFrame(click);

			List<Component> live = LiveComponents();
			foreach (Component c in live)
			{
				if (!c.m_bStarted && IsLive(c))
				{
					c.m_bStarted = true;
					if (c is MonoBehaviour)
						Call(c, "Start");
				}
			}
			if (Time.timeScale > 0f)
				CallAll(live, "FixedUpdate");
			CallAll(live, "Update");
			RunCoroutines();
			foreach (Component c in LiveComponents())
			{
				if (IsLive(c))
					c.EngineTick();
			}
			CallAll(live, "LateUpdate");

			List<KeyValuePair<MonoBehaviour, MethodInfo>> onGui = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
			foreach (Component c in LiveComponents())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.m_bStarted)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), "OnGUI");
				if (m != null)
					onGui.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(mb, m));
			}
			GUI.RunFrame(onGui, click, text);

			ProcessDestroys();
			string level = Application.s_sPendingLevel;
			Application.s_sPendingLevel = null;
			if (level != null)
				LoadScene(level);
			FrameCount++;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		// A tap at screen point (x, y), top-left origin, during the next frame.
		public static void QueueClick(float x, float y)
		{
			s_QueuedClick = new Vector2(x, y);
		}

		// Text typed into the next text field drawn.
		public static void QueueText(string text)
		{
			s_QueuedText = text;
		}

		// Every live GameObject, in creation order.
		public static List<GameObject> AllObjects()
		{
			return new List<GameObject>(s_Objects);
		}
	}

	public partial class Object { }
	public partial class Component : Object
	{
		// Ticked by the frame loop after coroutines, for engine components (Animation, ParticleEmitter, ...).
		internal virtual void EngineTick() { }
		// Called on a component's copy made by Instantiate, after references into the cloned tree were remapped:
		// an engine component deep-copies here what its copy must not share with the original (state lists, ...).
		internal virtual void EngineCloned() { }
	}
	public partial class Behaviour : Component { }
	public partial class MonoBehaviour : Behaviour { }
	public sealed partial class GameObject : Object { }
	public partial class Transform : Component { }

	// GUI.RunFrame(onGui, click, typedText), GUI.ResetState() and GUI.DrawList (DrawItem: Kind, Rect, Text)
	// are in Gui.cs.
}
