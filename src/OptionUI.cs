/*
 * Runs the options screen: a scroll menu of localized settings rows plus debug-only rows, an About
 * panel, a home button and a backup and restore flow. Awake finds the two CUIScrollMenu components
 * by name and hooks their per-row draw callbacks, Start sizes the option menu and applies
 * operator-specific layout, and Update locks the menu unless profiling is active. OnGUI draws the
 * fixed controls each frame, while the scroll menus call back into OnGUI_OptionMenu and
 * OnGUI_AboutContent. Backup is a chain of dialog callbacks that each receive the pressed button's
 * result. m_bIsUIAboutDisplayed gates both row callbacks, and m_sKeylist carries fetched backup
 * data from _LoadDataResponse to _OnClickLoadSuccess.
 */
using UnityEngine;
using System.Collections;
using System;
using MiniJSON;

public class OptionUI : MonoBehaviour
{
	public GUISkin m_Skin;
	public int m_iGUIDepth = 0;
	
	/// <summary>
	/// Root folder for the foreground texture, and the path passed to
	/// AutoReplaceAllFontsAndTextures whenever fonts and textures are reloaded.
	/// </summary>
	private static string m_sDefaultPath = @"ScenePageData/OptionPage/ENG/";
	
	/// <summary>
	/// Also the key OnGUI passes to WidthOrg and HeightOrg, so the foreground is drawn at the size
	/// recorded for this path.
	/// </summary>
	private string m_sForeground = m_sDefaultPath + "k07_p35_2";
	private Texture m_tForeground = null;
	private Texture2D m_tLogo = null;
	public Texture2D m_tRightArrow = null;
	public Texture2D m_tLeftArrow = null;
	
	/// <summary>
	/// Given in the coordinate space that CUICommon.GUIMatrix scales, because OnGUI sets that
	/// matrix before drawing.
	/// </summary>
	private Rect m_rHome = new Rect(850, 104, 104, 102);
	
	/// <summary>
	/// Values are the option menu's row indices. The first five rows take labels from m_iStrIDs,
	/// and the rest map to m_sDebugStrings at iRowIdx minus 5; for example, row 7 (MONEY_RESET)
	/// gives m_sDebugStrings[2], "Money Reset".
	/// </summary>
	private enum OPTION_INDEX
	{
		LANGUAGE=0,
		SOUND,
		MUSIC,
		BACKUP,
		ABOUT,
		NORMAL_RESET,
		SUPER_RESET,
		MONEY_RESET,
		EVENTS_RESET,
		DYNA_FONT_TEST,
		HAPPY_PLAY,
	}
	
	/// <summary>
	/// One UI content ID per localized row, in enum order. The Sound and Music rows also read the
	/// ID one above their own as the label for their disabled state.
	/// </summary>
	private int[] m_iStrIDs = {
		12001,
		12002,
		12004,
		12030,
		12006,
	};
	
	private string[] m_sDebugStrings = {
		"Normal Reset",
		"Super Reset",
		"Money Reset",
		"Events Reset",
		"DynaFontTest",
		"Happy Play",
	};
	
	private CUIScrollMenu m_uiOptionMenu = null;
	private CUIScrollMenu m_uiAboutContent = null;
	/// <summary>
	/// Cleared on every language change so the About row height is measured again for the new text.
	/// </summary>
	private bool m_bIsUIAboutInitialized = false;
	/// <summary>
	/// Set by the About row and cleared by tapping the About frame. While it is true, option rows
	/// draw nothing and the About text is drawn.
	/// </summary>
	private bool m_bIsUIAboutDisplayed = false;
	
	/// <summary>
	/// Stays null until the DYNA_FONT_TEST row is pressed; after that, OnGUI draws it every frame.
	/// </summary>
	private Texture m_tDynamicFontTest = null;
	public Rect m_rRecord;
	
	/// <summary>
	/// Holds the raw key list from the last load response until the user confirms or cancels the
	/// restore.
	/// </summary>
	private string m_sKeylist = string.Empty;
	
