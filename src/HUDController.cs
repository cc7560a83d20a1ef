/*
 * Drives the in-battle HUD as one Unity component. Start resolves the scene controllers and the
 * main player, then computes every screen rectangle once from the layout rules for each
 * resolution. Update advances the timers and flashing state, and OnGUI redraws the whole HUD each
 * frame from the player's live values. Input arrives three ways: from gamepad polling in
 * JoystickController, from touch hit-testing through CheckButton, and from external callers of the
 * public On...Click methods. All three paths end in the same MainController actions or shop
 * openings.
 */
using System;
using System.Linq;
using UnityEngine;



public class HUDController : MonoBehaviour {
	
	public GUISkin skin;
	
	/// <summary>
	/// Object tagged "main_control"; m_PC is only fetched when it exists.
	/// </summary>
	private GameObject objMain;
	private CMainPlayer m_PC = null;
	
	// Action UI
	private GameObject m_pShop;
	/// <summary>
	/// Player-info panel opened together with the shop; it is also used to tell whether the shop is
	/// open when the gamepad start button toggles it.
	/// </summary>
	private GameObject m_pPlayerInfol;
	/// <summary>
	/// Prompt-mode flags set by SetPromptMode; while true, the matching button draws only its
	/// background and its click handler returns early.
	/// </summary>
	private bool bSkillBtnPromptMode = false;
	private bool bKnightBtnPromptMode = false;
	private bool bChangeBtnPromptMode = false;
	
	// Health UI
	private Rect healthBackgroundRect;
	/// <summary>
	/// Health widget rectangles other than the background are offsets from healthBackgroundRect,
	/// resolved in Start.
	/// </summary>
	public Texture healthBackgroundTexture;
	private Rect healthHpBarRect;
	public Texture healthHpBarTexture;
	private Rect healthExpBarRect;
	public Texture healthExpBarTexture;
	private Rect healthHighlightRect;
	public Texture healthHighlightTexture;
	private Rect healthGlassRect;
	public Texture healthGlassTexture;
	private Rect healthLVRect;
	/// <summary>
	/// Seconds between visibility toggles of the HP bar while HP is at or below a quarter of max.
	/// </summary>
	public float healthFlashSpeed = 0.13f;
	private float healthFlashTimePass = 0f;
	private bool healthHPVisible = true;
	
	// Kill Count UI
	public Texture rewardSilverTexture;
	/// <summary>
	/// Owns the silver and reward-rate text; it is released in OnDestroy.
	/// </summary>
	private HUDRewardText rewardText = new HUDRewardText();
	public Texture orzKillCountTexture;
	public Texture totalKillCountTexture;
	public Texture pvpKillCountTexture;
	private Rect totalKillCountIconRect;
	private Rect totalKillCountRect;
	
	// Combo
	private int curCombo = 0;
	/// <summary>
	/// Accumulates frame time for the combo background animation and then for the two-second hold
	/// before hiding.
	/// </summary>
	private float comboBackAnimeTime = 0f;
	private int curComboBGIndex = 0;
	private bool comboVisible = false;
	
	/// <summary>
	/// Combo rects are relative offsets; Start adds a horizontal base shift before converting them
	/// to screen space.
	/// </summary>
	private Rect comboBackgroundRect = new Rect(-156, 23, 311, 176);
	public Texture[] comboBackgroundTexture;
	private Rect comboTextRect = new Rect(-19, 84, 130, 39);
	public Texture comboTextTexture;
	public Texture[] comboNumberTexture;
	/// <summary>
	/// One rect per displayed digit, ones digit first; a combo only shows as many digits as there
	/// are rects.
	/// </summary>
	public Rect[] comboNumberRect;
	
	public GameObject joystickPrefab;
	private GameObject joystickObj;
	private GameObject joystickLeft;
	/// <summary>
	/// Joystick pixel inset taken before CUICommon.Scale, so it stays in the unscaled units
	/// CheckButton compares touches against.
	/// </summary>
	private Rect joystickRect;
	private Rect changeBtnRect;
	
	public Texture shopBtnPromptTexture;
	private Rect shopBtnRect;
	public Texture sBtnBGTexture;
	private HUDItemButton healthItemBtn = new HUDItemButton();
	private HUDItemButton skillItemBtn = new HUDItemButton();
	private HUDItemButton knightItemBtn = new HUDItemButton();
	
	// Battle UI
	private Color defGUIColor;
	public Texture bBtnBoardTexture;
	public Texture bBtnBGTexture;
	public Texture[] goldLightBtnTexture;
	public Texture[] greenLightBtnTexture;
	public Texture[] orangeLightBtnTexture;
	/// <summary>
	/// Only this texture's color alpha is animated by UpdateSkillButton; OnGUI borrows that color
	/// to tint both backlights.
	/// </summary>
	public GUITexture backlightBtnTexture;
	/// <summary>
	/// Alpha change per second; alpha bounces between fadeMinAlpha and fadeMaxAlpha.
	/// </summary>
	private float fadeSpeed = 0.9895f;
	private float fadeMaxAlpha = 0.4664f;
	private float fadeMinAlpha = 0.1275f;
	private bool bFadeIn = true;
	
	private Rect bBtnBoardRect;
	
	private Rect skillBtnRect;
	private Rect skillIconRect;
	private Rect skillGaugeRect;
	private Rect skillBacklightRect;
	private Rect attackBtnRect;
	private Rect knightBtnRect;
	private Rect knightIconRect;
	private Rect knightGaugeRect;
	private Rect knightBacklightRect;
	/// <summary>
	/// Set to 2 seconds when the knight switch fires and counted down to zero in Update.
	/// </summary>
	private float knightBtnClickTimer = 0f;
	
	/// <summary>
	/// Text built by SetWaveNumber; it stays null until that is called.
	/// </summary>
	private string currentWaveNum;
	private Rect currentWaveNumRect;
	
	/// <summary>
	/// Index 1 holds the colored icon loaded from Resources and index 0 a grayscale clone made by
	/// _CloneGrayscaleTexture.
	/// </summary>
	private Texture2D[] skillIconTexture = new Texture2D[2];
	private Texture2D[] knightIconTexture = new Texture2D[2];
	
	private CNPCPlayer pFriend = null;
	private Vector3 friendNameOffset = new Vector3(0, 0, -0.5f);

	private Vector2 touchPos;

	/// <summary>
	/// True only for the level selection checked in Start; it switches the kill counter to the orz
	/// record and icon.
	/// </summary>
	private bool bArenaOrz = false;
	private bool joy_connected = false;
	
