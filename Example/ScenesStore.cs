// The example host's store page: the category tabs, the type and shop scroll menus, the page dots, the popup board.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// `ShopPage [Key=Value...]`: a PC_ key sets that saved-game pref (PC_Money=5000 silver, PC_Honor, PC_Gold
	// diamonds, PC_Lv, PC_Item_30002=1 owns the item), any other key that setting (Operator=OPERATOR_KR).
	// Tabs (30+92*i,110) 88x64: weapons, armour, horses, items, bank; type arrows (32,206) and (424,206);
	// the shop list (28,300) 448 wide, rows 160 high (two shown), arrows (236,276) and (236,628); board
	// buttons Preview (83,580), Buy (258,580), Equip (173,580) or beside Buy (83,580), each 160x60.
	[Scene]
	static void ShopPage()
	{
		foreach (string[] kv in Args.Select(a => a.Split('=')))
		{
			if (kv[0].StartsWith("PC_"))
				MPlayerPrefab.SetInt(kv[0], int.Parse(kv[1]));
			else
				CommonData.Settings[kv[0]] = kv[1];
		}
		GUISkin skin = new GUISkin();

		CUIScrollMenu type = Make("TypeScrollMenu").AddComponent<CUIScrollMenu>();
		type.m_rFrameRect = new Rect(96, 200, 320, 64);
		type.m_fGridWidth = 160;
		type.m_fGridHeight = 64;
		CUIScrollMenu shop = Make("ShopScrollMenu").AddComponent<CUIScrollMenu>();
		shop.m_rFrameRect = new Rect(28, 300, 448, 320);
		shop.m_fGridWidth = 448;
		shop.m_fGridHeight = 160;

		Make("ShowcaseBoard").AddComponent<StoreShowcaseBoard>().m_Skin = skin;
		Make("ScrollPoints").AddComponent<ScrollPoints>().TScrollPoints = new Texture[] { BlankTexture("DotsTop", 16, 8), BlankTexture("Dot", 16, 24), BlankTexture("DotOn", 16, 24), BlankTexture("DotsBottom", 16, 8) };
		Make("AppStore").AddComponent<IAppStore>();
		GameObject viewer = Make("PCViewerCamera");
		viewer.AddComponent<Camera>();
		viewer.AddComponent<MPlayerViewer>().m_rArea = new Rect(512, 60, 480, 600);

		// Inactive while the inspector values go in, so Awake sees them.
		GameObject go = Make("StorePage");
		go.SetActive(false);
		StorePage page = go.AddComponent<StorePage>();
		page.m_Skin = skin;
		page.m_rCategory = Enumerable.Range(0, 5).Select(i => new Rect(30 + 92 * i, 110, 88, 64)).ToArray();
		page.m_tCategory = StoreTabs("TabWeapons", "TabArmor", "TabHorses", "TabItems", "TabBank");

		StoreShowcase s = go.AddComponent<StoreShowcase>();
		s.m_Skin = skin;
		s.m_Arrow = new Texture[] { BlankTexture("ArrowLeft", 48, 48), BlankTexture("ArrowRight", 48, 48), BlankTexture("ArrowUp", 48, 24), BlankTexture("ArrowDown", 48, 24) };
		s.m_rShopEntryBtnRect = new Rect(0, 0, 448, 136);
		s.m_tShopEntry = BlankTexture("ShopEntry");
		s.m_tChainsTexture = BlankTexture("Chains");
		s.m_tShopIconCover = BlankTexture("IconCover");
		s.m_rParams = Enumerable.Range(0, 6).Select(i => new Rect(130 + 140 * (i / 3), 60 + 20 * (i % 3), 0, 20)).ToArray();
		s.m_rShowcaseParams = Enumerable.Range(0, 7).Select(i => new Rect(215, 84 + 19 * i, 0, 19)).ToArray();
		s.m_TypeAll = StoreTabs("All");
		s.m_TypeCommon = StoreTabs("Unlocked", "Owned", "Equipped");
		s.m_TypeWeapons = StoreTabs("Swords", "Spears", "Lances", "Polearms");
		s.m_TypeArmors = StoreTabs("Bodies", "Heads", "Arms", "Legs", "Capes", "Suits");
		s.m_TypeItems = StoreTabs("Health", "Rage", "Horns", "Revives");
		s.m_TypeBanks = StoreTabs("Diamonds", "Silver", "Free");
		s.m_ShowcaseBoard = BlankTexture("Board");
		s.m_ShowcaseChain = BlankTexture("BoardChain");
		s.m_ShowcaseIconCover = BlankTexture("BoardIconCover");
		s.m_ShowcaseSkillIconCover = BlankTexture("BoardSkillIconCover");
		s.m_ShowcaseItemCount = BlankTexture("ItemCount");
		s.m_ShowcaseItemNumber = BlankTexture("ItemNumber");
		s.m_ShowcaseCostIcon = new Texture[] { BlankTexture("CostSilver"), BlankTexture("CostHonor"), BlankTexture("CostDiamond"), BlankTexture("CostFree"), BlankTexture("CostCash") };
		s.m_ShowcaseTapjoyBtn = BlankTexture("Go");
		s.m_ShowcaseDeleteLine = BlankTexture("DeleteLine");
		go.SetActive(true);
	}

	// A normal and a selected texture for each name.
	static Texture[] StoreTabs(params string[] names)
	{
		return names.SelectMany(n => new Texture[] { BlankTexture(n), BlankTexture(n + "_on") }).ToArray();
	}
}
