using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The battle scene ZenFighting, driven through MainController as the HUD's buttons drive it. Targets are plain corpses:
// a CharacterController, CCharacterAttr and a plain AnimationHandler.
public class BattleTests
{
	// The battle (not PvP) with these prefs of the saved game (KEY=VALUE).
	static MainController Battle(params string[] prefs)
	{
		MainController.pvp = false;
		Scenes.Start("ZenFighting", prefs);
		return GameObject.Find("MainController").GetComponent<MainController>();
	}

	static CCharacterAttr Target(float x, float z, int def = 0, int armor = 0)
	{
		GameObject go = Scenes.Make("Target", "corpse");
		go.transform.position = new Vector3(x, 0f, z);
		go.AddComponent<CharacterController>();
		CCharacterAttr attr = go.AddComponent<CCharacterAttr>();
		attr.m_Attr = new int[GlobeVar.ROLE_TOTAL_PROPERTY_NUM];
		attr.m_Attr[GlobeVar.PAR_HP] = attr.m_Attr[GlobeVar.PAR_MAX_HP] = 10000;
		attr.m_Attr[GlobeVar.PAR_DEF] = def;
		attr.m_Attr[GlobeVar.PAR_ARMOR] = armor;
		go.AddComponent<AnimationHandler>();
		return attr;
	}

	static int Damage(MainController mc, CCharacterAttr target)
	{
		return FightingFomula.ComputerDamage("", mc.GetMainPC().GetComponent<CCharacterAttr>(), target);
	}

	// Taps attack, 7 frames apart, then waits a second; the longest chain reached and how far the camera shook.
	static int Chain(MainController mc, int taps, out float shake)
	{
		int longest = 0;
		shake = 0;
		Transform cam = GameObject.Find("Main Camera").transform;
		for (int i = 0; i < taps * 7 + 30; i++)
		{
			if (i % 7 == 0 && i < taps * 7)
				mc.DoAttack();
			EngineHost.Frames(1);
			foreach (AnimationState state in mc.GetMainPC().animation)
			{
				if (state.enabled && state.name.Contains("_attack_0"))
					longest = Mathf.Max(longest, state.name[state.name.Length - 1] - '0');
			}
			shake = Mathf.Max(shake, (cam.position - mc.GetMainPC().transform.position - new Vector3(0f, 6f, -5f)).magnitude);
		}
		return longest;
	}

	// A field, or what a method without arguments returns, of the character's internal scripts (SuperCharController).
	static object Member(GameObject model, string component, string name)
	{
		Component c = model.GetComponent(component);
		BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo field = c.GetType().GetField(name, all);
		if (field != null)
			return field.GetValue(c);
		return c.GetType().GetMethod(name, all, null, System.Type.EmptyTypes, null).Invoke(c, null);
	}

	static bool Invincible(GameObject model)
	{
		return (bool)Member(model, "SuperCharController", "IsInvincible");
	}

	static bool HasEffect(GameObject model, string name)
	{
		return model.GetComponentsInChildren<Transform>().Any(t => t.name == name);
	}

	// The chain grows with the level; the sword's arc hits the target beside, the spear's rect the one ahead,
	// each hit for FightingFomula's damage (level 1 attack 100, arms 10 and sword 50 or spear 70: against defence 160 and
	// armour 30 less penetration 10, 160 * 160 / 320 * 0.8 = 64, against none all of it); hits add to the combo (gone
	// 3 s later) and the gauges, and shake the camera.
	[Fact]
	public void AttackChainsHitInTheWeaponsRangeForTheFormulasDamage()
	{
		float shake;
		MainController mc = Battle("PC_Lv=9");
		EngineHost.Frames(1);
		Assert.Equal(4, Chain(mc, 8, out shake));

		mc = Battle();
		CCharacterAttr ahead = Target(0f, 1.6f);
		CCharacterAttr beside = Target(0.5f, 0.8f, 160, 30);
		EngineHost.Frames(1);
		Assert.Equal(2, Chain(mc, 2, out shake));
		Assert.Equal(10000 - 2 * 64, beside.HP);
		Assert.Equal(10000, ahead.HP);
		Assert.True(shake > 0.001f);
		CMainPlayer pc = mc.GetPlayer();
		Assert.Equal(2, mc.comboValue);
		Assert.Equal(10, pc.AngerGauge);
		Assert.Equal(10, pc.KnightGauge);
		EngineHost.Frames(90);
		Assert.Equal(0, mc.comboValue);

		mc.DoChangeWeapon();
		Chain(mc, 2, out shake);
		Assert.Equal(10000 - 2 * 180, ahead.HP);
		Assert.Equal(10000 - 2 * 64, beside.HP);
	}

