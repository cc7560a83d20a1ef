using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PvpTests : IDisposable
{
	// Each test starts the game server afresh; the first update of a run is always sent.
	public PvpTests()
	{
		GameServer.Load();
		K1DBRequest.IsPvpDataDirty = true;
		MainController.pvp = false;
	}

	public void Dispose()
	{
		DBCommon.IsConnectedToInternet = true;
	}

	// The page with that id and name saved (none without) and these diamonds; after 110 frames the lists are in and scrolled.
	static PvpPage Start(int diamonds, params string[] args)
	{
		Scenes.Start("PvpPage", args);
		PvpPage page = GameObject.Find("PvpPage").GetComponent<PvpPage>();
		page.mainPC.m_iDiamond = diamonds;
		EngineHost.Frames(args.Length > 1 ? 110 : 2);
		return page;
	}

	static void Tap(float x, float y)
	{
		EngineHost.QueueClick(x, y);
		EngineHost.Frames(2);
	}

	static void Tap(string text)
	{
		Rect r = GUI.DrawList.Last(d => d.Text == text).Rect;
		Tap(r.center.x, r.center.y);
	}

	static void Type(string text)
	{
		EngineHost.QueueText(text);
		EngineHost.Frames(1);
	}

	static bool Drawn(string text)
	{
		return GUI.DrawList.Any(d => d.Text == text);
	}

	static bool Loaded(string next)
	{
		return EngineHost.Events.Contains("[Application] LoadLevel LoadingPage") && MPlayerPrefab.GetString("NextLoadingPage") == next;
	}

	// The name typed in, both lists come from the server; the first row's tap dresses the model in its
	// gear and saves it and the four rows after it as enemy slots 5 to 1; a free challenge loads the PvP battle.
	[Fact]
	public void NamedPlayerPicksAnOpponentAndAFreeChallengeLoadsTheBattle()
	{
		PvpPage page = Start(0);
		Type("Sir Test");
		Tap("OK");
		EngineHost.Frames(95);
		Assert.True(Drawn("Sir Test") && Drawn("Rank 17 (100%)") && Drawn("Free attempts left: 10"));
		Assert.True(Drawn("Gawen") && Drawn("Kay") && Drawn("Lv.28"));

		Tap(740, 168);
		Assert.Equal(new[] { 30002, 30102, 30201, 30302, 30401, 20102, 20301, 40001 }, page.m_PC.m_iEquipID);
		Assert.True(GameObject.Find("PCViewerCamera").GetComponent<MPlayerViewer>().enabled);
		Assert.Equal("pvp-0007", MPlayerPrefab.GetString("PvpEnemy_ID_5"));
		Assert.Equal("Kay", MPlayerPrefab.GetString("PvpEnemy_Name_1"));

		Tap(248, 638);
		Assert.True(Drawn("#5") && Drawn("Lv. 20"));
		Tap("Yes");
		Assert.True(Loaded("ZenFighting") && MainController.pvp);
		Assert.Equal(10003, MPlayerPrefab.GetInt("Selected_Level", 0));
	}

	// A blank name reopens the dialog and the fetch waits (no giving up after five tries); a first tap on one's own entry shows one's gear, the
	// next opens the rename; cancelling the first dialog goes back to MainPage.
	[Fact]
	public void TheNameDialogReopensUntilANameIsGivenAndCancelGoesToMainPage()
	{
		Start(0);
		Type("   ");
		Tap("OK");
		EngineHost.Frames(20 * 30);
		Assert.True(Drawn("Enter your name") && Drawn("Free attempts left: ") && !Loaded("MainPage"));
		Assert.Equal(string.Empty, MPlayerPrefab.GetString("PvP_Name"));

		Type("Sir Test");
		Tap("OK");
		EngineHost.Frames(95);
		Assert.True(Drawn("Rank 17 (100%)"));
		Tap(248, 174);
		Assert.False(CUICheckDialog.IsVisible());
		Tap(248, 174);
		Assert.True(Drawn("Enter your name"));

		Start(0);
		Tap("Cancel");
		Assert.True(Loaded("MainPage"));
	}

	// No free attempts left: the challenge asks for 50 diamonds, shows the no-money message without them,
	// and with them pays and loads the battle.
	[Fact]
	public void WithoutFreeAttemptsAChallengeCostsFiftyDiamonds()
	{
		foreach (int diamonds in new[] { 49, 60 })
		{
			CMainPlayer pc = Start(diamonds, "pvp-0000", "Tester").mainPC;
			Tap(760, 80);
			Tap(740, 168);
			Tap(248, 638);
			Tap("Yes");
			Assert.True(Drawn("All 10 free challenges are used. Challenge for 50 diamonds?"));
			Tap("Yes");
			Assert.Equal(diamonds < 50, Drawn("Not enough diamonds."));
			Assert.Equal(diamonds >= 50, Loaded("ZenFighting"));
			Assert.Equal(diamonds < 50 ? 49 : 10, pc.m_iDiamond);
		}
	}

	// A waiting reward opens its tab first with the daily rank; the claim pays the tier once, the server refuses
	// another claim that day, and the page opens on the list afterwards.
	[Fact]
	public void TheDailyRewardIsPaidOnce()
	{
		Start(0, "pvp-0000", "Tester");
		Assert.True(Drawn("Daily rank 9 (64%)") && Drawn("Peasant's reward"));
		Tap(248, 638);
		EngineHost.Frames(1);
		Assert.True(Drawn("Daily reward: 2000 silver!"));
		Assert.Equal(2000, MPlayerPrefab.GetInt("PC_Money", 0));
		Assert.Contains(GUI.DrawList, d => d.Kind == "box" && d.Rect.y == 603);

		bool? again = null;
		K1DBRequest.ReceivePvpReward(granted => again = granted);
		EngineHost.Frames(1);
		Assert.False(again);
		Start(0, "pvp-0000", "Tester");
		Assert.Contains(GUI.DrawList, d => d.Text.StartsWith("Rank "));
	}

	// Without the player's row the page asks five times, three seconds apart, then goes back to MainPage.
	[Fact]
	public void WithoutThePlayersRowThePageGivesUpAfterFiveTries()
	{
		Start(0, "pvp-0000", "Tester", "offline");
		EngineHost.Frames(14 * 30 - 110);
		Assert.False(Loaded("MainPage"));
		EngineHost.Frames(40);
		Assert.True(Loaded("MainPage"));
	}
}