	private MainController controlleMain;
	private PauseController controllerPause;
	private Camera mainCamera;
	
	private AchievementPushToast achievementToast;
	
    public GameObject JoysticObject { get { return joystickLeft; } }

	/// <summary>
	/// Lazily finds and caches the controller by object name; UnityEngine.Object's overloaded null
	/// check makes a destroyed controller trigger a fresh lookup. It returns null when no such
	/// object exists.
	/// </summary>
	private MainController MainCtrl {
		get {
			if (controlleMain == null) {
				var go = GameObject.Find("MainController");
				if (go) {
					controlleMain = go.GetComponent<MainController>();
				}
			}
			return controlleMain;
		}
	}
		
	private PauseController PauseCtrl {
		get {
			if (controllerPause == null) {
				var go = GameObject.Find("PauseController");
				if (go) {
					controllerPause = go.GetComponent<PauseController>();
				}
			}
			return controllerPause;
		}
	}
	
	/// <summary>
	/// Resolves the camera through the "MainCamera" tag, cached the same way as the controllers.
	/// </summary>
	private Camera MainCamera {
		get {
			if (mainCamera == null) {
				var go = GameObject.FindGameObjectWithTag("MainCamera");
				if (go) {
					mainCamera = go.camera;
				}
			}
			return mainCamera;
		}
	}
	
