// Stand-in for the Unity engine: CharacterController and CollisionFlags, moving over a ground plane at y = 0.
using System;

namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		CollidedSides = 1,
		Above = 2,
		CollidedAbove = 2,
		Below = 4,
		CollidedBelow = 4
	}

	public class CharacterController : Component
	{
		public bool enabled { get; set; } = true;

		// The capsule's radius; Physics casts hit within it.
		public float radius { get; set; } = 0.5f;

		// Moves the transform by motion; nothing stops it but the ground, where it rests at y = 0.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 pos = transform.position + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (pos.y <= 0f)
			{
				pos.y = 0f;
				flags = CollisionFlags.Below;
			}
			transform.position = pos;
			return flags;
		}
	}
}
