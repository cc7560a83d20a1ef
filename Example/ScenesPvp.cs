// The example host's PvP page: the player's entry, the two lists and the reward tiers from the game server stand-in.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// `PvpPage [UID [NAME]] [PC_KEY=N...] [offline]`: UID and NAME are saved as the PvP id and name first (pvp-0000
	// is a seeded player with no free attempts and a reward waiting), a PC_ key as a saved-game pref (PC_Gold=60
	// diamonds); `offline` leaves the server unreached. Without a name the rename dialog asks for one (text field (312,404)-(712,444), OK (282,504)-(482,554), Cancel (542,504)-(742,554)).
	// Own entry (28,126)-(468,222); tabs (520,50) 160x60 each: rewards, near rank, top ten; list rows (520,120)
	// 440x96 every 112; challenge or claim (27,603)-(469,673); the viewers show the picked gear at the left.
	[Scene]
	static void PvpPage()
	{
		string[] saved = System.Array.FindAll(Args, a => a != "offline" && !a.StartsWith("PC_"));
		DBCommon.IsConnectedToInternet = System.Array.IndexOf(Args, "offline") < 0;
		for (int i = 0; i < saved.Length && i < 2; i++)
			MPlayerPrefab.SetString(i == 0 ? "PvP_UID" : "PvP_Name", saved[i]);
		foreach (string[] kv in System.Array.FindAll(Args, a => a.StartsWith("PC_")).Select(a => a.Split('=')))
			MPlayerPrefab.SetInt(kv[0], int.Parse(kv[1]));

		GUISkin skin = new GUISkin();
		ArenaGUITexture("_BG", new Rect(0, 0, 1024, 768));
		ArenaGUITexture("_Black", new Rect(0, 0, 1024, 768));
		foreach (string name in new[] { "PCViewerCamera", "PCSFXViewerCamera" })
		{
			GameObject viewer = Make(name);
			viewer.AddComponent<Camera>();
			viewer.AddComponent<MPlayerViewer>().m_rArea = new Rect(23, 165, 442, 295);
		}
		Make("PlayerHUD").AddComponent<MPlayerHUD>().m_Skin = skin;
		PvpMenu("TypeScrollMenu", new Rect(520, 50, 480, 60), 160, 60, 3);
		PvpMenu("PlayerScrollMenu", new Rect(520, 120, 480, 560), 480, 112, 1);

		// Inactive while the inspector values go in, so Awake sees them; the art is blank.
		GameObject go = Make("PvpPage");
		go.SetActive(false);
		global::PvpPage page = go.AddComponent<global::PvpPage>();
		page.m_Skin = skin;
		Texture[] t = new Texture[32];
		for (int i = 0; i < t.Length; i++)
			t[i] = BlankTexture("k11_p" + i, 64, 64);
		page.m_tForegroundTexture = t[0];
		page.m_tShadowTexture = t[1];
		page.m_tTypeMenuItems = new[] { t[2], t[3], t[4] };
		page.m_tSelectedTypeMenuItems = new[] { t[5], t[6], t[7] };
		page.m_tLockedMenuItem = t[8];
		page.m_tPlayerEntry = BlankTexture("k11_p9", 440, 96);
		page.m_tPlayerTargeted = t[10];
		page.m_tPlayerSelected = t[11];
		page.m_tChainsTexture = t[12];
		page.m_tIndicatorTextures = new[] { t[13], t[14], t[15], t[16] };
		page.pvpKillIcon = t[17];
		page.moneyIcon = new[] { t[18], t[19], t[20] };
		page.rewardIconMask = t[21];
		page.rewardIcon = new System.ArraySegment<Texture>(t, 22, 10).ToArray();
		go.SetActive(true);
	}

	static void PvpMenu(string name, Rect frame, float width, float height, int cols)
	{
		CUIScrollMenu menu = Make(name).AddComponent<CUIScrollMenu>();
		menu.m_rFrameRect = frame;
		menu.m_fGridWidth = width;
		menu.m_fGridHeight = height;
		menu.m_iColCount = cols;
	}
}