	private AchievementPushToast AchievementToast {
		get {
			if (achievementToast == null) {
				GameObject go = GameObject.Find("AchievementPushToast");
				
				if (go != null) {
					achievementToast = go.GetComponent<AchievementPushToast>();
				}
			}
			return achievementToast;
		}
	}
	
/////////////////////////////////////////////////////////////////////////
	void OnDestroy() {
		// The helper objects hold their own textures, so each is released explicitly.
		rewardText.Release();
		healthItemBtn.Release();
		skillItemBtn.Release();
		knightItemBtn.Release();
		
		// Only the grayscale clones are created by this class and destroyed here; the colored
		// icons came from Resources.Load and are just dereferenced.
		UnityEngine.Object.Destroy(skillIconTexture[0]);
		UnityEngine.Object.Destroy(knightIconTexture[0]);
		skillIconTexture[1] = null;
		knightIconTexture[1] = null;
		
		MRelease.ClearAllObjectPoint(this);
	}
	
/////////////////////////////////////////////////////////////////////////
	void Start () {
		// only for orz
		if (MPlayerPrefab.GetInt("Selected_Level", 0) == 10002 && MPlayerPrefab.GetInt("Selected_Continue", 0) == 0) {
			// Set only when the selected level is 10002 and Selected_Continue is 0; OnGUI then
			// shows the orz kill record.
			bArenaOrz = true;
		}
		
        // Localization
        CUICommon.AutoReplaceAllTextures(this, "ScenePageData/FightingHUD/ENG/");
		
		// MainPlayer init
		pFriend = MainCtrl.GetFriend();
		// m_PC is assigned only inside this branch, but the item-button setup later in Start calls
		// into m_PC.
		objMain = GameObject.FindGameObjectWithTag("main_control");
		if (objMain) {
			m_PC = MainCtrl.GetPlayer();
			_LoadSkillIcon();
			_LoadKnightIcon();
		}

		// Reference color restored after each backlight draw in OnGUI, which tints through
		// GUI.color.
		defGUIColor = Color.white;
		defGUIColor.a = 1;
		
		// The shop and player-info objects are found while active and then deactivated;
		// _OpenShopMenu reactivates them, and this works because the references are kept.
		m_pShop = GameObject.Find("FightingShop");
		if (m_pShop) {
			m_pShop.SetActive(false);
		}
		m_pPlayerInfol = GameObject.Find("PlayerInfoHUD");
		if (m_pPlayerInfol) {
			m_pPlayerInfol.SetActive(false);
		}
		
		// health position
		healthBackgroundRect.x = 16;
		healthBackgroundRect.y = 13;
		// On the wide layout the health widget moves left by the layout offset plus 25 so it keeps
		// its place near the screen edge.
		if (CUICommon.Is1136x640) {
			healthBackgroundRect.x -= Mathf.Abs(CUICommon.OffsetX) + 25;
		}
		healthBackgroundRect.width = healthBackgroundTexture.width;
		healthBackgroundRect.height = healthBackgroundTexture.height;
		healthBackgroundRect = CUICommon.NearScreen(healthBackgroundRect);
		
		// Child rectangles are offset from the background rect after NearScreen has converted it,
		// so they follow it on every resolution.
		healthHpBarRect.x = healthBackgroundRect.x + 83;
		healthHpBarRect.y = healthBackgroundRect.y + 21.6f;
		// Bar widths start at zero; OnGUI recomputes them every frame.
		healthHpBarRect.width = 0;
		healthHpBarRect.height = healthHpBarTexture.height;
		
		healthExpBarRect.x = healthBackgroundRect.x + 80;
		healthExpBarRect.y = healthBackgroundRect.y + 47;
		healthExpBarRect.width = 0;
		healthExpBarRect.height = healthExpBarTexture.height;
		
		healthHighlightRect.x = healthBackgroundRect.x + 80;
		healthHighlightRect.y = healthBackgroundRect.y + 26;
		healthHighlightRect.width = healthHighlightTexture.width;
		healthHighlightRect.height = healthHighlightTexture.height;
		
		healthGlassRect.x = healthBackgroundRect.x + 1;
		healthGlassRect.y = healthBackgroundRect.y + 1;
		healthGlassRect.width = healthGlassTexture.width;
		healthGlassRect.height = healthGlassTexture.height;
		
		healthLVRect.x = healthBackgroundRect.x + 29;
		healthLVRect.y = healthBackgroundRect.y + 37;
		
		// reward & money position
		if (CUICommon.Is960x640) {
			shopBtnRect.x = 904;
		} else if (CUICommon.Is1136x640) {
			shopBtnRect.x = 1004;
		} else {
			// For other resolutions this keeps the same distance from the right edge that x = 904
			// has from BaseX, expressed in unscaled units.
			shopBtnRect.x = (Screen.width - (CUICommon.BaseX - 904) * CUICommon.ScaleX) / CUICommon.ScaleX;
		}
		shopBtnRect.y = 13.5f;
		shopBtnRect.width = 74;
		shopBtnRect.height = 74;
		shopBtnRect = CUICommon.NearScreen(shopBtnRect);
		
		// Wave number and reward text sit at fixed distances left of the shop button, so they move
		// with it.
		currentWaveNumRect.x = shopBtnRect.x - 282;
		currentWaveNumRect.y = 37;
		currentWaveNumRect = CUICommon.NearScreen(currentWaveNumRect);
		
		rewardText.Init(this);
		rewardText.SetPosition(shopBtnRect.x - 182, 35);
		rewardText.SetReward(0, 0);

		//超神
        totalKillCountRect.x = healthBackgroundRect.x + 230;
		totalKillCountRect.y = healthBackgroundRect.y + 65;
		totalKillCountIconRect.x = totalKillCountRect.x - 20;
		totalKillCountIconRect.y = healthBackgroundRect.y + 65;
		totalKillCountIconRect.width = 26;
		totalKillCountIconRect.height = 22;
		
		// combo position
		if (CUICommon.Is960x640 || CUICommon.Is1136x640) {
			// Known layouts use a fixed 512 shift; otherwise the shift is derived from the screen
			// center and the background width, with 156 added back to cancel the negative base
			// offset.
			comboBackgroundRect.x += 512;
			comboTextRect.x += 512;
		} else {
			comboBackgroundRect.x += (Screen.width / 2 - comboBackgroundRect.width / 2f * CUICommon.ScaleX) / CUICommon.ScaleX + 156;
			comboTextRect.x += (Screen.width / 2 - comboBackgroundRect.width / 2f * CUICommon.ScaleX) / CUICommon.ScaleX + 156;
		}
		comboBackgroundRect = CUICommon.NearScreen(comboBackgroundRect);
		comboTextRect = CUICommon.NearScreen(comboTextRect);
		// Each digit rect gets the same shift as the background so the digits stay aligned with
		// it.
		for (int i = 0, length = comboNumberRect.Length; i != length; i++) {
			if (CUICommon.Is960x640 || CUICommon.Is1136x640) {
				comboNumberRect[i].x += 512;
			} else {
				comboNumberRect[i].x += (Screen.width / 2 - comboBackgroundRect.width / 2f * CUICommon.ScaleX) / CUICommon.ScaleX + 156;
			}
			comboNumberRect[i] = CUICommon.NearScreen(comboNumberRect[i]);
		}
		
		// battle field position
		if (CUICommon.Is960x640) {
			bBtnBoardRect.x = 692;
			bBtnBoardRect.y = 434;
		} else if (CUICommon.Is1136x640) {
			bBtnBoardRect.x = 780;
			bBtnBoardRect.y = 434;
		} else {
			// Same right-and-bottom anchoring as the shop button, keeping the board's distance
			// from the bottom-right corner.
			bBtnBoardRect.x = (Screen.width - (CUICommon.BaseX - 692) * CUICommon.ScaleX) / CUICommon.ScaleX;
			bBtnBoardRect.y = (Screen.height - (CUICommon.BaseY - 434) * CUICommon.ScaleY) / CUICommon.ScaleY;
		}
		bBtnBoardRect.width = bBtnBoardTexture.width;
		bBtnBoardRect.height = bBtnBoardTexture.height;
		bBtnBoardRect = CUICommon.NearScreen(bBtnBoardRect);
		
		// Gauges are 120 square; the 170-square backlight offset by -25 sits centered on them,
		// since -25 + 85 = 60 = 120 / 2, and the 66-square icon offset by 27 is centered too,
		// since 27 + 33 = 60.
		skillGaugeRect.x = bBtnBoardRect.x + 199;
		skillGaugeRect.y = bBtnBoardRect.y + 14;
		skillGaugeRect.width = 120;
		skillGaugeRect.height = 120;
		
		skillBtnRect.x = skillGaugeRect.x + 7;
		skillBtnRect.y = skillGaugeRect.y + 5;
		skillBtnRect.width = 120;
		skillBtnRect.height = 120;
		
		skillIconRect.x = skillGaugeRect.x + 27;
		skillIconRect.y = skillGaugeRect.y + 25;
		skillIconRect.width = 66;
		skillIconRect.height = 66;
		
		skillBacklightRect.x = skillGaugeRect.x - 25;
		skillBacklightRect.y = skillGaugeRect.y - 25;
		skillBacklightRect.width = 170;
		skillBacklightRect.height = 170;
		
		// Attack button is 170 square at (127, 127) inside the board, between the skill gauge
		// above and the knight gauge below.
		attackBtnRect.x = bBtnBoardRect.x + 127;
		attackBtnRect.y = bBtnBoardRect.y + 127;
		attackBtnRect.width = 170;
		attackBtnRect.height = 170;
		
		knightGaugeRect.x = bBtnBoardRect.x + 13;
		knightGaugeRect.y = bBtnBoardRect.y + 200;
		knightGaugeRect.width = 120;
		knightGaugeRect.height = 120;
		
		knightBtnRect.x = knightGaugeRect.x + 7;
		knightBtnRect.y = knightGaugeRect.y + 5;
		knightBtnRect.width = 120;
		knightBtnRect.height = 120;
		
		knightIconRect.x = knightGaugeRect.x + 27;
		knightIconRect.y = knightGaugeRect.y + 25;
		knightIconRect.width = 66;
		knightIconRect.height = 66;
		
		knightBacklightRect.x = knightGaugeRect.x - 25;
		knightBacklightRect.y = knightGaugeRect.y - 25;
		knightBacklightRect.width = 170;
		knightBacklightRect.height = 170;

		// skill item button
        skillItemBtn.Init(this, 2, m_PC.GetEquipAngryGaugeItem(), sBtnBGTexture);
		skillItemBtn.SetItemNumber(m_PC.GetItemCount(m_PC.GetEquipAngryGaugeItem()));
		skillItemBtn.SetPosition(bBtnBoardRect.x + 224, bBtnBoardRect.y + 30);
		skillItemBtn.SetMovePosition(new Vector2(skillItemBtn.PositionX, skillItemBtn.PositionY), new Vector2(skillItemBtn.PositionX, bBtnBoardRect.y - 77));
		skillItemBtn.Visible = false;

		// knight item button
		knightItemBtn.Init(this, 3, m_PC.GetEquipKnightGaugeItem(), sBtnBGTexture);
		knightItemBtn.SetItemNumber(m_PC.GetItemCount(m_PC.GetEquipKnightGaugeItem()));
		knightItemBtn.SetPosition(bBtnBoardRect.x + 30, bBtnBoardRect.y + 233);
		knightItemBtn.SetMovePosition(new Vector2(knightItemBtn.PositionX, knightItemBtn.PositionY), new Vector2(bBtnBoardRect.x - 75, knightItemBtn.PositionY));
		knightItemBtn.Visible = false;
		// health item button
		if (m_PC.HaveItem(m_PC.GetEquipHealthItem())) {
            healthItemBtn.Init(this, 1, m_PC.GetEquipHealthItem(), sBtnBGTexture);
			healthItemBtn.SetItemNumber(m_PC.GetItemCount(m_PC.GetEquipHealthItem()));
		} else {
			int bestItemID = m_PC.GetHadBestHealthItem();
			m_PC.EquipItem(bestItemID);
            healthItemBtn.Init(this, 1, bestItemID, sBtnBGTexture);
			healthItemBtn.SetItemNumber(m_PC.GetItemCount(bestItemID));
		}
		// Known layouts override this with a position 32 units lower.
		healthItemBtn.SetPosition(bBtnBoardRect.x + 227, bBtnBoardRect.y - 196);
		if (CUICommon.Is960x640 || CUICommon.Is1136x640) {
			healthItemBtn.SetPosition(bBtnBoardRect.x + 227, bBtnBoardRect.y - 164);
		}

		// joystick position
		joystickObj = (GameObject)Instantiate(joystickPrefab);
		// The child is renamed to "Joystick Left", which JoysticObject exposes.
		joystickLeft = joystickObj.transform.FindChild("Joystick").gameObject;
		joystickLeft.name = "Joystick Left";
		joystickRect = joystickObj.guiTexture.pixelInset;
		CUICommon.Scale(joystickObj.guiTexture);
		
		// change btn position
		if(CUICommon.Is960x640) {
			// Change button rect is offset from the joystick's unscaled inset; other layouts
			// anchor its y to the bottom edge as the board does.
			changeBtnRect.x = joystickRect.x+258;
			changeBtnRect.y = joystickRect.y+608;
		}
		else if(CUICommon.Is1136x640) {
			changeBtnRect.x = joystickRect.x+170;
			changeBtnRect.y = joystickRect.y+608;
		}
		else {
			changeBtnRect.x = joystickRect.x+226;
			changeBtnRect.y = (Screen.height - (CUICommon.BaseY - (joystickRect.y + 672)) * CUICommon.ScaleY) / CUICommon.ScaleY;
		}
		changeBtnRect.width = 94;
		changeBtnRect.height = 94;

		// achievement
		if(AchievementToast != null){
			AchievementToast.SetPlayer(m_PC);
		}
	}
	
/////////////////////////////////////////////////////////////////////////
	void Update () {
		UpdateHPBar();
		UpdateSkillButton();
		UpdateComboAnime();
		skillItemBtn.Update();
		knightItemBtn.Update();
		rewardText.Update();
		JoystickController();

        // Counts the knight switch timer down and clamps it at zero so it never goes negative.
        if (knightBtnClickTimer > 0)
		{
			knightBtnClickTimer -= Time.deltaTime;
			if (knightBtnClickTimer < 0) {
				knightBtnClickTimer = 0;
			}
		}
	}

