using UnityEngine;
using System.Reflection;

public static class MRelease
{
	// Clears the reference fields the game's own classes declare on a component being destroyed, so
	// what it pointed at can be released.
	public static void ClearAllObjectPoint(Component obj)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type type = obj.GetType(); type != null && type.Assembly != typeof(Component).Assembly; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(flags))
			{
				if (!field.FieldType.IsValueType && !field.IsLiteral)
					field.SetValue(obj, null);
			}
		}
	}
}
