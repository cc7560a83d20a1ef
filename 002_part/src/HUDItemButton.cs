using UnityEngine;

// A consumable item button of the battle HUD, that can pop out of its place and back.
public class HUDItemButton
{
	public float PositionX
	{
		get
		{
			throw new System.NotImplementedException("[hud]");
		}
	}

	public float PositionY
	{
		get
		{
			throw new System.NotImplementedException("[hud]");
		}
	}

	public Rect Position
	{
		get
		{
			throw new System.NotImplementedException("[hud]");
		}
	}

	public bool Visible
	{
		get
		{
			throw new System.NotImplementedException("[hud]");
		}
		set
		{
			throw new System.NotImplementedException("[hud]");
		}
	}

	public bool PromptMode
	{
		get
		{
			throw new System.NotImplementedException("[hud]");
		}
		set
		{
			throw new System.NotImplementedException("[hud]");
		}
	}

	public void Init(HUDController owner, int id, int item_id, Texture background)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void Release()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetItem(int item_id, int count)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetItemNumber(int count)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public int GetItemID()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetPosition(float x, float y)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void SetMovePosition(Vector2 from, Vector2 to)
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void PopMoveButton()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void HideMoveButton()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void Update()
	{
		throw new System.NotImplementedException("[hud]");
	}

	public void OnGUI()
	{
		throw new System.NotImplementedException("[hud]");
	}
}