    private void JoystickController()
	{
		// joystick
		if(CommonData.UseJoystick && CDaemon<CGamePadController>.Instance.IsJoystickConnect()){
			joystickObj.SetActive(false);
		}
		else{
			joystickObj.SetActive(true);
			return;
		}
		
		// Start and test presses are read before the pause check, so the shop can be toggled while
		// input is paused.
		if(CDaemon<CGamePadController>.Instance.StartPress()){
			Debug.Log("joystick start press");
			if(m_pPlayerInfol!=null && m_pPlayerInfol.activeSelf)
				CloseHUDShop();
			else
				OnShopBtnClick();
		}
		if(CDaemon<CGamePadController>.Instance.TestPress()){
			Debug.Log("joystick test press");
		}
		
		// The remaining actions are ignored while the game or input is paused.
		if(PauseCtrl.IsPauseGame || PauseCtrl.IsPauseInput)
			return;	
		
		if(CDaemon<CGamePadController>.Instance.AtkPress()){
			Debug.Log("joystick atk press");
			OnAttackBtnClick();
		}
		if(CDaemon<CGamePadController>.Instance.SkillPress()){
			Debug.Log("joystick skill press");
			OnSkillBtnClick();
		}
		if(CDaemon<CGamePadController>.Instance.KnightPress()){
			Debug.Log("joystick knight press");
			OnKnightBtnClick();
		}
		
		if(CDaemon<CGamePadController>.Instance.ChangePress()){
			Debug.Log("joystick change press");
			OnChangeBtnClick();
		}
		
		if(CDaemon<CGamePadController>.Instance.DrinkRedPotion()){
			Debug.Log("joystick drink red potion");
			OnHealthItemBtnClick();
		}
		if(CDaemon<CGamePadController>.Instance.DrinkKnightPotion()){
			Debug.Log("joystick drink knight potion");
			OnKnightItemBtnClick();
		}
		if(CDaemon<CGamePadController>.Instance.DrinkSkillPotion()){
			Debug.Log("joystick drink skill potion");
			OnSkillItemBtnClick();
		}
	}
//////////////////////////////////////////////////////////////////////
	void UpdateHPBar() {
		// Above 25% of max HP the bar stays visible; at or below it, it toggles every
		// healthFlashSpeed seconds. With MaxHP 200, flashing starts at HP 50.
		if (m_PC.HP > m_PC.MaxHP * 0.25f) {
			healthHPVisible = true;
		} else if (m_PC.HP <= m_PC.MaxHP * 0.25f) {
			healthFlashTimePass += Time.deltaTime;
			if (healthFlashTimePass > healthFlashSpeed) {
				// Subtracting instead of zeroing keeps the leftover time, so the flash rate holds
				// steady when frame times vary.
				healthFlashTimePass -= healthFlashSpeed;
				
				if (healthHPVisible) {
					healthHPVisible = false;
				} else {
					healthHPVisible = true;
				}
			}
		}
	}
	
	void UpdateSkillButton() {
		Color backlightColor = backlightBtnTexture.color;
		
		// Alpha rises until it passes fadeMaxAlpha, then falls; on the way down it is clamped to
		// fadeMinAlpha before rising again.
		if (bFadeIn) {
			backlightColor.a += Time.deltaTime * fadeSpeed;
			if (backlightColor.a > fadeMaxAlpha) {
				bFadeIn = false;
			}
		} else {
			backlightColor.a -= Time.deltaTime * fadeSpeed;
			if (backlightColor.a < fadeMinAlpha) {
				bFadeIn = true;
				backlightColor.a = fadeMinAlpha;
			}
		}
		backlightBtnTexture.color = backlightColor;
	}
	
