using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle HUD in ZenFighting (1024x768, so layout units are screen pixels): taps go through MainController's touch
// routing and the HUD's own GUI buttons.
public class HudTests : IDisposable
{
	public void Dispose()
	{
		GameServer.ServerTime = null;
	}

	static MainController Battle(params string[] prefs)
	{
		MainController.pvp = false;
		Scenes.Start("ZenFighting", prefs);
		EngineHost.Frames(1);
		return GameObject.Find("MainController").GetComponent<MainController>();
	}

	static HUDController Hud()
	{
		return GameObject.Find("Controller").GetComponent<HUDController>();
	}

	static GUI.DrawItem? Drawn(string text, string kind = "texture")
	{
		foreach (GUI.DrawItem item in GUI.DrawList)
		{
			if (item.Text == text && item.Kind == kind)
				return item;
		}
		return null;
	}

	static bool At(string kind, string text, float x, float y)
	{
		return GUI.DrawList.Any(d => d.Kind == kind && d.Text == text && d.Rect.x == x && d.Rect.y == y);
	}

	static void Tap(float x, float y, int frames = 1)
	{
		EngineHost.QueueClick(x, y);
		EngineHost.Frames(frames);
	}

	// The HP bar (201 long when full) follows the damage and flashes at a quarter; the EXP bar (50 of level 1's
	// 100); level, kill count and wave; the gauge lights by tenths, gold with the backlight when full; the combo's
	// flipbook, gone 2 s after its end; taps on attack, health item, skill and knight (gauges short: their potion buttons
	// pop out), change, knight (full) and shop; an achievement reached shows for 3 s.
	[Fact]
	public void TheHudFollowsTheBattleAndItsTapsReachTheHandlers()
	{
		MainController mc = Battle("PC_Item_50001=2", "PC_Exp=50");
		CMainPlayer pc = mc.GetPlayer();
		pc.PCModel.SendMessage("OnApplyDamage", pc.MaxHP / 2);
		pc.AddAngreeGauge(45);
		pc.AddKnightGauge(30);
		EngineHost.Frames(1);
		Assert.Equal(100.5f, Drawn("hp_bar").Value.Rect.width);
		Assert.Equal(100.5f, Drawn("exp_bar").Value.Rect.width);
		Assert.NotNull(Drawn("1", "label"));
		Assert.NotNull(Drawn("x 0", "label"));
		Assert.NotNull(Drawn("1 - 1", "label"));
		Assert.NotNull(Drawn("light_orange_4"));
		Assert.NotNull(Drawn("light_green_3"));
		pc.AddAngreeGauge(100);
		EngineHost.Frames(1);
		Assert.NotNull(Drawn("light_gold_10"));
		Assert.NotNull(Drawn("backlight"));
		pc.AddAngreeGauge(-100);

		pc.SetHP(pc.MaxHP / 4);
		int shown = 0;
		for (int i = 0; i < 16; i++)
		{
			EngineHost.Frames(1);
			shown += Drawn("hp_bar") != null ? 1 : 0;
		}
		Assert.InRange(shown, 6, 10);

		mc.UpdateComboCount(12, false);
		EngineHost.Frames(5);
		Assert.NotNull(Drawn("combo_bg_4"));
		Assert.NotNull(Drawn("combo_number_2"));
		Assert.NotNull(Drawn("combo_number_1"));
		EngineHost.Frames(50);
		Assert.NotNull(Drawn("combo_text"));
		EngineHost.Frames(10);
		Assert.Null(Drawn("combo_text"));

		Tap(900, 640, 3);
		Assert.Contains(pc.PCModel.animation.Cast<AnimationState>(), s => s.enabled && s.name.Contains("_attack_01"));
		Tap(950, 270);
		Assert.Equal(pc.MaxHP, pc.HP);
		Assert.NotNull(Drawn("x1", "label"));
		Tap(958, 513, 10);
		Assert.True(At("texture", "item_btn_bg", 916, 357));
		Tap(772, 699, 10);
		Assert.True(At("texture", "item_btn_bg", 617, 667));
		Tap(200, 650);
		Assert.False(pc.IsMainWeaponByCurrentWeapon());
		pc.AddKnightGauge(100);
		Tap(772, 699, 2);
		Assert.True(pc.IsKnightMode);
		Tap(940, 50, 2);
		Assert.NotNull(Drawn("Health Potion", "label"));
		Tap(300, 600, 2);

		MPlayerPrefab.SetInt("Achievement3", 100);
		EngineHost.Frames(1);
		Assert.NotNull(Drawn("Seasoned Knight", "label"));
		EngineHost.Frames(91);
		Assert.Null(Drawn("Seasoned Knight", "label"));
	}

	// Tutorial steps: up to 2 skill, change and knight are locked (not drawn, taps do nothing), 3 change and knight,
	// 4 knight, from 5 none.
	[Fact]
	public void PromptModeLocksTheButtonsOfEachStep()
	{
		MainController mc = Battle();
		CMainPlayer pc = mc.GetPlayer();
		HUDController hud = Hud();
		pc.AddKnightGauge(100);
		for (int step = 2; step <= 5; step++)
		{
			hud.SetPromptMode(step);
			EngineHost.Frames(1);
			Assert.Equal(step > 2, At("button", "", 898, 453));
			Assert.Equal(step > 3, At("button", "", 162, 608));
			Assert.Equal(step > 4, At("button", "", 712, 639));
			Tap(200, 650);
			Assert.Equal(step <= 3, pc.IsMainWeaponByCurrentWeapon());
			if (step <= 3)
				continue;
			Tap(200, 650);
			Tap(772, 699, 2);
			Assert.Equal(step > 4, pc.IsKnightMode);
		}
	}

