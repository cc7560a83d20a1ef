using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
	public void Dispose()
	{
		GameServer.ServerTime = null;
		DBCommon.IsConnectedToInternet = true;
	}

	// The ServerActions scene at a server time; ServerActionChecker's outcomes are collected.
	static ServerActionChecker StartChecker(string time, List<bool> outcomes)
	{
		Scenes.Start("ServerActions", time);
		ServerActionChecker checker = ServerActionChecker.Instance;
		checker.fnCallback = outcomes.Add;
		return checker;
	}

	// Inside the seeded 2026–2036 event (the last row), a multiplier above 1 turns its bonus on; 4 is kept as 3 but off,
	// 0.5 as 1 and off; the callback gets true.
	[Fact]
	public void AnEventWindowHoldingTheServerTimeSetsTheBonuses()
	{
		List<bool> outcomes = new List<bool>();
		ServerActionChecker checker = StartChecker("2030-06-01T12:00:00", outcomes);
		EngineHost.Frames(3);
		Assert.Equal(new[] { true }, outcomes);
		Assert.True(checker.Use_Arena_Silver_Bonus);
		Assert.Equal(1.5f, checker.Arena_Silver_Bonus);
		Assert.False(checker.Use_Arena_Exp_Bonus);
		Assert.Equal(3f, checker.Arena_Exp_Bonus);
		Assert.False(checker.Use_Arena_Fp_Bonus);
		Assert.Equal(1f, checker.Arena_Fp_Bonus);
		Assert.True(checker.Use_Pvp_Fp_Bonus);
		Assert.Equal(3f, checker.Pvp_Fp_Bonus);
		Assert.False(checker.Use_Camelot_Silver_Bonus);
	}

	// A later query at a time outside every window turns the bonuses off again, every multiplier back to 1, and the callback gets false;
	// so does a query that gets no rows (offline).
	[Fact]
	public void AServerTimeOutsideEveryWindowLeavesTheBonusesOff()
	{
		List<bool> outcomes = new List<bool>();
		ServerActionChecker checker = StartChecker("2030-06-01T12:00:00", outcomes);
		EngineHost.Frames(3);
		GameServer.ServerTime = new DateTime(2037, 1, 1, 12, 0, 0);
		checker.QueryServerAction();
		EngineHost.Frames(2);
		Assert.Equal(new[] { true, false }, outcomes);
		Assert.False(checker.Use_Arena_Silver_Bonus);
		Assert.Equal(1f, checker.Arena_Silver_Bonus);
		Assert.False(checker.Use_Pvp_Fp_Bonus);
		Assert.Equal(1f, checker.Pvp_Silver_Bonus);

		DBCommon.IsConnectedToInternet = false;
		checker.QueryServerAction();
		EngineHost.Frames(2);
		Assert.Equal(new[] { true, false, false }, outcomes);
	}

	// An active row before an inactive one still makes the outcome true.
	[Fact]
	public void AnActiveRowBeforeAnInactiveOneIsAnEvent()
	{
		List<bool> outcomes = new List<bool>();
		ServerActionChecker checker = StartChecker("2025-12-30T12:00:00", outcomes);
		EngineHost.Frames(3);
		Assert.Equal(new[] { true }, outcomes);
		Assert.True(checker.Use_Camelot_Silver_Bonus);
	}

	// The query sent in the checker's Start (frame 1) is answered on frame 2, as a network reply would be.
	[Fact]
	public void AServerReplyArrivesOnALaterFrame()
	{
		List<bool> outcomes = new List<bool>();
		StartChecker("2030-06-01T12:00:00", outcomes);
		EngineHost.Frames(1);
		Assert.Empty(outcomes);
		EngineHost.Frames(1);
		Assert.Single(outcomes);
	}

	// PvpReward takes the reward's name in the current language, and the ENG one when it has none.
	[Fact]
	public void APvpRewardNameFallsBackToEnglish()
	{
		Scenes.Start("ServerActions");
		MutiLanguage.SetNextLanguage(true);
		string language = MutiLanguage.GetCurLanguage();
		Assert.NotEqual("ENG", language);
		DBResultSet rs = new DBResultSet();
		rs.AddResult(4);
		rs.AddRow("{\"ENG\":\"Gold crown\",\"" + language + "\":\"Crown\"}", 30, 0, 0);
		rs.AddRow("{\"ENG\":\"Silver purse\"}", 0, 0, 500);
		rs.FetchRow();
		Assert.Equal("Crown", new PvpReward(rs).name);
		rs.FetchRow();
		Assert.Equal("Silver purse", new PvpReward(rs).name);
	}
}