	public Rect m_rJoystickSettingIcon;
	private bool m_bIsUIJoystickDisplayed = false;
	#region Unity interface
	/// <summary>
	/// Debug rows are shown and the option menu is unlocked only while the MProfile daemon created
	/// in Awake reports active.
	/// </summary>
	private bool bDebugMode
	{
		get
		{
			return MProfile.IsActive;
		}
	}
	
	void OnDestroy()
	{
		MRelease.ClearAllObjectPoint(this);
	}
	
	void Awake()
	{
		// The loop has no body, so Awake goes no further until the flag turns true.
		while( !CommonData.ReadyToUse ){}
		
		MPlayerPrefab.CheckInit();
		
		// Both menus must be found under these names, because the lines below dereference both
		// fields without a check.
		foreach(CUIScrollMenu menu in GetComponents(typeof(CUIScrollMenu)))
		{
			if( menu.m_sName == "Options" )
				m_uiOptionMenu = menu;
			else if( menu.m_sName == "About" )
				m_uiAboutContent = menu;
		}
		
		m_uiOptionMenu.m_fnOnGUI = OnGUI_OptionMenu;
		m_uiAboutContent.m_fnOnGUI = OnGUI_AboutContent;
		m_uiAboutContent.bNoPeposition = true;
		m_uiAboutContent.bAlwaysDraggableY = true;		// 讓 CUIScrollMenu 在 About 內容不需滿列仍可捲動
		
		m_tForeground = Resources.Load(m_sForeground) as Texture;
		
		CDaemon<MProfile>.Create();
	}
	
	void Start()
	{
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
		{
			TStoreIAP.Instance.InitActivity();
		}
		
		CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
		
		// 5 localized plus 6 debug rows gives 11. Debug rows are always counted, but
		// OnGUI_OptionMenu draws nothing for them outside debug mode.
		m_uiOptionMenu.m_iRowCount = m_iStrIDs.Length + m_sDebugStrings.Length;
		m_uiOptionMenu.Initialize();
		
		// Needs a scene object named "Background" that carries a guiTexture.
		CUICommon.Scale(GameObject.Find("Background").guiTexture);
		
		// Only the EU operator loads the logo. OnGUI reads m_tLogo under the same operator check,
		// and the About frame is moved down to y 300 with height 300, below the logo drawn at y
		// 150.
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
		{
			m_tLogo = Resources.Load("ScenePageData/OptionPage/thumbr-full-logo-iPad2-transp_white") as Texture2D;
			// Adjusts the About menus found on the "Main Script" object, not only those on this
			// component's object.
			GameObject objOptionUI = GameObject.Find ("Main Script");
			Component[] uiScrollMenus = objOptionUI.GetComponents (typeof(CUIScrollMenu));
			foreach (CUIScrollMenu uiScrollMenu in uiScrollMenus)
			{
				if (uiScrollMenu.m_sName == "About") {
					uiScrollMenu.m_rFrameRect.y = 300;
					uiScrollMenu.m_rFrameRect.height = 300;
				}
			}
		}
		
		if( CommonData.UseTapjoy )
		{
			ITapjoyAD.HideAD();
		}
		
		// 紀錄前一頁
		if( CommonData.UseMADS == true )
		{
			MPlayerPrefab.SetString("FromPage", "OptionPage");
		}
		
		if( CommonData.UseJoystick )
		{
			CDaemon<CGamePadController>.Instance.Init();
		}
	}
	
	void Update()
	{
		// Acts only when the lock state differs from the debug flag. Jumping back to row 0 keeps
		// the view off rows that have just become hidden.
		if( m_uiOptionMenu.bLocked != !bDebugMode )
		{
			m_uiOptionMenu.bLocked = !bDebugMode;
			m_uiOptionMenu.GotoRow(0);
		}	
	}
	
