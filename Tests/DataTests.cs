using LitJson;
using UnityEngine;
using Xunit;

public class DataTests
{
	// The backup round trip the option page makes: the saved game goes out as a key list and comes
	// back whole, replacing what was played since; the device's own keys stay out of it.
	[Fact]
	public void KeyListRestoresTheSavedGameAndLeavesDeviceKeysOut()
	{
		EngineHost.Reset();
		MPlayerPrefab.SetInt("PC_Lv", 12);
		MPlayerPrefab.SetString("PvP_Name", "Tester");
		MPlayerPrefab.SetStringUnique("CurrentPlayer", "GC:1");
		string saved = MPlayerPrefab.GetKeyList();
		Assert.Equal(12, (int)JsonMapper.ToObject(saved)[0]["PC_Lv"]);
		Assert.DoesNotContain("CurrentPlayer", saved);

		MPlayerPrefab.SetInt("PC_Lv", 30);
		MPlayerPrefab.SetInt("PC_Money", 999);
		MPlayerPrefab.LoadGameFromiCloud(saved);

		Assert.Equal(saved, MPlayerPrefab.GetKeyList());
		Assert.Equal(12, MPlayerPrefab.GetInt("PC_Lv", 0));
		Assert.False(MPlayerPrefab.HasKey("PC_Money"));
		Assert.Equal("GC:1", MPlayerPrefab.GetStringUnique("CurrentPlayer"));
	}

	// The tables load on first use and hold what the player and the pages rest on: the defaults of
	// misc 11001 pass CPlayer's own equipment check, weapon types up to 5 are kept, poses have names,
	// and the UI texts follow the language.
	[Fact]
	public void TablesLoadAndServeThePlayerAndTheLanguages()
	{
		EngineHost.Reset();
		Assert.True(CommonData.ReadyToUse);

		CPlayer pc = new GameObject("PC").AddComponent<CPlayer>();
		pc.CheckEquipID();
		int[] defaults = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params;
		Assert.Equal(new int[] { defaults[2], defaults[1], defaults[3], defaults[4], defaults[5], defaults[7], defaults[8], defaults[6] }, pc.m_iEquipID);
		pc.m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2] = 20501;
		pc.CheckEquipID();
		Assert.Equal(20501, pc.m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2]);
		Assert.NotNull(pc.GetWeaponSkill(20501));

		Assert.Equal("glaive_attack_01", CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_1, 5));
		Assert.Equal("npc007_move", CommonData.m_pPoseTable.GetPoseName(101, 17));

		Assert.Equal("Language: English", CommonData.UIContent(12001));
		MutiLanguage.SetNextLanguage(false);
		Assert.Equal("TW", MutiLanguage.GetCurLanguage());
		Assert.Equal("語言：繁體中文", CommonData.m_pUIContentTable.m_mapEntry[12001].m_Text);
		MutiLanguage.SetNextLanguage(true);
		Assert.Equal("Language: English", CommonData.UIContent(12001));
	}
}