	// Mounting needs a full knight gauge; the rider sits on the horse, the camera follows the horse; the rider's
	// attack hits through the horse; the rush (paid from the anger gauge) hits what is within the horse skill's range
	// with its rush factor and breaks the barrel on its way out of the path finder.
	[Fact]
	public void MountedTheHorsesRushHitsWithTheSkillFactorAndBreaksObstacles()
	{
		MainController mc = Battle();
		CCharacterAttr corpse = Target(0f, 2.5f);
		CCharacterAttr near = Target(-0.5f, 1f);
		GameObject barrel = GameObject.Find("Barrel 1");
		PathFinder finder = GameObject.Find("PathFind").GetComponent<PathFinder>();
		EngineHost.Frames(1);
		CMainPlayer pc = mc.GetPlayer();
		pc.AddKnightGauge(99);
		mc.DoSwitch();
		Assert.True(pc.IsSingleMode);

		pc.AddKnightGauge(1);
		mc.DoSwitch();
		EngineHost.Frames(1);
		Assert.True(pc.IsKnightMode);
		Assert.Same(pc.KnightModel, mc.GetMainPC());
		Assert.Same(pc.KnightModel.transform, pc.PCModel.transform.root);
		Assert.Same(pc.KnightModel.transform, GameObject.Find("Main Camera").GetComponent<SmoothFollow>().target);
		Assert.True(finder.CheckObstacle(barrel.transform.position));

		mc.DoAttack();
		EngineHost.Frames(2);
		Assert.True(pc.PCModel.animation.IsPlaying("sword_ride_attack_01"));
		Assert.True(pc.KnightModel.animation.IsPlaying("horse_wait"));
		EngineHost.Frames(30);
		Assert.Equal(10000 - Damage(mc, near), near.HP);
		Assert.Equal(10000, corpse.HP);

		pc.AddAngreeGauge(49 - pc.AngerGauge);
		mc.DoSkill();
		EngineHost.Frames(30);
		Assert.Equal(10000, corpse.HP);

		pc.AddAngreeGauge(1);
		mc.DoSkill();
		Assert.Equal(0, pc.AngerGauge);
		EngineHost.Frames(30);
		int rush = (int)(Damage(mc, corpse) * pc.GetKnightSkill().m_fRushFactor);
		Assert.True(corpse.HP < 10000);
		Assert.Equal(0, (10000 - corpse.HP) % rush);
		Assert.False(barrel);
		Assert.False(finder.CheckObstacle(new Vector3(0f, 0f, 2f)));

		// The horse's last combo step rushes it 0.7 on.
		EngineHost.Frames(60);
		Vector3 at = pc.KnightModel.transform.position;
		pc.KnightModel.SendMessage("DoRushLast", SendMessageOptions.DontRequireReceiver);
		EngineHost.Frames(30);
		Assert.InRange((pc.KnightModel.transform.position - at).magnitude, 0.6f, 0.8f);
	}

	// The level_up effect plays on the main character for 3 s.
	[Fact]
	public void PlayLevelUpPlaysTheEffectOnTheMainCharacter()
	{
		MainController mc = Battle();
		EngineHost.Frames(1);
		Testing.PlayLevelUp();
		Assert.True(HasEffect(mc.GetMainPC(), "level_up"));
		EngineHost.Frames(91);
		Assert.False(HasEffect(mc.GetMainPC(), "level_up"));
	}

	// On foot the skill needs a full anger gauge and spends it; the soul shows while it is full; the skill's poses hit
	// all round, make the player invincible and charge no anger.
	[Fact]
	public void TheSkillNeedsAFullGaugeAndSpendsIt()
	{
		MainController mc = Battle();
		CCharacterAttr behind = Target(0f, -1.5f);
		EngineHost.Frames(1);
		CMainPlayer pc = mc.GetPlayer();
		pc.AddAngreeGauge(99);
		mc.DoSkill();
		EngineHost.Frames(1);
		Assert.False(pc.PCModel.animation.IsPlaying("sword_skill_01"));
		Assert.False(HasEffect(pc.PCModel, "soul"));

		pc.AddAngreeGauge(1);
		EngineHost.Frames(1);
		Assert.True(HasEffect(pc.PCModel, "soul"));
		mc.DoSkill();
		EngineHost.Frames(2);
		Assert.Equal(0, pc.AngerGauge);
		Assert.True(pc.PCModel.animation.IsPlaying("sword_skill_01"));
		Assert.True(Invincible(pc.PCModel));
		Assert.False(HasEffect(pc.PCModel, "soul"));
		EngineHost.Frames(120);
		Assert.Equal(10000 - 6 * Damage(mc, behind), behind.HP);
		Assert.Equal(0, pc.AngerGauge);
		Assert.Equal(6, mc.comboValue);
		Assert.False(Invincible(pc.PCModel));
	}

	// Mounted, the knight gauge runs down (misc 10001: 10 a second) and the player gets off at its end.
	[Fact]
	public void TheKnightGaugeRunsDownWhileMountedAndDismountsAtZero()
	{
		MainController mc = Battle();
		EngineHost.Frames(1);
		CMainPlayer pc = mc.GetPlayer();
		pc.AddKnightGauge(100);
		mc.DoSwitch();
		EngineHost.Frames(150);
		Assert.True(pc.IsKnightMode);
		Assert.InRange(pc.KnightGauge, 49, 51);

		EngineHost.Frames(160);
		Assert.True(pc.IsSingleMode);
		Assert.Null(GameObject.FindGameObjectWithTag("only_human"));
		Assert.NotNull(pc.PCModel.GetComponent("SuperCharAnimation"));
		Assert.Same(pc.PCModel.transform, GameObject.Find("Main Camera").GetComponent<SmoothFollow>().target);
	}

