using UnityEngine;

// The store page: the saved player, the category tabs, and the purchases StoreShowcase asks for.
public class StorePage : MonoBehaviour
{
	public GUISkin m_Skin;

	public CMainPlayer m_PC;

	public int m_iFocusedCategory;

	// A tab per STORE_CATEGORY: its rect, and a normal and a selected texture.
	public Rect[] m_rCategory;
	public Texture[] m_tCategory;

	// The no-money message by the store table's money type: silver, honor, diamonds.
	private static readonly int[] m_iNoMoneyMsg = { 206004, 206005, 100001 };

	void OnDestroy()
	{
		MRelease.ClearAllObjectPoint(this);
	}

	void Awake()
	{
		while (!CommonData.ReadyToUse)
		{
		}
		MPlayerPrefab.CheckInit();
		m_PC = new GameObject("MainPlayer").AddComponent<CMainPlayer>();
		m_PC.LoadData();
	}

	void Start()
	{
		CUICommon.AutoReplaceAllFontsAndTextures(this, "ScenePageData/ShopPage/ENG/");
		m_PC.SwitchKnightMode();

		GameObject viewer = GameObject.Find("PCViewerCamera");
		if (!viewer)
		{
			viewer = GameObject.Find("PCViewerCamera_nonpro");
		}
		viewer.GetComponent<MPlayerViewer>().SetPlayer(m_PC);
	}

	void OnGUI()
	{
		if (m_Skin)
			GUI.skin = m_Skin;
		GUI.matrix = CUICommon.GUIMatrix;
		for (int idx = 0; idx != m_rCategory.Length; ++idx)
		{
			GUI.DrawTexture(m_rCategory[idx], m_tCategory[idx * 2 + (idx == m_iFocusedCategory ? 1 : 0)]);
			if (GUI.Button(m_rCategory[idx], string.Empty, "StealthBtn") && idx != m_iFocusedCategory)
			{
				m_iFocusedCategory = idx;
				GetComponent<StoreShowcase>().ChangedCategory(1);
			}
		}
	}

	// Sent by StoreShowcase. Pays with the entry's money kind; the item is added, worn and saved.
	// Real money goes to the app store's billing.
	void StorePageBuyItem(int store_item_id)
	{
		StoreTableEntry entry = CommonData.m_pStoreTable.m_mapEntry[store_item_id];
		if (entry.m_iMoneyType < 1 || entry.m_iMoneyType > 3)
		{
			GameObject.Find("AppStore").GetComponent<IAppStore>().BuyProduct("AK" + store_item_id);
			return;
		}
		if (!m_PC.PayMoney(entry.m_iMoneyType, (int)entry.m_fCost))
		{
			CUISystemMsg.Popup(m_iNoMoneyMsg[entry.m_iMoneyType - 1]);
			return;
		}
		// Consumables come in bundles of m_iNums; equipment one at a time.
		m_PC.m_mapItem[entry.m_iItemID] = m_PC.GetItemCount(entry.m_iItemID) + Mathf.Max(entry.m_iNums, 1);
		m_PC.EquipItem(entry.m_iItemID);
		m_PC.SaveData();
		SendMessage("BoughtItem", store_item_id);
	}

	void StorePageEquip(int item_id)
	{
		m_PC.EquipItem(item_id);
		m_PC.SaveData();
	}

	// The model wears the item; the player's gear and attributes go back to the saved ones.
	void StorePagePreview(int item_id)
	{
		m_PC.EquipItem(item_id);
		m_PC.LoadData();
	}

	// Sent by StoreShowcase's promotion entries (the Bank's store ids 30000-30009): each opens its web page, the
	// offer wall, or the options page, where the backup lives.
	void StorePageRateAction()
	{
		Application.OpenURL("http://m.promo-games.example/rate");
	}

	void StorePageUpdateVersionAction()
	{
		Application.OpenURL("http://m.promo-games.example/update");
	}

	void StorePageFaceBookAction()
	{
		Application.OpenURL("http://m.promo-games.example/facebook");
	}

	void StorePageWeiboAction()
	{
		Application.OpenURL("http://m.promo-games.example/weibo");
	}

	void StorePageQualeZaFBAction()
	{
		Application.OpenURL("http://www.publisher-site.example/facebook");
	}

	void StorePageGROnlineFBAction()
	{
		Application.OpenURL("http://m.promo-games.example/partner");
	}

	void StorePageTheAppsGamesFansAction()
	{
		Application.OpenURL("http://m.promo-games.example/fans");
	}

	void StorePageSerialNumberAction()
	{
		Application.OpenURL("http://m.promo-games.example/serial");
	}

	void StorePageTapjoyAction()
	{
		ITapjoyAD.ShowOffers();
	}

	void StorePageBackupAction()
	{
		MPlayerPrefab.SetString("NextLoadingPage", "OptionPage");
		CommonData.LoadScene("LoadingPage");
	}
}
