using UnityEngine;

public class StorePage : MonoBehaviour
{
	public CMainPlayer m_PC;

	public int m_iFocusedCategory;

	// Sent by StoreShowcase.
	void StorePageBuyItem(int store_item_id)
	{
		throw new System.NotImplementedException("[store]");
	}

	void StorePageEquip(int item_id)
	{
		throw new System.NotImplementedException("[store]");
	}

	void StorePagePreview(int item_id)
	{
		throw new System.NotImplementedException("[store]");
	}
}