	// With none left the item button opens the shop on its part's tab; bought with silver, the button counts the bundle
	// and uses one; without the money the shop says so.
	[Fact]
	public void AnItemButtonWithNoneLeftOpensTheShopWhereItIsBought()
	{
		MainController mc = Battle("PC_Money=300");
		CMainPlayer pc = mc.GetPlayer();
		pc.SetHP(100);
		Tap(950, 270, 2);
		Assert.NotNull(Drawn("Health Potion", "label"));
		Assert.Equal(100, pc.HP);
		Tap(577, 228, 2);
		Assert.Equal(3, pc.GetItemCount(50001));
		Assert.Equal(100, pc.m_iGameMoney);
		Tap(577, 228, 2);
		Assert.NotNull(Drawn("Not enough silver.", "label"));
		Tap(300, 600, 2);
		Assert.Null(Drawn("Health Potion", "label"));
		Assert.NotNull(Drawn("x3", "label"));
		Tap(950, 270, 2);
		Assert.Equal(pc.MaxHP, pc.HP);
		Assert.NotNull(Drawn("x2", "label"));
	}

	// At 0 HP the shop opens on its fourth (revive) tab: a revive item brings the player back and closing returns to the
	// battle; without one, closing leaves the battle for the main page.
	[Fact]
	public void DeathOpensTheReviveTabAndClosingAtZeroHpExits()
	{
		MainController mc = Battle("PC_Item_50301=1");
		CMainPlayer pc = mc.GetPlayer();
		pc.PCModel.SendMessage("OnApplyDamage", pc.MaxHP);
		EngineHost.Frames(2);
		Assert.NotNull(Drawn("Phoenix Feather", "label"));
		Tap(700, 228, 2);
		Assert.Equal(pc.MaxHP, pc.HP);
		Assert.Equal(0, pc.GetItemCount(50301));
		Tap(300, 600, 2);
		Assert.Null(Drawn("Phoenix Feather", "label"));
		Assert.DoesNotContain("[Application] LoadLevel LoadingPage", EngineHost.Events);

		pc.PCModel.SendMessage("OnApplyDamage", pc.MaxHP);
		EngineHost.Frames(2);
		Assert.Null(Drawn("Use", "button"));
		Tap(300, 600, 2);
		Assert.Contains("[Application] LoadLevel LoadingPage", EngineHost.Events);
		Assert.Equal("MainPage", PlayerPrefs.GetString("NextLoadingPage"));
	}

	// In the battle the reward rate is the silver bonus of the game server's event for the battle's kind (in
	// 2030: the second arena x2, the story none), shown once the answer comes; silver counts up to what was added.
	[Fact]
	public void TheRewardTextShowsTheServersSilverBonusAndCountsUp()
	{
		GameServer.ServerTime = new DateTime(2030, 6, 1, 12, 0, 0);
		Battle("Selected_Level=10002");
		EngineHost.Frames(3);
		Assert.NotNull(Drawn("+100%", "label"));
		Assert.NotNull(Drawn("1* - 1", "label"));
		Hud().AddSilver(100);
		EngineHost.Frames(1);
		Assert.NotNull(Drawn("20", "label"));
		EngineHost.Frames(30);
		Assert.NotNull(Drawn("100", "label"));

		Battle("Selected_Level=10001");
		EngineHost.Frames(3);
		Assert.DoesNotContain(GUI.DrawList, d => d.Text.EndsWith("%"));
	}

	// A kill pays the monster's silver and EXP times the server's bonuses (in 2030 the second arena's x2: a corpse's 5
	// and 10 become 10 and 20), levels up past 100 EXP and plays level_up; the shop stops time while it is open.
	[Fact]
	public void AKillPaysTheBonusedRewardsAndTheShopPausesTheBattle()
	{
		GameServer.ServerTime = new DateTime(2030, 6, 1, 12, 0, 0);
		MainController mc = Battle("Selected_Level=10002", "PC_Exp=85");
		EngineHost.Frames(3);
		GameObject.Find("corpse_001(Clone)").GetComponent<CCharacterAttr>().m_Attr[GlobeVar.PAR_HP] = 0;
		EngineHost.Frames(2);
		Assert.Equal(10, PlayerPrefs.GetInt("PC_Money"));
		Assert.Equal(2, PlayerPrefs.GetInt("PC_Lv"));
		Assert.Equal("5", PlayerPrefs.GetString("PC_Exp"));
		Assert.NotNull(Drawn("2", "label"));
		Assert.Contains(mc.GetMainPC().GetComponentsInChildren<Transform>(), t => t.name == "level_up");

		CMainPlayer pc = Battle("Selected_Level=1").GetPlayer();
		EngineHost.Frames(60);
		Tap(940, 50, 150);
		Assert.Equal(pc.MaxHP, pc.HP);
		Tap(300, 600, 150);
		Assert.True(pc.HP < pc.MaxHP);
	}
}