	void OnGUI()
	{
		GUI.matrix = CUICommon.GUIMatrix;
		GUI.depth = m_iGUIDepth;
		
		if(m_Skin) GUI.skin = m_Skin;
		
		CUICommon.DrawTexture(m_tForeground, 0, 0, Texture2DExt.WidthOrg(m_sForeground), Texture2DExt.HeightOrg(m_sForeground));
		
		if( m_bIsUIAboutDisplayed && CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
		{
			// Depth is raised to int.MinValue just for the logo and restored afterwards, so the
			// controls below use m_iGUIDepth again.
			int depth = GUI.depth;
			GUI.depth = int.MinValue;
			// The logo is scaled to 26% of its width and 30% of its height. A 1000x400 texture
			// gives 260x120, centred horizontally as (BaseX minus 260) / 2; with a BaseX of 1024
			// that is x 382.
			int width = (int)(m_tLogo.width*0.26f);
			int height = (int)(m_tLogo.height*0.3f);
			Rect rlogo = new Rect((CUICommon.BaseX-width)/2, 150, width, height);
			GUI.DrawTexture(rlogo, m_tLogo);
			// An invisible button over the same rect makes the logo clickable.
			if( GUI.Button(rlogo, "", GUIStyle.none) )
			{
				EUAdPlayer.Instance.ButtonRegister();
			}
			GUI.depth = depth;
		}
		
		// The gamepad Start press counts only when joystick support is on. Both inputs route
		// through LoadingPage, with MainPage stored as the page to load next.
		if( GUI.Button(m_rHome, "", "Home") ||
			(CommonData.UseJoystick && CDaemon<CGamePadController>.Instance.StartPress()) )
		{
			MPlayerPrefab.Save();
			MPlayerPrefab.SetString("NextLoadingPage", "MainPage");
			CommonData.LoadScene("LoadingPage");
		}
		
		// A tap anywhere in the About frame closes it, unless the scroll menu reports the gesture
		// as a drag. Closing it also runs the ad overlay check.
		if( m_bIsUIAboutDisplayed &&
		    !m_uiAboutContent.bDragged &&
		    GUI.Button(m_uiAboutContent.m_rFrameRect, string.Empty, GUIStyle.none) )
		{
			m_bIsUIAboutDisplayed = false;
			_MadsOptionPageAD();
		}
		
		if( m_tDynamicFontTest != null )
		{
			CUICommon.DrawFontTexture(m_tDynamicFontTest, (CUICommon.BaseX-m_tDynamicFontTest.width)/2, (CUICommon.BaseY-m_tDynamicFontTest.height)/2);
			CUICommon.DrawLabelWithDynamicFont(new Rect(100, 100, 256, 256), CommonData.UIContent(12001), 30);
		}
		
		if( CommonData.UseBackupData )
		{
			// Closes any open check dialog first so that the record summary is the only dialog
			// shown.
			if( GUI.Button(m_rRecord, "", "Record") )
			{
				if( CUICheckDialog.IsVisible() )
				{
					CUICheckDialog.Close();
				}
				_PopRecordInfo();
			}
		}
	}
	
	/// <summary>
	/// Called by the option menu for each row. It draws one row's label button and runs that row's
	/// action when clicked. Row 3 is skipped without backup support, and rows 5 and up are skipped
	/// outside debug mode.
	/// </summary>
	private void OnGUI_OptionMenu(int iColIdx, int iRowIdx)
	{
		if( m_bIsUIAboutDisplayed ) return;	// 修正按下About直接顯示兩個Dialog，點按下又會進下面的地方。
		if( iRowIdx == 3 && !CommonData.UseBackupData ) return;
		if( iRowIdx >= m_iStrIDs.Length && !bDebugMode ) return;
		
		if(m_Skin) GUI.skin = m_Skin;
		
		GUI.matrix = CUICommon.GUIMatrix;
		
		Rect rItem = new Rect(0, 0, m_uiOptionMenu.m_fGridWidth, m_uiOptionMenu.m_fGridHeight);
		
		// Row 2 takes UIContent(m_iStrIDs[2]) = UIContent(12004), and row 9 takes
		// m_sDebugStrings[4], "DynaFontTest".
		string str = (iRowIdx < m_iStrIDs.Length) ? CommonData.UIContent(m_iStrIDs[iRowIdx]) : m_sDebugStrings[iRowIdx-m_iStrIDs.Length];
		// In EU builds the language row gets two arrow buttons. The left one passes true and the
		// right one false to SetNextLanguage; each reloads fonts and textures and marks About for
		// measuring again.
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU && iRowIdx == 0 )
		{
			if( GUI.Button(new Rect(rItem.x + 80, rItem.y + 15, m_tLeftArrow.width + 20, m_tLeftArrow.height + 20), "", "LanguageLeftArrow") )
			{
				MutiLanguage.SetNextLanguage(true);
				CUICommon.ClearFonts();
				CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
				m_bIsUIAboutInitialized = false;
			}
			if( GUI.Button(new Rect(rItem.x + rItem.width-118, rItem.y + 15, m_tLeftArrow.width + 20, m_tLeftArrow.height + 20), "", "LanguageRightArrow") )
			{
				MutiLanguage.SetNextLanguage(false);
				CUICommon.ClearFonts();
				CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
				m_bIsUIAboutInitialized = false;
			}
		}
		
		// Swaps to the disabled-state label; for example, with sound off, row 1 reads
		// UIContent(12002 + 1) = UIContent(12003).
		if((iRowIdx == (int)OPTION_INDEX.SOUND && !PlaySound.IsSoundEnabled) ||
		(iRowIdx == (int)OPTION_INDEX.MUSIC && !PlaySound.IsMusicEnabled) )
		{
			str = CommonData.UIContent(m_iStrIDs[iRowIdx] + 1);
		}
		
		// The shadow label is drawn first with the same rect, so the button text sits on top of
		// it.
		GUI.Label(rItem, str, "OptionBtnShadow");
		if(GUI.Button(rItem, str, "OptionBtn"))
		{
			switch((OPTION_INDEX)iRowIdx)
			{
				case OPTION_INDEX.LANGUAGE:
					// A tap on the row itself does the same as the right arrow.
					MutiLanguage.SetNextLanguage(false);
					CUICommon.ClearFonts();
					CUICommon.AutoReplaceAllFontsAndTextures(this, m_sDefaultPath);
					m_bIsUIAboutInitialized = false;
					break;
				case OPTION_INDEX.SOUND:
					PlaySound.EnableSound(!PlaySound.IsSoundEnabled);
					break;
				case OPTION_INDEX.MUSIC:
					PlaySound.EnableMusic(!PlaySound.IsMusicEnabled);
					// Title music is restarted only when the toggle has just turned music on.
					if(PlaySound.IsMusicEnabled)
					{
						PlaySound.PlayTitleMusic();
					}
					break;
				case OPTION_INDEX.BACKUP:
					// Passing 0, which is not 1, takes the server backup path rather than the
					// iCloud one.
					_OnClickSelectSaveFunction(0);
					break;
				case OPTION_INDEX.ABOUT:
					m_bIsUIAboutDisplayed = true;
					break;
				// Clears all prefs, then rebuilds the level table from the "player_level"
				// resource. SUPER_RESET does the same and also seeds test values, while
				// MONEY_RESET seeds values but does not reload the table.
				case OPTION_INDEX.NORMAL_RESET:
					MPlayerPrefab.DeleteAll();
					CommonData.m_pPlayerLevelTable.m_mapEntry.Clear();
					CommonData.m_pPlayerLevelTable.ParseText(((TextAsset)Resources.Load("player_level")).text);
					ServerInterface.MessageBox("Debug Mode", "Normal Reset !!!");
					break;
				case OPTION_INDEX.SUPER_RESET:
					MPlayerPrefab.DeleteAll();
					MPlayerPrefab.SetInt("TestPCType", 1);
					MPlayerPrefab.SetInt("Level_1_Onslaught", 10);
					MPlayerPrefab.SetInt("Level_1_Wave", 60);
					CommonData.m_pPlayerLevelTable.m_mapEntry.Clear();
					CommonData.m_pPlayerLevelTable.ParseText(((TextAsset)Resources.Load("player_level")).text);
					ServerInterface.MessageBox("Debug Mode", "Super Reset !!!");
					break;
				case OPTION_INDEX.MONEY_RESET:
					MPlayerPrefab.DeleteAll();
					MPlayerPrefab.SetInt("TestPCType", 2);
					MPlayerPrefab.SetInt("Level_1_Onslaught", 1);
					MPlayerPrefab.SetInt("Level_1_Wave", 1);
					ServerInterface.MessageBox("Debug Mode", "Money Reset !!!");
					break;
				case OPTION_INDEX.EVENTS_RESET:
					// Reassigns quests for the stored PC_Lv, using 1 when no level is saved.
					AchievementCheck.ReassignQuest(MPlayerPrefab.GetInt("PC_Lv", 1));
					ServerInterface.MessageBox("Debug Mode", "Events Reset !!!");
					break;
				case OPTION_INDEX.DYNA_FONT_TEST:
					m_tDynamicFontTest = CUICommon.GetDynamicFontTexture(CommonData.UIContent(12007), "Arial", 20, 256, 256);
					ServerInterface.MessageBox("Dynamic Font Test", CommonData.UIContent(12007));
					break;
				// Replaces the level table with the "player_level_happy" resource and leaves prefs
				// as they are.
				case OPTION_INDEX.HAPPY_PLAY:
					CommonData.m_pPlayerLevelTable.m_mapEntry.Clear();
					CommonData.m_pPlayerLevelTable.ParseText(((TextAsset)Resources.Load("player_level_happy")).text);
					ServerInterface.MessageBox("Debug Mode", "Use Happy Mode");
					break;
			}
		}
	}
	
