/*
 * Sets up the arena page and draws its text. Awake creates the main player object, assigns scene
 * textures and fetches the arena intro; Start loads the player's data and binds it to the viewer
 * cameras and HUD found in the scene. For arena 2, when CommonData.Use_WO_Func is set, Start also
 * works out the free-attempt count with a daily reset, and OnGUI draws the arena name, intro and
 * that message.
 */
using UnityEngine;

public class ArenaPage : MonoBehaviour {

	public GUISkin m_Skin;
	public CMainPlayer m_PC;
	private MPlayerViewer	m_pViewer			= null;
	private MPlayerViewer	m_pSFXViewer		= null;

	public Rect m_vArenaNamePos = new Rect( 36, 105, 400, 35 );
	public Rect m_vArenaIntroPos = new Rect( 60, 150, 400, 100 );
	private Rect m_vBackButtonPos = new Rect( 860, 45, 100, 50 );

	public Texture m_tBackground;
	public Texture m_tStela;
	public Texture[] m_tArrow;
	
	private Rect m_rArenaNameRect;
	public int	   m_iArena			=	1;
	
	private Rect m_vArenaFreeTimes = new Rect( 60, 280, 400, 35 );
	private string m_sIntro = string.Empty;
	private string m_sFreeMsg = string.Empty;
	

	void OnDestroy()
	{
		MRelease.ClearAllObjectPoint(this);
	}
	
	void Awake()
	{
		useGUILayout = false;
		// Spins in an empty loop until CommonData.ReadyToUse is true, since the lookups below read
		// CommonData tables.
		while( CommonData.ReadyToUse == false )
		{
			
		}

		MPlayerPrefab.CheckInit();

		GameObject kObj = new GameObject("MainPlayer");
		m_PC = kObj.AddComponent<CMainPlayer>();

		GameObject.Find("_BG").GetComponent<GUITexture>().texture = m_tBackground;
		GameObject.Find("_Stela").GetComponent<GUITexture>().texture = m_tStela;
		GameObject.Find("k10_p07").GetComponent<GUITexture>().texture = m_tArrow[0];
		GameObject.Find("k10_p08").GetComponent<GUITexture>().texture = m_tArrow[1];
		// Text keys step by 100 per arena: arena 1 reads intro 3001, arena 2 reads 3101; a missing
		// key leaves the intro empty.
		if( CommonData.m_pUIContentTable.m_mapEntry.ContainsKey((m_iArena-1) * 100 + 3001))
		{
			m_sIntro = CommonData.m_pUIContentTable.m_mapEntry[(m_iArena-1) * 100 + 3001].m_Text;
		}
	}
	
	void Start()
	{
		if( CommonData.Operator == CommonData.OPERATOR.OPERATOR_KR )
		{
			TStoreIAP.Instance.InitActivity();
		}

		string path = "ScenePageData/ArenaPage_01/ENG/";
		CUICommon.AutoReplaceAllFontsAndTextures(this, path);
		
		{
			m_PC.LoadData();
			m_PC.SwitchKnightMode();
		}

		GameObject viewerObj	= GameObject.Find("PCViewerCamera");
		if( viewerObj )
		{
			m_pViewer		= viewerObj.GetComponent<MPlayerViewer>();	
			m_pViewer.SetPlayer(m_PC);	
		}
		else
		{
			// Fallback camera; its viewer is bound to the player but not kept in m_pViewer.
			viewerObj	= GameObject.Find("PCViewerCamera_nonpro");
			if( viewerObj )
			{
				MPlayerViewer pViewer		= viewerObj.GetComponent<MPlayerViewer>();	
				pViewer.SetPlayer( m_PC );	
			}
		}

		GameObject	SFXViewerObj = GameObject.Find("PCSFXViewerCamera");
		if(SFXViewerObj)
		{
			m_pSFXViewer = SFXViewerObj.GetComponent<MPlayerViewer>();	
			m_pSFXViewer.SetSFXMaterial(CommonData.m_pItemTable.m_mapEntry[m_PC.GetEquipCurrentWeapon()].m_sShopSFX);
		}
		GameObject playerHUDObj	= GameObject.Find("PlayerHUD");
		if(playerHUDObj != null)
		{	
			MPlayerHUD pHUD	= playerHUDObj.GetComponent<MPlayerHUD>();
			pHUD.SetPlayer(m_PC);
		}
		else
		{
			UnityEngine.Debug.Log("ArenaPage: Have not PlayerHUD!!");
		}

		ITapjoyAD.HideAD();

		CUIPrompt.Popup(11);

		if( CommonData.Use_WO_Func && m_iArena == 2 && CommonData.m_pMiscTable.m_mapEntry.ContainsKey(10015) )
		{
			CMiscEntry	pMisc		= CommonData.m_pMiscTable.m_mapEntry[10015];
			// With nothing stored, the default parses to the earliest date, so the first visit
			// always resets below.
			System.DateTime	LastRest= System.DateTime.Parse(MPlayerPrefab.GetString( "Arena02_LastResetTime", "1/1/0001" ));
			// Param 1 holds the reset time as HHMM, so 430 gives hour 4 and minute 30.
			int	ResetTime	= pMisc.m_Params[1];
			int	Hour	= ResetTime / 100;
			int	Min		= ResetTime % 100;
			System.DateTime	NowTime = System.DateTime.Now;
			System.DateTime	NextRest= new System.DateTime(NowTime.Year, NowTime.Month, NowTime.Day, Hour, Min, 0);
			// NextRest becomes the latest reset boundary already passed: at 03:00 with a reset
			// time of 430, it steps back to yesterday 04:30.
			if( NextRest > System.DateTime.Now )
			{
				NextRest	= NextRest.AddDays(-1);
			}
			int	norFreeTimes	= pMisc.m_Params[2];
			int	FreeTimes		= MPlayerPrefab.GetInt( "Arena02_TodayFreeTimes", norFreeTimes );
			// Once a boundary has passed since the stored reset, the count refills to param 2 and
			// that boundary is stored, so refills happen once per boundary.
			if( NextRest > LastRest )
			{
				FreeTimes		= norFreeTimes;
				MPlayerPrefab.SetInt( "Arena02_TodayFreeTimes", norFreeTimes );
				MPlayerPrefab.SetString( "Arena02_LastResetTime", NextRest.ToString() );
				MPlayerPrefab.Save();
			}
			string content		= CommonData.UIContent(100006);
			m_sFreeMsg			= content.Replace( "%FREE", FreeTimes.ToString() );
		}
	}
	
	void Update()
	{

	}

	void OnGUI()
	{
		GUI.matrix = CUICommon.GUIMatrix;
		
		if(m_Skin)
			GUI.skin = m_Skin;
		

		// Name key follows the same 100-per-arena step from 7003 and is read without a presence
		// check.
		CUICommon.DrawLabel( m_vArenaNamePos, CommonData.m_pUIContentTable.m_mapEntry[(m_iArena-1) * 100 + 7003].m_Text, "StageTitle" );

		GUI.Label(m_vArenaIntroPos, m_sIntro, GUI.skin.GetStyle("UpperLeft"));

		// Empty unless the arena 2 block in Start filled it.
		CUICommon.DrawFlexibleLabel( m_vArenaFreeTimes, m_sFreeMsg, "RemainFreeLabel" );
	}
}
