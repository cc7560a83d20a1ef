// Stand-in for the Unity engine: the legacy Animation component and its wrap, queue and play modes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	// Plays no poses: it keeps each state's time, weight and layer, and fires the clips' events.
	public sealed class Animation : Behaviour, IEnumerable
	{
		// Every state in creation order: one per clip name, then the queued copies.
		private List<AnimationState> m_vStates = new List<AnimationState>();
		private WrapMode m_eWrapMode = WrapMode.Default;

		public bool animateOnlyIfVisible { get; set; } = true;

		// A clip the component does not hold is added as a blank placeholder one second long.
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState state in m_vStates)
				{
					if (!state.m_bQueued && state.name == name)
						return state;
				}
				AnimationClip clip = new AnimationClip();
				clip.name = name;
				AnimationState added = new AnimationState(this, clip, name);
				added.wrapMode = m_eWrapMode;
				m_vStates.Add(added);
				return added;
			}
		}

		// Sets the wrap mode of every state, and of the states added later.
		public WrapMode wrapMode
		{
			get { return m_eWrapMode; }
			set
			{
				m_eWrapMode = value;
				foreach (AnimationState state in m_vStates)
					state.wrapMode = value;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in m_vStates)
				{
					if (state.m_bEnabled)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			foreach (AnimationState state in m_vStates)
			{
				if (state.name == name && state.m_bEnabled)
					return true;
			}
			return false;
		}

		public bool Play(string animation)
		{
			FadeIn(this[animation], 0f, PlayMode.StopSameLayer);
			return true;
		}

		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			FadeIn(this[animation], fadeLength, mode);
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			return CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer);
		}

		// A copy of the clip's state that plays now or once the others on its layer have stopped;
		// it is removed when it stops.
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
		{
			AnimationState source = this[animation];
			AnimationState copy = new AnimationState(this, source.clip, source.name);
			copy.layer = source.layer;
			copy.wrapMode = source.wrapMode;
			copy.speed = source.speed;
			copy.m_bQueued = true;
			copy.m_fQueuedFade = fadeLength;
			copy.m_eQueuedMode = mode;
			m_vStates.Add(copy);
			if (queue == QueueMode.PlayNow)
				FadeIn(copy, fadeLength, mode);
			else
				copy.m_bPending = true;
			return copy;
		}

		public void Stop()
		{
			foreach (AnimationState state in m_vStates.ToArray())
				StopState(state);
		}

		public IEnumerator GetEnumerator()
		{
			return m_vStates.ToArray().GetEnumerator();
		}

		internal override void EngineTick()
		{
			if (!enabled)
				return;
			StartQueued();
			float dt = Time.deltaTime;
			foreach (AnimationState state in m_vStates.ToArray())
				state.Tick(dt);
			StartQueued();
		}

		// A copy made by Instantiate gets its own states for the same clips, with their settings, not playing.
		internal override void EngineCloned()
		{
			List<AnimationState> states = m_vStates;
			m_vStates = new List<AnimationState>();
			foreach (AnimationState state in states)
			{
				if (state.m_bQueued)
					continue;
				AnimationState copy = new AnimationState(this, state.clip, state.name);
				copy.layer = state.layer;
				copy.wrapMode = state.wrapMode;
				copy.speed = state.speed;
				m_vStates.Add(copy);
			}
		}

		// Stops the state and rewinds it; a queued copy is removed.
		internal void StopState(AnimationState state)
		{
			state.m_bEnabled = false;
			state.m_bPending = false;
			state.m_bFadingOut = false;
			state.m_fTime = 0f;
			state.m_fWeight = 0f;
			state.m_fTargetWeight = 0f;
			state.m_iStamp++;
			if (state.m_bQueued)
			{
				state.m_bRemoved = true;
				m_vStates.Remove(state);
			}
		}

		// Fades the state in and the others on its layer (or all, for StopAll) out.
		private void FadeIn(AnimationState state, float fadeLength, PlayMode mode)
		{
			foreach (AnimationState other in m_vStates.ToArray())
			{
				if (ReferenceEquals(other, state) || !other.m_bEnabled)
					continue;
				if (mode != PlayMode.StopAll && other.layer != state.layer)
					continue;
				if (fadeLength <= 0f)
				{
					StopState(other);
				}
				else
				{
					other.m_bFadingOut = true;
					other.m_fTargetWeight = 0f;
					other.m_fFadeRate = 1f / fadeLength;
				}
			}
			state.m_bEnabled = true;
			state.m_bPending = false;
			state.m_bFadingOut = false;
			state.m_fTargetWeight = 1f;
			if (fadeLength <= 0f)
				state.m_fWeight = 1f;
			else
				state.m_fFadeRate = 1f / fadeLength;
		}

		// Starts each waiting queued copy whose layer has nothing else playing.
		private void StartQueued()
		{
			foreach (AnimationState copy in m_vStates.ToArray())
			{
				if (!copy.m_bPending)
					continue;
				bool bBusy = false;
				foreach (AnimationState other in m_vStates)
				{
					if (!ReferenceEquals(other, copy) && other.m_bEnabled && other.layer == copy.layer)
						bBusy = true;
				}
				if (!bBusy)
					FadeIn(copy, copy.m_fQueuedFade, copy.m_eQueuedMode);
			}
		}
	}

	public sealed partial class GameObject
	{
		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}
	}

	public partial class Component
	{
		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}
	}
}
