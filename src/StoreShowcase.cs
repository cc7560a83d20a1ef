/// <summary>
/// Builds and draws a store page from the store table. The page has a horizontal row of type tabs,
/// a scrolling grid of product entries with one column per tab, and a popup board that details one
/// chosen entry. ChangedCategory reads the focused category from the StorePage component, fills the
/// tab textures and the per-column entry lists, and sizes both CUIScrollMenu instances; the
/// per-cell callbacks registered in Awake draw tabs and entries, and drag callbacks keep the two
/// menus on the same column. Tapping an entry stores it in m_pPopShowcase: while it is set the grid
/// skips drawing, the board draws it with preview, equip, buy or action buttons, and a touch
/// elsewhere clears it and rebuilds the lists. Buying, previewing, equipping and the special
/// actions go to other components on the same GameObject through SendMessage, and Start and Update
/// rely on the menus wired in Awake and the lists built by the first ChangedCategory call.
/// </summary>
public class StoreShowcase : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUISkin m_Skin;
	/// <summary>
	/// Depth for tabs and entries; the arrows use guiDepthArrow, and in Unity's GUI a lower depth
	/// draws on top, so the default -1 puts the arrows above the menus.
	/// </summary>
	public int guiDepth = 0;
	public int guiDepthArrow = -1;
	public bool guiLayout = false;
	//showcase
	private MPlayerViewer m_pPlayerView;
	/// <summary>
	/// Holds a reference to the same CShowcaseEntry object that sits in m_vShowcase, so state
	/// changes made by the board's buttons also show in the grid. It is cleared by
	/// _CheckClosePopShowcase and by every special action method.
	/// </summary>
	private CShowcaseEntry m_pPopShowcase; //nil = not display popup showcase
	/// <summary>
	/// Written only by BoughtItem; BuyItem skips its confirmation dialog when asked to buy this
	/// same store ID again.
	/// </summary>
	private int m_iPrevBuyItemID = 0;
	//type scrollmenu items
	public UnityEngine.Texture[] m_Arrow;
	/// <summary>
	/// These four arrow rects are filled in Awake as offsets from the centre of the base
	/// resolution, so they are in base coordinates and are scaled by CUICommon.GUIMatrix when
	/// drawn.
	/// </summary>
	private UnityEngine.Rect m_TypeArrowLeft;
	private UnityEngine.Rect m_TypeArrowRight;
	private UnityEngine.Rect m_rShowcaseArrowUp;
	private UnityEngine.Rect m_rShowcaseArrowDown;
	//shop scrollmenu items
	private System.Collections.Generic.List<System.Collections.Generic.List<CShowcaseEntry>> m_vShowcase = new System.Collections.Generic.List<System.Collections.Generic.List<CShowcaseEntry>>();
	/// <summary>
	/// Normal tab textures; m_vSelectedTypeMenuItem holds the highlighted versions at the same
	/// index, and _AddTypeListItem fills both from interleaved arrays.
	/// </summary>
	private System.Collections.Generic.List<UnityEngine.Texture> m_vTypeMenuItem = new System.Collections.Generic.List<UnityEngine.Texture>();
	private System.Collections.Generic.List<UnityEngine.Texture> m_vSelectedTypeMenuItem = new System.Collections.Generic.List<UnityEngine.Texture>();
	/// <summary>
	/// These rects are used inside the shop grid's per-cell callback, so their coordinates are
	/// relative to each entry cell, not to the screen.
	/// </summary>
	private UnityEngine.Vector2 m_vChainsTexturePos = new UnityEngine.Vector2(112.0f, 130.0f);
	private UnityEngine.Rect m_rItemName = new UnityEngine.Rect(128.0f, 9.0f, 370.0f, 26.0f);
	private UnityEngine.Rect m_rIconRect = new UnityEngine.Rect(18.0f, 13.0f, 110.0f, 110.0f);
	private UnityEngine.Rect m_rIconCoverRect = new UnityEngine.Rect(5.0f, 3.0f, 130.0f, 130.0f);
	private UnityEngine.Rect m_rStateRect = new UnityEngine.Rect(17.0f, 91.0f, 120.0f, 42.0f);
	private UnityEngine.Rect m_rLvLimit = new UnityEngine.Rect(130.0f, 34.0f, 0.0f, 0.0f);
	private UnityEngine.Rect m_rCostIcon = new UnityEngine.Rect(271.0f, 30.0f, 36.0f, 30.0f);
	private UnityEngine.Rect m_rCost = new UnityEngine.Rect(310.0f, 34.0f, 256.0f, 32.0f);
	private UnityEngine.Rect m_rItemTip = new UnityEngine.Rect(130.0f, 58.0f, 260.0f, 60.0f);
	private UnityEngine.Rect m_rItemNums = new UnityEngine.Rect(91.0f, 56.0f, 58.0f, 58.0f);
	private UnityEngine.Rect m_rItemCount = new UnityEngine.Rect(368.0f, 65.0f, 64.0f, 64.0f);
	private UnityEngine.Rect m_rLocked = new UnityEngine.Rect(30.0f, 12.0f, 100.0f, 30.0f);
	/// <summary>
	/// Sized in Awake to one cell of the type menu, so the invisible click button covers the whole
	/// tab.
	/// </summary>
	private UnityEngine.Rect m_rTypeBtnRect;
	public UnityEngine.Rect m_rShopEntryBtnRect;
	/// <summary>
	/// Shared scratch rect that _DrawTexture and the board's comparison labels overwrite at each
	/// use; nothing should expect its value to survive between calls.
	/// </summary>
	private UnityEngine.Rect m_rTempRect;
	public UnityEngine.Texture m_tShopEntry;   
	public UnityEngine.Texture m_tChainsTexture;
	public UnityEngine.Texture m_tShopIconCover;
	/// <summary>
	/// One rect per attribute line of a grid entry; passed by ref so DrawFlexibleLabel can adjust
	/// it. Attributes past the array length are not drawn.
	/// </summary>
	public UnityEngine.Rect[] m_rParams;
	/// <summary>
	/// Each type array interleaves textures: even index is a tab's normal look, odd index its
	/// selected look, so two entries make one tab.
	/// </summary>
	public UnityEngine.Texture[] m_TypeAll;
	public UnityEngine.Texture[] m_TypeCommon;
	public UnityEngine.Texture[] m_TypeWeapons;
	public UnityEngine.Texture[] m_TypeArmors;
	public UnityEngine.Texture[] m_TypeItems;
	public UnityEngine.Texture[] m_TypeBanks;
	//Showcase item
	public UnityEngine.Texture m_ShowcaseBoard;
	public UnityEngine.Texture m_ShowcaseChain;
	public UnityEngine.Texture m_ShowcaseIconCover;
	public UnityEngine.Texture m_ShowcaseSkillIconCover;
	public UnityEngine.Texture m_ShowcaseItemCount;
	public UnityEngine.Texture m_ShowcaseItemNumber;
	public UnityEngine.Texture[] m_ShowcaseEquipSet;
	/// <summary>
	/// Indexed by CShowcaseEntry.m_iMoneyType, which is the store money type minus one; an icon is
	/// drawn only when that index is below the array length.
	/// </summary>
	public UnityEngine.Texture[] m_ShowcaseCostIcon;
	public UnityEngine.Texture m_ShowcaseTapjoyBtn;
	public UnityEngine.Texture m_ShowcaseDeleteLine;
	//position
	private UnityEngine.Rect m_rShowcasePos = new UnityEngine.Rect(28.0f, 295.0f, 448.0f, 345.0f);
	private UnityEngine.Rect m_rShowcaseItemName = new UnityEngine.Rect(30.0f, 12.0f, 370.0f, 40.0f);
	/// <summary>
	/// Start replaces this with a y of 52 for the EU operator.
	/// </summary>
	private UnityEngine.Rect m_rShowcaseLvLimit = new UnityEngine.Rect(430.0f, 20.0f, 0.0f, 0.0f);
	/// <summary>
	/// OnShowcaseBoardGUI shrinks this in place to 160 by 160 when the entry has an icon cover; the
	/// smaller size then stays for every later board.
	/// </summary>
	private UnityEngine.Rect m_rShowcaseIcon = new UnityEngine.Rect(21.0f, 48.0f, 170.0f, 170.0f);
	private UnityEngine.Rect m_rShowcaseIconCover = new UnityEngine.Rect(7.0f, 38.0f, 180.0f, 180.0f);
	private UnityEngine.Rect m_rShowcaseItemNum = new UnityEngine.Rect(150.0f, 160.0f, 58.0f, 58.0f);
	private UnityEngine.Rect m_rShowcaseOWN = new UnityEngine.Rect(290.0f, 180.0f, 60.0f, 20.0f);
	private UnityEngine.Rect m_rShowcaseItemCount = new UnityEngine.Rect(360.0f, 160.0f, 64.0f, 64.0f);
	private UnityEngine.Rect m_rShowcaseState = new UnityEngine.Rect(30.0f, 175.0f, 114.0f, 38.0f);
	private UnityEngine.Rect m_rShowcaseCostIcon = new UnityEngine.Rect(215.0f, 45.0f, 40.0f, 34.0f);
	/// <summary>
	/// Its x is reset each board frame to the right edge of the cost icon, so only y, width and
	/// height here take effect.
	/// </summary>
	private UnityEngine.Rect m_rShowcaseCost = new UnityEngine.Rect(0.0f, 50.0f, 256.0f, 32.0f);
	private UnityEngine.Rect m_rShowcaseTip = new UnityEngine.Rect(30.0f, 220.0f, 380.0f, 60.0f);
	private UnityEngine.Rect m_rShowcasePreview = new UnityEngine.Rect(55.0f, 285.0f, 160.0f, 60.0f);
	private UnityEngine.Rect m_rShowcaseBuy = new UnityEngine.Rect(230.0f, 285.0f, 160.0f, 60.0f);
	/// <summary>
	/// Shares its default spot with the preview button; the board moves its x to 145 for owned
	/// equipment and to 55 for item entries.
	/// </summary>
	private UnityEngine.Rect m_rShowcaseEquip = new UnityEngine.Rect(55.0f, 285.0f, 160.0f, 60.0f);
	private UnityEngine.Rect m_rShowcaseLocked = new UnityEngine.Rect(90.0f, 52.0f, 200.0f, 60.0f);
	/// <summary>
	/// Position of the single action button shown for store IDs 30000 to 30009.
	/// </summary>
	private UnityEngine.Rect m_rShowcaseTapjoy = new UnityEngine.Rect(120.0f, 265.0f, 200.0f, 70.0f);
	/// <summary>
	/// Same role as m_rParams but for the popup board, also adjusted by ref when drawn.
	/// </summary>
	public UnityEngine.Rect[] m_rShowcaseParams;
	StoreShowcaseBoard m_pShowcaseBoard;
	ScrollPoints m_pScrollPoints;
	CUIScrollMenu m_uiTypeScrollMenu;
	CUIScrollMenu m_uiShopScrollMenu;
	IAppStore m_pAppStore;
	CMainPlayer m_pPC;
	/// <summary>
	/// Looks up the GameObject named "AppStore" on first use and caches its IAppStore component;
	/// later calls return the cached value.
	/// </summary>
	private IAppStore AppStore 
	{
		get
		{
			if(m_pAppStore == null)
			{
				UnityEngine.GameObject gameAppStore = UnityEngine.GameObject.Find("AppStore");
				m_pAppStore = gameAppStore.GetComponent("IAppStore") as IAppStore;
			}
			
			return m_pAppStore;
		}
	}
	/// <summary>
	/// Taken from the StorePage component on this GameObject on first use and cached; OnDestroy
	/// drops the cached reference.
	/// </summary>
	private CMainPlayer PC
	{
		get
		{
			if(m_pPC == null)
			{
				m_pPC = GetComponent<StorePage>().m_PC;
			}
			return m_pPC;
		}
	}
	/// <summary>
	/// Read from StorePage on every access, so a change there is seen by the next ChangedCategory
	/// call without any notification.
	/// </summary>
	int FocusedCategory
	{
		get { return GetComponent<StorePage>().m_iFocusedCategory; }
	}
	private void OnDestroy()
	{
		m_pPC = null;

		MRelease.ClearAllObjectPoint(this);
	}
	
	/// <summary>
	/// Wires both scroll menus and the board to this component's callbacks and places the arrows;
	/// this must precede Start, whose ChangedCategory call initialises those menus.
	/// </summary>
	void Awake()
	{
		// Spins until CommonData.ReadyToUse becomes true before any setup runs.
		while(!CommonData.ReadyToUse){}
		// Centre of the base (unscaled) layout; all four arrows are positioned relative to it.
		UnityEngine.Vector2 vCenter = new UnityEngine.Vector2(CUICommon.BaseX/2.0f, CUICommon.BaseY/2.0f);

		m_uiTypeScrollMenu = UnityEngine.GameObject.Find("TypeScrollMenu").GetComponent("CUIScrollMenu") as CUIScrollMenu;
		m_uiTypeScrollMenu.m_fnOnGUI = OnTypeScrollMenuGUI;
		m_uiTypeScrollMenu.m_fnOnMoved = OnTypeScrollMenuMove;

		m_uiShopScrollMenu = UnityEngine.GameObject.Find("ShopScrollMenu").GetComponent("CUIScrollMenu") as CUIScrollMenu;
		m_uiShopScrollMenu.m_fnOnGUIBegin = OnShopScrollMenuGUIBegin;
		m_uiShopScrollMenu.m_fnOnGUI = OnShopScrollMenuGUI;
		m_uiShopScrollMenu.m_fnOnGUIEnd = OnShopScrollMenuGUIEnd;
		m_uiShopScrollMenu.m_fnOnMoved = OnShopScrollMenuMove;
		// Lets the product grid be dragged vertically whatever its row count.
		m_uiShopScrollMenu.bAlwaysDraggableY = true;
		m_pShowcaseBoard = UnityEngine.GameObject.Find("ShowcaseBoard").GetComponent<StoreShowcaseBoard>();
		m_pShowcaseBoard.m_fnOnGUI = OnShowcaseBoardGUI;
		m_rTypeBtnRect = new UnityEngine.Rect(0.0f, 0.0f, m_uiTypeScrollMenu.m_fGridWidth, m_uiTypeScrollMenu.m_fGridHeight);
		m_TypeArrowLeft.x = vCenter.x - 479.8f;
		m_TypeArrowLeft.y = vCenter.y - 178.3f;
		m_TypeArrowLeft.width = m_Arrow[0].width;
		m_TypeArrowLeft.height = m_Arrow[0].height;
		m_TypeArrowRight.x = vCenter.x - 88.0f;
		m_TypeArrowRight.y = vCenter.y - 178.3f;
		m_TypeArrowRight.width = m_Arrow[1].width;
		m_TypeArrowRight.height = m_Arrow[1].height;
		m_rShowcaseArrowUp.x = vCenter.x - 276.0f; 
		m_rShowcaseArrowUp.y = vCenter.y - 108.0f;
		m_rShowcaseArrowUp.width = m_Arrow[2].width;
		m_rShowcaseArrowUp.height = m_Arrow[2].height;
		m_rShowcaseArrowDown.x = vCenter.x - 276.0f;
		m_rShowcaseArrowDown.y = vCenter.y + 244.0f;
		m_rShowcaseArrowDown.width = m_Arrow[3].width;
		m_rShowcaseArrowDown.height = m_Arrow[3].height;
	}
	/// <summary>
	/// Picks the player viewer camera, places the scroll dots, and builds the first category with
	/// mode 2, which scrolls to the first unowned entry of the column the menu is on.
	/// </summary>
	void Start()
	{
		CUICommon.AutoReplaceAllFontsAndTextures(this, "ScenePageData/ShopPage/ENG/");
		
		UnityEngine.GameObject gameCamera = UnityEngine.GameObject.Find("PCViewerCamera");
		
		// Falls back to the second camera name when the first is not in the scene.
		if(gameCamera)
		{
			m_pPlayerView = gameCamera.GetComponent<MPlayerViewer>();
		}
		else
		{
			gameCamera = UnityEngine.GameObject.Find("PCViewerCamera_nonpro");
			m_pPlayerView = gameCamera.GetComponent<MPlayerViewer>();
		}
		
		m_pScrollPoints = UnityEngine.GameObject.Find("ScrollPoints").GetComponent<ScrollPoints>();
		m_pScrollPoints.m_Position.x = 494.0f;
		m_pScrollPoints.m_Position.y = 329.0f;
		
		// Mode 2: see ChangedCategory; the rows and tabs are rebuilt from the focused category
		// before anything is drawn.
		ChangedCategory(2);
		
		// Swaps the third bank tab's normal and selected textures (indices 4 and 5) for the
		// current language; other languages keep theirs. ChangedCategory has already copied tab
		// textures into the menu lists, so these replacements appear after the next
		// ChangedCategory call.
		if(CommonData.Use_WO_Func)
		{
			string language = MutiLanguage.GetCurLanguage();

			if(language == "ENG")
			{
				m_TypeBanks[4] = UnityEngine.Resources.Load("ScenePageData/ShopPage/ENG/k10_p61_WO") as UnityEngine.Texture;
				m_TypeBanks[5] = UnityEngine.Resources.Load("ScenePageData/ShopPage/ENG/k10_p62_WO") as UnityEngine.Texture;
			}
			else if(language == "CN")
			{
				m_TypeBanks[4] = UnityEngine.Resources.Load("ScenePageData/ShopPage/CN/k10_p61_WO") as UnityEngine.Texture;
				m_TypeBanks[5] = UnityEngine.Resources.Load("ScenePageData/ShopPage/CN/k10_p62_WO") as UnityEngine.Texture;
			}
			else if(language == "TW")
			{
				m_TypeBanks[4] = UnityEngine.Resources.Load("ScenePageData/ShopPage/TW/k10_p61_WO") as UnityEngine.Texture;
				m_TypeBanks[5] = UnityEngine.Resources.Load("ScenePageData/ShopPage/TW/k10_p62_WO") as UnityEngine.Texture;
			}
		}
		
		if(CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
		{
			m_rShowcaseLvLimit = new UnityEngine.Rect(430.0f,52.0f,0.0f,0.0f);
		}
	}
	/// <summary>
	/// A touch that starts while the board is open may close it; every frame the shop column is
	/// re-synced to the tab column, the row is kept in range, and the scroll dots follow the shop
	/// menu.
	/// </summary>
	void Update()
	{
		if(m_pPopShowcase != null && MGameInput.IsTouchBegan())
		{
			_CheckClosePopShowcase();
		}
		_UpdateShopScrollRow();
		_UpdateScrollPoint(m_uiShopScrollMenu.iColIdx, m_uiShopScrollMenu.iRowIdx);
	}
	/// <summary>
	/// Closes the board unless the pointer is over the player viewer, a confirmation dialog is
	/// visible, or the pointer is on the buy, preview or equip button. Closing rebuilds the lists
	/// with mode 0, so ownership and equip changes are reread while the scroll position is kept.
	/// </summary>
	void _CheckClosePopShowcase()
	{
		//check player viewer clicked
		if(CUICommon.Scale(m_pPlayerView.AreaRect).Contains(MGameInput.Position) || CUICheckDialogSmall.IsVisible())
		{
			return;
		}
		// Button rects are relative to the board group, so m_rShowcasePos is added and the sum
		// scaled to screen size before testing; for example the buy rect (230, 285) becomes (258,
		// 580) in base units.
		UnityEngine.Rect rect;
		rect = m_rShowcaseBuy;
		rect.x += m_rShowcasePos.x;
		rect.y += m_rShowcasePos.y;
		if(CUICommon.Scale(rect).Contains(MGameInput.PositionFromLeftTop))
		{
			return;
		}
		rect = m_rShowcasePreview;
		rect.x += m_rShowcasePos.x;
		rect.y += m_rShowcasePos.y;
		if(CUICommon.Scale(rect).Contains(MGameInput.PositionFromLeftTop))
		{
			return;
		}
		// The equip rect's x is moved by the board depending on entry type, so this test uses
		// whatever position the board last gave it.
		rect = m_rShowcaseEquip;
		rect.x += m_rShowcasePos.x;
		rect.y += m_rShowcasePos.y;
		if(CUICommon.Scale(rect).Contains(MGameInput.PositionFromLeftTop))
		{
			return;
		}
		
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	/// <summary>
	/// Draws the four arrow buttons over the scroll menus; each arrow texture is overlaid by an
	/// empty StealthBtn button that catches the click.
	/// </summary>
	void OnGUI()
	{
		if(m_Skin)
			UnityEngine.GUI.skin = m_Skin;

		UnityEngine.GUI.depth = guiDepth;
		UnityEngine.GUI.matrix = CUICommon.GUIMatrix;
		MProfile.Begin ("Showcase:OnGUI");
		UnityEngine.GUI.depth = guiDepthArrow;
		UnityEngine.GUI.DrawTexture(m_TypeArrowLeft, m_Arrow[0]);
		if(UnityEngine.GUI.Button(m_TypeArrowLeft, string.Empty, "StealthBtn")){
			// Left and right step both menus by one column together and then clamp the row to the
			// new column's length.
			m_uiTypeScrollMenu.GotoCol(m_uiTypeScrollMenu.iColIdx - 1);
			m_uiShopScrollMenu.GotoCol(m_uiShopScrollMenu.iColIdx - 1);
			_UpdateShopScrollRow();
		}
		
		UnityEngine.GUI.DrawTexture(m_TypeArrowRight, m_Arrow[1]);
		if(UnityEngine.GUI.Button(m_TypeArrowRight, string.Empty, "StealthBtn")){
			m_uiTypeScrollMenu.GotoCol(m_uiTypeScrollMenu.iColIdx + 1);
			m_uiShopScrollMenu.GotoCol(m_uiShopScrollMenu.iColIdx + 1);
			_UpdateShopScrollRow();
		}
		
		UnityEngine.GUI.DrawTexture(m_rShowcaseArrowUp, m_Arrow[2]);
		if(UnityEngine.GUI.Button(m_rShowcaseArrowUp, string.Empty, "StealthBtn")){
			// Up and down move only the product grid's row.
			m_uiShopScrollMenu.GotoRow(m_uiShopScrollMenu.iRowIdx - 1);
		}
		
		UnityEngine.GUI.DrawTexture(m_rShowcaseArrowDown, m_Arrow[3]);
		if(UnityEngine.GUI.Button(m_rShowcaseArrowDown, string.Empty, "StealthBtn")){
			m_uiShopScrollMenu.GotoRow(m_uiShopScrollMenu.iRowIdx + 1);
		}
		MProfile.End("Showcase:OnGUI");
	}
	
	//TypeScrollMenu
	private void OnTypeScrollMenuGUI(int iColIdx, int iRowIdx)
	{
		MProfile.Begin ("Showcase:OnTypeScrollMenuGUI");
		if(m_Skin)
			UnityEngine.GUI.skin = m_Skin;

		UnityEngine.GUI.depth = guiDepth;
		UnityEngine.Texture tTypeShow = (iColIdx == m_uiTypeScrollMenu.iColIdx) ? m_vSelectedTypeMenuItem[iColIdx] : m_vTypeMenuItem[iColIdx];
		_DrawTexture(tTypeShow);
		// A release that ends a drag also registers as a button press, so bDragged filters it out;
		// a real tap jumps both menus to that tab.
		if(UnityEngine.GUI.Button(m_rTypeBtnRect, string.Empty) && m_uiTypeScrollMenu.bDragged == false)
		{
			m_uiTypeScrollMenu.GotoCol(iColIdx);
			m_uiShopScrollMenu.GotoCol(iColIdx);
			_UpdateShopScrollRow();
		}
		MProfile.End ("Showcase:OnTypeScrollMenuGUI");
	}
	/// <summary>
	/// Converts a drag on the tabs into the product grid's scale by the ratio of grid widths. For
	/// example, with 100-wide tabs and 400-wide entries a 50-unit drag moves the grid 200.
	/// </summary>
	private void OnTypeScrollMenuMove(float x, float y)
	{
		float fPosX = x * m_uiShopScrollMenu.m_fGridWidth / m_uiTypeScrollMenu.m_fGridWidth;
		m_uiShopScrollMenu.UserMoveX(fPosX);
	}
	//ShopScrollMenu
	private void OnShopScrollMenuGUIBegin()
	{
		for(int col = 0; col != m_vShowcase.Count; ++col)
		{
			for(int row = 0; row != m_vShowcase[col].Count; ++row)
			{
				m_vShowcase[col][row].m_bVisible = false;
				// With dynamic IAP display on and focused category value 4, each entry's cost is
				// refreshed every frame from the app store's price for the key built from "AK" and
				// the store ID.
				if(CommonData.UseDynamicIAPDisplay && FocusedCategory == 4)
				{
					string sPrice = string.Empty;
					if(AppStore.GetPriceInfo("AK" + m_vShowcase[col][row].m_iStoreID, ref sPrice))
					{
						m_vShowcase[col][row].m_sCost = sPrice;
					}
					else if(m_vShowcase[col][row].m_iStoreID >= 30000 && m_vShowcase[col][row].m_iStoreID <= 30009)
					{
						if(AppStore.CurrencySymbol == "€")
						{
							m_vShowcase[col][row].m_sCost = "0" + AppStore.CurrencySymbol;
						}
						else
						{
							m_vShowcase[col][row].m_sCost = AppStore.CurrencySymbol + "0";
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Called per grid cell by the shop menu. Nothing is drawn or marked visible while the board is
	/// open, which is also why OnShopScrollMenuGUIEnd then keeps all loaded icons.
	/// </summary>
	private void OnShopScrollMenuGUI(int iColIdx, int iRowIdx)
	{
		if(m_pPopShowcase != null)
		{
			return;
		}
		
		MProfile.Begin ("Showcase:OnShopScrollMenuGUI");
		if(m_Skin)
			UnityEngine.GUI.skin = m_Skin;

		UnityEngine.GUI.depth = guiDepth;
		// A chain texture links this entry to the next one when the column has a further row; with
		// three entries rows 0 and 1 get a chain and row 2 does not.
		if(m_vShowcase[iColIdx].Count - 1 > iRowIdx)
		{
			_DrawTexture(m_tChainsTexture, m_vChainsTexturePos);
		}
		_DrawShopEntry(iColIdx, iRowIdx);
		// The grid's row count is the longest column, so cells beyond a shorter column are
		// requested too; the bounds check keeps a tap there from opening a board.
		if(UnityEngine.GUI.Button(m_rShopEntryBtnRect, string.Empty) && m_uiShopScrollMenu.bDragged == false
				  && iColIdx < m_vShowcase.Count && iRowIdx < m_vShowcase[iColIdx].Count)
		{
			m_pPopShowcase = m_vShowcase[iColIdx][iRowIdx];
		}
		MProfile.End("Showcase:OnShopScrollMenuGUI");
	}
	/// <summary>
	/// Releases the icon of every entry not drawn this frame so it is loaded again when it scrolls
	/// back into view. This is skipped while the board is open so the popup's icon stays loaded.
	/// </summary>
	private void OnShopScrollMenuGUIEnd()
	{
		if(m_pPopShowcase != null)
		{
			return;
		}
		
		for(int col = 0; col != m_vShowcase.Count; ++col)
		{
			for(int row = 0; row != m_vShowcase[col].Count; ++row)
			{
				if(m_vShowcase[col][row].m_bVisible == false 
						&& m_vShowcase[col][row].m_tIcon)
				{
					m_vShowcase[col][row].m_tIcon = null;
				}
			}
		}
	}
	/// <summary>
	/// Mirror of OnTypeScrollMenuMove: scales the grid drag down to the tab width, then snaps the
	/// tab menu if the grid has settled on a different column.
	/// </summary>
	private void OnShopScrollMenuMove(float x, float y)
	{
		float fPosX = x * m_uiTypeScrollMenu.m_fGridWidth / m_uiShopScrollMenu.m_fGridWidth;
		m_uiTypeScrollMenu.UserMoveX(fPosX);
		if(m_uiTypeScrollMenu.iColIdx != m_uiShopScrollMenu.iColIdx)
		{
			m_uiTypeScrollMenu.GotoCol(m_uiShopScrollMenu.iColIdx);
		}
	}
	//OnGUI method
	private void _DrawTexture(UnityEngine.Texture tex)
	{
		_DrawTexture(tex, UnityEngine.Vector2.zero);
	}
	/// <summary>
	/// Draws a texture at its own pixel size at the given position; a null texture draws nothing.
	/// </summary>
	private void _DrawTexture(UnityEngine.Texture tex, UnityEngine.Vector2 pos)
	{
		if(tex)
		{
			m_rTempRect.x = pos.x;
			m_rTempRect.y = pos.y;
			m_rTempRect.width = tex.width;
			m_rTempRect.height = tex.height;
			UnityEngine.GUI.DrawTexture(m_rTempRect, tex);
		}
	}
	/// <summary>
	/// Draws one grid entry in cell coordinates; cells past the column's length return at once,
	/// before being marked visible.
	/// </summary>
	private void _DrawShopEntry(int iColIdx, int iRowIdx)
	{
		if(iColIdx >= m_vShowcase.Count || iRowIdx >= m_vShowcase[iColIdx].Count)
		{
			return;
		}
		CShowcaseEntry item = m_vShowcase[iColIdx][iRowIdx];
		item.m_bVisible = true;
		// Icons are loaded only when the grid is not being dragged, so loading happens once
		// scrolling stops; a missing icon resource falls back to the "B0008" texture.
		if(!m_uiShopScrollMenu.bDragged
				  && item.m_tIcon == null)
		{
			item.m_tIcon = UnityEngine.Resources.Load(item.m_sIcon, typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
			if(item.m_tIcon == null)
			{
				item.m_tIcon = UnityEngine.Resources.Load("B0008", typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
			}
		}
		UnityEngine.GUI.DrawTexture(m_rShopEntryBtnRect, m_tShopEntry);
		if(item.m_tIcon)
		{
			UnityEngine.GUI.DrawTexture(m_rIconRect, item.m_tIcon);
		}
		if (item.m_bIconCover)
		{
			UnityEngine.GUI.DrawTexture(m_rIconCoverRect, m_tShopIconCover);
		}
		// Quantity badge for entries with a nonempty m_sItemNumber, which _AddShowcaseItem sets
		// for type 4; the "x" amount is drawn only when it is not 1, while the owned count is
		// drawn in both cases.
		if(item.m_sItemNumber != string.Empty)
		{
			if(item.m_sItemNumber != "1")
			{
				CUICommon.DrawLabel(m_rItemNums, "x" + item.m_sItemNumber,"ShowcaseItemCount");
			}
			UnityEngine.GUI.DrawTexture(m_rItemCount, m_ShowcaseItemCount);
			CUICommon.DrawLabel(m_rItemCount, item.m_sItemCount, "ShowcaseItemCount");
		}
		if(item.m_bLocked)
		{
			// Locked entries show UI content entry 1206.
			CUICommon.DrawLabel(m_rLocked, CommonData.m_pUIContentTable.m_mapEntry[1206].m_Text, "SmallcaseState");
		}
		// The returned rect is the name label's rect as adjusted by DrawFlexibleLabel, so a new
		// price can be placed just past the end of the name.
		UnityEngine.Rect rNextRect = _DrawShopEntryLabel(m_rItemName, item.m_sName, "SmallcaseName", item.m_iType);
		// State text comes from UI content key 1200 + state - 1, so state 3 uses key 1202; type 4
		// entries in state 2 show no state text, and a missing key is skipped.
		if(item.m_iState > 0)
		{
			if(!(item.m_iType == 4 && item.m_iState == 2))
			{
				if(CommonData.m_pUIContentTable.m_mapEntry.ContainsKey(1200+item.m_iState-1))
				{
					CUICommon.DrawLabel(m_rStateRect, CommonData.m_pUIContentTable.m_mapEntry[1200+item.m_iState-1].m_Text, "SmallcaseState");
				}
				
				// Type 5 entries with a new price draw it 10 units right of the name, plus a
				// strike line sized by its length. For "500" (length 3) the line starts 48 units
				// left of the price, is 42 wide and 10 high, 4 units below its top; in English it
				// moves a further 60 left and 4 down.
				if(item.m_iType == 5 && item.m_sNewPrice != string.Empty)
				{
					rNextRect.x = rNextRect.xMax + 10.0f;
					CUICommon.DrawLabel(rNextRect, item.m_sNewPrice, "SmallcaseState");
					
					UnityEngine.Rect rDeletedLineRect = new UnityEngine.Rect( rNextRect.x - item.m_sNewPrice.Length*16,
					                                                                          rNextRect.y + 4.0f, 
					                                                                          item.m_sNewPrice.Length * 14 ,
					                                                                          10.0f);

					if(MutiLanguage.GetCurLanguage() == "ENG")
					{
						rDeletedLineRect.x -= 60.0f;
						rDeletedLineRect.y += 4.0f;
					}
					
					UnityEngine.GUI.DrawTexture( rDeletedLineRect, m_ShowcaseDeleteLine);
				}
			}
		}
		_DrawShopEntryLabel(m_rLvLimit, item.m_sLvLimit, "SmallcaseLvLimit", item.m_iType);
		// Only the upper bound of the money type index is checked before picking the cost icon.
		if(item.m_iMoneyType < m_ShowcaseCostIcon.Length)
		{
			UnityEngine.GUI.DrawTexture(m_rCostIcon, m_ShowcaseCostIcon[item.m_iMoneyType]);
		}
		// The EU operator draws the cost with a dynamic font; the others use a flexible label.
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
		{
			CUICommon.DrawLabelWithDynamicFont(m_rCost, item.m_sCost, "SmallcaseCost");
		}
		else
		{
			CUICommon.DrawFlexibleLabel(m_rCost, item.m_sCost, "SmallcaseCost");
		}
		// Entries with base attribute lines show those; entries without any show the tip text
		// instead.
		if(item.m_vBaseParams.Count > 0)
		{
			for(int idx = 0; idx != item.m_vBaseParams.Count; ++idx)
			{
				if(idx < m_rParams.Length)
				{
					CUICommon.DrawFlexibleLabel(ref m_rParams[idx], item.m_vBaseParams[idx], "ShowcaseAttr");
				}
			}
		}
		else
		{
			_DrawShopEntryTip(m_rItemTip, item.m_sTip, "ShowcaseTip", item.m_iType);
		}
	}
	/// <summary>
	/// Draws a label and returns the rect as DrawFlexibleLabel adjusted it; type 4 entries are
	/// indented 10 units.
	/// </summary>
	private UnityEngine.Rect _DrawShopEntryLabel(UnityEngine.Rect rect, string str, string style, int type)
	{
		UnityEngine.Rect rNextRect = rect;
		if(type == 4)
		{
			rNextRect.x += 10.0f;
			CUICommon.DrawFlexibleLabel(ref rNextRect, str, style);
		}
		else
		{
			CUICommon.DrawFlexibleLabel(ref rNextRect, str, style);
		}
		return rNextRect;
	}
	/// <summary>
	/// Type 4 tips are indented 10 units and narrowed to 200 wide; other types use the rect as
	/// given.
	/// </summary>
	private void _DrawShopEntryTip(UnityEngine.Rect rect, string str, string style, int type)
	{
		if(type == 4)
		{
			UnityEngine.Rect rTempRect = rect;
			rTempRect.x += 10.0f;
			rTempRect.width = 200.0f;
			CUICommon.DrawLabel(rTempRect, str, style);
		}
		else
		{
			CUICommon.DrawLabel(rect, str, style);
		}
	}
	//Showcase
	private void OnShowcaseBoardGUI()
	{
		if(m_pPopShowcase == null)
		{
			return;
		}
		UnityEngine.GUI.matrix = CUICommon.GUIMatrix;
		MProfile.Begin ("Showcase:OnShowcaseBoardGUI");
		UnityEngine.GUI.BeginGroup(m_rShowcasePos);
		_DrawTexture(m_ShowcaseBoard);
		// Kept after the name is drawn so a discounted price can follow the name's right edge.
		UnityEngine.Rect rNextRect = m_rShowcaseItemName;
		CUICommon.DrawFlexibleLabel(ref rNextRect, m_pPopShowcase.m_sName,"ShowcaseName");
		CUICommon.DrawLabel(m_rShowcaseLvLimit, m_pPopShowcase.m_sLvLimit,"ShowcaseLvLimit");
		// Covered icons are drawn at 160 and framed by the cover texture; uncovered ones use the
		// current icon size.
		if( m_pPopShowcase.m_bIconCover == true)
		{
			m_rShowcaseIcon.width = 160.0f;
			m_rShowcaseIcon.height = 160.0f;
			UnityEngine.GUI.DrawTexture(m_rShowcaseIcon, m_pPopShowcase.m_tIcon);
			UnityEngine.GUI.DrawTexture(m_rShowcaseIconCover, m_ShowcaseIconCover);
			
		}
		else
		{
			UnityEngine.GUI.DrawTexture(m_rShowcaseIcon, m_pPopShowcase.m_tIcon);
		}
		// Like the grid entry, but the board also draws a number background texture under the
		// amount and the "own" caption from UI content entry 1004.
		if(m_pPopShowcase.m_sItemNumber != string.Empty)
		{
			if(m_pPopShowcase.m_sItemNumber != "1")
			{
				UnityEngine.GUI.DrawTexture(m_rShowcaseItemNum, m_ShowcaseItemNumber);
				CUICommon.DrawLabel(m_rShowcaseItemNum, "x" + m_pPopShowcase.m_sItemNumber,"ShowcaseItemCount");
			}
			CUICommon.DrawLabel(m_rShowcaseOWN, CommonData.m_pUIContentTable.m_mapEntry[1004].m_Text,"ShowcaseOWN");
			UnityEngine.GUI.DrawTexture(m_rShowcaseItemCount, m_ShowcaseItemCount);
			CUICommon.DrawLabel(m_rShowcaseItemCount, m_pPopShowcase.m_sItemCount, "ShowcaseItemCount");
		}
		if(m_pPopShowcase.m_iState > 0)
		{
			if(!(m_pPopShowcase.m_iType == 4 && m_pPopShowcase.m_iState == 2))
			{
				if(CommonData.m_pUIContentTable.m_mapEntry.ContainsKey(1200+m_pPopShowcase.m_iState-1))
				{
					CUICommon.DrawLabel(m_rShowcaseState, CommonData.m_pUIContentTable.m_mapEntry[1200+m_pPopShowcase.m_iState-1].m_Text,"ShowcaseState");
				}
				if(m_pPopShowcase.m_iType == 5 && m_pPopShowcase.m_sNewPrice != string.Empty)
				{
					// Board version of the strike line, scaled larger. For "500" it starts 58
					// units left of the price (3 x 20 - 2), is 54 wide and sits 8 below its top;
					// in English it moves a further 80 left and 6 down.
					rNextRect.x = rNextRect.xMax + 10.0f;
					CUICommon.DrawLabel(rNextRect, m_pPopShowcase.m_sNewPrice,"ShowcaseState");
					
					UnityEngine.Rect rDeletedLineRect = new UnityEngine.Rect( rNextRect.x-m_pPopShowcase.m_sNewPrice.Length*20+2.0f, 
					                                                                          rNextRect.y + 8.0f, 
					                                                                          m_pPopShowcase.m_sNewPrice.Length*18 , 
					                                                                          10.0f);
					
					if(MutiLanguage.GetCurLanguage() == "ENG")
					{
						rDeletedLineRect.x -= 80;
						rDeletedLineRect.y += 6.0f;
					}
					
					UnityEngine.GUI.DrawTexture( rDeletedLineRect, m_ShowcaseDeleteLine);
				}
			}
		}
		if(m_pPopShowcase.m_bLocked == true)
		{
			CUICommon.DrawLabel(m_rShowcaseLocked, CommonData.m_pUIContentTable.m_mapEntry[1206].m_Text,"ShowcaseState");
		}
		if(m_pPopShowcase.m_iMoneyType < m_ShowcaseCostIcon.Length)
		{
			UnityEngine.GUI.DrawTexture(m_rShowcaseCostIcon, m_ShowcaseCostIcon[m_pPopShowcase.m_iMoneyType]);
		}
		// Starts the cost text at the icon's right edge: 215 + 40 = 255.
		m_rShowcaseCost.x = m_rShowcaseCostIcon.xMax;
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU)
		{
			CUICommon.DrawLabelWithDynamicFont(m_rShowcaseCost, m_pPopShowcase.m_sCost,"ShowcaseCost");
		}
		else
		{
			CUICommon.DrawLabel(m_rShowcaseCost, m_pPopShowcase.m_sCost,"ShowcaseCost");
		}
		
		// State 1, which the equip and buy handlers below set, shows the plain attribute lines.
		// Any other state shows each attribute with its difference from the equipped item, in the
		// up style when m_vPlus is true and the down style otherwise. m_vParams, m_vCompare and
		// m_vPlus are filled together, so their indices line up.
		if(m_pPopShowcase.m_iState == 1)
		{
			for(int idx = 0; idx != m_pPopShowcase.m_vBaseParams.Count; ++idx)
			{
				if(idx < m_rShowcaseParams.Length)
				{
					CUICommon.DrawFlexibleLabel(ref m_rShowcaseParams[idx], m_pPopShowcase.m_vBaseParams[idx], "ShowcaseAttr");
				}
			}
		}
		else if(m_pPopShowcase.m_vParams.Count > 0)
		{
			for(int idx = 0; idx != m_pPopShowcase.m_vParams.Count; ++idx)
			{
				if(idx < m_rShowcaseParams.Length)
				{
					CUICommon.DrawFlexibleLabel(ref m_rShowcaseParams[idx], m_pPopShowcase.m_vParams[idx], "ShowcaseAttr");
					// The difference is drawn immediately right of the attribute label, using the
					// scratch rect.
					m_rTempRect.x = m_rShowcaseParams[idx].xMax;
					m_rTempRect.y = m_rShowcaseParams[idx].y;
					if(m_pPopShowcase.m_vPlus[idx])
					{
						CUICommon.DrawFlexibleLabel(ref m_rTempRect, m_pPopShowcase.m_vCompare[idx], "ShowcaseAttrUp");
					}
					else
					{
						CUICommon.DrawFlexibleLabel(ref m_rTempRect, m_pPopShowcase.m_vCompare[idx], "ShowcaseAttrDown");
					}
				}
			}
		}
		CUICommon.DrawLabel(m_rShowcaseTip, m_pPopShowcase.m_sTip, "ShowcaseTip");
		// Types below 4 are equipment. An owned piece gets only an equip button, moved to x 145;
		// otherwise preview and buy are offered.
		if(m_pPopShowcase.m_iType < 4)
		{
			if(m_pPopShowcase.m_bOwner == true)
			{
				m_rShowcaseEquip.x = 145.0f;
				if(UnityEngine.GUI.Button(m_rShowcaseEquip, string.Empty, "ShowcaseEquipBtn"))
				{
					EquipItem(m_pPopShowcase.m_iItemID);
					m_pPopShowcase.m_iState = 1;
				}
			}
			else
			{
				if(UnityEngine.GUI.Button(m_rShowcasePreview, string.Empty, "ShowcasePreviewBtn"))
				{
					PreviewItem(m_pPopShowcase.m_iItemID);
				}
				if(UnityEngine.GUI.Button(m_rShowcaseBuy, string.Empty, "ShowcaseBuyBtn"))
				{
					int iEquipedItemID = _GetEquipedItemID(m_pPopShowcase.m_iType, m_pPopShowcase.m_iPart);
					// BuyItem may only open a confirmation dialog, so the entry is marked owned
					// and state 1 only when the player reports the item equipped right after the
					// call.
					BuyItem(m_pPopShowcase.m_iStoreID, m_pPopShowcase.m_sName, m_pPopShowcase.m_iMoneyType == 2);
					if(PC.IsEquiped(m_pPopShowcase.m_iItemID) == true)
					{
						m_pPopShowcase.m_bOwner = true;
						m_pPopShowcase.m_iState = 1;
					}
				}
			}
		}
		else if(m_pPopShowcase.m_iType == 4)
		{
			// Item entries whose part is 0, 1 or 2 (the three slots _GetEquipedItemID handles)
			// also get an equip button at x 55; every item entry can be bought.
			if(m_pPopShowcase.m_iPart < 3)	
			{
				m_rShowcaseEquip.x = 55.0f;
				if(UnityEngine.GUI.Button(m_rShowcaseEquip, string.Empty,"ShowcaseEquipBtn"))
				{
					EquipItem(m_pPopShowcase.m_iItemID);
					m_pPopShowcase.m_iState = 1;
				}
			}
			if(UnityEngine.GUI.Button(m_rShowcaseBuy, string.Empty,"ShowcaseBuyBtn"))
			{
				BuyItem(m_pPopShowcase.m_iStoreID, m_pPopShowcase.m_sName, m_pPopShowcase.m_iMoneyType == 2);
				// After a buy the owned count is reread from the player so the board shows the new
				// total.
				if(PC.HaveItem(m_pPopShowcase.m_iItemID) == true)
				{
					m_pPopShowcase.m_sItemCount = PC.GetItemCount(m_pPopShowcase.m_iItemID).ToString();
					m_pPopShowcase.m_iState = 1;
				}
			}
		}
		else if(m_pPopShowcase.m_iStoreID >= 30000 && m_pPopShowcase.m_iStoreID <= 30009)
		{
			UnityEngine.GUI.DrawTexture(m_rShowcaseTapjoy, m_ShowcaseTapjoyBtn);
			CUICommon.DrawLabel(m_rShowcaseTapjoy, CommonData.m_pUIContentTable.m_mapEntry[1207].m_Text, "ShowcaseTapjoy");
			if(UnityEngine.GUI.Button(m_rShowcaseTapjoy, string.Empty, "StealthBtn"))
			{
				switch(m_pPopShowcase.m_iStoreID)
				{
					case 30000:
						RateAction();
						break;
					case 30001:
						UpdateVersionAction();
						break;
					case 30002:
						FaceBookAction();
						break;
					case 30003:
						WeiboAction();
						break;
					case 30004:
						TapjoyAction();
						break;
					case 30005:
						SerialNumberAction();
						break;
					case 30006:
						QualeZaFBAction();
						break;
					case 30007:
						GROnlineAction();
						break;
					case 30008:
						BackupAction();
						break;
					case 30009:
						TheAppsGamesFansAction();
						break;
				}
			}
		}
		else if(UnityEngine.GUI.Button(m_rShowcaseBuy, string.Empty, "ShowcaseBuyBtn"))
		{
			if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
			{
				BuyItemInTStore( m_pPopShowcase.m_iStoreID, m_pPopShowcase.m_sName );
			}
			else
			{
				BuyItem(m_pPopShowcase.m_iStoreID, m_pPopShowcase.m_sName, m_pPopShowcase.m_iMoneyType == 2);
			}
		}

		UnityEngine.GUI.EndGroup();
		MProfile.End("Showcase:OnShowcaseBoardGUI");
	}
	/// <summary>
	/// Returns the item ID the player has equipped in the slot matching a store type and part; any
	/// other type, or a type 4 part above 2, gives 0.
	/// </summary>
	private int _GetEquipedItemID(int type, int part)
	{
		if(type == 1)	//weapon
		{
			return PC.GetEquipCurrentWeapon();
		}
		else if(type == 2)	//armor
		{
			return PC.GetEquipArmor(part);
		}
		else if(type == 3)	//horse
		{
			return PC.GetEquipHorse();
		}
		else if(type == 4)	//item
		{
			if(part == 0)
			{
				return PC.GetEquipHealthItem();
			}
			else if(part == 1)
			{
				return PC.GetEquipAngryGaugeItem();
			}
			else if(part == 2)
			{
				return PC.GetEquipKnightGaugeItem();
			}
		}
		return 0;
	}
	/// <summary>
	/// Re-syncs the grid column to the tab column only when neither menu is being dragged, so a
	/// drag in progress is not fought. It then clamps the row: a column with 3 entries viewed at
	/// row 5 is sent to row 2.
	/// </summary>
	private void _UpdateShopScrollRow()
	{
		if(!m_uiShopScrollMenu.bDragged
		   && !m_uiTypeScrollMenu.bDragged
		   && m_uiShopScrollMenu.iColIdx != m_uiTypeScrollMenu.iColIdx)
		{
			m_uiShopScrollMenu.GotoCol(m_uiTypeScrollMenu.iColIdx);
		}
		if(m_uiShopScrollMenu.iRowIdx >= m_vShowcase[m_uiShopScrollMenu.iColIdx].Count)
		{
			m_uiShopScrollMenu.GotoRow(m_vShowcase[m_uiShopScrollMenu.iColIdx].Count-1, float.MaxValue);
		}
	}
	/// <summary>
	/// The dot indicator shows at most 10 dots; a column of 25 entries resets it with 10 dots for
	/// 25 rows, while a column of 6 uses 6 for 6.
	/// </summary>
	private void _UpdateScrollPoint(int iColIdx, int iRowIdx)
	{
		if(m_vShowcase[iColIdx].Count <= 10)
		{
			m_pScrollPoints.Reset(m_vShowcase[iColIdx].Count, m_vShowcase[iColIdx].Count, iRowIdx);
		}
		else
		{
			m_pScrollPoints.Reset(10, m_vShowcase[iColIdx].Count, iRowIdx);
		}
	}
	
	/// <summary>
	/// SendMessage is called without options, so Unity logs an error when no component on this
	/// GameObject has the receiving method.
	/// </summary>
	public void PreviewItem(int item_id)
	{
		SendMessage("StorePagePreview", item_id);
	}
	
	public void EquipItem(int item_id)
	{
		SendMessage("StorePageEquip", item_id);
	}
	
	/// <summary>
	/// pop_check_dialog is true when the entry's money type index is 2. Such buys ask for
	/// confirmation, with the item name put into UI content 206001, unless this store ID was the
	/// last one reported bought; other buys are sent at once.
	/// </summary>
	public void BuyItem(int store_item_id, string item_name, bool pop_check_dialog)
	{
		if(pop_check_dialog && m_iPrevBuyItemID != store_item_id)
		{
			string msg = CommonData.UIContent(206001).Replace("%ITEM", item_name);
			
			// The dialog callback receives only a bool, so the pending store ID is kept in a field
			// for _BuyItem.
			shopping_item_id = store_item_id;
			CUICheckDialogSmall.Popup(null, msg, CommonData.UIContent(206002), CommonData.UIContent(206003),  _BuyItem);
		}
		else
		{
			SendMessage("StorePageBuyItem", store_item_id);
		}
	}
	
	/// <summary>
	/// Shows a confirmation with the item name and the store table price formatted without
	/// decimals, for example 2500 as "2,500" in an English culture. Store IDs missing from the
	/// store table do nothing.
	/// </summary>
	public void BuyItemInTStore( int store_item_id, string item_name )
	{
		if( CommonData.m_pStoreTable.m_mapEntry.ContainsKey( store_item_id ) == true )
		{
			string msg = CommonData.UIContent(300001).Replace("%ITEM", item_name);
			msg = msg.Replace("%PRICE", CommonData.m_pStoreTable.m_mapEntry[ store_item_id ].m_fCost.ToString("N0") );
			shopping_item_id = store_item_id;
			CUICheckDialogSmall.Popup(null, msg, CommonData.UIContent(300002), CommonData.UIContent(300003), _BuyItem);
		}
	}
	
	/// <summary>
	/// The single pending store ID between a confirmation dialog and its callback; reset to 0 after
	/// the callback.
	/// </summary>
	int shopping_item_id = 0;
	/// <summary>
	/// Sends the buy only when the dialog was confirmed, then clears the pending ID and runs the
	/// same close test a touch would, so the board closes unless the pointer is still over its
	/// buttons.
	/// </summary>
	private void _BuyItem(bool state)
	{
		if(state)
		{
			SendMessage("StorePageBuyItem", shopping_item_id);
		}
		shopping_item_id = 0;
		_CheckClosePopShowcase();
	}
	/// <summary>
	/// Private but reachable through SendMessage, which Unity resolves by name; records the last
	/// bought store ID so BuyItem can skip the dialog for it.
	/// </summary>
	private void BoughtItem(int sotre_item_id)
	{
		m_iPrevBuyItemID = sotre_item_id;
	}
	
	/// <summary>
	/// Each action method sends its own message with DontRequireReceiver, so a missing handler is
	/// silent, then rebuilds the lists in mode 0 and closes the board.
	/// </summary>
	public void RateAction()
	{
		SendMessage("StorePageRateAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void UpdateVersionAction()
	{
		SendMessage("StorePageUpdateVersionAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void FaceBookAction()
	{
		SendMessage("StorePageFaceBookAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void WeiboAction()
	{
		SendMessage("StorePageWeiboAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void QualeZaFBAction()
	{
		SendMessage("StorePageQualeZaFBAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void GROnlineAction()
	{
		// The receiver must use this exact message name, which differs from the method's own name.
		SendMessage("StorePageGROnlineFBAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void TapjoyAction()
	{
		SendMessage("StorePageTapjoyAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void SerialNumberAction()
	{
		SendMessage("StorePageSerialNumberAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void BackupAction()
	{
		SendMessage("StorePageBackupAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	public void TheAppsGamesFansAction()
	{
		SendMessage("StorePageTheAppsGamesFansAction", UnityEngine.SendMessageOptions.DontRequireReceiver);
		ChangedCategory(0);
		m_pPopShowcase = null;
	}
	
	/// <summary>
	/// Rebuilds the tab textures and the product columns for the focused category, then sizes both
	/// menus. back 0 keeps the scroll position, 1 returns to the first row and column, and 2
	/// scrolls to the first unowned entry before returning both menus to column 0.
	/// </summary>
	public void ChangedCategory(int back)
	{
		STORE_CATEGORY iFocusedCategory = (STORE_CATEGORY)FocusedCategory;
		int iTypeCount = 0;
		m_vTypeMenuItem.Clear();
		m_vSelectedTypeMenuItem.Clear();
		m_vShowcase.Clear();
		// Columns are added in tab order: an all column first, then one per part index, then
		// unlocked, owned and equipped where listed. Weapons give 1 + 4 + 3 = 8 columns and armour
		// 1 + 6 + 3 = 10; item parts start at 1, and banks add three part columns and no all
		// column.
		switch(iFocusedCategory)
		{
			case STORE_CATEGORY.eWeapon:
				iTypeCount += _AddTypeListItem(m_TypeAll);
				iTypeCount += _AddTypeListItem(m_TypeWeapons);
				iTypeCount += _AddTypeListItem(m_TypeCommon);
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eAll, 0));
				for(int idx = 0; idx != 4; ++idx)
				{
					_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eWeapon, idx));
				}
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eUnlocked, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eOwned, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eEquipped, 0));
				break;
			case STORE_CATEGORY.eArmor:
				iTypeCount += _AddTypeListItem(m_TypeAll);
				iTypeCount += _AddTypeListItem(m_TypeArmors);
				iTypeCount += _AddTypeListItem(m_TypeCommon);
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eAll, 0));
				for(int idx = 0; idx != 6; ++idx)
				{
					_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eArmor, idx));
				}
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eUnlocked, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eOwned, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eEquipped, 0));
				break;
			case STORE_CATEGORY.eHorse:
				iTypeCount += _AddTypeListItem(m_TypeAll);
				iTypeCount += _AddTypeListItem(m_TypeCommon);
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eAll, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eUnlocked, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eOwned, 0));
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eEquipped, 0));
				break;
			case STORE_CATEGORY.eItem:
				iTypeCount += _AddTypeListItem(m_TypeAll);
				iTypeCount += _AddTypeListItem(m_TypeItems);
				_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eAll, 0));
				for(int idx = 1; idx != 5; ++idx)
				{
					_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eItem, idx));
				}
				break;
			case STORE_CATEGORY.eBank:
				iTypeCount += _AddTypeListItem(m_TypeBanks);
				for(int idx = 0; idx != 3; ++idx)
				{
					_AddShowcaseItem(_GetProductList(iFocusedCategory, STORE_SEARCH_TYPE.eBank, idx));
				}
				break;
		}
		// Both menus get the tab count, taken from texture pairs, as their column count.
		m_uiTypeScrollMenu.m_iColCount = iTypeCount;
		m_uiTypeScrollMenu.Initialize();
		m_uiShopScrollMenu.m_iColCount = iTypeCount;
		// The grid's row count is the longest column, so shorter columns have empty cells, which
		// the draw and click code skip.
		int iRowCount = 0;
		for(int col = 0; col != m_vShowcase.Count; ++col)
		{
			if(m_vShowcase[col].Count > iRowCount)
			{
				iRowCount = m_vShowcase[col].Count;
			}
		}
		m_uiShopScrollMenu.m_iRowCount = iRowCount;
		m_uiShopScrollMenu.Initialize();

		if(back == 1)
		{
			m_uiShopScrollMenu.GotoRow(0, float.MaxValue);
			m_uiTypeScrollMenu.GotoCol(0, float.MaxValue);
			m_uiShopScrollMenu.GotoCol(0, float.MaxValue);
		}
		else if(back == 2)
		{
			// Searches whichever column the shop menu is on after Initialize, with the category
			// value plus one as the store type, and then moves both menus to column 0.
			int iRow = _FindPlayerWantEquip(m_uiShopScrollMenu.iColIdx, (int)iFocusedCategory + 1);
			m_uiShopScrollMenu.GotoRow(iRow, float.MaxValue);
			m_uiTypeScrollMenu.GotoCol(0, float.MaxValue);
			m_uiShopScrollMenu.GotoCol(0, float.MaxValue);
		}
	}
	/// <summary>
	/// Splits an interleaved texture array into the normal and selected lists and returns the
	/// number of tabs. An array of 6 gives 3 tabs; an odd length of 7 still returns 3 while the
	/// normal list gains 4.
	/// </summary>
	private int _AddTypeListItem(UnityEngine.Texture[] array)
	{
		for(int idx = 0; idx != array.Length; ++idx)
		{
			if((idx & 1) == 0)
			{
				m_vTypeMenuItem.Add(array[idx]);
			}
			else
			{
				m_vSelectedTypeMenuItem.Add(array[idx]);
			}
		}
		return array.Length >> 1;
	}
	/// <summary>
	/// Turns one store list into one grid column. Entries whose item is not in the item table, or
	/// that are disabled and not owned, are left out; name and tip come from the name table when it
	/// has the item's name ID.
	/// </summary>
	private void _AddShowcaseItem(System.Collections.Generic.List<StoreTableEntry> liStore)
	{
		System.Collections.Generic.List<CShowcaseEntry> liColumn = new System.Collections.Generic.List<CShowcaseEntry>();
		foreach(StoreTableEntry store_item in liStore)
		{
			CShowcaseEntry showcase = new CShowcaseEntry();
			if(CommonData.m_pItemTable.m_mapEntry.ContainsKey(store_item.m_iItemID) == false)
			{
				continue;
			}
			if(store_item.m_iEnable == 0 && PC.HaveItem(store_item.m_iItemID) == false)  
			{
				continue;
			}

			ItemTableEntry table_item = CommonData.m_pItemTable.m_mapEntry[store_item.m_iItemID];
			if(CommonData.m_pItemNameTable.m_mapEntry.ContainsKey(table_item.m_iNameID) == true)
			{
				ItemNameTableEntry item_name = CommonData.m_pItemNameTable.m_mapEntry[table_item.m_iNameID];
				showcase.m_sName = item_name.m_sName;
				showcase.m_sTip = item_name.m_sTip;
			}
			// Equipment types 1 to 3 build attribute lines compared with what the player has
			// equipped in the same slot. HP and attack stay as integers; the others are divided by
			// 100 and shown as percents, so a defence of 250 reads as 2.5%.
			if(store_item.m_iType == 1)
			{
				ItemTableEntry curitemEntry =CommonData.m_pItemTable.m_mapEntry[PC.GetEquipCurrentWeapon()];
				_SetEquipParamsInfo(1121, table_item.m_iMaxHP, curitemEntry.m_iMaxHP, showcase);
				_SetEquipParamsInfo(1122, table_item.m_iAtk, curitemEntry.m_iAtk, showcase);
				_SetEquipParamsInfo(1123, table_item.m_iDef/100.0f , curitemEntry.m_iDef/100.0f , showcase);
				_SetEquipParamsInfo(1127, table_item.m_iAngryCharge/100.0f , curitemEntry.m_iAngryCharge/100.0f, showcase);
				_SetEquipParamsInfo(1128, table_item.m_iKnightCharge/100.0f , curitemEntry.m_iKnightCharge/100.0f, showcase);
				_SetEquipParamsInfo(1129, table_item.m_iAtkSpeed/100.0f , curitemEntry.m_iAtkSpeed/100.0f, showcase);
				_SetEquipParamsInfo(1126, table_item.m_iMoveSpeed/100.0f , curitemEntry.m_iMoveSpeed/100.0f, showcase);
			}
			else if(store_item.m_iType == 2)
			{
				ItemTableEntry curitemEntry =CommonData.m_pItemTable.m_mapEntry[PC.GetEquipArmor(table_item.m_iPartID)];
				_SetEquipParamsInfo(1121, table_item.m_iMaxHP, curitemEntry.m_iMaxHP, showcase);
				_SetEquipParamsInfo(1122, table_item.m_iAtk, curitemEntry.m_iAtk, showcase);
				_SetEquipParamsInfo(1123, table_item.m_iDef/100.0f , curitemEntry.m_iDef/100.0f , showcase );
				_SetEquipParamsInfo(1127, table_item.m_iAngryCharge/100.0f , curitemEntry.m_iAngryCharge/100.0f, showcase );
				_SetEquipParamsInfo(1128, table_item.m_iKnightCharge/100.0f, curitemEntry.m_iKnightCharge/100.0f, showcase );
				_SetEquipParamsInfo(1129, table_item.m_iAtkSpeed/100.0f , curitemEntry.m_iAtkSpeed/100.0f, showcase );
				_SetEquipParamsInfo(1126, table_item.m_iMoveSpeed/100.0f , curitemEntry.m_iMoveSpeed/100.0f, showcase );
			}
			else if(store_item.m_iType == 3)
			{
				ItemTableEntry curitemEntry =CommonData.m_pItemTable.m_mapEntry[PC.GetEquipHorse()];
				_SetEquipParamsInfo(1121, table_item.m_iMaxHP, curitemEntry.m_iMaxHP, showcase );
				_SetEquipParamsInfo(1122, table_item.m_iAtk, curitemEntry.m_iAtk, showcase );
				_SetEquipParamsInfo(1123, table_item.m_iDef/100.0f , curitemEntry.m_iDef/100.0f , showcase );
				_SetEquipParamsInfo(1127, table_item.m_iAngryCharge/100.0f , curitemEntry.m_iAngryCharge/100.0f, showcase );
				_SetEquipParamsInfo(1128, table_item.m_iKnightCharge/100.0f , curitemEntry.m_iKnightCharge/100.0f, showcase );
				_SetEquipParamsInfo(1129, table_item.m_iAtkSpeed/100.0f , curitemEntry.m_iAtkSpeed/100.0f, showcase );
				_SetEquipParamsInfo(1126, table_item.m_iMoveSpeed/100.0f , curitemEntry.m_iMoveSpeed/100.0f, showcase );
			}
			else if(store_item.m_iType == 4)
			{
				// Type 4 items carry their quantity; type 5 entries use m_iNums as a new price and
				// only when it is positive.
				showcase.m_sItemNumber = store_item.m_iNums.ToString();
			}
			else if(store_item.m_iType == 5)
			{
				if(store_item.m_iNums > 0)
				{
					showcase.m_sNewPrice = store_item.m_iNums.ToString();
				}
				else
				{
					showcase.m_sNewPrice = string.Empty;
				}
				
			}
			showcase.m_sIcon = table_item.m_sIcon;
			showcase.m_iStoreID = store_item.m_iID;
			showcase.m_iItemID = store_item.m_iItemID;
			showcase.m_iType = store_item.m_iType;
			showcase.m_iPart = table_item.m_iPartID;
			showcase.m_iState = (int)_GetItemState(store_item);
			// Store money types start at 1, so type 1 becomes icon index 0.
			showcase.m_iMoneyType = store_item.m_iMoneyType - 1;
			showcase.m_sItemCount = PC.GetItemCount(store_item.m_iItemID).ToString();
			// Level text is UI content entry 1103, a space, then the level limit.
			showcase.m_sLvLimit = CommonData.m_pUIContentTable.m_mapEntry[1103].m_Text + " " + store_item.m_iLvLimit;
			
			// Type 5 prices are formatted by operator: "C" uses the current culture's currency
			// format, "N0" adds group separators with no decimals, and some operators prefix UI
			// content 1108. The format choice also depends on whether the store money type is 5.
			if( store_item.m_iType == 5 )
			{
				if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_GLOBAL )
				{
					showcase.m_sCost = store_item.m_fCost.ToString("C");
				}
				else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
				{
					showcase.m_sCost = CommonData.UIContent(1108) + store_item.m_fCost.ToString("N0");
				}
				else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
				{
					if( store_item.m_iMoneyType == 5 )
					{
						showcase.m_sCost = store_item.m_fCost.ToString("C");
					}
					else
					{
						showcase.m_sCost = store_item.m_fCost.ToString();
					}
				}
				else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_IS || CommonData.Operator == CommonData.OPERATOR.OPERATOR_WO)
				{
					if( store_item.m_iMoneyType == 5 )
					{
						showcase.m_sCost = store_item.m_fCost.ToString("C");
					}
					else
					{
						showcase.m_sCost = store_item.m_fCost.ToString();
					}
				}
				else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_TW_CHT || CommonData.Operator == CommonData.OPERATOR.OPERATOR_TW_TWM)
				{
					if( store_item.m_iMoneyType == 5 )
					{
						showcase.m_sCost = CommonData.UIContent(1108) + store_item.m_fCost.ToString("N0");
					}
					else
					{
						showcase.m_sCost = store_item.m_fCost.ToString();
					}
				}
				else if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_INC)
				{
					if( store_item.m_iMoneyType == 5 )
					{
						showcase.m_sCost = CommonData.UIContent(1108) + store_item.m_fCost.ToString();
					}
					else
					{
						showcase.m_sCost = store_item.m_fCost.ToString();
					}
				}
				else
				{
					if( store_item.m_iMoneyType == 5 )
					{
						showcase.m_sCost = CommonData.UIContent(1108) + store_item.m_fCost.ToString();
					}
					else
					{
						showcase.m_sCost = store_item.m_fCost.ToString();
					}
				}
			}
			else
			{
				// Other types show a whole number with group separators, for example "2,500".
				showcase.m_sCost = store_item.m_fCost.ToString("N0");
			}
			
			// Types above 3 are drawn with an icon cover, both in the grid and on the board.
			if(store_item.m_iType > 3)
			{
				showcase.m_bIconCover = true;
			}
			if(PC.HaveItem(store_item.m_iItemID) == true)
			{
				showcase.m_bOwner = true;
			}
			// Entries above the player's level are locked, but owned equipment (types below 4)
			// stays unlocked.
			if(PC.LV < store_item.m_iLvLimit)
			{
				showcase.m_bLocked = true;
				if(store_item.m_iType < 4 && showcase.m_bOwner == true)
				{
					showcase.m_bLocked = false;
				}
			}
			liColumn.Add(showcase);
		}
		m_vShowcase.Add(liColumn);
	}
	/// <summary>
	/// Adds one attribute line and its comparison to the entry. A positive value gives "Label + 5"
	/// and a negative one "Label - 5"; a nonzero difference gives " (+3)" or " (-2)". Nothing is
	/// added when both are zero. When only the difference is nonzero, m_vParams gets the bare label
	/// but m_vBaseParams gets nothing, so the base list can be shorter. m_vPlus is true for a
	/// difference of zero or more.
	/// </summary>
	private void _SetEquipParamsInfo(int ui_id, int item_param, int equpi_param, CShowcaseEntry showcase)
	{
		string uiContent = string.Empty;
		if(item_param > 0)
		{
			uiContent = CommonData.m_pUIContentTable.m_mapEntry[ui_id].m_Text + " + " + item_param;
		}
		else if(item_param < 0)
		{
			uiContent = CommonData.m_pUIContentTable.m_mapEntry[ui_id].m_Text + " - " + UnityEngine.Mathf.Abs(item_param);
		}
		
		string uiDiff = string.Empty;
		if(item_param - equpi_param > 0)
		{
			uiDiff = " (+" + (item_param - equpi_param).ToString() + ")";
		}
		else if(item_param - equpi_param < 0)
		{
			uiDiff = " (" + (item_param - equpi_param).ToString() + ")";
		}
		if(uiContent.Length > 0 || uiDiff.Length > 0)
		{
			if(uiContent.Length > 0)
			{
				showcase.m_vBaseParams.Add(uiContent);
			}
			else
			{
				uiContent = CommonData.m_pUIContentTable.m_mapEntry[ui_id].m_Text;
			}
			showcase.m_vParams.Add(uiContent);
			showcase.m_vCompare.Add(uiDiff);
			if(item_param - equpi_param >= 0)
			{
				showcase.m_vPlus.Add(true);
			}
			else
			{
				showcase.m_vPlus.Add(false);
			}
		}
	}
	/// <summary>
	/// Float version of the same rules with a percent sign; 2.5 against an equipped 1.0 gives
	/// "Label + 2.5%" and " (+1.5%)".
	/// </summary>
	private void _SetEquipParamsInfo(int ui_id, float item_param, float equpi_param, CShowcaseEntry showcase)
	{
		string uiContent = string.Empty;
		if(item_param > 0.0f)
		{
			uiContent = CommonData.m_pUIContentTable.m_mapEntry[ui_id].m_Text + " + " + item_param + "%";
		}
		else if(item_param < 0.0f)
		{
			uiContent = CommonData.m_pUIContentTable.m_mapEntry[ui_id].m_Text + " - " + UnityEngine.Mathf.Abs(item_param) + "%";
		}
		
		string uiDiff = string.Empty;
		if(item_param - equpi_param > 0.0f)
		{
			uiDiff = " (+" + (item_param - equpi_param).ToString() + "%)";
		}
		else if(item_param - equpi_param < 0.0f)
		{
			uiDiff = " (" + (item_param - equpi_param).ToString() + "%)";
		}
		if(uiContent.Length > 0 || uiDiff.Length > 0)
		{
			if(uiContent.Length > 0)
			{
				showcase.m_vBaseParams.Add(uiContent);
			}
			else
			{
				uiContent = CommonData.m_pUIContentTable.m_mapEntry[ui_id].m_Text;
			}
			showcase.m_vParams.Add(uiContent);
			showcase.m_vCompare.Add(uiDiff);
			if(item_param - equpi_param >= 0.0f)
			{
				showcase.m_vPlus.Add(true);
			}
			else
			{
				showcase.m_vPlus.Add(false);
			}
		}
	}
	/// <summary>
	/// Equipped takes priority over owned, and both override the table's state; table states 1 to 4
	/// map to sale, limited time, new and event, and anything else gives eNone.
	/// </summary>
	private STORE_ITEM_STATE _GetItemState(StoreTableEntry store_item)
	{
		STORE_ITEM_STATE iReturn = STORE_ITEM_STATE.eNone;
		if(PC.IsEquiped(store_item.m_iItemID) || PC.IsEquippedItem(store_item.m_iItemID))
		{
			iReturn = STORE_ITEM_STATE.eEquipped;
		}
		else if(PC.HaveItem(store_item.m_iItemID) == true)
		{
			iReturn = STORE_ITEM_STATE.eOwned;
		}
		else if(store_item.m_iState == 1)
		{
			iReturn = STORE_ITEM_STATE.eSale;
		}
		else if(store_item.m_iState == 2)
		{
			iReturn = STORE_ITEM_STATE.eLimitedTime;
		}
		else if(store_item.m_iState == 3)
		{
			iReturn = STORE_ITEM_STATE.eNew;
		}
		else if(store_item.m_iState == 4)
		{
			iReturn = STORE_ITEM_STATE.eEvent;
		}
		return iReturn;
	}
	/// <summary>
	/// Picks the store table list for the category, then filters by search type; any search type
	/// other than all, unlocked, owned and equipped filters by part ID equal to index. An unknown
	/// category returns an empty list.
	/// </summary>
	private System.Collections.Generic.List<StoreTableEntry> _GetProductList(STORE_CATEGORY cotegory, STORE_SEARCH_TYPE search_type, int index)
	{
		System.Collections.Generic.List<StoreTableEntry> liProductList = new System.Collections.Generic.List<StoreTableEntry>();
		System.Collections.Generic.List<StoreTableEntry> liCategory;
		switch(cotegory)
		{
			case STORE_CATEGORY.eWeapon:
				liCategory = CommonData.m_pStoreTable.m_vWeapon;
				break;
			case STORE_CATEGORY.eArmor:
				liCategory = CommonData.m_pStoreTable.m_vArmor;
				break;
			case STORE_CATEGORY.eHorse:
				liCategory = CommonData.m_pStoreTable.m_vHorse;
				break;
			case STORE_CATEGORY.eItem:
				liCategory = CommonData.m_pStoreTable.m_vItem;
				break;
			case STORE_CATEGORY.eBank:
				liCategory = CommonData.m_pStoreTable.m_vBank;
				break;
			default:
				return liProductList;
		}
		switch(search_type)
		{
			case STORE_SEARCH_TYPE.eAll:
				// For eAll the store table's own list is returned, so the Sort below reorders that
				// table list in place.
				liProductList = liCategory;
				break;
			case STORE_SEARCH_TYPE.eUnlocked:
				foreach(StoreTableEntry searchEntry in liCategory)
				{
					// An entry whose limit equals the player's level is unlocked, as on its board.
					if(searchEntry.m_iLvLimit <= PC.LV)
					{
						liProductList.Add(searchEntry);
					}
				}
				break;
			case STORE_SEARCH_TYPE.eOwned:
				foreach(StoreTableEntry searchEntry in liCategory)
				{
					if(PC.HaveItem(searchEntry.m_iItemID))
					{
						liProductList.Add(searchEntry);
					}
				}
				break;
			case STORE_SEARCH_TYPE.eEquipped:
				foreach(StoreTableEntry searchEntry in liCategory)
				{
					if(PC.IsEquiped(searchEntry.m_iItemID))
					{
						liProductList.Add(searchEntry);
					}
				}
				break;
			default:
				foreach(StoreTableEntry searchEntry in liCategory)
				{
					if(searchEntry.m_iPartID == index)
					{
						liProductList.Add(searchEntry);
					}
				}
				break;
		}
		// Sorts with StoreTableEntry's default comparison.
		liProductList.Sort();
		return liProductList;
	}
	/// <summary>
	/// For store types below 4, returns the row of the first entry in the column that the player
	/// does not own. It returns 0 when every entry is owned, when the column does not exist, or for
	/// other store types.
	/// </summary>
	private int _FindPlayerWantEquip(int col, int store_type)
	{
		if(col >= m_vShowcase.Count)
		{
			return 0;
		}
		
		int iIdx = 0;
		if(store_type < 4)
		{
			for(int idx = 0; idx != m_vShowcase[col].Count; ++idx)
			{
				if(!PC.HaveItem(m_vShowcase[col][idx].m_iItemID))
				{
					iIdx = idx;
					break;
				}
			}
		}
		return iIdx;
	}
}
