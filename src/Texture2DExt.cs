using UnityEngine;

// The size of the texture at a Resources path.
public static class Texture2DExt
{
	public static int WidthOrg(string path)
	{
		return ((Texture)Resources.Load(path, typeof(Texture2D))).width;
	}

	public static int HeightOrg(string path)
	{
		return ((Texture)Resources.Load(path, typeof(Texture2D))).height;
	}
}