	void UpdateComboAnime() {
		// The controller's combo is clamped to 0..9999 before comparing, so values above 9999
		// count as unchanged.
		if (curCombo != Mathf.Clamp(MainCtrl.comboValue, 0, 9999)) {
			curCombo = MainCtrl.comboValue;
			curCombo = Mathf.Clamp(curCombo, 0, 9999);
			// A new nonzero combo restarts the background animation and shows the counter. A drop
			// to zero only updates the number and lets the current animation finish hiding it.
			if (curCombo > 0) {
				comboBackAnimeTime = 0;
				curComboBGIndex = 0;
				comboVisible = true;
			}
		} else {
			// Background frames advance every 0.015 s up to the last one. From there,
			// comboBackAnimeTime keeps its leftover and the counter hides once 2 s have
			// accumulated.
			if (curComboBGIndex < (comboBackgroundTexture.Length - 1)) {
				comboBackAnimeTime += Time.deltaTime;
				if (comboBackAnimeTime > 0.015f) {
					comboBackAnimeTime -= 0.015f;
					++curComboBGIndex;
				}
			} else {
				comboBackAnimeTime += Time.deltaTime;
				if (comboBackAnimeTime > 2.0f) {
					comboVisible = false;
				}
			}
		}
	}
	
///////////////////////////////////////////////////////////////////////
	void OnGUI () {
		GUI.skin = skin;
		// In Unity's GUI a lower depth draws on top, so this near-minimum depth puts the HUD above
		// most other OnGUI layers.
		GUI.depth = int.MinValue + 10;
        
        if (CUICommon.Is960x640 || CUICommon.Is1136x640)
            GUI.matrix = CUICommon.GUIMatrix;
        else
        {
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, CUICommon.vScale);
        }
		
		// pause
		if (PauseCtrl.IsPauseGame || PauseCtrl.IsPauseInput) {
			GUI.enabled = false;
		} else {
			GUI.enabled = true;
		}
		
		// friend name
		if (pFriend != null) {
			// The name label is 256 wide, centered horizontally on the projected world position
			// and raised 16 units.
			Vector2 namePos = CUICommon.WorldToGUIPoint(pFriend.APPosition + friendNameOffset, Camera.main);
			Rect nameRect = new Rect(namePos.x - 128, namePos.y - 16, 256, 32);
			CUICommon.DrawLabelWithDynamicFont(nameRect, pFriend.m_sName, "Arial", 20, TextAnchor.UpperCenter, Color.white);
		}
		
		// health part
		GUI.DrawTexture(healthBackgroundRect, healthBackgroundTexture);
		if (healthHPVisible) {
			// Bar width scales linearly to a 201-unit full bar; HP 50 of 200 gives 50.25. The bar
			// is simply skipped on flash-off frames.
			healthHpBarRect.width = (float)m_PC.HP / (float)m_PC.MaxHP * 201;
			GUI.DrawTexture(healthHpBarRect, healthHpBarTexture);
		}
        // The experience bar is set to zero when the level-up requirement is not positive, which
        // avoids dividing by zero.
        if (m_PC.GetLvUpExp() > 0)
		    healthExpBarRect.width = (float)m_PC.lExp / (float)m_PC.GetLvUpExp() * 201;
        else
            healthExpBarRect.width = 0;
		GUI.DrawTexture(healthExpBarRect, healthExpBarTexture);
		GUI.DrawTexture(healthHighlightRect, healthHighlightTexture);
		GUI.DrawTexture(healthGlassRect, healthGlassTexture);
		GUI.Label(healthLVRect, m_PC.LV.ToString(), "LvText");
		
		// silver & kill count part
		int killCount = MPlayerPrefab.GetInt("Record_Total_Kill", 0);
		if (bArenaOrz)
			killCount = MPlayerPrefab.GetInt("Record_Orz_Kill", 0);
		// The count is capped at 999999999 so the formatted text keeps a bounded width.
		if (killCount > 999999999)
			killCount = 999999999;
		string text = "x " + killCount.ToString("N0");
		// The icon moves 10 units left per character after the first, keeping it just before the
		// text. For "x 1,234" (7 characters) the shift is 60.
		totalKillCountIconRect.x = totalKillCountRect.x - (text.Length - 1) * 10;
		CUICommon.DrawLabel(totalKillCountRect, text, "TotalKillCount");
		if (bArenaOrz)
			GUI.DrawTexture(totalKillCountIconRect, orzKillCountTexture);
		else
			GUI.DrawTexture(totalKillCountIconRect, totalKillCountTexture);
		
		// In PvP a second counter is drawn one icon height below, copying the main counter's
		// rects.
		if(MainController.pvp){
			string pvpText = string.Format("x {0:N0}", MPlayerPrefab.GetInt("Record_PvP_Kill", 0));
			Rect pvpKillCountRect = new Rect(totalKillCountRect);
			Rect pvpKillCountIconRect = new Rect(totalKillCountIconRect);
			pvpKillCountIconRect.x = totalKillCountRect.x - (pvpText.Length - 1) * 10;
			pvpKillCountIconRect.y += pvpKillCountIconRect.height;
			pvpKillCountRect.y += pvpKillCountIconRect.height;
			
			GUI.DrawTexture(pvpKillCountIconRect, pvpKillCountTexture);
			CUICommon.DrawLabel(pvpKillCountRect, pvpText, "TotalKillCount");
		}
		
		// show buff icon
		int c = 0;
		Rect buffRect = CUICommon.NearScreen(new Rect(20, 100, 100, 20));
		// Each buff with a non-empty label uses two rows: its name, then its countdown shifted 40
		// right and 20 down. The next buff starts 40 below the previous one.
		foreach (InfluenceUnit influence in m_PC.vInfluenceManager) {
			string str = influence.GetBuffString();
			if (str != string.Empty) {
				CUICommon.DrawLabel(buffRect, str, "BuffText");
				buffRect.x += 40;
				buffRect.y += 20;
				CUICommon.DrawLabel(buffRect, influence.GetCountDownTimeString(), "BuffText");
				++c;
				buffRect.x -= 40;
				buffRect.y += 20;
			}
		}
		
		// wave number;
		CUICommon.DrawLabel(currentWaveNumRect, currentWaveNum, "currentWaveText");

		// silver
		rewardText.OnGUI();
		
