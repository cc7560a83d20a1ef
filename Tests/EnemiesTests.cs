using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The battle's enemies (ZenFighting without its HUD) and the prototype monsters of Samples.
public class EnemiesTests
{
	// The battle with these prefs (KEY=VALUE; Selected_Level=10003 is PvP), without its HUD.
	static MainController Battle(params string[] prefs)
	{
		Scenes.Start("ZenFighting", prefs);
		GameObject.Find("Controller").SetActive(false);
		return GameObject.Find("MainController").GetComponent<MainController>();
	}

	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	static int Behavior(GameObject monster)
	{
		return Field<AIBehaviorEntry>(monster.GetComponent<NPCAI>(), "pCurrentBehavior").m_iID;
	}

	static List<GameObject> Tagged(string prefab)
	{
		return GameObject.FindGameObjectsWithTag("corpse").Where(o => o.name == prefab + "(Clone)").ToList();
	}

	// The one monster SummonMonster made, placed at z ahead of the player.
	static GameObject Summon(MainController mc, int monster, int ai, float z)
	{
		mc.SummonMonster(monster, ai, 1, Vector3.zero);
		GameObject obj = Tagged(monster == 201 ? "corpse_001" : "mon_001").Last();
		obj.transform.position = new Vector3(0f, 0f, z);
		return obj;
	}

	static void Kill(GameObject enemy)
	{
		enemy.SendMessage("OnApplyDamage", 100000);
	}

	// The clips whose names start so that began playing since seen was filled, in order.
	static List<string> Began(Animation anim, string name, HashSet<AnimationState> seen)
	{
		List<string> began = new List<string>();
		foreach (AnimationState state in anim)
		{
			if (state.enabled && state.name.StartsWith(name) && seen.Add(state))
				began.Add(state.name);
		}
		return began;
	}

	// The level's first wave comes round the player, walks up and hits him for FightingFomula's damage; each
	// kill counts and the cleared wave brings the next; the dead go after their dead time.
	[Fact]
	public void LevelWavesComeAttackAndCountTheirKills()
	{
		MainController mc = Battle("Selected_Level=1");
		CMainPlayer pc = mc.GetPlayer();
		List<GameObject> wave = Tagged("mon_001");
		Assert.Equal(3, wave.Count);
		Assert.All(wave, m => Assert.InRange(m.transform.position.magnitude, 2.9f, 3.1f));
		int damage = FightingFomula.ComputerDamage("", wave[0].GetComponent<CCharacterAttr>(), pc.PCModel.GetComponent<CCharacterAttr>());
		EngineHost.Frames(150);
		Assert.All(wave, m => Assert.True(m.transform.position.magnitude < 1.2f));
		Assert.True(pc.HP < pc.MaxHP);
		Assert.Equal(0, (pc.MaxHP - pc.HP) % damage);

		wave.ForEach(Kill);
		EngineHost.Frames(1);
		Assert.Equal(3, MPlayerPrefab.GetInt("Record_Total_Kill", 0));
		Assert.Equal(0, MPlayerPrefab.GetInt("Record_Orz_Kill", 0));
		Assert.Equal(2, mc.m_iWave);
		Assert.Equal(4, Tagged("corpse_001").Count);
		Assert.True(wave[0].GetComponent<NPCAnimation>().Dead);
		EngineHost.Frames(60);
		Assert.All(wave, m => Assert.False(m));
	}

	// Behaviours are tried in table order (the first-pick one first); a monster that cannot reach its range gives up
	// after 3 s and picks again by distance, and with none passing takes the null behaviour.
	[Fact]
	public void BehavioursGoInTableOrderGiveUpAfterThreeSecondsAndFallBackToNull()
	{
		MainController mc = Battle();
		GameObject soldier = Summon(mc, 101, 101, 10f);
		GameObject boss = Summon(mc, 102, 102, -8f);
		Assert.Equal(1001, Behavior(soldier));
		Assert.Equal(1003, Behavior(boss));
		EngineHost.Frames(88);
		Assert.Equal(1001, Behavior(soldier));
		EngineHost.Frames(4);
		Assert.Equal(1002, Behavior(soldier));
		Assert.Equal(0, Behavior(boss));
		Assert.Same(mc.pAIBehaviorTable.m_pNullAI, Field<AIBehaviorEntry>(boss.GetComponent<NPCAI>(), "pCurrentBehavior"));
	}

