/*
 * Drives a PvP lobby screen. It fetches the local player's PvP record, two opponent lists, up to
 * ten reward tiers and a rank summary through K1DBRequest, then draws them with Unity's
 * immediate-mode GUI. FetchData first makes sure a PvP UID and a non-blank PvP name exist; rows,
 * ranks and kill counts appear only once its list callback sets isDataLoaded. The type menu sets
 * m_iCurrentType (0 is the reward tab, higher values show list m_iCurrentType - 1), and
 * _SwitchScrollMenu resizes the player menu to match. Tapping a row previews that player's
 * equipment on m_PC and sets the challenge target, and the challenge button spends a free match or
 * 50 before loading the fight scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class PvpPage : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null whenever no page is alive.
	/// </summary>
	private static PvpPage _Instance = null;

	public GUISkin m_Skin;
	/// <summary>
	/// m_PC is the preview avatar whose equipment is replaced by whichever player is shown; mainPC
	/// holds the local player's own data, wallet and equipment.
	/// </summary>
	public CMainPlayer m_PC;
	public CMainPlayer mainPC;
	
	private MPlayerViewer m_pViewer;
	private MPlayerViewer m_pSFXViewer;
	public Texture m_tForegroundTexture;
	public Texture m_tShadowTexture;

	/// <summary>
	/// Indexed by type menu column; the selected array is used for the column equal to
	/// m_iCurrentType.
	/// </summary>
	public Texture[]	m_tTypeMenuItems;
	public Texture[]	m_tSelectedTypeMenuItems;

	public Texture m_tLockedMenuItem;

	public Texture	m_tPlayerEntry;
	public Texture	m_tPlayerTargeted;
	public Texture	m_tPlayerSelected;

	public Texture	m_tChainsTexture;
	/// <summary>
	/// Index 0 is an unselected page mark, 1 the selected mark, 2 the top border and 3 the bottom
	/// border, as drawn at the end of OnGUI.
	/// </summary>
	public Texture[]	m_tIndicatorTextures;
	
	public Texture	pvpKillIcon;
	public Texture[]	moneyIcon;

	public Texture[] rewardIcon;
	public Texture rewardIconMask;
	
	private readonly Vector2 m_vShadowTexturePos = new Vector2(23, 301);
	private readonly Vector2 m_vPvpEnemyPos = new Vector2(-4, -5);
	private readonly Vector2 m_vPlayerPicturePos = new Vector2(20, 14);
	private readonly Vector2 m_vPlayerSourcePos = new Vector2(18, 59);
	private readonly Vector2 m_vChainsTexturePos = new Vector2(112, 84);
	private readonly Vector2 m_vIndicatorTexturesPos = new Vector2(493, 320);
	
	private Vector2 pvpKillIconPosition = new Vector2(270, 57);
	private Vector2 rewardIconPosition = new Vector2(17, 10);
	private Vector2 rewardMoneyPosition = new Vector2(270, 40);
	
	private float playerPictureScale = 0.4117647f;
	private float rewardIconScale = 0.609375f;
	private float rewardIconMaskScale = 0.62903225f;
	
	private readonly Rect m_rMaskRect = new Rect(23, 0, 442, 308);
	private readonly Rect m_rActivePlayerRect = new Rect(28, 126, 440, 96);
	private readonly Rect m_rChallengeBtnRect = new Rect(27, 603, 442, 70);
	/// <summary>
	/// The three rects below are filled in Awake because they depend on scroll menu grid sizes and
	/// icon positions.
	/// </summary>
	private Rect m_rTypeBtnRect;
	private Rect m_rPlayerEntryBtnRect;
	private Rect killCountRect;
	private Rect rewardMoneyRect;
	private readonly Rect m_rPlayerNameRect = new Rect(100, 32, 256, 32);
	private readonly Rect m_rPlayerLevelRect = new Rect(-40, -24, 440, 96);

	private CUIScrollMenu m_uiTypeScrollMenu = null;
	private CUIScrollMenu m_uiPlayerScrollMenu = null;

	/// <summary>
	/// True after the own entry was tapped; a second tap while it is still true opens the rename
	/// dialog.
	/// </summary>
	private bool isMainPcSelected = true;
	/// <summary>
	/// 0 shows the reward tiers; any higher value shows opponent list m_iCurrentType - 1, kept in
	/// listIndex.
	/// </summary>
	private int m_iCurrentType = 1;
	/// <summary>
	/// m_sPvpEnemyID is the challenge target and m_sSelectedPlayerID the previewed row; both hold
	/// player IDs, and empty means none.
	/// </summary>
	private string m_sPvpEnemyID = string.Empty;
	private string m_sSelectedPlayerID = string.Empty;

	/// <summary>
	/// One map per opponent list, indexed by listIndex, from row position (entryIndex) to player
	/// ID, so scroll rows resolve in server order.
	/// </summary>
	private Dictionary<int, string>[] m_mapPlayerIdxToID = new Dictionary<int, string>[2] {
		new Dictionary<int, string> (),
		new Dictionary<int, string> (),
	};

	/// <summary>
	/// Per list, player ID to entry; the challenge button is enabled only when the target is a key
	/// of the current list.
	/// </summary>
	private Dictionary<string, CPvpEntry>[] m_mapPlayerList = new Dictionary<string, CPvpEntry>[2] {
		new Dictionary<string, CPvpEntry> (),
		new Dictionary<string, CPvpEntry> (),
	};

	private Dictionary<string, Texture> m_mapHeadTextures = new Dictionary<string, Texture> ();

	/// <summary>
	/// Upper bound on rows shown for an opponent list.
	/// </summary>
	private int maxEntry = 10;

	private CPvpEntry mainPlayerEntry = null;
	private bool isDataLoaded = false;

	/// <summary>
	/// Zero-based row of the reward tier the player reached, -1 when none; only 0 to 9 are treated
	/// as valid wherever it is read.
	/// </summary>
	private int matchedReward = -1;
	/// <summary>
	/// Filled from the third result set; slots stay null when fewer than ten rows arrive, and the
	/// drawing code checks for that.
	/// </summary>
	private PvpReward [] rewardList = new PvpReward[10];
	/// <summary>
	/// True while a claim request is in flight, which keeps the reward button disabled so the claim
	/// cannot be sent twice.
	/// </summary>
	private bool isGettingReward = false;

	private GUIStyle yellowTextStyle = GUIStyle.none;
	private GUIStyle greenTextStyle = GUIStyle.none;
	private GUIStyle disabledChallengeBtnStyle = GUIStyle.none;
	private GUIStyle disabledRewardBtnStyle = GUIStyle.none;
	
	public static PvpPage Instance {
		get { return _Instance; }
	}

	/// <summary>
	/// Which of the two opponent lists is in use; it keeps its last value while the reward tab is
	/// open.
	/// </summary>
	private int listIndex = 0;

	private int dailyPlayerCount = 0;
	private int totalPlayerCount = 0;
	private int dailyRankPercent = 0;
	private int currentRankPercent = 0;

	static public bool m_bTest=false;

	/// <summary>
	/// Onslaught and wave of the most recently chosen target, set in OnPlayerScrollMenuGUI; being
	/// static, they outlive this page instance.
	/// </summary>
	public static int targetOnslaught { get; private set; }
	public static int targetWave { get; private set; }

	/// <summary>
	/// Loads a head texture from Resources once and caches it; a failed load is not cached, so that
	/// name is tried again on every call and null is returned.
	/// </summary>
	Texture GetHeadTexture(string sFileName) {
		if (m_mapHeadTextures.ContainsKey (sFileName)) {
			return m_mapHeadTextures [sFileName];
		} 
		Texture headTexture = Resources.Load (sFileName, typeof(Texture)) as Texture;
		if (headTexture != null) {
			m_mapHeadTextures.Add (sFileName, headTexture);
			return headTexture;
		}
		return null;
	}
	
	
	/// <summary>
	/// Clearing _Instance keeps Instance from returning a destroyed page.
	/// </summary>
	void OnDestroy() {
		_Instance = null;
		
		MRelease.ClearAllObjectPoint (this);
	}
	
	private void Awake() {
		_Instance = this;
		// Spins until CommonData.ReadyToUse is true before any player object is created.
		while (!CommonData.ReadyToUse) {
		}
		// Both CMainPlayer components sit on one new GameObject; only mainPC loads its data here,
		// while m_PC loads in Start.
		GameObject tMainPlayer  = new GameObject("MainPlayer");
		m_PC = tMainPlayer.AddComponent<CMainPlayer>();

		mainPC = tMainPlayer.AddComponent<CMainPlayer>();
		mainPC.LoadData();

		m_uiTypeScrollMenu = (CUIScrollMenu)GameObject.Find("TypeScrollMenu").GetComponent("CUIScrollMenu");
		m_uiTypeScrollMenu.m_fnOnGUI = OnTypeScrollMenuGUI;
		m_uiTypeScrollMenu.bLocked = true;
		
		m_uiPlayerScrollMenu = (CUIScrollMenu)GameObject.Find("PlayerScrollMenu").GetComponent("CUIScrollMenu");
		m_uiPlayerScrollMenu.m_fnOnGUI = OnPlayerScrollMenuGUI;
		m_uiPlayerScrollMenu.bAlwaysDraggableY = true;
		
		// Button rects use the scroll menus' grid cell size; the entry rect takes the entry
		// texture's size when one is assigned.
		m_rTypeBtnRect = new Rect(0, 0, m_uiTypeScrollMenu.m_fGridWidth, m_uiTypeScrollMenu.m_fGridHeight);
		
		m_rPlayerEntryBtnRect = new Rect(0, 0, m_uiPlayerScrollMenu.m_fGridWidth, m_uiPlayerScrollMenu.m_fGridHeight);
		if (m_tPlayerEntry) {
			m_rPlayerEntryBtnRect.width = m_tPlayerEntry.width;
			m_rPlayerEntryBtnRect.height = m_tPlayerEntry.height;
		}

		// Labels sit just right of their icons: the kill count starts at x 305, y 57 and the
		// reward amount at x 310, y 42.
		killCountRect = new Rect(pvpKillIconPosition.x + 35, pvpKillIconPosition.y, 300, 40);
		rewardMoneyRect = new Rect(rewardMoneyPosition.x + 40, rewardMoneyPosition.y + 2, 300, 40);
		
	}
	
	// Use this for initialization
	private void Start () {
		CDaemon<CommandLineUI>.Create();
		CUICommon.AutoReplaceAllFontsAndTextures(this,"ScenePageData/PvpPage/ENG/");

		CUICommon.Scale(GameObject.Find("_BG").guiTexture);
		CUICommon.Scale(GameObject.Find("_Black").guiTexture);

		// m_PC is loaded before the viewers are set up because the SFX viewer reads the shop
		// effect of its current weapon from the item table.
		m_PC.LoadData();
		m_PC.SetCharacterType(1);
		m_PC.SwitchKnightMode();
		
		GameObject tPCViewerObject = GameObject.Find("PCViewerCamera");
		if (tPCViewerObject!=null) { 
			m_pViewer = tPCViewerObject.GetComponent<MPlayerViewer>();
			m_pViewer.SetPlayer(m_PC);
		}

		GameObject tPCSFXViewerObject = GameObject.Find("PCSFXViewerCamera");
		if (tPCSFXViewerObject) {
			m_pSFXViewer = tPCSFXViewerObject.GetComponent<MPlayerViewer>();
			m_pSFXViewer.SetSFXMaterial(CommonData.m_pItemTable.m_mapEntry[m_PC.GetEquipCurrentWeapon()].m_sShopSFX);
		}
		
		GameObject tPlayerHUDObject = GameObject.Find("PlayerHUD");
		if (tPlayerHUDObject != null) {
			MPlayerHUD playerHUD = tPlayerHUDObject.GetComponent<MPlayerHUD>();
			playerHUD.SetPlayer (mainPC);
		} else {
			Debug.Log ("PvpPage: Have not PlayerHUD!!");
		}
		
		if (CommonData.UseTapjoy) {
			ITapjoyAD.HideAD();
		}
		// Both lists are still empty here, so no entry is found and the viewers stay disabled
		// until a row is chosen.
		_ShowCharacter(m_sSelectedPlayerID);
        
		StartCoroutine (FetchData ());

		// The disabled copies of the button styles lose their hover background, so a grayed box
		// shows no hover change.
		yellowTextStyle = new GUIStyle(m_Skin.label);
		yellowTextStyle.normal.textColor = Color.yellow;
		greenTextStyle = new GUIStyle(m_Skin.label);
		greenTextStyle.normal.textColor = Color.green;
		disabledChallengeBtnStyle = new GUIStyle(m_Skin.GetStyle("ChallengeBtn"));
		disabledChallengeBtnStyle.hover.background = null;
		disabledRewardBtnStyle = new GUIStyle(m_Skin.GetStyle("RewardBtn"));
		disabledRewardBtnStyle.hover.background = null;
	}

	IEnumerator FetchData() {
		// A random GUID is stored once as the PvP UID and reused on later visits.
		if (MPlayerPrefab.GetString ("PvP_UID") == string.Empty) {
			MPlayerPrefab.SetString("PvP_UID", System.Guid.NewGuid().ToString());
			MPlayerPrefab.Save ();
		}

		CheckPvpName ();
		// Waits a frame at a time until CheckPvpName's dialog has stored a non-blank name.
		while (MPlayerPrefab.GetString("PvP_Name").Trim() == string.Empty) {
			yield return null;
		}
		bool gotPlayerData = false;
		bool isGettingPlayerData = false;
		int retry = 0;
		int maxRetry = 5;

		// Sends the player request at most five times. A new request goes out only after the
		// previous callback has cleared isGettingPlayerData, each check waits 3 seconds of real
		// time, and the loop breaks when retry reaches 6.
		while (!gotPlayerData) {
			if (!isGettingPlayerData) {
				if (++retry > maxRetry) {
					break;
				}
				isGettingPlayerData = true;
				K1DBRequest.GetPvpPlayer(delegate(DBResultSet rs) {
					// The assignment records whether a row came back; the own entry gets listIndex
					// int.MaxValue, so it never counts as a member of list 1.
					if ( gotPlayerData = rs.FetchRow ()) { 
						mainPlayerEntry = new CPvpEntry(rs) { listIndex = int.MaxValue };
					}
					isGettingPlayerData = false;
				});
			}
			// wait for a few seconds before checking the server reply again
			float fWaitStartTime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - fWaitStartTime < 3.0) {
				yield return null;
			}
		}
		// With no player record the page returns to MainPage through LoadingPage.
		if (!gotPlayerData) {
			MPlayerPrefab.SetString("NextLoadingPage", "MainPage");
			CommonData.LoadScene("LoadingPage");
			yield break;
		}

		// The reply holds up to four result sets in order: list 0, list 1, reward tiers, then one
		// summary row. entryIndex counts from 0 within each list, and Dictionary.Add throws if one
		// set repeats a player ID.
		K1DBRequest.GetPvpList (delegate(DBResultSet rs) {
			int index = 0;
			m_mapPlayerList[0].Clear();
			m_mapPlayerIdxToID[0].Clear();
			while (rs.FetchRow()) {
				CPvpEntry entry = new CPvpEntry(rs) { entryIndex = index++ };
				m_mapPlayerList[0].Add(entry.m_sPlayerID, entry);
				m_mapPlayerIdxToID[0].Add(entry.entryIndex, entry.m_sPlayerID);
			}
			
			index = 0;
			m_mapPlayerList[1].Clear();
			m_mapPlayerIdxToID[1].Clear();
			if (rs.HasMoreResult ()) {
				while (rs.FetchRow()) {
					CPvpEntry entry = new CPvpEntry(rs) { listIndex = 1, entryIndex = index++ };
					m_mapPlayerList[1].Add(entry.m_sPlayerID, entry);
					m_mapPlayerIdxToID[1].Add(entry.entryIndex, entry.m_sPlayerID);
				}
			}

			if (rs.HasMoreResult ()) {
				// Keeps at most ten tiers, the size of rewardList.
				for (int count = 0; rs.FetchRow () && count < 10; count ++) {
					rewardList[count] = new PvpReward(rs);
				}
			}
			if (rs.HasMoreResult () && rs.FetchRow ()) {
				// Converts the server's tier number to a row: 3 gives row 2, and 0 gives -1,
				// meaning no tier.
				matchedReward = rs.GetFieldInt(0) - 1;
				dailyPlayerCount = rs.GetFieldInt(1);
				totalPlayerCount = rs.GetFieldInt(2);
				mainPlayerEntry.pastKillCount = rs.GetFieldInt (3);
				mainPlayerEntry.daily_rank = rs.GetFieldInt(4);
				// Percents are clamped to 1..100: daily_rank 3 of 1000 gives 0, raised to 1, and
				// rank 450 of 600 gives 75. A zero player count makes the integer division throw;
				// the catch logs it and the percents keep their earlier values.
				try {
					dailyRankPercent = System.Math.Max(1, 100 * mainPlayerEntry.daily_rank / dailyPlayerCount);
					currentRankPercent = System.Math.Max(1, 100 * mainPlayerEntry.rank / totalPlayerCount);
					dailyRankPercent = System.Math.Min(100, dailyRankPercent);
					currentRankPercent = System.Math.Min(100, currentRankPercent);
				} catch (System.Exception e){
					Debug.Log (e.Message);
				}
			}

			isDataLoaded = true;

			// An unclaimed, valid tier opens the reward tab first.
			if (!mainPlayerEntry.gotReward && matchedReward >= 0 && matchedReward <= 9 ) {
				m_iCurrentType = 0;
			}
			_SwitchScrollMenu ();
		});
	}

	/// <summary>
	/// Prompts while no name is stored. The callback calls CheckPvpName again, so blank input
	/// reopens the dialog, and cancelling leaves for MainPage. The player is pushed to the server
	/// on every call, including the first one before any name exists.
	/// </summary>
	void CheckPvpName() {
		if (MPlayerPrefab.GetString("PvP_Name") == string.Empty) {
			_PvpRename (delegate(bool result) {
				if (result) {
					string text = CUICheckDialog.GetTextFeildString ();
					if (!string.IsNullOrEmpty(text.Trim())) {
						MPlayerPrefab.SetString("PvP_Name", text);
						MPlayerPrefab.Save ();
						K1DBRequest.IsPvpDataDirty = true;
					}
					CheckPvpName();
				} else {
					MPlayerPrefab.SetString("NextLoadingPage", "MainPage");
					CommonData.LoadScene("LoadingPage");
				}
			});
		}
		
		K1DBRequest.UpdatePvpPlayer (mainPC);
	}

	/// <summary>
	/// Renames from the own-entry button; blank names are ignored, and the shown entry is updated
	/// in place.
	/// </summary>
	void PvpRename() {
		_PvpRename (delegate(bool result) {
			if (result) {
				string text = CUICheckDialog.GetTextFeildString ();


				if (!string.IsNullOrEmpty(text.Trim())) {
					MPlayerPrefab.SetString("PvP_Name", text);
					MPlayerPrefab.Save ();
					K1DBRequest.IsPvpDataDirty = true;

					K1DBRequest.UpdatePvpPlayer (mainPC);

					if (mainPlayerEntry != null) {
						mainPlayerEntry.m_sName = text;
					}
				}
			}
		});
	}

	/// <summary>
	/// Both callers read the typed text with CUICheckDialog.GetTextFeildString once the callback
	/// reports true.
	/// </summary>
	void _PvpRename(System.Action<bool> callback) {
		CUICheckDialog.Popup (CommonData.UIContent(30002), string.Empty, CommonData.UIContent(204003), CommonData.UIContent(204004), true, callback);
	}
	
	/// <summary>
	/// Draw order: the loading icon and mask, the own entry, then the challenge or reward button,
	/// the labels, the shadow and foreground textures, and finally the page marks.
	/// </summary>
	void OnGUI() {
		GUI.depth = 0;
		GUI.matrix = CUICommon.GUIMatrix;
		if (m_Skin) {
			GUI.skin = m_Skin;
		}

		// Draw a circular progress indicator here.
		if (!isDataLoaded) {
			CUICommon.LoadingIcon(new Vector2(250, 450));
		}

		CUICommon.DrawMask(m_rMaskRect);
		
		GUI.BeginGroup(m_rActivePlayerRect);
			if (mainPlayerEntry != null) {
				// An invisible button covers the own entry. The first tap selects it and previews
				// mainPC's gear; the array overload of _ShowCharacter leaves isMainPcSelected
				// true, so the next tap opens PvpRename.
				if (GUI.Button(m_rPlayerEntryBtnRect, string.Empty, GUIStyle.none)) {
					if (isMainPcSelected) {
						PvpRename ();
					}
					isMainPcSelected = true;
					m_sPvpEnemyID = (m_sSelectedPlayerID = string.Empty);
					_ShowCharacter (mainPC.m_iEquipID);
				}
				_DrawPlayerEntry(mainPlayerEntry);
			}
		GUI.EndGroup();

		if (m_iCurrentType == 0) {
			// The reward button is grayed while a claim is pending, before the player record
			// exists, after a claim, or when no valid tier was matched.
			if (isGettingReward || mainPlayerEntry == null || mainPlayerEntry.gotReward || matchedReward < 0 || matchedReward > 9) {
				Color originalColor = GUI.color;
				GUI.color = Color.gray;
				GUI.Box (m_rChallengeBtnRect, string.Empty, disabledRewardBtnStyle);
				GUI.color = originalColor;
			} else if (GUI.Button(m_rChallengeBtnRect, string.Empty, "RewardBtn")) {
				isGettingReward = true;
				_SwitchScrollMenu();
				// On success only the first positive amount of gem, honor or silver is granted and
				// announced, and the player is saved. gotReward is set even if the tier slot is
				// null, and isGettingReward is cleared whatever the result.
				K1DBRequest.ReceivePvpReward(delegate(bool result) {
					if (result) {
						// update wallet here.
						PvpReward r = rewardList[matchedReward];
						string popMsg = string.Empty;
						if (r != null) {
							if (r.gem > 0) {
								mainPC.AddDiamond (r.gem);
								popMsg = CUIPrompt.GetHTML (4112).Replace ("%DIAMOND", r.gem.ToString ());
							} else if (r.honor > 0) {
								mainPC.AddFriendPoint (r.honor);
								popMsg = CUIPrompt.GetHTML (4111).Replace ("%HONOR", r.honor.ToString ());
							} else if (r.silver > 0) {
								mainPC.AddGameMoney (r.silver);
								popMsg = CUIPrompt.GetHTML (4110).Replace ("%SILVER", r.silver.ToString ());
							}
							if (popMsg != string.Empty) {
								mainPC.SaveData ();
								CUIPrompt.Popup (popMsg);
							}
						}
						mainPlayerEntry.gotReward = true;
					}
					isGettingReward = false;
				});
			}
		} else if (!m_mapPlayerList[listIndex].ContainsKey(m_sPvpEnemyID)) {
			// The challenge button stays grayed until the target is an entry of the list currently
			// shown.
			Color originalColor = GUI.color;
			GUI.color = Color.gray;
			GUI.Box(m_rChallengeBtnRect, string.Empty, disabledChallengeBtnStyle);
			GUI.color = originalColor;
		} else if (GUI.Button(m_rChallengeBtnRect, string.Empty, "ChallengeBtn")) {

			// Runs after the last confirmation. A free match is used while remainingFree is above
			// 0; otherwise 50 is taken through mainPC.ExpendMoney and saved, and a failed charge
			// shows message 100001 and stops.
			System.Action<bool> goFighting = delegate(bool result) {
				if (!result) {
					return;
				}
				// If it is a free match, we do not need to check player's diamond.
				bool isAMatch = mainPlayerEntry.remainingFree > 0;
				if (!isAMatch) {
					if (isAMatch = mainPC.ExpendMoney(50)) {
						mainPC.SaveData ();
					} else {
						CUISystemMsg.Popup (100001);
					}
				}
				// Starting a match records the challenge, sets the pvp flag, stores level 10003
				// and loads ZenFighting through LoadingPage.
				if (isAMatch) {
					K1DBRequest.UpdatePvpChallenge ();
					MainController.pvp = true;
					MPlayerPrefab.SetInt("Selected_Level", 10003);
					
					MPlayerPrefab.SetString("NextLoadingPage", "ZenFighting");
					CommonData.LoadScene("LoadingPage");
				}
			};

			// First confirmation; with no free matches left, a second dialog showing the same 10
			// and 50 as text comes before goFighting runs.
			CUICheckDialog.Popup(CommonData.UIContent(30001), string.Empty, CommonData.UIContent(4101), CommonData.UIContent(4102), delegate(bool result) {
				if (!result) {
					return;
				}
				if (mainPlayerEntry.remainingFree > 0) {
					goFighting(true);
				} else {
					string content = CommonData.UIContent(100008).Replace ("%MAXFREE", "10").Replace ("%DIAMOND", "50");
					CUICheckDialog.Popup(string.Empty, content, CommonData.UIContent(4101), CommonData.UIContent(4102), goFighting);
				}
			});
			CUICheckDialog.SetButtonPosType(CUICheckDialog.ButtonPosType.LeftRightSidedButtons);
			// Extra dialog drawing: five rows, starting at the target and following its list in
			// entryIndex order, labeled #5 down to #1. When the list runs out the target is
			// repeated; for entryIndex 7 in a list of 9, the rows show entries 7, 8, then 7 three
			// times. This matches the order OnPlayerScrollMenuGUI saves to prefs slots 5 to 1.
			CUICheckDialog.onGuiCallback = delegate() {
				CUICommon.DrawMask(new Rect(12, 0, 665, 250), 0.5f);
				CPvpEntry entry = GetPvpEntry(m_sPvpEnemyID);
				for (int i = 0; i < 5; ++i) {
					CPvpEntry playerEntry = null;
					if (entry.entryIndex + i < m_mapPlayerList[entry.listIndex].Count) {
						m_mapPlayerList[entry.listIndex].TryGetValue(m_mapPlayerIdxToID[entry.listIndex][entry.entryIndex + i], out playerEntry);
					}
					playerEntry = playerEntry ?? entry;
					GUI.BeginGroup(new Rect(10, i * 45 + 7, 640, 45));
					GUISkin originalSkin = GUI.skin;
					GUI.skin = m_Skin;
					CUICommon.DrawLabel (new Rect(40, 15, 100, 32), string.Format("#{0}", 5 - i), yellowTextStyle);
					CUICommon.DrawTexture(GetHeadTexture(playerEntry.sHeadTexture), new Vector2(100, 5), 0.26470588235294117647058823529412f);
					CUICommon.DrawLabelWithDynamicFont(new Rect(160, 15, 256, 32), playerEntry.m_sName, 20);
					CUICommon.DrawLabel (new Rect(430, 15, 440, 96), string.Format("Lv. {0}", playerEntry.m_iLevel), greenTextStyle);
					CUICommon.DrawTexture(pvpKillIcon, new Vector2(525, 15), 0.75f);
					CUICommon.DrawLabel (new Rect(560, 15, 300, 40), "x " + string.Format("{0:N0}", playerEntry.killCount));
					if (i == 0){
						CUICommon.DrawTexture(m_tPlayerTargeted, new Vector2(75, 0), 0.65f);
					}
					GUI.skin = originalSkin; 
					GUI.EndGroup();
				}
			};
		}


		


		// Title above the own entry, then the free-match count under it, shifted 60 to the right.
		Rect rDescription = new Rect(m_rActivePlayerRect);
		rDescription.y -= 30;
		CUICommon.DrawLabel(rDescription, CommonData.UIContent(30001), "Title");

		rDescription.x += 60;
		rDescription.y += 30 + m_rPlayerEntryBtnRect.height;
		string freeCountText = CommonData.UIContent(100006).Replace("%FREE", mainPlayerEntry != null ? mainPlayerEntry.remainingFree.ToString() : string.Empty);
		CUICommon.DrawLabel(rDescription, freeCountText, yellowTextStyle);

		CUICommon.DrawTexture(m_tShadowTexture, m_vShadowTexturePos);
		CUICommon.DrawTexture(m_tForegroundTexture, Vector2.zero);

		// One page mark per row for 2 to 10 rows, and none for a single row or an empty list.
		int indicatorCount = m_uiPlayerScrollMenu.m_iRowCount;
		if (indicatorCount > 10) {
			indicatorCount = 10;
		}
		if (indicatorCount <= 1) {
			indicatorCount = 0;
		}
		Vector2 indicatorPosition = m_vIndicatorTexturesPos;
		
		// draw up border
		CUICommon.DrawTexture(m_tIndicatorTextures[2], indicatorPosition);
		
		// draw selected indicator
		for (int i = 0; i < indicatorCount; i++) {
			indicatorPosition = m_vIndicatorTexturesPos;
			indicatorPosition.y += i * m_tIndicatorTextures[0].height + m_tIndicatorTextures[2].height;
			// Maps the current row onto a mark; with 6 rows, row 4 gives 6 * 4 / 6 = 4.
			int selectedIndex = (indicatorCount * m_uiPlayerScrollMenu.iRowIdx) / m_uiPlayerScrollMenu.m_iRowCount;
			CUICommon.DrawTexture(i == selectedIndex ? m_tIndicatorTextures[1] : m_tIndicatorTextures[0], indicatorPosition);
			
		}
		// draw bottom border
		indicatorPosition.y += m_tIndicatorTextures[0].height;
		// After the loop indicatorPosition holds the last mark, so the bottom border sits one mark
		// height below it; with no marks it lands one mark height below the top border's position.
		CUICommon.DrawTexture(m_tIndicatorTextures[3], indicatorPosition);
	}
	
	/// <summary>
	/// Per-cell callback of the type menu. A tap switches type only when the menu was not being
	/// dragged and the column differs from the current type; column 0 leaves listIndex unchanged.
	/// </summary>
	private void OnTypeScrollMenuGUI (int iColIdx,int iRowIdx) {		
        if (m_Skin != null) {
            GUI.skin = m_Skin;
        }
			
		CUICommon.DrawTexture((iColIdx==m_iCurrentType)?m_tSelectedTypeMenuItems[iColIdx]:m_tTypeMenuItems[iColIdx]);

		if (GUI.Button(m_rTypeBtnRect, string.Empty)
		    && !m_uiTypeScrollMenu.bDragged
		    && m_iCurrentType != iColIdx) {
			m_iCurrentType = iColIdx;
			if (m_iCurrentType > 0) {
				listIndex = m_iCurrentType - 1;
			}
			_SwitchScrollMenu();
		}
	}

	/// <summary>
	/// Rebuilds the player menu for the current type: ten fixed rows for rewards, or up to maxEntry
	/// rows from the list. It first goes to row 0, then to the matched tier row, or to the target's
	/// row when that row is among those shown.
	/// </summary>
	private void _SwitchScrollMenu() {
		if (m_iCurrentType == 0) {
			m_uiPlayerScrollMenu.m_iRowCount = 10;
			m_uiPlayerScrollMenu.Initialize();
			m_uiPlayerScrollMenu.GotoRow(0, float.MaxValue);
			if (matchedReward >= 0 && matchedReward < 10) {
				m_uiPlayerScrollMenu.GotoRow(matchedReward, 2000);
			}
		} else {
			m_uiPlayerScrollMenu.m_iRowCount = System.Math.Min(maxEntry, m_mapPlayerList[listIndex].Count);
			m_uiPlayerScrollMenu.Initialize();
			m_uiPlayerScrollMenu.GotoRow(0, float.MaxValue);
			if (m_mapPlayerList[listIndex].ContainsKey(m_sPvpEnemyID) && m_mapPlayerList[listIndex][m_sPvpEnemyID].entryIndex < maxEntry) {
				m_uiPlayerScrollMenu.GotoRow(m_mapPlayerList[listIndex][m_sPvpEnemyID].entryIndex, 2000);
			}
		}
	}

	/// <summary>
	/// Per-row callback of the player menu; nothing is drawn until isDataLoaded.
	/// </summary>
	private void OnPlayerScrollMenuGUI (int iColIdx,int iRowIdx) {
		if (!isDataLoaded) {
			return;
		}
        if (m_Skin != null) {
            GUI.skin = m_Skin;
        }
		
		// Chains are drawn under every row except the last.
		if (iRowIdx < m_uiPlayerScrollMenu.m_iRowCount - 1) {
			CUICommon.DrawTexture(m_tChainsTexture, m_vChainsTexturePos);
		}
		
		// Row n shows reward tier n with its icon, plus only the first money type that has a
		// positive amount.
		if (m_iCurrentType == 0) {
			CUICommon.DrawTexture(m_tPlayerEntry);
			if (iRowIdx < rewardIcon.Length && rewardIcon[iRowIdx] != null) {
				CUICommon.DrawTexture (rewardIcon[iRowIdx], rewardIconPosition, rewardIconScale);
				CUICommon.DrawTexture (rewardIconMask, rewardIconPosition, rewardIconMaskScale);
			}
			PvpReward r = rewardList[iRowIdx];
			if (r != null) {
				CUICommon.DrawLabelWithDynamicFont(m_rPlayerNameRect, r.name, "Name");
				for (int i = 0; i < r.money.Length; i++) {
					if (r.money[i] > 0) {
						CUICommon.DrawTexture (moneyIcon[i], rewardMoneyPosition);
						CUICommon.DrawLabel (rewardMoneyRect, " x " + string.Format("{0:N0}", r.money[i]));
						break;
					}
				}
			}
			if (matchedReward == iRowIdx) {
				CUICommon.DrawTexture(m_tPlayerSelected, m_vPvpEnemyPos);
			}
		} else {
			// Rows past the ID map are left blank.
			if (iRowIdx >= m_mapPlayerIdxToID[listIndex].Count) {
				return;
			}
			
			string sPlayerID = m_mapPlayerIdxToID[listIndex][iRowIdx];
			_DrawPlayerEntry(sPlayerID);
			if (m_sSelectedPlayerID == sPlayerID) {
				CUICommon.DrawTexture(m_tPlayerSelected, m_vPvpEnemyPos);
			} 
			if (m_sPvpEnemyID == sPlayerID) {
				CUICommon.DrawTexture(m_tPlayerTargeted);
			}
			
			// A tap that is not a drag previews the row. Choosing a new target also saves five
			// entries to prefs slots 5 down to 1: the tapped row, then the rows after it, with the
			// tapped entry filling the remaining slots once the list ends.
			if (GUI.Button(m_rPlayerEntryBtnRect, string.Empty)
			    && !m_uiPlayerScrollMenu.bDragged) {
				m_sSelectedPlayerID = sPlayerID;
				_ShowCharacter(m_sSelectedPlayerID);
				PlaySound.PlayGlobalSound("ui_click_01");
				if (m_sPvpEnemyID != m_sSelectedPlayerID) {
					m_sPvpEnemyID = m_sSelectedPlayerID;
					for (int i = 5; i > 0; --i) {
						if (iRowIdx < m_mapPlayerIdxToID[listIndex].Count && m_mapPlayerList[listIndex].ContainsKey(m_mapPlayerIdxToID[listIndex][iRowIdx])) {
							m_mapPlayerList[listIndex][m_mapPlayerIdxToID[listIndex][iRowIdx++]].SaveToPlayerPrefs(i);
						} else {
							m_mapPlayerList[listIndex][sPlayerID].SaveToPlayerPrefs(i);
						}
					}
					CPvpEntry target = GetPvpEntry (m_sPvpEnemyID);
					if (target != null) {
						targetOnslaught = target.onslaught;
						targetWave = target.wave;
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches the current list first, then both lists; returns null for unknown IDs, including
	/// the empty string used for none.
	/// </summary>
	private CPvpEntry GetPvpEntry(string uid) {
		if (m_mapPlayerList [listIndex].ContainsKey (uid)) {
			return m_mapPlayerList [listIndex] [uid];
		}
		foreach (Dictionary<string, CPvpEntry> entryMap in m_mapPlayerList) {
			if (entryMap.ContainsKey (uid)) {
				return entryMap[uid];
			}
		}
		return null;
	}

	/// <summary>
	/// An ID with no entry is drawn as a grayed, empty entry frame.
	/// </summary>
	private void _DrawPlayerEntry(string sPlayerID) {
		CPvpEntry entry = GetPvpEntry (sPlayerID);
		if (entry == null) {
			Color originalColor = GUI.color;
			GUI.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			CUICommon.DrawTexture(m_tPlayerEntry);
			GUI.color = originalColor;
		} else {
			_DrawPlayerEntry (entry);
		}
	}

	/// <summary>
	/// Before data loads, only the frame, head and name are drawn. List 1 entries also show their
	/// rank beside the picture. The own entry shows its past kill count and daily rank in the
	/// reward tab, and otherwise its kill count and current rank, each with the percent from
	/// FetchData; other entries show their level.
	/// </summary>
	private void _DrawPlayerEntry (CPvpEntry entry) {
		CUICommon.DrawTexture(m_tPlayerEntry);
		CUICommon.DrawTexture(GetHeadTexture(entry.sHeadTexture), m_vPlayerPicturePos, playerPictureScale);
		CUICommon.DrawLabelWithDynamicFont(m_rPlayerNameRect, entry.m_sName, "Name");
		if (!isDataLoaded) {
			return;
		}
		if (entry.listIndex == 1) {
			CUICommon.DrawLabel(new Rect(m_vPlayerPicturePos.x - 10, m_vPlayerPicturePos.y + 5, 40, 40), entry.rank.ToString());
		}
		CUICommon.DrawTexture(pvpKillIcon, pvpKillIconPosition, 0.75f);
		if (entry == mainPlayerEntry && m_iCurrentType == 0) {
			CUICommon.DrawLabel (killCountRect, "x " + string.Format("{0:N0}", entry.pastKillCount));
		} else {
			CUICommon.DrawLabel (killCountRect, "x " + string.Format("{0:N0}", entry.killCount));
		}
		if (entry == mainPlayerEntry) {
			Rect rankRect = new Rect(m_rPlayerLevelRect);
			if (m_iCurrentType == 0) {
				CUICommon.DrawLabel(rankRect, string.Format("{0} {1:N0} ({2}%)", CommonData.UIContent(30003), entry.daily_rank, dailyRankPercent), "Level");
			} else {
				CUICommon.DrawLabel(rankRect, string.Format("{0} {1:N0} ({2}%)", CommonData.UIContent(30004), entry.rank, currentRankPercent), "Level");
			}
		} else {
			CUICommon.DrawLabel(m_rPlayerLevelRect, string.Format("Lv.{0}", entry.m_iLevel), "Level");
		}
	}

	/// <summary>
	/// Every call through this overload clears isMainPcSelected; with no entry, both viewers are
	/// disabled.
	/// </summary>
	private void _ShowCharacter(string sPlayerID) {
		isMainPcSelected = false;
		CPvpEntry playerEntry = GetPvpEntry (sPlayerID);
		if (playerEntry == null) {
			m_pViewer.gameObject.GetComponent<MPlayerViewer>().enabled = false;
			m_pSFXViewer.gameObject.GetComponent<MPlayerViewer>().enabled = false;
			return;
		}
		_ShowCharacter (playerEntry.m_iEquipID);
	}

	/// <summary>
	/// The array is cloned, so CheckEquipID and later changes to m_PC do not alter the source
	/// entry's or mainPC's equipment array.
	/// </summary>
	private void _ShowCharacter(int[] equips) {
		m_PC.m_iEquipID = (int[])equips.Clone ();
		m_PC.CheckEquipID();
		m_PC.ReLoadAvatar();
		m_pViewer.gameObject.GetComponent<MPlayerViewer>().enabled = true;
		m_pSFXViewer.gameObject.GetComponent<MPlayerViewer>().enabled  = true;
	}
}
