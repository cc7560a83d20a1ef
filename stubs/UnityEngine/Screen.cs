// Stand-in for the Unity engine: Screen, a size the host sets (1024x768 by default).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}
}
