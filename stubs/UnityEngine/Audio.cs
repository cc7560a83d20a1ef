// Stand-in for the Unity engine: AudioSource and AudioClip (no sound: the source keeps what it plays and for how long).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// A blank clip, as Resources gives for missing sound.
		internal AudioClip()
		{
		}

		// One second for a blank clip; the host sets it for clips that must be longer.
		public float length { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		private bool m_bPlaying;
		private float m_fTime;
		// Seconds left of each one-shot still sounding.
		private List<float> m_vOneShots = new List<float>();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		public bool isPlaying
		{
			get { return m_bPlaying || m_vOneShots.Count > 0; }
		}

		public void Play()
		{
			m_bPlaying = clip != null;
			m_fTime = 0f;
		}

		public void Stop()
		{
			m_bPlaying = false;
			m_fTime = 0f;
			m_vOneShots.Clear();
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				m_vOneShots.Add(clip.length);
		}

		// A copy made by Instantiate is silent.
		internal override void EngineCloned()
		{
			m_bPlaying = false;
			m_fTime = 0f;
			m_vOneShots = new List<float>();
		}

		// A clip that does not loop stops at its end.
		internal override void EngineTick()
		{
			float dt = Time.deltaTime;
			for (int i = m_vOneShots.Count - 1; i >= 0; i--)
			{
				m_vOneShots[i] -= dt;
				if (m_vOneShots[i] <= 0f)
					m_vOneShots.RemoveAt(i);
			}
			if (!m_bPlaying)
				return;
			m_fTime += dt;
			if (clip == null || (!loop && m_fTime >= clip.length))
				Stop();
		}
	}
}