		// combo
		if (comboVisible == true) {
			GUI.DrawTexture(comboBackgroundRect, comboBackgroundTexture[curComboBGIndex]);
			// Digits appear only once the background animation reaches its last frame.
			if (curComboBGIndex == (comboBackgroundTexture.Length - 1)) {
				int number = curCombo;
				GUI.DrawTexture(comboTextRect, comboTextTexture);
				// Digits fill comboNumberRect from index 0 with the ones digit and stop once the
				// number runs out. For 123: rect 0 shows 3, rect 1 shows 2, rect 2 shows 1, then
				// the loop breaks.
				for (int i = 0, length = comboNumberRect.Length; i != length; i++) {
					GUI.DrawTexture(comboNumberRect[i], comboNumberTexture[number % 10]);
					number /= 10;
					if (number == 0) {
						break;
					}
				}
			}
		}
		
		// item button
        healthItemBtn.OnGUI();
		skillItemBtn.OnGUI();
		knightItemBtn.OnGUI();
		
		// action part
		GUI.DrawTexture(bBtnBoardRect, bBtnBoardTexture);
		// The skill button lights when its gauge is full, or in knight mode once the gauge covers
		// the super-skill cost. This largely mirrors the opposite of OnSkillBtnClick's needs-item
		// test.
		if (!bSkillBtnPromptMode) {
            if ((m_PC.IsKnightMode && (m_PC.AngerGauge >= m_PC.AngerGaugeSuperSkillCost)) ||
                m_PC.AngerGauge == m_PC.AngerGaugeMax)
            {
				GUI.color = backlightBtnTexture.color;
				GUI.DrawTexture(skillBacklightRect, backlightBtnTexture.texture);
				GUI.color = defGUIColor;
				GUI.DrawTexture(skillBtnRect, bBtnBGTexture);
                GUI.DrawTexture(skillIconRect, skillIconTexture[1]);
			} else {
				GUI.DrawTexture(skillBtnRect, bBtnBGTexture);
                GUI.DrawTexture(skillIconRect, skillIconTexture[0]);
			}
			// The click result is not acted on here; the button is drawn for its style, and
			// actions come through the On...Click methods.
			if (GUI.Button(skillBtnRect, string.Empty, "skillBtn")) {}
			// Gauge art uses 11 frames: index 10 for full, and otherwise gauge * 10 / max with
			// integer division. 45 of 100 gives frame 4.
			if (m_PC.AngerGauge == m_PC.AngerGaugeMax) {
				GUI.DrawTexture(skillGaugeRect, goldLightBtnTexture[10]);
			} else {
				int i = m_PC.AngerGauge * 10 / m_PC.AngerGaugeMax;
				GUI.DrawTexture(skillGaugeRect, orangeLightBtnTexture[i]);
			}
		} else {
			GUI.DrawTexture(skillBtnRect, bBtnBGTexture);
		}

		if (!bKnightBtnPromptMode) {
			// The knight button lights when its gauge is full or knight mode is active. The ring
			// is green in single mode and gold otherwise.
			if (m_PC.KnightGauge == m_PC.KnightGaugeMax || m_PC.IsKnightMode) {
				GUI.color = backlightBtnTexture.color;
				GUI.DrawTexture(knightBacklightRect, backlightBtnTexture.texture);
				GUI.color = defGUIColor;
				GUI.DrawTexture(knightBtnRect, bBtnBGTexture);
				GUI.DrawTexture(knightIconRect, knightIconTexture[1]);
			} else {
				GUI.DrawTexture(knightBtnRect, bBtnBGTexture);
				GUI.DrawTexture(knightIconRect, knightIconTexture[0]);
			}
			if (GUI.Button(knightBtnRect, string.Empty, "skillBtn")) {}
			if (m_PC.KnightGauge == m_PC.KnightGaugeMax) {
				GUI.DrawTexture(knightGaugeRect, goldLightBtnTexture[10]);
			} else if (m_PC.IsSingleMode) {
				int i = m_PC.KnightGauge * 10 / m_PC.KnightGaugeMax;
				GUI.DrawTexture(knightGaugeRect, greenLightBtnTexture[i]);
			} else {
				int i = m_PC.KnightGauge * 10 / m_PC.KnightGaugeMax;
				GUI.DrawTexture(knightGaugeRect, goldLightBtnTexture[i]);
			}
		} else {
			GUI.DrawTexture(knightBtnRect, bBtnBGTexture);
		}
		
		if (GUI.Button(attackBtnRect, string.Empty, "AttackBtn")) {}

		if (!bChangeBtnPromptMode) {
			// The change button is hidden while a connected gamepad is in use, because the pad's
			// change press handles it instead.
			if (!CommonData.UseJoystick || !CDaemon<CGamePadController>.Instance.IsJoystickConnect()) {
				string styleName = "ChangeBtn1";
				if (!m_PC.IsMainWeaponByCurrentWeapon()) {
					styleName = "ChangeBtn2";
				}
				if (GUI.Button(changeBtnRect, string.Empty, styleName)) {}
			}
		}
		
		// The shop button is the only HUD button that acts directly on a GUI click.
		if (GUI.Button(shopBtnRect, string.Empty, "ShopBtn")) {
			OnShopBtnClick();
		}
		
