using UnityEngine;

// The shop opened from the battle HUD, on the tab of a part: health, skill (anger gauge), knight gauge and revive
// items. An item is bought with the store table's money (silver, honor or diamonds; a bundle of m_iNums) and a potion
// equipped to its HUD button; at 0 HP a revive item brings the player back. The close and quit buttons send
// CloseHUDShop / ExitGameHUDShop to the HUD's object. Time stands still while the shop is open.
public class HUDShopController : MonoBehaviour
{
	private const int PART_REVIVE = 3;
	private const int TAB_TEXT = 206101;	// the tabs' names, by part
	// The no-money message by the store table's money type: silver, honor, diamonds.
	private static readonly int[] m_iNoMoneyMsg = { 206004, 206005, 100001 };

	private Rect m_rBoard = new Rect(232, 100, 560, 540);
	private CMainPlayer m_PC = null;
	private HUDController m_pHUD = null;
	private int m_iPart = 0;

	public void OpenHUDShop(int part_id, CMainPlayer pc)
	{
		m_iPart = part_id;
		m_PC = pc;
		m_pHUD = GameObject.Find("Controller").GetComponent<HUDController>();
		Time.timeScale = 0f;
	}

	public void CloseHUDShop()
	{
		m_PC = null;
		Time.timeScale = 1f;
	}

	void OnGUI()
	{
		if (m_PC == null)
			return;
		GUI.depth = int.MinValue;	// in front of the HUD
		GUI.matrix = CUICommon.GUIMatrix;
		string message = null;

		GUI.BeginGroup(m_rBoard);
		GUI.Box(new Rect(0, 0, m_rBoard.width, m_rBoard.height), string.Empty, "ShopBoard");
		for (int part = 0; part <= PART_REVIVE; part++)
		{
			if (GUI.Button(new Rect(16 + part * 132, 16, 124, 44), CommonData.UIContent(TAB_TEXT + part), part == m_iPart ? "ShopTabOn" : "ShopTab"))
				m_iPart = part;
		}
		float y = 76;
		foreach (StoreTableEntry entry in CommonData.m_pStoreTable.m_vItem)
		{
			ItemTableEntry item;
			if (CommonData.m_pItemTable.m_mapEntry.TryGetValue(entry.m_iItemID, out item) && item.m_iPartID == m_iPart)
			{
				_DrawEntry(entry, item, y);
				y += 84;
			}
		}
		if (GUI.Button(new Rect(16, 480, 124, 44), CommonData.UIContent(206107), "ShopBtn"))
			message = "CloseHUDShop";
		if (GUI.Button(new Rect(420, 480, 124, 44), CommonData.UIContent(206108), "ShopBtn"))
			message = "ExitGameHUDShop";
		GUI.EndGroup();

		if (message != null)
			m_pHUD.gameObject.SendMessage(message, SendMessageOptions.RequireReceiver);
	}

	// Icon, name, count owned, price, and the buy button; then equip (or "equipped") for a potion, use for a revive
	// item at 0 HP.
	void _DrawEntry(StoreTableEntry entry, ItemTableEntry item, float y)
	{
		int id = item.m_iID;
		int count = m_PC.GetItemCount(id);
		ItemNameTableEntry name;
		CommonData.m_pItemNameTable.m_mapEntry.TryGetValue(id, out name);
		GUI.DrawTexture(new Rect(16, y, 72, 72), (Texture)Resources.Load(item.m_sIcon, typeof(Texture2D)));
		GUI.Label(new Rect(100, y, 200, 32), name != null ? name.m_sName : string.Empty, "ShopItemName");
		GUI.Label(new Rect(100, y + 36, 200, 32), "x" + count, "ShopItemCount");
		GUI.Label(new Rect(300, y, 90, 32), ((int)entry.m_fCost).ToString("N0"), "ShopCost" + entry.m_iMoneyType);
		if (GUI.Button(new Rect(300, y + 32, 90, 40), CommonData.UIContent(206002), "ShopBtn"))
			_Buy(entry);
		Rect r = new Rect(400, y + 32, 140, 40);
		if (m_iPart == PART_REVIVE)
		{
			if (m_PC.HP == 0 && count > 0 && GUI.Button(r, CommonData.UIContent(206106), "ShopBtn"))
			{
				m_PC.m_mapItem[id] = count - 1;
				m_PC.SetHP(m_PC.MaxHP);
			}
		}
		else if (m_PC.IsEquippedItem(id))
		{
			GUI.Label(r, CommonData.UIContent(1200), "ShopEquipped");
		}
		else if (count > 0 && GUI.Button(r, CommonData.UIContent(206105), "ShopBtn"))
		{
			m_PC.EquipItem(id);
			if (item.m_iPartID == 0)
				m_pHUD.EquipHealthItem(id);
		}
	}

	void _Buy(StoreTableEntry entry)
	{
		if (!m_PC.PayMoney(entry.m_iMoneyType, (int)entry.m_fCost))
		{
			CUISystemMsg.Popup(m_iNoMoneyMsg[entry.m_iMoneyType - 1]);
			return;
		}
		m_PC.m_mapItem[entry.m_iItemID] = m_PC.GetItemCount(entry.m_iItemID) + Mathf.Max(entry.m_iNums, 1);
		m_pHUD.ChangeItemCount(entry.m_iItemID);
	}
}