	// After its entrance a monster in range plays its behaviour's attacks, then waits out its cool-down (wait time and
	// the behaviour's CD, 2.5 s) before the next behaviour attacks.
	[Fact]
	public void AttacksWaitOutTheCooldown()
	{
		MainController mc = Battle();
		NPCAnimation anim = Summon(mc, 101, 101, 0.6f).GetComponent<NPCAnimation>();
		List<float> starts = new List<float>();
		AnimationState last = null;
		for (int i = 0; i < 240; i++)
		{
			EngineHost.Frames(1);
			Assert.Equal(i < 29, anim.IsInvincible());
			if (anim.lastAtk != null && anim.lastAtk != last)
				starts.Add(Time.time);
			last = anim.lastAtk;
		}
		Assert.Equal(3, starts.Count);
		Assert.InRange(starts[0], 1f, 1.2f);
		Assert.InRange(starts[1] - starts[0], 3.5f, 3.7f);
		Assert.InRange(starts[2] - starts[1], 0.9f, 1.2f);
		Assert.Equal(1003, Behavior(anim.gameObject));
	}

	// The boss's states: within 1.5 of its target it attacks 1.5 times as fast; at half HP or less it walks 1.5 times as
	// fast, with its effect, until healed. Every 10 s it summons two monsters beside it.
	[Fact]
	public void StatesChangeSpeedsWhileTheyHoldAndSummonsComeOnTheTimer()
	{
		MainController mc = Battle();
		GameObject boss = Summon(mc, 102, 102, 1f);
		EngineHost.Frames(45);
		Assert.Equal(1.5f, boss.GetComponent<NPCAnimation>().lastAtk.speed);
		NPCWalkAround walk = boss.GetComponent<NPCWalkAround>();
		Assert.Equal(0.8f, Field<float>(walk, "m_fSpeedScale"), 3);

		CCharacterAttr attr = boss.GetComponent<CCharacterAttr>();
		attr.m_Attr[GlobeVar.PAR_HP] = 750;
		EngineHost.Frames(1);
		Assert.Equal(1.2f, Field<float>(walk, "m_fSpeedScale"), 3);
		Assert.Contains(boss.GetComponentsInChildren<Transform>(), t => t.name == "buff_mon");
		attr.m_Attr[GlobeVar.PAR_HP] = 1500;
		EngineHost.Frames(1);
		Assert.Equal(0.8f, Field<float>(walk, "m_fSpeedScale"), 3);

		Assert.Single(Tagged("mon_001"));
		EngineHost.Frames(255);
		List<GameObject> all = Tagged("mon_001");
		Assert.Equal(3, all.Count);
		Assert.All(all, m => Assert.True((m.transform.position - boss.transform.position).magnitude < 2f));
	}

	// The companion, a saved friend, follows the player; it takes a corpse in range, walks up and hits it; when the
	// player runs off it comes back to him.
	[Fact]
	public void TheCompanionFollowsAttacksCorpsesAndComesBack()
	{
		MainController mc = Battle("Friend_Name=Ally", "Friend_Level=5", "Friend_WeaponA=20201");
		CNPCPlayer friend = mc.GetFriend();
		GameObject model = friend.PCModel;
		GameObject player = mc.GetMainPC();
		Assert.Equal("Ally", friend.m_sName);
		Assert.Equal(2, friend.GetCurrentWeaponType());
		Assert.True(model.GetComponent<CCharacterAttr>().IsFriend);
		EngineHost.Frames(2);
		Assert.Same(player, model.GetComponent<NPCAI>().Target);

		GameObject corpse = Scenes.Make("Target", "corpse");
		corpse.transform.position = new Vector3(4f, 0f, 0f);
		CCharacterAttr attr = corpse.AddComponent<CCharacterAttr>();
		attr.m_Attr = new int[GlobeVar.ROLE_TOTAL_PROPERTY_NUM];
		attr.m_Attr[GlobeVar.PAR_HP] = attr.m_Attr[GlobeVar.PAR_MAX_HP] = 10000;
		corpse.AddComponent<AnimationHandler>();
		EngineHost.Frames(150);
		Assert.Same(corpse, model.GetComponent<NPCAI>().Target);
		Assert.True(attr.HP < 10000);

		player.transform.position = new Vector3(-10f, 0f, 0f);
		EngineHost.Frames(60);
		Assert.Same(player, model.GetComponent<NPCAI>().Target);
		Assert.True(model.transform.position.x < 2f);
	}

