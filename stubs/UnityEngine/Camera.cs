// Stand-in for the Unity engine: Camera, the main camera and a plain perspective projection.
namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		// Screen pixels, bottom-left origin; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Screen.height;
			float w = Screen.width;
			float f = 0.5f * h / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Mathf.Abs(local.z) < 1e-6f)
				return new Vector3(w * 0.5f, h * 0.5f, local.z);
			return new Vector3(w * 0.5f + local.x * f / local.z, h * 0.5f + local.y * f / local.z, local.z);
		}
	}
}
