// Stand-in for the Unity engine: AnimationState (a clip's play state in an Animation) and TrackedReference.
using System;

namespace UnityEngine
{
	// Compares equal to null once what it tracks is gone.
	public class TrackedReference
	{
		internal bool m_bRemoved;

		protected TrackedReference()
		{
		}

		internal virtual bool IsGone
		{
			get { return m_bRemoved; }
		}

		public static bool operator ==(TrackedReference x, TrackedReference y)
		{
			bool xn = ReferenceEquals(x, null) || x.IsGone;
			bool yn = ReferenceEquals(y, null) || y.IsGone;
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(TrackedReference x, TrackedReference y)
		{
			return !(x == y);
		}

		public override bool Equals(object o)
		{
			return o is TrackedReference r ? this == r : (o == null && IsGone);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static implicit operator bool(TrackedReference exists)
		{
			return !ReferenceEquals(exists, null) && !exists.IsGone;
		}
	}

	public sealed class AnimationState : TrackedReference
	{
		internal readonly Animation m_pAnimation;
		private readonly AnimationClip m_pClip;
		private readonly string m_sName;
		internal bool m_bEnabled;
		internal float m_fTime;
		private float m_fSpeed = 1f;
		internal float m_fWeight;
		internal float m_fTargetWeight;
		// Weight change a second while fading.
		internal float m_fFadeRate;
		internal bool m_bFadingOut;
		private WrapMode m_eWrapMode = WrapMode.Default;
		// Changes whenever the state is stopped or its time is set, so a tick notices it.
		internal int m_iStamp;
		// A copy made by CrossFadeQueued; m_bPending while it waits for its layer.
		internal bool m_bQueued;
		internal bool m_bPending;
		internal float m_fQueuedFade;
		internal PlayMode m_eQueuedMode;

		public int layer { get; set; }

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			m_pAnimation = animation;
			m_pClip = clip;
			m_sName = name;
		}

		internal override bool IsGone
		{
			get { return m_bRemoved || m_pAnimation.m_bDestroyed; }
		}

		public string name
		{
			get { return m_sName; }
		}

		public AnimationClip clip
		{
			get { return m_pClip; }
		}

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				m_bEnabled = value;
				if (value)
					m_bPending = false;
			}
		}

		public WrapMode wrapMode
		{
			get { return m_eWrapMode; }
			set { m_eWrapMode = value; }
		}

		public float speed
		{
			get { return m_fSpeed; }
			set { m_fSpeed = value; }
		}

		public float time
		{
			get { return m_fTime; }
			set
			{
				m_fTime = value;
				m_iStamp++;
			}
		}

		public float normalizedTime
		{
			get { return length > 0f ? m_fTime / length : 0f; }
			set { time = value * length; }
		}

		public float length
		{
			get { return m_pClip.length; }
		}

		public float weight
		{
			get { return m_fWeight; }
			set
			{
				m_fWeight = value;
				m_fTargetWeight = value;
				m_bFadingOut = false;
			}
		}

		// One frame: fade, advance the time by dt * speed, fire the events passed, stop at the end of a clip played once.
		internal void Tick(float dt)
		{
			if (IsGone || !m_bEnabled)
				return;
			if (m_fWeight < m_fTargetWeight)
				m_fWeight = Mathf.Min(m_fTargetWeight, m_fWeight + m_fFadeRate * dt);
			else if (m_fWeight > m_fTargetWeight)
				m_fWeight = Mathf.Max(m_fTargetWeight, m_fWeight - m_fFadeRate * dt);
			if (m_bFadingOut && m_fWeight <= 0f)
			{
				m_pAnimation.StopState(this);
				return;
			}
			int iStamp = m_iStamp;
			float from = m_fTime;
			m_fTime += dt * m_fSpeed;
			if (!FireEvents(from, m_fTime, iStamp))
				return;
			bool bOnce = m_eWrapMode == WrapMode.Once || m_eWrapMode == WrapMode.Default;
			if (bOnce && (m_fSpeed >= 0f ? m_fTime >= length : m_fTime <= 0f))
				m_pAnimation.StopState(this);
		}

		// Sends each event whose time play passed in (from, to] (from 0 inclusive), through loops and
		// ping-pong turns; false when an event's receiver stopped or moved this state.
		private bool FireEvents(float from, float to, int iStamp)
		{
			AnimationEvent[] events = m_pClip.m_vEvents.ToArray();
			float len = length;
			if (to <= from || events.Length == 0 || len <= 0f)
				return true;
			bool bRepeat = m_eWrapMode == WrapMode.Loop || m_eWrapMode == WrapMode.PingPong;
			int iFirst = bRepeat ? (int)Mathf.Floor(from / len) : 0;
			int iLast = bRepeat ? (int)Mathf.Floor(to / len) : 0;
			for (int k = iFirst; k <= iLast; k++)
			{
				bool bBack = m_eWrapMode == WrapMode.PingPong && k % 2 == 1;
				for (int i = 0; i < events.Length; i++)
				{
					AnimationEvent evt = events[bBack ? events.Length - 1 - i : i];
					if (evt.time > len)
						continue;
					float at = k * len + (bBack ? len - evt.time : evt.time);
					if (at > to || (at <= from && !(at == 0f && from == 0f)))
						continue;
					AnimationEvent sent = evt.Copy();
					sent.m_pState = this;
					m_pAnimation.gameObject.SendMessage(sent.functionName, sent);
					if (iStamp != m_iStamp || !m_bEnabled || IsGone)
						return false;
				}
			}
			return true;
		}
	}
}