	// The PvP battle: each saved slot's player comes as a wave, with its saved gear, marked a PvP enemy the player can
	// hit; it goes for the player and hits him; its kill counts into Record_PvP_Kill and brings the next slot.
	[Fact]
	public void PvpEnemiesFromTheSavedSlotsFightThePlayerAndCountTheirKills()
	{
		string[] prefs = Enumerable.Range(1, 5).SelectMany(i => new[] { "PvpEnemy_Name_" + i + "=P" + i, "PvpEnemy_WeaponA_" + i + "=20201" })
			.Concat(new[] { "Selected_Level=10003" }).ToArray();
		MainController mc = Battle(prefs);
		GameObject enemy = GameObject.Find("PvpEnemy_Model_1");
		CCharacterAttr attr = enemy.GetComponent<CCharacterAttr>();
		Assert.True(attr.IsPvpEnemy);
		Assert.Equal("corpse", enemy.tag);
		CNPCPlayer player = (CNPCPlayer)((AnimationHandler)enemy.GetComponent(typeof(AnimationHandler))).playerObject;
		Assert.Equal("P1", player.m_sName);
		Assert.Equal(2, player.GetCurrentWeaponType());
		Assert.Same(mc.GetMainPC(), enemy.GetComponent<NPCAI>().Target);
		mc.pAIBehaviorTable.m_mapEntry[1101].m_fGoBack = 2f;
		EngineHost.Frames(120);
		CMainPlayer pc = mc.GetPlayer();
		Assert.True(pc.HP < pc.MaxHP);
		Assert.Equal(0, (pc.MaxHP - pc.HP) % FightingFomula.ComputerDamage("", attr, mc.GetMainPC().GetComponent<CCharacterAttr>()));

		Kill(enemy);
		EngineHost.Frames(1);
		Assert.Equal(1, MPlayerPrefab.GetInt("Record_PvP_Kill", 0));
		Assert.Equal(1, MPlayerPrefab.GetInt("Record_Total_Kill", 0));
		Assert.Equal("P2", GameObject.Find("PvpEnemy_Player_2").GetComponent<CNPCPlayer>().m_sName);
		EngineHost.Frames(150);
		Assert.False(enemy);
	}

	// In the Orz arena corpses walk in (the walk clip), stand (the wait clip), attack every 2 s with the two
	// attack clips in turn, their event hitting the player; dead they play their death and go a second later. Their
	// kills count into Record_Orz_Kill too.
	[Fact]
	public void CorpsesWalkIdleAttackDieAndGo()
	{
		MainController mc = Battle("Selected_Level=10002");
		List<GameObject> corpses = Tagged("corpse_001");
		Assert.Equal(6, corpses.Count);
		Animation anim = corpses[0].animation;
		EngineHost.Frames(2);
		Assert.True(corpses[0].GetComponent<WalkAround>().IsMoving());
		Assert.True(anim.IsPlaying("mon_move_artmove"));
		CMainPlayer pc = mc.GetPlayer();
		List<string> attacks = new List<string>();
		HashSet<AnimationState> seen = new HashSet<AnimationState>();
		for (int i = 0; i < 180; i++)
		{
			EngineHost.Frames(1);
			attacks.AddRange(Began(anim, "mon_atk", seen));
		}
		Assert.False(corpses[0].GetComponent<WalkAround>().IsMoving());
		Assert.True(anim.IsPlaying("mon_bwait_000"));
		Assert.Equal(new[] { "mon_atk_000", "mon_atk_001" }, attacks);
		Assert.True(pc.HP < pc.MaxHP);

		corpses.ForEach(Kill);
		EngineHost.Frames(2);
		Assert.True(anim.IsPlaying("mon_hit_004_move"));
		Assert.Equal(6, MPlayerPrefab.GetInt("Record_Orz_Kill", 0));
		Assert.Equal(2, mc.m_iWave);
		EngineHost.Frames(30);
		Assert.All(corpses, c => Assert.False(c));
	}

	// NPC006 and NPC007 walk to knight_move and stop at their distance, attack every 2 s there; each hit of the
	// hero hurts them, the tenth kills them, and they go 2 s (NPC006) or 5 s (NPC007) later.
	[Fact]
	public void PrototypeMonstersWalkAttackEveryTwoSecondsHurtAndDie()
	{
		Scenes.Start("Samples");
		GameObject npc6 = GameObject.Find("NPC006 2");
		GameObject npc7 = GameObject.Find("NPC007 1");
		Vector3 knight = GameObject.Find("knight_move").transform.position;
		EngineHost.Frames(240);
		Assert.InRange((npc6.transform.position - knight).magnitude, 0.38f, 0.42f);
		Assert.InRange((npc7.transform.position - knight).magnitude, 0.79f, 0.83f);
		HashSet<AnimationState> seen = new HashSet<AnimationState>();
		Began(npc6.animation, "npc006_attack", seen);
		List<string> attacks = new List<string>();
		for (int i = 0; i < 120; i++)
		{
			EngineHost.Frames(1);
			attacks.AddRange(Began(npc6.animation, "npc006_attack", seen));
		}
		Assert.Equal(2, attacks.Count);
		// The second attack plays once over the base pose.
		AnimationState second = npc6.animation["npc006_attack_02"];
		Assert.Contains("npc006_attack_02", attacks);
		Assert.Equal(1, second.layer);
		Assert.Equal(WrapMode.Once, second.wrapMode);

		npc6.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
		EngineHost.Frames(1);
		Assert.True(npc6.animation.IsPlaying("npc006_hit"));
		for (int i = 0; i < 10; i++)
		{
			npc6.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
			npc7.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
		}
		EngineHost.Frames(61);
		Assert.False(npc6);
		Assert.True(npc7.animation.IsPlaying("npc007_wait_dead"));
		EngineHost.Frames(90);
		Assert.False(npc7);
	}
}
