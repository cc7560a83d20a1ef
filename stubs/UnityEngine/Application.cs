// Stand-in for the Unity engine: Application, scene loading, quitting and URLs recorded for the host.
using System;

namespace UnityEngine
{
	public static class Application
	{
		internal static string s_sPendingLevel;

		// Loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Record("LoadLevel " + name);
			s_sPendingLevel = name;
		}

		public static void Quit()
		{
			Record("Quit");
		}

		public static void OpenURL(string url)
		{
			Record("OpenURL " + url);
		}

		private static void Record(string what)
		{
			string line = "[Application] " + what;
			EngineHost.Events.Add(line);
			Console.WriteLine(line);
		}

		internal static void ResetState()
		{
			s_sPendingLevel = null;
		}
	}
}
