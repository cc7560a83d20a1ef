using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	// The arena page with these saved prefs; after one frame its CMainPlayer is loaded and on horseback.
	static CMainPlayer StartArena(string arena, params (string key, int value)[] prefs)
	{
		Scenes.Start("ArenaPage", arena);
		foreach (var pref in prefs)
			MPlayerPrefab.SetInt(pref.key, pref.value);
		EngineHost.Frames(1);
		return GameObject.Find("MainPlayer").GetComponent<CMainPlayer>();
	}

	static string[] Labels()
	{
		return GUI.DrawList.Where(d => d.Kind == "label").Select(d => d.Text).ToArray();
	}

	// The names of the parts combined into the rider's mesh (each part's material is named after its model).
	static string[] RiderParts(CMainPlayer pc)
	{
		return pc.PCModel.GetComponent<SkinnedMeshRenderer>().materials.Select(m => m.name).ToArray();
	}

	// Jobs 3 and 4: the saved player rides in the viewer, the arena's name, intro and the HUD's level show;
	// the first tap closes the welcome prompt, the back button then loads MainPage.
	[Fact]
	public void ArenaPageShowsTheSavedKnightAndTheBackButtonLoadsMainPage()
	{
		CMainPlayer pc = StartArena("1", ("PC_Lv", 3), ("PC_Body", 30002), ("PC_WeaponA", 20102));
		EngineHost.Frames(1);

		Assert.True(pc.IsKnightMode);
		Assert.Equal("horse_Spine1", pc.PCModel.transform.parent.name);
		Assert.Same(pc.KnightModel.transform, pc.PCModel.transform.root);
		Assert.Equal(new[] { "char_body_02", "char_head_01", "char_arms_01", "char_legs_01", "back_cape_01", "sword_02" }, RiderParts(pc));
		Assert.Contains("Lv 3", Labels());
		Assert.Contains("Training Grounds", Labels());
		Assert.Contains("Face the waves of the training grounds.", Labels());
		Assert.DoesNotContain(Labels(), l => l.StartsWith("Free attempts"));

		EngineHost.QueueClick(100, 700);
		EngineHost.Frames(1);
		Assert.DoesNotContain("[Application] LoadLevel MainPage", EngineHost.Events);
		EngineHost.QueueClick(Screen.width - 105, 125);
		EngineHost.Frames(1);
		Assert.Contains("[Application] LoadLevel MainPage", EngineHost.Events);
	}

	// Arena 2: the free attempts are refilled (to misc 10015's count) only when a reset point has passed
	// since the stored one; a first visit counts as one.
	[Fact]
	public void ArenaTwoRefillsTheFreeAttemptsOnlyAfterTheDailyReset()
	{
		Scenes.Start("ArenaPage", "2");
		MPlayerPrefab.SetInt("Arena02_TodayFreeTimes", 2);
		MPlayerPrefab.SetString("Arena02_LastResetTime", DateTime.Now.ToString());
		EngineHost.Frames(1);
		Assert.Contains("Free attempts left: 2", Labels());
		Assert.Contains("Arena of Trials", Labels());

		Scenes.Start("ArenaPage", "2");
		MPlayerPrefab.SetInt("Arena02_TodayFreeTimes", 2);
		MPlayerPrefab.SetString("Arena02_LastResetTime", DateTime.Now.AddDays(-2).ToString());
		EngineHost.Frames(1);
		Assert.Contains("Free attempts left: 5", Labels());
		Assert.Equal(5, MPlayerPrefab.GetInt("Arena02_TodayFreeTimes", 0));
		Assert.True(DateTime.Parse(MPlayerPrefab.GetString("Arena02_LastResetTime")) > DateTime.Now.AddDays(-1));

		Scenes.Start("ArenaPage", "2");
		EngineHost.Frames(1);
		Assert.Contains("Free attempts left: 5", Labels());
	}

	// Missing ids, ids of the wrong type and ids of the wrong part fall back to misc 11001's defaults; good ones stay.
	[Fact]
	public void BadEquipmentIdsFallBackToMisc11001()
	{
		CMainPlayer pc = StartArena("1", ("PC_Body", 99999), ("PC_Head", 30001), ("PC_Leg", 30202),
			("PC_Horse", 30401), ("PC_WeaponA", 30101), ("PC_WeaponB", 20301));

		Assert.Equal(new[] { 30001, 30101, 30202, 30301, 30401, 20101, 20301, 40001 }, pc.m_iEquipID);
		Assert.Equal(20101, pc.GetEquipCurrentWeapon());
	}

	// A suit item leaves only itself and the weapon in the mesh; equipping a plain head brings the body parts back.
	[Fact]
	public void ASuitReplacesTheBodyParts()
	{
		CMainPlayer pc = StartArena("1", ("PC_Head", 30901));
		Assert.Equal(new[] { "char_head_suit_01", "sword_01" }, RiderParts(pc));
		Assert.Equal(2, pc.PCModel.GetComponent<SkinnedMeshRenderer>().sharedMesh.subMeshCount);

		pc.EquipItem(30102);
		Assert.Equal(new[] { "char_body_01", "char_head_02", "char_arms_01", "char_legs_01", "back_cape_01", "sword_01" }, RiderParts(pc));
	}

	// Level 3 (1160 HP, 116 attack), attribute levels (attack lv 2 +20, HP lv 1 +50), the gear and, mounted, the horse;
	// a passive skill's 1/10000 HP revision scales the sum; ChangeWeapon puts the sub weapon in hand and recomputes.
	[Fact]
	public void AttributesComeFromLevelGearAndRevisionsAndFollowTheWeaponInHand()
	{
		CMainPlayer pc = StartArena("1", ("PC_Lv", 3), ("PC_AtkLv", 2), ("PC_MaxHPLv", 1), ("PC_Body", 30002));
		Assert.Equal(1160 + 50 + 300 + 50 + 200, pc.MaxHP);
		Assert.Equal(116 + 20 + 10 + 50, pc.m_Attr[GlobeVar.PAR_ATK]);
		Assert.Equal(1 * 5f * (1 + (200 + 500) * 0.0001f), pc.KnightGaugeChargeSpeed, 4);

		pc.vInfluenceManager.Add(new InfluenceUnit { m_pPlayer = pc, m_iAttr = GlobeVar.PAR_REVISE_HP, m_iValue = 1500 });
		pc.ChangeWeapon();
		Assert.Equal(20201, pc.GetEquipCurrentWeapon());
		Assert.Equal("spear_01", RiderParts(pc).Last());
		Assert.Equal(116 + 20 + 10 + 70, pc.m_Attr[GlobeVar.PAR_ATK]);
		Assert.Equal(Mathf.RoundToInt(1.15f * 1760), pc.MaxHP);

		pc.ChangeWeapon();
		Assert.Equal("sword_01", RiderParts(pc).Last());
	}

	// Equipping the sub weapon (as the store's Equip button does) swaps the two weapons instead of wearing it twice;
	// gear taken off stays owned, the starting gear that was never bought too.
	[Fact]
	public void EquippingSwapsTheSubWeaponAndKeepsTheGearTakenOff()
	{
		CMainPlayer pc = StartArena("1");
		pc.EquipItem(20201);
		Assert.Equal((20201, 20101), (pc.m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1], pc.m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2]));
		Assert.Equal("spear_01", RiderParts(pc).Last());

		pc.EquipItem(20401);
		pc.EquipItem(30002);
		Assert.True(pc.HaveItem(20201) && pc.HaveItem(30001));
	}

	// SetHP may reach 0, AddHP never goes below 1; both stop at MaxHP. The gauges stop at 0 and their maximum,
	// and expose the whole part of the value after an Add or a Set.
	[Fact]
	public void HpAndGaugesFollowTheirClamps()
	{
		CMainPlayer pc = StartArena("1");
		pc.SetHP(-5);
		Assert.Equal(0, pc.HP);
		pc.AddHP(-100);
		Assert.Equal(1, pc.HP);
		pc.AddHP(1000000);
		Assert.Equal(pc.MaxHP, pc.HP);
		pc.SetHP(1000000);
		Assert.Equal(pc.MaxHP, pc.HP);

		pc.AddAngreeGauge(9.7f);
		Assert.Equal(9, pc.AngerGauge);
		pc.SetAngreGauge(50);
		Assert.Equal(50, pc.AngerGauge);
		pc.AddAngreeGauge(1000);
		Assert.Equal(pc.AngerGaugeMax, pc.AngerGauge);
		pc.AddKnightGauge(-5);
		Assert.Equal(0, pc.KnightGauge);
		pc.AddKnightGauge(1000);
		Assert.Equal(pc.KnightGaugeMax, pc.KnightGauge);
	}

	// Dismounting puts the rider where the horse stood, with the attribute component sharing the player's array;
	// mounting again puts the horse there.
	[Fact]
	public void ModeSwitchesKeepThePosition()
	{
		CMainPlayer pc = StartArena("1");
		pc.SetPosition(new Vector3(3, 0, 4));
		pc.SwitchSingleMode();
		EngineHost.Frames(1);
		Assert.True(pc.IsSingleMode);
		Assert.False(pc.KnightModel);
		Assert.Equal(new Vector3(3, 0, 4), pc.PCModel.transform.position);
		Assert.Same(pc.m_Attr, pc.PCModel.GetComponent<CCharacterAttr>().m_Attr);
		Assert.True(pc.PCModel.GetComponent<CCharacterAttr>().IsPC);

		pc.SwitchKnightMode();
		Assert.Equal(new Vector3(3, 0, 4), pc.Position);
		Assert.Equal("horse_Spine1", pc.PCModel.transform.parent.name);
	}

	// The wallet (diamonds are only spent when there are enough), gear, items and the equipped consumables
	// written by SaveData come back in another player's LoadData.
	[Fact]
	public void SaveThenLoadGivesTheSamePlayer()
	{
		CMainPlayer pc = StartArena("1", ("PC_Lv", 4));
		pc.AddGameMoney(1234);
		pc.AddFriendPoint(7);
		pc.AddDiamond(56);
		Assert.True(pc.ExpendMoney(50));
		Assert.False(pc.ExpendMoney(50));
		pc.EquipItem(30102);
		pc.EquipItem(40002);
		pc.EquipItem(20301);
		pc.m_mapItem[50001] = 3;
		pc.m_mapItem[50101] = 1;
		pc.EquipItem(50101);
		pc.SaveData();

		CMainPlayer loaded = new GameObject("Loaded").AddComponent<CMainPlayer>();
		loaded.LoadData();
		Assert.Equal(4, loaded.LV);
		Assert.Equal((1234, 7, 6), (loaded.m_iGameMoney, loaded.m_iFriendPoint, loaded.m_iDiamond));
		Assert.Equal(pc.m_iEquipID, loaded.m_iEquipID);
		Assert.Equal(20301, loaded.GetEquipCurrentWeapon());
		Assert.Equal(3, loaded.GetItemCount(50001));
		Assert.True(loaded.HaveItem(30102));
		Assert.Equal(50101, loaded.GetEquipAngryGaugeItem());
		Assert.Equal(50001, loaded.GetEquipHealthItem());
		loaded.SwitchKnightMode();
		Assert.Equal(pc.MaxHP, loaded.MaxHP);
	}
}
