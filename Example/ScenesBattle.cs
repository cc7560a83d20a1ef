// The example host's battle scene: the saved player's fighter, the battle HUD, the following camera and the field.
using UnityEngine;

public static partial class Scenes
{
	// `ZenFighting [KEY=VALUE...]`: the battle the PvP page loads (the level by the Selected_Level pref); each
	// KEY=VALUE argument (a number, else text) sets that pref of the saved game first (e.g. PC_Lv=9, PC_Item_50201=1,
	// Friend_Name=Ally for a companion); Selected_Level=10003 is the PvP battle (the PvpEnemy_* slots). The saved
	// player fights on foot at the field's centre facing +z, moved by the axes; the HUD's buttons: attack (900,640),
	// skill (958,513), knight (772,699), shop (940,50); `levelup` runs Testing.PlayLevelUp once the battle has started,
	// `prompt=N` sets the HUD's tutorial step N (SetPromptMode). The horse's rush breaks the barrels (bsobj) at (0,0,2), (-2,0,2).
	[Scene]
	static void ZenFighting()
	{
		foreach (string arg in Args)
		{
			if (arg == "levelup")
				Make("LevelUp").AddComponent<LevelUpOnStart>();
			if (arg.StartsWith("prompt="))
			{
				Make("Prompt").AddComponent<PromptOnStart>().m_iStep = int.Parse(arg.Substring(7));
				continue;
			}
			string[] pref = arg.Split('=');
			int value;
			// PC_Exp is kept as text (CMainPlayer reads it with GetString).
			if (pref.Length == 2 && pref[0] != "PC_Exp" && int.TryParse(pref[1], out value))
				MPlayerPrefab.SetInt(pref[0], value);
			else if (pref.Length == 2)
				MPlayerPrefab.SetString(pref[0], pref[1]);
		}
		MainController.pvp = MPlayerPrefab.GetInt("Selected_Level", 0) == 10003;

		GameObject shop = Make("FightingShop");
		shop.AddComponent<HUDShopController>();
		Make("PlayerInfoHUD").AddComponent<HUDPlayerInfo>();
		Make("AchievementPushToast").AddComponent<AchievementPushToast>();
		Make("PauseController").AddComponent<PauseController>().m_pShop = shop;

		GameObject cam = Make("Main Camera", "MainCamera");
		cam.transform.position = new Vector3(0f, 6f, -5f);
		cam.transform.rotation = Quaternion.Euler(50f, 0f, 0f);
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>();

		Make("PathFind").AddComponent<PathFinder>();
		Make("Barrel 1", "bsobj").transform.position = new Vector3(0f, 0f, 2f);
		Make("Barrel 2", "bsobj").transform.position = new Vector3(-2f, 0f, 2f);

		// Before MainController, so the HUD starts (and hands out its stick) before the fighter's controller; inactive
		// while the inspector values go in.
		GameObject controller = Make("Controller");
		controller.SetActive(false);
		HUDController hud = controller.AddComponent<HUDController>();
		hud.skin = new GUISkin();
		hud.healthBackgroundTexture = BlankTexture("hp_bg");
		hud.healthHpBarTexture = BlankTexture("hp_bar");
		hud.healthExpBarTexture = BlankTexture("exp_bar");
		hud.healthHighlightTexture = BlankTexture("hp_highlight");
		hud.healthGlassTexture = BlankTexture("hp_glass");
		hud.rewardSilverTexture = BlankTexture("silver");
		hud.orzKillCountTexture = BlankTexture("kill_orz");
		hud.totalKillCountTexture = BlankTexture("kill_total");
		hud.pvpKillCountTexture = BlankTexture("kill_pvp");
		hud.comboBackgroundTexture = BattleTextures("combo_bg", 5);
		hud.comboTextTexture = BlankTexture("combo_text");
		hud.comboNumberTexture = BattleTextures("combo_number", 10);
		hud.comboNumberRect = new Rect[4];
		for (int i = 0; i < 4; i++)
			hud.comboNumberRect[i] = new Rect(-50 - 30 * i, 80, 30, 45);
		hud.shopBtnPromptTexture = BlankTexture("shop_prompt");
		hud.sBtnBGTexture = BlankTexture("item_btn_bg");
		hud.bBtnBoardTexture = BlankTexture("btn_board");
		hud.bBtnBGTexture = BlankTexture("btn_bg");
		hud.goldLightBtnTexture = BattleTextures("light_gold", 11);
		hud.greenLightBtnTexture = BattleTextures("light_green", 11);
		hud.orangeLightBtnTexture = BattleTextures("light_orange", 11);
		GameObject backlight = Make("Backlight", null, controller.transform);
		backlight.AddComponent<GUITexture>().texture = BlankTexture("backlight");
		hud.backlightBtnTexture = backlight.guiTexture;
		GameObject stick = (GameObject)Resources.Load("FightingHUD/Joystick", typeof(GameObject));
		stick.guiTexture.pixelInset = new Rect(-64f, -64f, 128f, 128f);
		hud.joystickPrefab = stick;
		controller.SetActive(true);

		Make("MainController", "main_control").AddComponent<MainController>();
	}

	static Texture[] BattleTextures(string name, int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++)
			textures[i] = BlankTexture(name + "_" + i);
		return textures;
	}
}

// The host's object for `ZenFighting levelup`: no scene of the game calls Testing.PlayLevelUp, so the host does, once.
public class LevelUpOnStart : MonoBehaviour
{
	void Start()
	{
		Testing.PlayLevelUp();
	}
}

// The host's object for `ZenFighting prompt=N`: the tutorial that calls HUDController.SetPromptMode is no scene here, so
// the host sets the step, once.
public class PromptOnStart : MonoBehaviour
{
	public int m_iStep = 0;

	void Start()
	{
		GameObject.Find("Controller").GetComponent<HUDController>().SetPromptMode(m_iStep);
	}
}
