// The example host's arena page: the saved player on his horse, the arena's texts, the back button.
using UnityEngine;

public static partial class Scenes
{
	// `ArenaPage [arena]`: arena 1 (default) or 2.
	[Scene]
	static void ArenaPage()
	{
		GUISkin skin = new GUISkin();

		ArenaGUITexture("_BG", new Rect(0, 0, 1024, 768));
		ArenaGUITexture("_Stela", new Rect(20, 200, 480, 520));
		ArenaGUITexture("k10_p07", new Rect(20, 20, 64, 64));
		ArenaGUITexture("k10_p08", new Rect(940, 20, 64, 64));

		GameObject viewer = Make("PCViewerCamera");
		viewer.AddComponent<Camera>();
		viewer.AddComponent<MPlayerViewer>().m_rArea = new Rect(512, 100, 480, 560);
		GameObject sfxViewer = Make("PCSFXViewerCamera");
		sfxViewer.AddComponent<Camera>();
		sfxViewer.AddComponent<MPlayerViewer>().m_rArea = new Rect(512, 100, 480, 560);

		Make("PlayerHUD").AddComponent<MPlayerHUD>().m_Skin = skin;

		// Inactive while the inspector values go in, so Awake sees them.
		GameObject page = Make("ArenaPage");
		page.SetActive(false);
		global::ArenaPage arena = page.AddComponent<global::ArenaPage>();
		arena.m_Skin = skin;
		arena.m_iArena = int.Parse(Arg(0, "1"));
		arena.m_tBackground = BlankTexture("k10_p01");
		arena.m_tStela = BlankTexture("k10_p02");
		arena.m_tArrow = new Texture[] { BlankTexture("k10_p07"), BlankTexture("k10_p08") };
		page.AddComponent<ArenaMenuController>().skin = skin;
		page.SetActive(true);
	}

	static GameObject ArenaGUITexture(string name, Rect inset)
	{
		GameObject go = Make(name);
		go.AddComponent<GUITexture>().pixelInset = inset;
		return go;
	}
}