		// Re-enabled before the toast so the achievement toast stays interactive during a pause.
		GUI.enabled = true;
		// achievement
		if(AchievementToast != null){
			AchievementToast.GUIDraw();
		}
	}
	
	/// <summary>
	/// Ids match those passed to each HUDItemButton.Init in Start: 1 for health, 2 for skill, 3 for
	/// knight. Other ids are ignored.
	/// </summary>
	public void ItemButtonClick(int id) {
        switch (id)
        {
            case 1: OnHealthItemBtnClick(); break;
            case 2: OnSkillItemBtnClick(); break;
            case 3: OnKnightItemBtnClick(); break;
        }
	}
	
	/// <summary>
	/// The skill icon comes from the knight skill in knight mode and from the current weapon's
	/// skill otherwise. The old grayscale clone is destroyed before it is replaced, so repeated
	/// switches do not pile up textures.
	/// </summary>
	private void _LoadSkillIcon() {
		string iconPath;
        if (m_PC.IsKnightMode)
            iconPath = m_PC.GetKnightSkillIcon();
        else
            iconPath = m_PC.GetCurrentWeaponSkill().m_sIcon;
		skillIconTexture[1] = (Texture2D)Resources.Load(iconPath, typeof(Texture2D));
		UnityEngine.Object.Destroy(skillIconTexture[0]);
		skillIconTexture[0] = _CloneGrayscaleTexture(skillIconTexture[1]);
	}

	private void _LoadKnightIcon() {
        // Icons load only when the equipped horse id is in the item table; otherwise the knight
        // icons stay null.
        if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_PC.GetEquipHorse()))
        {
            string iconPath = CommonData.m_pItemTable.m_mapEntry[m_PC.GetEquipHorse()].m_sIcon;
		    knightIconTexture[1] = (Texture2D)Resources.Load(iconPath, typeof(Texture2D));
		    knightIconTexture[0] = _CloneGrayscaleTexture(knightIconTexture[1]);
        }
	}
	
	/// <summary>
	/// Builds a new uncompressed RGBA32 copy without mipmaps, with luminance in each color channel
	/// and the source alpha kept. GetPixels requires a readable source texture. A null source
	/// returns null, and the caller owns the result.
	/// </summary>
	private Texture2D _CloneGrayscaleTexture(Texture2D tex) {
		if (!tex) {
			return null;
		}
		
		Texture2D dst = new Texture2D(tex.width, tex.height, TextureFormat.RGBA32, false);
		Color[] srcPixels = tex.GetPixels();
		// Both arrays have the same length because the copy has the source's dimensions.
		Color[] dstPixels = dst.GetPixels();
		for (int i = 0, len = srcPixels.Length; i != len; i++) {
			float gray = srcPixels[i].grayscale;
			dstPixels[i] = new Color(gray, gray, gray, srcPixels[i].a);
		}
		dst.SetPixels(dstPixels);
		dst.Apply();
		
		return dst;
	}
	
	/// <summary>
	/// Lower steps lock more buttons: step 2 or below locks skill, change and knight; step 3 locks
	/// change and knight; step 4 locks knight; step 5 and above unlocks all. Every call first
	/// clears the flags and the health button's prompt mode.
	/// </summary>
	public void SetPromptMode(int step) {
		bSkillBtnPromptMode = false;
		bKnightBtnPromptMode = false;
		bChangeBtnPromptMode = false;
		healthItemBtn.PromptMode = false;
		
		if (step <= 4) {
			bKnightBtnPromptMode = true;
		}
		if (step <= 3) {
			bChangeBtnPromptMode = true;
		}
		if (step <= 2) {
			bSkillBtnPromptMode = true;
		}
	}
	
	// for open phase
	public void SetReward(int get_silver, float reward_rate) {
		// The multiplier is turned into a bonus percentage: a rate of 1.25 becomes 25, and 1.0
		// becomes 0.
		float new_rate = (reward_rate * 100) - 100;
		rewardText.SetReward(get_silver, Mathf.RoundToInt(new_rate));
	}
	
	public void AddSilver(int silver) {
		rewardText.AddSilver(silver);
	}

	public void SetRewardRate(float rate) {
		rewardText.SetRewardRate(rate);
	}
	
	public void SetWaveNumber(int onslaught, int wave_number, bool is_arena) {
		if (is_arena) {
			// Arena waves are marked with an asterisk: 3 and 2 give "3* - 2", and "3 - 2"
			// otherwise.
			currentWaveNum = onslaught + "* - " + wave_number;
		} else {
			currentWaveNum = onslaught + " - " + wave_number;
		}
	}
	
	public void PlayerSwitchMode() {
		_LoadSkillIcon();
	}
	
	public void PlayerDead() {
		// Part id 3 opens the shop for the death case; CloseHUDShop later exits the game if HP is
		// still zero.
		_OpenShopMenu(3);
	}

	public void EquipHealthItem(int item_id) {
		healthItemBtn.SetItem(item_id, m_PC.GetItemCount(item_id));
	}
	
	/// <summary>
	/// Item part ids 0, 1 and 2 map to the health, skill and knight buttons. A count is refreshed
	/// only when that button currently shows the changed item, and unknown ids are ignored.
	/// </summary>
	public void ChangeItemCount(int item_id) {
		if (!CommonData.m_pItemTable.m_mapEntry.ContainsKey(item_id)) {
			return;
		}
		ItemTableEntry item = CommonData.m_pItemTable.m_mapEntry[item_id];
		
		switch (item.m_iPartID) {
        case 0:
			if (healthItemBtn.GetItemID() == item.m_iID) {
				healthItemBtn.SetItemNumber(m_PC.GetItemCount(item.m_iID));
			}
			break;
        case 1:
			if (skillItemBtn.GetItemID() == item.m_iID) {
				skillItemBtn.SetItemNumber(m_PC.GetItemCount(item.m_iID));
			}
			break;
        case 2:
			if (knightItemBtn.GetItemID() == item.m_iID) {
				knightItemBtn.SetItemNumber(m_PC.GetItemCount(item.m_iID));
			}
			break;
		}
	}
	
	/// <summary>
	/// Part ids seen here are 0 for health or the shop button, 1 for skill, 2 for knight and 3 for
	/// death. When ads are enabled, an inline ad is shown as well.
	/// </summary>
	private void _OpenShopMenu(int part_id) {
		if(CommonData.UseMADS) {
			Debug.Log("Fighting_01=> Display Pause Inline");
            EUAdPlayer.ADZONE zone = EUAdPlayer.ADZONE.ZONE_PAUSE_INLINE;
            EUAdPlayer.Instance.DisplayAdInline(zone, 0, 0);
		}
		if (m_pShop) {
			m_pShop.SetActiveRecursively(true);
			m_pShop.GetComponent<HUDShopController>().OpenHUDShop(part_id, m_PC);
		}
		if (m_pPlayerInfol) {
			m_pPlayerInfol.SetActiveRecursively(true);
			m_pPlayerInfol.GetComponent<HUDPlayerInfo>().Open(m_PC);
		}
		
		// Called after opening the shop so assets left unreferenced by the switch can be unloaded.
		Resources.UnloadUnusedAssets();
	}
	
	private void _CloseHUDShop() {
		if(CommonData.UseMADS) {
			Debug.Log("FIghting_01 => Close Ads");
			// Force close ad 
			EUAdPlayer.Instance.CloseAds();
		}
		if (m_pShop) {
			HUDShopController shopController = m_pShop.GetComponent<HUDShopController>();
			if (shopController) { 
				shopController.CloseHUDShop();
			}
			m_pShop.SetActiveRecursively(false);
		}
	}
	
	private void _CloseHUDPlayerInfo() {
		if (m_pPlayerInfol) {
			m_pPlayerInfol.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Besides closing the panels, this restores the HP bar, retracts the pop-out item buttons, and
	/// equips the best owned health item if the equipped one ran out.
	/// </summary>
	private void CloseHUDShop() {
		_CloseHUDShop();
		_CloseHUDPlayerInfo();
		healthHPVisible = true;
		skillItemBtn.HideMoveButton();
		knightItemBtn.HideMoveButton();
		if (!m_PC.HaveItem(m_PC.GetEquipHealthItem())) {
			// リストから買ったアイテムが無かったなら適当に装着
			m_PC.EquipItem(m_PC.GetHadBestHealthItem());
			EquipHealthItem(m_PC.GetEquipHealthItem());
		}
		if (m_PC.HP == 0) {
			MainCtrl.ExitGame();
		}
	}
	
	/// <summary>
	/// Exits the game unconditionally after the same cleanup as CloseHUDShop, closing the info
	/// panel before the shop.
	/// </summary>
	private void ExitGameHUDShop() {
		healthHPVisible = true;
		skillItemBtn.HideMoveButton();
		knightItemBtn.HideMoveButton();
		_CloseHUDPlayerInfo();
		_CloseHUDShop();
		MainCtrl.ExitGame();
	}
	
/////////////////////////////////////////////////////////////////////////	

	public int CheckButton(float x, float y) {
		// Returns 0 while paused. Otherwise it returns the code of the first rect containing the
		// point: 1 attack, 2 skill, 3 knight, 4 to 6 item buttons, 7 change, 8 shop, 10 joystick,
		// and 0 for no hit. Order decides overlaps.
		if (PauseCtrl.IsPauseGame || PauseCtrl.IsPauseInput) {
			return 0;
		}
		
		touchPos.x = x;
		touchPos.y = y;
        // Touch coordinates are divided by the scale to bring them into the unscaled space the
        // rects are defined in.
        if (!CUICommon.Is960x640 || !CUICommon.Is1136x640)
        {
            touchPos.x /= CUICommon.ScaleX;
            touchPos.y /= CUICommon.ScaleY;
        }

		if (attackBtnRect.Contains(touchPos)) {
			return 1;
		}
		
		if (skillBtnRect.Contains(touchPos)) {
			return 2;
		}
		
		if (knightBtnRect.Contains(touchPos)) {
			return 3;
		}
		
		if (healthItemBtn.Position.Contains(touchPos)) {
			return 4;
		}
		
		if(skillItemBtn.Position.Contains(touchPos)) {
			return 5;
		}

		if(knightItemBtn.Position.Contains(touchPos)) {
			return 6;
		}
		
		if (changeBtnRect.Contains(touchPos)) {
			return 7;
		}

		if (shopBtnRect.Contains(touchPos)) {
			return 8;
		}
		
		if (joystickRect.Contains(touchPos)) {
			return 10;
		}

		return 0;
	}

	public void OnAttackBtnClick() {
		if (MainCtrl) {
			MainCtrl.DoAttack();
		}
    }
	
	public void OnSkillBtnClick() {
		if (bSkillBtnPromptMode) {
			return;
		}
		bool bNeedItem = false;
        // When the gauge is too low, the skill press toggles the skill item button's pop-out
        // instead of using the skill.
        if ((m_PC.IsSingleMode && m_PC.AngerGauge < m_PC.AngerGaugeMax) ||
            (m_PC.IsKnightMode && m_PC.AngerGauge < m_PC.AngerGaugeSuperSkillCost))
            bNeedItem = true;
		if (bNeedItem) {
			if (skillItemBtn.Visible) {
				skillItemBtn.HideMoveButton();
			} else {
				skillItemBtn.Visible = true;
				skillItemBtn.PopMoveButton();
			}
		} else if (MainCtrl) {
			MainCtrl.DoSkill();
		}
	}
	
	public void OnKnightBtnClick() {
		if (bKnightBtnPromptMode) {
			return;
		}

		// Knight presses act only in single mode. A full gauge switches mode and starts the
		// 2-second timer; otherwise the knight item button's pop-out is toggled.
		if (m_PC.IsSingleMode) {
			if (m_PC.KnightGauge == m_PC.KnightGaugeMax) {
				if (MainCtrl) {
					MainCtrl.DoSwitch();
				}
				knightBtnClickTimer = 2;
			} else {
				if (knightItemBtn.Visible) {
					knightItemBtn.HideMoveButton();
				} else {
					knightItemBtn.Visible = true;
					knightItemBtn.PopMoveButton();
				}
			}
		}
    }
	
	public void OnHealthItemBtnClick() {
		if (MainCtrl) {
			int num = m_PC.GetItemCount(m_PC.GetEquipHealthItem());
			// With none of the equipped health item left, the press opens the shop on the health
			// page. After a use, the equipped id is read again before the button is refreshed.
			if (num == 0) {
				_OpenShopMenu(0);
			} else {
				MainCtrl.DoUseHealthItem();
				int current_use_id = m_PC.GetEquipHealthItem();
				healthItemBtn.SetItem(current_use_id, m_PC.GetItemCount(current_use_id));
			}
		}
	}
	
	public void OnSkillItemBtnClick() {
		if (MainCtrl) {
			int count = m_PC.GetItemCount(m_PC.GetEquipAngryGaugeItem());
			// The same pattern as the health item, for the skill item: it opens shop part 1 when
			// empty, and after a use it refreshes the count and retracts the pop-out.
			if (count == 0) {
				_OpenShopMenu(1);
			} else {
				MainCtrl.DoUseSkillItem();
				skillItemBtn.SetItemNumber(m_PC.GetItemCount(m_PC.GetEquipAngryGaugeItem()));
				skillItemBtn.HideMoveButton();
			}
		}
	}
	
	public void OnKnightItemBtnClick() {
		if (MainCtrl) {
			int count = m_PC.GetItemCount(m_PC.GetEquipKnightGaugeItem());
			if (count == 0) {
				_OpenShopMenu(2);
			} else {
				MainCtrl.DoUseKnightItem();
				knightItemBtn.SetItemNumber(m_PC.GetItemCount(m_PC.GetEquipKnightGaugeItem()));
				knightItemBtn.HideMoveButton();
			}
		}
	}
	
	public void OnChangeBtnClick() {
		if (bChangeBtnPromptMode) {
			return;
		}
		// The skill icon is reloaded after a weapon change in single mode because it comes from
		// the current weapon.
		MainCtrl.DoChangeWeapon();
		if (m_PC.IsSingleMode) {
			_LoadSkillIcon();
		}
	}
	
	public void OnShopBtnClick() {
		_OpenShopMenu(0);
	}
	
	public void OnOptionBtnClick() {}

	private void DoAttackLite() {}
}
