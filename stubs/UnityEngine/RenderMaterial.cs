// Stand-in for the Unity engine: Material (a named placeholder: nothing is drawn).
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		// A blank material, as Resources gives for missing art.
		internal Material()
		{
		}
	}
}
