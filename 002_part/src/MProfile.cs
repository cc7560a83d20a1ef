using UnityEngine;

public class MProfile : MonoBehaviour
{
	// The settings file's debug switch.
	public static bool IsActive
	{
		get
		{
			throw new System.NotImplementedException("[data]");
		}
	}

	public static void Begin(string section)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static void End(string section)
	{
		throw new System.NotImplementedException("[data]");
	}
}
