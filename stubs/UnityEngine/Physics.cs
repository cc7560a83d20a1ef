// Stand-in for the Unity engine: Physics, kept plain: sphere casts against the objects that carry a CharacterController.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Transform m_pTransform;
		internal float m_fDistance;

		public Transform transform
		{
			get { return m_pTransform; }
		}

		// How far along the cast the sphere first touched the controller.
		public float distance
		{
			get { return m_fDistance; }
		}
	}

	public static class Physics
	{
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = SphereCastAll(origin, radius, direction, distance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Every enabled CharacterController of an active object (a sphere of the controller's radius
		// around its transform) that the sphere meets while moving distance along direction, nearest
		// first. As in the engine's sweeps, a controller the sphere already overlaps at the start is not
		// hit, so a cast from inside the caster's own controller does not find the caster.
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go || !go.activeInHierarchy)
					continue;
				CharacterController controller = go.GetComponent<CharacterController>();
				if (controller == null || !controller.enabled)
					continue;
				float r = radius + controller.radius;
				Vector3 rel = go.transform.position - origin;
				if (rel.sqrMagnitude <= r * r)
					continue;
				float along = Vector3.Dot(rel, dir);
				float side = rel.sqrMagnitude - along * along;
				if (side > r * r)
					continue;
				float at = along - Mathf.Sqrt(r * r - side);
				if (at < 0f || at > distance)
					continue;
				RaycastHit hit = new RaycastHit();
				hit.m_pTransform = go.transform;
				hit.m_fDistance = at;
				hits.Add(hit);
			}
			return hits.OrderBy(h => h.m_fDistance).ToArray();
		}
	}
}
