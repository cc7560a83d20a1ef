using UnityEngine;

public static class Texture2DExt
{
	public static int WidthOrg(string path)
	{
		throw new System.NotImplementedException("[data]");
	}

	public static int HeightOrg(string path)
	{
		throw new System.NotImplementedException("[data]");
	}
}
