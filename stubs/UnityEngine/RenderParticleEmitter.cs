// Stand-in for the Unity engine: the legacy ParticleEmitter (no particles: it holds whether it emits).
using System;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public sealed partial class GameObject
	{
		public ParticleEmitter particleEmitter
		{
			get { return GetComponent<ParticleEmitter>(); }
		}
	}
}