	// Each item spends one of the equipped kind, once: health fills HP, the others their gauge, with their effect.
	[Fact]
	public void ItemsHealOrFillOnceAndAreSpent()
	{
		MainController mc = Battle("PC_Item_50001=1", "PC_Item_50101=1", "PC_Item_50201=1");
		EngineHost.Frames(1);
		CMainPlayer pc = mc.GetPlayer();
		pc.SetHP(100);
		mc.DoUseHealthItem();
		Assert.Equal(pc.MaxHP, pc.HP);
		Assert.Equal(0, pc.GetItemCount(50001));
		Assert.True(HasEffect(pc.PCModel, "potion_r"));
		pc.SetHP(100);
		mc.DoUseHealthItem();
		Assert.Equal(100, pc.HP);

		mc.DoUseSkillItem();
		mc.DoUseKnightItem();
		Assert.Equal(pc.AngerGaugeMax, pc.AngerGauge);
		Assert.Equal(pc.KnightGaugeMax, pc.KnightGauge);
		Assert.Equal(0, pc.GetItemCount(50101) + pc.GetItemCount(50201));
	}

	// Hurt knocks back and freezes the player; at 0 HP he dies (no attacks, the dead pose); with HP again he comes back,
	// invincible for 3 s.
	[Fact]
	public void DamageKnocksBackKillsAndTheDeadComeBack()
	{
		MainController mc = Battle();
		EngineHost.Frames(1);
		CMainPlayer pc = mc.GetPlayer();
		GameObject model = pc.PCModel;
		CHurtInfo hurt = new CHurtInfo { m_bHurt = true, m_fDistance = 0.3f, m_AttackerPos = new Vector3(0f, 0f, 1f) };
		model.SendMessage("OnApplyDamage", 100);
		model.SendMessage("OnHurtWithEvent", hurt);
		EngineHost.Frames(10);
		Assert.Equal(pc.MaxHP - 100, pc.HP);
		Assert.InRange(model.transform.position.z, -0.35f, -0.25f);
		Assert.False((bool)Member(model, "SuperCharController", "bMove"));

		model.SendMessage("OnApplyDamage", 5000);
		EngineHost.Frames(60);
		Assert.Equal(0, pc.HP);
		Assert.True(model.animation.IsPlaying("sword_wait_dead"));
		Assert.False((bool)Member(model, "SuperCharController", "DoFire"));

		pc.SetHP(pc.MaxHP);
		EngineHost.Frames(1);
		Assert.True(HasEffect(model, "respown"));
		Assert.True(Invincible(model));
		Assert.True((bool)Member(model, "SuperCharController", "DoFire"));
		EngineHost.QueueClick(300, 600);	// the shop opened at death closes: time goes on
		EngineHost.Frames(100);
		Assert.False(Invincible(model));
	}

	// AddExp: the level goes up while the EXP reaches the next level's (level 1 needs 100, level 2 300), the rest carried
	// over, with the new level's attributes, and is saved; at the last level it goes no higher.
	[Fact]
	public void ExpRaisesTheLevelWithTheRestCarriedOverUpToTheLast()
	{
		CMainPlayer pc = Battle("PC_Exp=90").GetPlayer();
		int maxHp = pc.MaxHP;
		Assert.False(pc.AddExp(5));
		Assert.True(pc.AddExp(310));
		Assert.Equal(3, pc.LV);
		Assert.Equal(5L, pc.lExp);
		Assert.Equal(maxHp + 160, pc.MaxHP);
		Assert.Equal(3, PlayerPrefs.GetInt("PC_Lv"));
		Assert.Equal("5", PlayerPrefs.GetString("PC_Exp"));

		pc = Battle("PC_Lv=49").GetPlayer();
		Assert.True(pc.AddExp(100000000));
		Assert.Equal(GlobeVar.CHARACTER_FINAL_LEVEL, pc.LV);
		Assert.False(pc.AddExp(100000000));
		Assert.Equal(GlobeVar.CHARACTER_FINAL_LEVEL, pc.LV);
	}

	// ExitGame saves the player and goes to MainPage through LoadingPage, leaving PvP.
	[Fact]
	public void ExitGameSavesAndGoesToTheMainPage()
	{
		MainController mc = Battle();
		MainController.pvp = true;
		EngineHost.Frames(1);
		mc.GetPlayer().AddGameMoney(500);
		mc.ExitGame();
		Assert.Equal(500, PlayerPrefs.GetInt("PC_Money", 0));
		Assert.Equal("MainPage", PlayerPrefs.GetString("NextLoadingPage"));
		Assert.Contains("[Application] LoadLevel LoadingPage", EngineHost.Events);
		Assert.False(MainController.pvp);
	}
}
