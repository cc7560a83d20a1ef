using UnityEngine;

public class CMainPlayer : CPlayer
{
	public void LoadData()
	{
		throw new System.NotImplementedException("[player]");
	}

	public void SaveData()
	{
		throw new System.NotImplementedException("[player]");
	}

	public void SaveExpMoneyData()
	{
		throw new System.NotImplementedException("[player]");
	}

	public void AddGameMoney(int values)
	{
		throw new System.NotImplementedException("[player]");
	}

	public void AddDiamond(int values)
	{
		throw new System.NotImplementedException("[player]");
	}

	public void AddFriendPoint(int values)
	{
		throw new System.NotImplementedException("[player]");
	}

	public bool ExpendMoney(int values)
	{
		throw new System.NotImplementedException("[player]");
	}

	public int GetItemCount(int item_id)
	{
		throw new System.NotImplementedException("[player]");
	}

	public bool HaveItem(int item_id)
	{
		throw new System.NotImplementedException("[player]");
	}

	public void EquipItem(int item_id)
	{
		throw new System.NotImplementedException("[player]");
	}

	public bool IsEquippedItem(int item_id)
	{
		throw new System.NotImplementedException("[player]");
	}

	public int GetEquipHealthItem()
	{
		throw new System.NotImplementedException("[player]");
	}

	public int GetEquipAngryGaugeItem()
	{
		throw new System.NotImplementedException("[player]");
	}

	public int GetEquipKnightGaugeItem()
	{
		throw new System.NotImplementedException("[player]");
	}

	public int GetHadBestHealthItem()
	{
		throw new System.NotImplementedException("[player]");
	}
}