	/// <summary>
	/// Draws the whole About text as a single row of the About menu, and only while the panel is
	/// open.
	/// </summary>
	private void OnGUI_AboutContent(int iColIdx, int iRowIdx)
	{
		if( !m_bIsUIAboutDisplayed ) return;

		// The text is the version info, a blank line, and then UI text 12007 for every operator
		// except WO.
		string str = CommonData.VersionInfo + "\n\n";

		// Load needed UI words
		if (CommonData.Operator != CommonData.OPERATOR.OPERATOR_WO) {
			str+= CommonData.UIContent (12007);
		}
		
		GUIStyle gsSupportLattersStyle = m_Skin.FindStyle("About");
		if (gsSupportLattersStyle == null)
			gsSupportLattersStyle = GUIStyle.none;

		// The row height is measured from the text and style only once, on a Repaint event, and
		// the menu is re-initialized with it. A language change clears the flag so the height is
		// measured again.
		if( !m_bIsUIAboutInitialized && Event.current.type == EventType.Repaint )
		{
			m_uiAboutContent.m_fGridHeight = gsSupportLattersStyle.CalcHeight(new GUIContent(str), m_uiAboutContent.m_fGridWidth);
			m_uiAboutContent.Initialize();

			m_bIsUIAboutInitialized = true;
		}

		Rect rItem = new Rect(0, 0, m_uiAboutContent.m_fGridWidth, m_uiAboutContent.m_fGridHeight);		
		CUICommon.DrawLabel(rItem, str, gsSupportLattersStyle);
	}
	
