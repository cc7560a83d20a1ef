// The example host's sample scenes: the effect, the prototype hero and knight with corpses to hit, and the OBB downloader.
using UnityEngine;

public static partial class Scenes
{
	// An effect that emits for two seconds and is gone after four; the prototype hero (stick, fire, skill)
	// among corpses, with the score text and the shaking camera; the knight prototype moving by the axes, with
	// the prototype monsters NPC006 and NPC007 walking to it.
	[Scene]
	static void Samples()
	{
		GameObject effect = Make("Effect");
		effect.AddComponent<ParticleEmitter>().emit = true;
		SelfDestroy selfDestroy = effect.AddComponent<SelfDestroy>();
		selfDestroy.timeToStopEmit = 2f;
		selfDestroy.timeToDestroy = 4f;

		GameObject score = Make("CurrentScore");
		score.transform.position = new Vector3(0.05f, 0.95f, 0f);
		score.AddComponent<GUIText>();

		GameObject cam = Make("Main Camera", "MainCamera");
		cam.transform.position = new Vector3(0f, 6f, -8f);
		cam.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
		cam.AddComponent<Camera>();
		cam.AddComponent<Animation>()["camera_shake"].clip.length = 0.5f;

		// The stick's place on screen; the hero mirrors the right and centre sticks from it.
		GameObject stick = (GameObject)Resources.Load("Samples/Joystick", typeof(GameObject));
		stick.guiTexture.pixelInset = new Rect(10f, 10f, 64f, 64f);
		GameObject hero = (GameObject)Object.Instantiate(Resources.Load("Samples/Hero", typeof(GameObject)));
		hero.name = "Hero";
		// The skill clip raises its second hit at 1.2 s.
		hero.animation["mon_skill_000_all"].clip.length = 1.5f;

		// Hits one and two reach the first corpse, the last hit the far one ahead, the skill the first and the one behind.
		Vector3[] corpses = { new Vector3(0f, 0f, 1.2f), new Vector3(0f, 0f, 6.5f), new Vector3(-2.5f, 0f, -1.5f) };
		for (int i = 0; i < corpses.Length; i++)
		{
			GameObject corpse = Make("Corpse " + (i + 1), "corpse");
			corpse.transform.position = corpses[i];
			corpse.AddComponent<CharacterController>();
		}

		GameObject knight = (GameObject)Object.Instantiate(Resources.Load("Samples/Knight", typeof(GameObject)));
		knight.name = "Knight";
		knight.transform.position = new Vector3(-8f, 0f, 0f);

		// Two NPC006 and two NPC007 walk to knight_move, which rides with the knight (their poses from the tables).
		Make("knight_move", null, knight.transform).transform.position = knight.transform.position;
		bool ready = CommonData.ReadyToUse;
		Vector3[] npcs = { new Vector3(-8f, 0f, 2f), new Vector3(-6f, 0f, 0f), new Vector3(-8f, 0f, -2f), new Vector3(-7f, 0f, 3f) };
		for (int i = 0; i < npcs.Length; i++)
		{
			GameObject npc = (GameObject)Object.Instantiate(Resources.Load(i < 2 ? "Samples/NPC006" : "Samples/NPC007", typeof(GameObject)));
			npc.name = (i < 2 ? "NPC006 " : "NPC007 ") + (i % 2 + 1);
			npc.transform.position = npcs[i];
		}
	}

	// The OBB downloader: argument 0 is the server it downloads from (one on this machine).
	[Scene]
	static void Scene1()
	{
		AndroidJavaObject.JavaClasses["com.unity3d.player.UnityPlayer"] = typeof(com.unity3d.player.UnityPlayer);
		AndroidJavaObject.JavaClasses["android.os.Environment"] = typeof(android.os.Environment);
		AndroidJavaObject.JavaClasses["android.content.Intent"] = typeof(android.content.Intent);
		AndroidJavaObject.JavaClasses["com.QualeZa.ISOBBDownloader.ISOBBDownloader"] = typeof(com.QualeZa.ISOBBDownloader.ISOBBDownloader);
		AndroidJavaObject.JavaClasses["com.QualeZa.ISOBBDownloader.UnityDownloaderActivity"] = typeof(com.QualeZa.ISOBBDownloader.UnityDownloaderActivity);

		GameObject go = Make("OBBDownloader");
		go.SetActive(false);
		ISOBBDownloader downloader = go.AddComponent<ISOBBDownloader>();
		downloader.serverUrl = Arg(0, "http://127.0.0.1:8765");
		downloader.bgTex = (Texture2D)Resources.Load("Samples/obb_background", typeof(Texture2D));
		downloader.m_vLoadingAnime = new Texture[4];
		for (int i = 0; i < downloader.m_vLoadingAnime.Length; i++)
			downloader.m_vLoadingAnime[i] = (Texture)Resources.Load("Samples/obb_loading_" + i, typeof(Texture2D));
		go.SetActive(true);
	}

	// The scene that needs the OBB.
	[Scene]
	static void Scene2()
	{
		Debug.Log("Scene2: reached");
	}
}
