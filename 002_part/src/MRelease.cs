using UnityEngine;

public static class MRelease
{
	// Clears the reference fields of a component being destroyed.
	public static void ClearAllObjectPoint(Component obj)
	{
		throw new System.NotImplementedException("[data]");
	}
}