	// 處理選擇 PC / iCloud方案
	private void _OnClickSelectSaveFunction(int result)
	{
		// A result of 1 opens the iCloud choice dialog. Any other value, such as the Backup row's
		// 0, takes the server path, which needs both logins checked below.
		if( result == 1 ) // iCloud
		{
			CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12008].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12009].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12010].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12011].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12012].m_Text,
				_OnClickiCloudBtn);
		}
		else
		{
			// Without that login, EU builds start authorization through IGameCenter.Instance,
			// which must be an IGameCenterAndroid for the cast. Other builds show message 100015.
			// Either way nothing opens, and the user must tap again.
			if( !K1DBRequest.IsLoggedInGameCenter )
			{
				if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_EU )
				{
					IGameCenterAndroid OpenFeint = (IGameCenterAndroid)IGameCenter.Instance;
					OpenFeint.StartAuthorize();
				}
				else
				{
					CUISystemMsg.Popup(100015);
				}
				return;
			}
			
			// Starts a server login and shows a notice, so the backup dialog appears only on a
			// later tap once the login has finished.
			if( !K1DBRequest.IsLoggedInK1Server )
			{
				K1DBRequest.Login();
				CUISystemMsg.Popup(100012);
				return;
			}
			CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12030].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12031].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12032].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12033].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12034].m_Text,
				_OnClickServerBtn);
		}
	}
	
	// 處理iCloud's Save / Load
	private void _OnClickiCloudBtn(int result)
	{
		// Result 1 goes to the save confirmation and result 2 to the load confirmation. Any other
		// result does nothing.
		if( result == 1 ) // Save
		{
			CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12008].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12019].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12021].m_Text,
				null,
				CommonData.m_pUIContentTable.m_mapEntry[12022].m_Text,
				_OnClickiCloudCheckSave);
		}
		else if( result == 2 ) // Load
		{
			CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12008].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12020].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12021].m_Text,
				null,
				CommonData.m_pUIContentTable.m_mapEntry[12022].m_Text,
				_OnClickiCloudCheckLoad);
		}
	}
	
	// 再次確認Save to iCloud
	private void _OnClickiCloudCheckSave(int result)
	{
		if(result == 1)
		{
			// Prefs are saved first so that the key list sent to iCloud reflects the stored state.
			MPlayerPrefab.Save();
			string name = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
			ServerInterface.iCloudSaveGame(MPlayerPrefab.GetKeyList());
		}
	}
	
	// 再次確認Load from iCloud
	private void _OnClickiCloudCheckLoad(int result)
	{
		if(result == 1)
		{
			ServerInterface.iCloudLoadGame();
		}
	}
	
	// 處理Server's Save / Load
	private void _OnClickServerBtn(int result)
	{
		// Result 1 asks for save confirmation. Result 2 sends the load request for the current
		// player's ID and shows a waiting dialog that _LoadDataResponse closes.
		if( result == 1 ) // Save
		{
			CUIiCloudDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12030].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12041].m_Text,
				CommonData.m_pUIContentTable.m_mapEntry[12043].m_Text,
				null,
				CommonData.m_pUIContentTable.m_mapEntry[12044].m_Text,
				_OnClickCheckSave);
		}
		else if( result == 2 ) // Load
		{
			string name = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
			K1DBRequest.BackupLoadData(name, _LoadDataResponse);
			CUICheckDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12045].m_Text, CommonData.m_pUIContentTable.m_mapEntry[12046].m_Text, null, null, null);
		}
		else
		{
			// 在按下Cancel時檢查MADS的ID
			// Save/Load的時候暫時不會發Request，先不跳廣告，以免和檢查結果的Dialog衝訊
			_MadsOptionPageAD();
		}
	}
	
	/// <summary>
	/// On confirm, a missing player ID shows the failure message without sending a request.
	/// Otherwise the save request goes out with a waiting dialog that _SaveDataResponse closes.
	/// </summary>
	private void _OnClickCheckSave(int result)
	{
		if( result == 1 )
		{
			MPlayerPrefab.Save();
			string name = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
			if(name == string.Empty)
			{
				CUICheckDialog.Popup(null, CommonData.m_pUIContentTable.m_mapEntry[12036].m_Text, null, CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text, null);
			}
			else
			{
				K1DBRequest.BackupSaveData(name, MPlayerPrefab.GetKeyList(), _SaveDataResponse);
				CUICheckDialog.Popup(CommonData.m_pUIContentTable.m_mapEntry[12045].m_Text, CommonData.m_pUIContentTable.m_mapEntry[12046].m_Text, null, null, null);
			}
		}
		// The ad overlay runs only on cancel; a save sends a request whose dialogs it would clash with.
		else
			_MadsOptionPageAD();
	}
	
	/// <summary>
	/// Closes the waiting dialog, then checks the first returned row. Success needs both the server
	/// ID in field 0 and the key list in field 1 to match the local values. BackupTime is set
	/// whenever a row is fetched, even if they do not match.
	/// </summary>
	private void _SaveDataResponse(DBResultSet rs)
	{
		Debug.Log("_SaveDataResponse(), row = " + rs.RowCount() + " col = " + rs.ColumnCount());
		CUICheckDialog.Close ();
		if(rs.RowCount() == 0)
		{
			CUICheckDialog.Popup(null, CommonData.m_pUIContentTable.m_mapEntry[12036].m_Text, null, CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text, null);
			return;
		}
		if(rs.FetchRow())
		{
			string serverID = rs.GetFieldString(0);
			string keylist = rs.GetFieldString(1);
			MPlayerPrefab.SetString("BackupTime", System.DateTime.Now.ToString());
			if(serverID == MPlayerPrefab.GetStringUnique("CurrentPlayer") && keylist == MPlayerPrefab.GetKeyList())
			{
				CUICheckDialog.Popup(null, CommonData.m_pUIContentTable.m_mapEntry[12035].m_Text, null, CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text, null);
				// SaveReward_1 is set only while GotSaveReward_1 is absent, so later successful
				// saves do not set it again.
				if(!MPlayerPrefab.HasKeyUnique("GotSaveReward_1"))
				{
					MPlayerPrefab.SetIntUnique("SaveReward_1", 1);
				}
			}
			else
			{
				CUICheckDialog.Popup(null, CommonData.m_pUIContentTable.m_mapEntry[12037].m_Text, null, CommonData.m_pUIContentTable.m_mapEntry[12040].m_Text, null);
			}
		}
	}
	
	/// <summary>
	/// Closes the waiting dialog and keeps field 1 in m_sKeylist for _OnClickLoadSuccess. It also
	/// parses that field as a JSON list to preview it. An empty or unparseable list shows the
	/// no-data message.
	/// </summary>
	private void _LoadDataResponse(DBResultSet rs)
	{
		Debug.Log ("_LoadDataResponse(), row = " + rs.RowCount () + " col = " + rs.ColumnCount ());
		CUICheckDialog.Close ();
		if (rs.RowCount () == 0) {
			CUICheckDialog.Popup (null, CommonData.m_pUIContentTable.m_mapEntry [12039].m_Text, null, CommonData.m_pUIContentTable.m_mapEntry [12040].m_Text, null);
			return;
		}
		if (rs.FetchRow ()) {
			string serverID = rs.GetFieldString (0);
			m_sKeylist = rs.GetFieldString (1);
			string jpg_path = rs.GetFieldString (2);
			string text = CommonData.m_pUIContentTable.m_mapEntry [12042].m_Text + "\n\n";
			var backupEntries = Json.Deserialize (m_sKeylist) as System.Collections.Generic.List<object>;
			
			if (backupEntries == null || backupEntries.Count == 0) {
				CUICheckDialog.Popup (null, CommonData.m_pUIContentTable.m_mapEntry [12039].m_Text, null, CommonData.m_pUIContentTable.m_mapEntry [12040].m_Text, null);
				return;
			}
			// The cast throws if the first list entry is not a JSON object.
			System.Collections.Generic.IDictionary<string, object> firstSample = (System.Collections.Generic.IDictionary<string, object>)backupEntries[0];
			
			// Adds a level line from the first entry's PC_Lv, if that key exists. A value of 12
			// gives the message text, a blank line, "Lv: 12" and then field 2.
			foreach (string key in firstSample.Keys) {
				if (key == "PC_Lv") {
					text += "Lv: " + firstSample [key].ToString () + "\n";
					break;
				}
			}
			text += jpg_path;
			
			CUIiCloudDialog.Popup (CommonData.m_pUIContentTable.m_mapEntry [12030].m_Text,
				                  text,
				                  CommonData.m_pUIContentTable.m_mapEntry [12043].m_Text,
				                  null,
				                  CommonData.m_pUIContentTable.m_mapEntry [12044].m_Text,
				                  _OnClickLoadSuccess);
		}
	}
	
	/// <summary>
	/// Confirm restores from the kept key list. Cancel clears it and runs the ad overlay check.
	/// </summary>
	private void _OnClickLoadSuccess(int result)
	{
		if(result == 1)
		{
			MPlayerPrefab.LoadGameFromiCloud(m_sKeylist);
		}
		else
		{
			m_sKeylist = string.Empty;
			_MadsOptionPageAD();
		}
	}
	
	/// <summary>
	/// Fills the template in UI text 20102 by replacing its placeholders with the stored account
	/// and character values.
	/// </summary>
	private void _PopRecordInfo()
	{
		string info;
		string name = MPlayerPrefab.GetStringUnique("CurrentPlayer", string.Empty);
		string nickname = MPlayerPrefab.GetStringUnique("CurrentPlayerName", string.Empty);
		int iLevel = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[(int)CCharacterAttr.ATTR.ATTR_LEVEL], 0);
		int iSilver = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[(int)CCharacterAttr.ATTR.ATTR_MONEY], 0);
		int iHonor = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[(int)CCharacterAttr.ATTR.ATTR_HONOR], 0);
		int iDiamond = MPlayerPrefab.GetInt("PC_" + CCharacterAttr.m_AttrString[(int)CCharacterAttr.ATTR.ATTR_GOLD], 0);
		// Shows text 20104 until a save response has stored a BackupTime.
		string backupTime = MPlayerPrefab.GetString("BackupTime", CommonData.UIContent(20104));
		
		info = CommonData.UIContent(20102);
		// Without a nickname, the account shows text 20108 when there is also no player ID, and
		// 20107 when there is one.
		if(nickname == string.Empty)
		{
			if(name == string.Empty)
			{
				nickname = CommonData.UIContent(20108);
			}
			else
			{
				nickname = CommonData.UIContent(20107);
			}
		}
		info = info.Replace("%ACCOUNT", nickname);
		info = info.Replace("%LEVEL", iLevel.ToString());
		// N0 adds group separators without decimals; 1234567 becomes "1,234,567" under a culture
		// that groups with commas.
		info = info.Replace("%SILVER", iSilver.ToString("N0"));
		info = info.Replace("%HONOR", iHonor.ToString("N0"));
		info = info.Replace("%DIAMOND", iDiamond.ToString("N0"));
		info = info.Replace("%TIME", backupTime);
		
		CUIiCloudDialog.Popup(CommonData.UIContent(20100),
		                      info,
		                      CommonData.UIContent(12043),
		                      null,
		                      CommonData.UIContent(12044),
		                      _OnClickRecordInfo);
		CUIiCloudDialog.UseDynamicFont(true);
	}
	
	private void _OnClickRecordInfo(int result)
	{
		if(result == 1)
		{
			// Confirming the record summary enters the same server backup path as the Backup row.
			_OnClickSelectSaveFunction(0);
		}
	}
	
	// MADS@OptionPage
	// Options -> Exit
	private void _MadsOptionPageAD()
	{
		// Only plays when UseMADS is on. It is reached from closing About and from the cancel
		// branches of the server backup dialogs.
		if(CommonData.UseMADS)
		{
			Debug.Log("OptionUI=> From About to OptionPage, display ZONE_OPTIONPAGE_OVERLAY");
			EUAdPlayer.Instance.DisplayAdOverlay(EUAdPlayer.ADZONE.ZONE_OPTIONPAGE_OVERLAY);
		}
	}
	#endregion
	#region Custom routines
	#endregion
}
