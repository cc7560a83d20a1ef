// The example host's menu pages: the main page, the loading page between pages, the options page and
// the achievement panel.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Arguments of the menu scenes: `Key=Value` sets that key of the settings file for the run (e.g.
	// Operator=OPERATOR_EU, UseFriend=0, Debug=1), `signin` signs the device's Game Center account in,
	// `offline` plays without a network; the numbers are given back to the scene.
	static List<int> MenusArgs()
	{
		List<int> numbers = new List<int>();
		foreach (string arg in Args)
		{
			int number;
			int eq = arg.IndexOf('=');
			if (eq > 0)
				CommonData.Settings[arg.Substring(0, eq)] = arg.Substring(eq + 1);
			else if (arg == "signin" && !IGameCenter.Instance.m_bLoggedIn)
				((IGameCenterAndroid)IGameCenter.Instance).StartAuthorize();
			else if (arg == "offline")
				DBCommon.IsConnectedToInternet = false;
			else if (int.TryParse(arg, out number))
				numbers.Add(number);
		}
		return numbers;
	}

	// A skin style whose normal background has the art's size.
	static void MenusStyle(GUISkin skin, string name, int width, int height)
	{
		skin.GetStyle(name).normal.background = BlankTexture(name, width, height);
	}

	// `MainPage [Key=Value...] [signin] [offline]`: the buttons Shop (140,600), Friend (320,600), Option
	// (500,600), Exit (680,600), each 160x130, and Achievement (180,515)-(262,583); the hint (240,505)
	// shows while an achievement given to the player is unclaimed. The extra button by operator: KR, JP
	// a promo link (630,540)-(810,578), EU its ad button (730,450)-(794,514), WO none, the others the
	// publisher's link (680,515)-(869,582). Without friends (UseFriend=0) Option moves to (410,600).
	[Scene]
	static void MainPage()
	{
		MenusArgs();
		GUISkin skin = new GUISkin();
		MenusStyle(skin, "ShopBtn", 160, 130);
		MenusStyle(skin, "FriendBtn", 160, 130);
		MenusStyle(skin, "OptionBtn", 160, 130);
		MenusStyle(skin, "ExitBtn", 160, 130);

		GameObject page = Make("MainPage");
		page.AddComponent<global::MainPage>().m_Skin = skin;
		MainPageMenu menu = page.AddComponent<MainPageMenu>();
		menu.m_tBackground = BlankTexture("k01_p01", 1024, 768);
		menu.m_tBackgroundAlpha = BlankTexture("k01_p02", 1024, 768);
		menu.m_tExtraBtn = BlankTexture("k01_p05", 180, 38);
		menu.m_tAchievementHint = BlankTexture("k01_p06", 32, 32);
		menu.height = 600;
	}

	// `LoadingPage`: loads the page named by the NextLoadingPage pref (MainPage without it).
	[Scene]
	static void LoadingPage()
	{
		Make("LoadingPage").AddComponent<global::LoadingPage>();
	}

	// `OptionPage [Key=Value...] [signin] [offline]`: eleven rows of 500x55 from (262,110): language,
	// sound, music, backup, about, then the debug rows (Debug=1 only): normal, super, money and events
	// reset, dynamic font test, happy play. Home (850,104)-(954,206), record (70,104)-(174,206); the
	// About text fills (212,160)-(812,600) and a tap on it closes it.
	[Scene]
	static void OptionPage()
	{
		MenusArgs();
		GUISkin skin = new GUISkin();
		skin.GetStyle("About").wordWrap = true;

		GUITexture texture = Make("Background").AddComponent<GUITexture>();
		texture.texture = BlankTexture("k07_p01", 1024, 768);
		texture.pixelInset = new Rect(0, 0, 1024, 768);

		// Inactive while the inspector values go in, so OptionUI's Awake finds both menus named.
		GameObject main = Make("Main Script");
		main.SetActive(false);
		CUIScrollMenu options = main.AddComponent<CUIScrollMenu>();
		options.m_sName = "Options";
		options.m_rFrameRect = new Rect(262, 110, 500, 605);
		options.m_fGridWidth = 500;
		options.m_fGridHeight = 55;
		CUIScrollMenu about = main.AddComponent<CUIScrollMenu>();
		about.m_sName = "About";
		about.m_rFrameRect = new Rect(212, 160, 600, 440);
		about.m_fGridWidth = 600;
		about.m_fGridHeight = 440;
		OptionUI ui = main.AddComponent<OptionUI>();
		ui.m_Skin = skin;
		ui.m_tLeftArrow = BlankTexture("k07_p10", 38, 38);
		ui.m_tRightArrow = BlankTexture("k07_p11", 38, 38);
		ui.m_rRecord = new Rect(70, 104, 104, 102);
		main.SetActive(true);
	}

	// `AchievementViewPage [ID [PROGRESS]] [Key=Value...]`: the panel (292,199)-(732,569) of the
	// player's achievement ID (the first one the player has without it): name, text, progress % (green
	// at 100), its reward; the claim button (402,499)-(622,549) while it is complete and unclaimed.
	// PROGRESS, when given, is written to the achievement's pref first, as a battle would record it.
	[Scene]
	static void AchievementViewPage()
	{
		List<int> numbers = MenusArgs();
		bool bReady = CommonData.ReadyToUse;		// the tables, which the player loads against
		if (numbers.Count > 1)
		{
			MPlayerPrefab.SetInt("Achievement" + numbers[0], numbers[1]);
			MPlayerPrefab.Save();
		}

		CMainPlayer pc = Make("MainPlayer").AddComponent<CMainPlayer>();
		pc.LoadData();

		List<AchievementTableEntry> all = new List<AchievementTableEntry>();
		List<AchievementTableEntry> complete = new List<AchievementTableEntry>();
		AchievementCheck.LoadAchievementFromPlayerPrefs(all, complete);
		AchievementTableEntry entry = all.Find(e => numbers.Count == 0 || e.m_iID == numbers[0]);
		if (entry == null)
			Debug.Log("[Host] the player has no achievement " + (numbers.Count > 0 ? numbers[0].ToString() : "yet"));

		GUISkin skin = new GUISkin();
		skin.GetStyle("InfoRateText");
		UIAchevementInfo info = Make("AchievementInfo").AddComponent<UIAchevementInfo>();
		info.m_Rect = new Rect(292, 199, 440, 370);
		info.m_rIconRect = new Rect(20, 20, 100, 100);
		info.m_rMaskRect = new Rect(20, 20, 100, 100);
		info.m_rLabelRect = new Rect(140, 20, 200, 40);
		info.m_rContentRect = new Rect(140, 70, 280, 100);
		info.m_RateRect = new Rect(340, 20, 80, 40);
		info.m_rRewardLabelRect = new Rect(20, 190, 100, 40);
		info.m_rRewardRect = new Rect(130, 190, 40, 40);
		info.m_rRewardContentRect = new Rect(180, 190, 100, 40);
		info.m_rReceivedRect = new Rect(110, 300, 220, 50);
		info.m_rButtonRect = new Rect(110, 300, 220, 50);
		info.m_RewardTex = BlankTexture("k15_p03", 40, 40);
		info.m_MaskTex = BlankTexture("k15_p04", 100, 100);
		info.MainPlayer = pc;
		info.Skin = skin;
		info.SetAchievement(entry, complete.Contains(entry));
	}
}
