// Stand-in for the Unity engine: Time, a fixed 1/30 s step per frame so runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameStep = 1f / 30f;

		private static float s_fTime;
		private static float s_fRealtime;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = FrameStep;

		public static float deltaTime
		{
			get { return FrameStep * timeScale; }
		}

		public static float time
		{
			get { return s_fTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return s_fRealtime; }
		}

		internal static void BeginFrame()
		{
			s_fTime += deltaTime;
			s_fRealtime += FrameStep;
		}

		internal static void ResetClock()
		{
			s_fTime = 0f;
			s_fRealtime = 0f;
			timeScale = 1f;
			fixedDeltaTime = FrameStep;
		}
	}
}
