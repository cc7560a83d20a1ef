using UnityEngine;

public class MPlayerViewer : MonoBehaviour
{
	public Rect AreaRect
	{
		get
		{
			throw new System.NotImplementedException("[player]");
		}
	}

	public void SetPlayer(CPlayer player)
	{
		throw new System.NotImplementedException("[player]");
	}

	public void SetSFXMaterial(string sfx_name)
	{
		throw new System.NotImplementedException("[player]");
	}
}
