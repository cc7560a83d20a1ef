// Stand-in for the Unity Android player (com.unity3d.player): UnityPlayer's current activity and UnitySendMessage, delivered on the main thread from a frame.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		// Work handed over from the Java side's own threads, run by the message loop in a frame.
		private static readonly ConcurrentQueue<Action> s_vQueue = new ConcurrentQueue<Action>();
		private static UnityPlayerLoop s_pLoop;

		// Calls the method on the named object, with the message, in the next frame.
		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			RunOnMainThread(() =>
			{
				GameObject go = GameObject.Find(gameObjectName);
				if (go)
					go.SendMessage(methodName, message);
				else
					Debug.LogError("UnitySendMessage: object " + gameObjectName + " not found");
			});
		}

		internal static void RunOnMainThread(Action action)
		{
			s_vQueue.Enqueue(action);
		}

		// The player's message loop outlives scene loads; a Java object made on the main thread starts it.
		internal static void StartMessageLoop()
		{
			if (s_pLoop)
				return;
			GameObject go = new GameObject("UnityPlayer");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_pLoop = go.AddComponent<UnityPlayerLoop>();
		}

		internal static void RunQueued()
		{
			Action action;
			while (s_vQueue.TryDequeue(out action))
				action();
		}
	}

	public class UnityPlayerLoop : MonoBehaviour
	{
		void Update()
		{
			UnityPlayer.RunQueued();
		}
	}

	// The game's activity: its package and version as the package manager reports them.
	public class UnityPlayerActivity
	{
		public string m_sPackageName = "com.example.obbsample";
		public int m_iVersionCode = 1;

		public string getPackageName()
		{
			return m_sPackageName;
		}

		public android.content.pm.PackageManager getPackageManager()
		{
			return new android.content.pm.PackageManager(this);
		}

		public java.lang.Class getClass()
		{
			return new java.lang.Class(GetType().FullName);
		}

		// The activity the intent names starts with that intent.
		public void startActivity(android.content.Intent intent)
		{
			Activator.CreateInstance(intent.m_pComponent, intent);
		}
	}
}
