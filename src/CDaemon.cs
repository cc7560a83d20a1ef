using UnityEngine;

// A component kept on a DontDestroyOnLoad object, made on first Instance or by Create().
public static class CDaemon<T> where T : MonoBehaviour
{
	private static T m_pInstance = null;

	public static T Instance
	{
		get
		{
			return Create();
		}
	}

	// Makes the kept object when there is none yet; otherwise gives the one there is.
	public static T Create()
	{
		if (m_pInstance == null)
		{
			GameObject obj = new GameObject(typeof(T).Name);
			Object.DontDestroyOnLoad(obj);
			m_pInstance = obj.AddComponent<T>();
		}
		return m_pInstance;
	}
}
