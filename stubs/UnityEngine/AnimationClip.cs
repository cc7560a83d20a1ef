// Stand-in for the Unity engine: AnimationClip (no curves: a length, a frame rate and events) and AnimationEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		// Kept sorted by time.
		internal readonly List<AnimationEvent> m_vEvents = new List<AnimationEvent>();

		public AnimationClip()
		{
		}

		// One second for a blank placeholder; the host sets it for clips that must be longer.
		public float length { get; set; } = 1f;

		public float frameRate { get; set; } = 30f;

		public AnimationEvent[] events
		{
			get
			{
				List<AnimationEvent> list = new List<AnimationEvent>();
				foreach (AnimationEvent evt in m_vEvents)
					list.Add(evt.Copy());
				return list.ToArray();
			}
		}

		// Keeps a copy of the event, after the events of the same or an earlier time.
		public void AddEvent(AnimationEvent evt)
		{
			int i = 0;
			while (i < m_vEvents.Count && m_vEvents[i].time <= evt.time)
				i++;
			m_vEvents.Insert(i, evt.Copy());
		}
	}

	public sealed class AnimationEvent
	{
		internal AnimationState m_pState;

		public AnimationEvent()
		{
		}

		public float time { get; set; }
		public string functionName { get; set; } = "";
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public string stringParameter { get; set; } = "";
		public Object objectReferenceParameter { get; set; }

		// The state whose play fired the event.
		public AnimationState animationState
		{
			get { return m_pState; }
		}

		internal AnimationEvent Copy()
		{
			AnimationEvent copy = (AnimationEvent)MemberwiseClone();
			copy.m_pState = null;
			return copy;
		}
	}
}
