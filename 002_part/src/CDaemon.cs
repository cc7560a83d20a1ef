using UnityEngine;

// A component kept on a DontDestroyOnLoad object, made on first Instance or by Create().
public static class CDaemon<T> where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static T Create()
	{
		throw new System.NotImplementedException("[data]");
	}
}
