using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenusTests : IDisposable
{
	// Main page buttons (MainPage scene); the achievement button is at (220, 550).
	const float FriendX = 400, OptionX = 580, ExitX = 760, ButtonY = 665;
	// Option rows: 55 high from y 110; dialogs: the buttons' row and columns.
	const float RowX = 512, DialogY = 529;

	public void Dispose()
	{
		CommonData.Settings = null;
		DBCommon.IsConnectedToInternet = true;
		IGameCenter.Instance.m_bLoggedIn = false;
		IFacebook.Instance.m_bLoggedIn = false;
	}

	static void Click(float x, float y)
	{
		EngineHost.QueueClick(x, y);
		EngineHost.Frames(2);
	}

	static void ClickRow(int row)
	{
		Click(RowX, 137 + 55 * row);
	}

	static bool Drawn(string text)
	{
		return GUI.DrawList.Any(d => d.Text.Contains(text));
	}

	static string UI(int id)
	{
		return CommonData.UIContent(id);
	}

	static bool Logged(string line)
	{
		return EngineHost.Events.Any(e => e.Contains(line));
	}

	// The option page, signed in and logged in to the game server, with the server's backups cleared.
	static void StartBackupPage()
	{
		GameServer.Load();
		Scenes.Start("OptionPage", "signin");
		K1DBRequest.Login();
		EngineHost.Frames(2);
	}

	// Backup row, then Save (first of three) or Load (second), then OK where a confirmation follows.
	static void Backup(bool save)
	{
		ClickRow(3);
		Click(save ? 278 : RowX, DialogY);
		if (save)
			Click(337, DialogY);
	}

	// Each button stores its page and goes through LoadingPage to it; home on the option page
	// comes back; exit quits.
	[Fact]
	public void MainPageButtonsGoThroughTheLoadingPage()
	{
		Scenes.Start("MainPage");
		EngineHost.Frames(2);
		Click(OptionX, ButtonY);
		Assert.Equal("OptionPage", PlayerPrefs.GetString("NextLoadingPage"));
		Assert.NotNull(GameObject.Find("Main Script").GetComponent<OptionUI>());

		Click(902, 155);
		EngineHost.Frames(1);
		Assert.NotNull(GameObject.Find("MainPage"));
		Click(220, 550);
		EngineHost.Frames(1);
		Assert.Equal("AchievementViewPage", PlayerPrefs.GetString("NextLoadingPage"));
		Assert.NotNull(GameObject.Find("AchievementInfo"));
		Assert.Equal(new[] { "LoadingPage", "OptionPage", "LoadingPage", "MainPage", "LoadingPage", "AchievementViewPage" },
			EngineHost.Events.Where(e => e.StartsWith("[Application] LoadLevel")).Select(e => e.Substring(24)).ToArray());

		Scenes.Start("MainPage");
		EngineHost.Frames(2);
		Click(ExitX, ButtonY);
		Assert.Contains("[Application] Quit", EngineHost.Events);
	}

	// The friend button's checks in order: internet, sign-in, game server login; only then FriendPage.
	[Fact]
	public void TheFriendButtonChecksTheNetworkSignInAndLogin()
	{
		Scenes.Start("MainPage", "offline");
		K1DBRequest.Login();		// no account yet: the server login is dropped
		EngineHost.Frames(2);
		Click(FriendX, ButtonY);
		Assert.True(Logged("[MessageBox] " + UI(100013)));

		DBCommon.IsConnectedToInternet = true;
		Click(FriendX, ButtonY);
		Assert.True(Drawn(UI(100015)));
		Click(10, 10);

		((IGameCenterAndroid)IGameCenter.Instance).StartAuthorize();
		Click(FriendX, ButtonY);
		Assert.True(Drawn(UI(100012)));
		Assert.True(K1DBRequest.IsLoggedInK1Server);
		Click(10, 10);

		Click(FriendX, ButtonY);
		Assert.Equal("FriendPage", PlayerPrefs.GetString("NextLoadingPage"));
		Assert.Contains("[Application] LoadLevel FriendPage", EngineHost.Events);
	}

	// The operator picks the extra button; EU signs in with Facebook from the friend button.
	[Fact]
	public void TheOperatorPicksTheExtraButtonAndTheEUSignIn()
	{
		Scenes.Start("MainPage", "Operator=OPERATOR_KR");
		EngineHost.Frames(2);
		Click(700, 560);
		Assert.Contains("[Application] OpenURL http://m.promo-games.example", EngineHost.Events);

		Scenes.Start("MainPage", "Operator=OPERATOR_WO");
		EngineHost.Frames(2);
		Click(700, 560);
		Assert.DoesNotContain(EngineHost.Events, e => e.Contains("OpenURL"));

		Scenes.Start("MainPage", "Operator=OPERATOR_EU");
		EngineHost.Frames(2);
		Assert.True(Drawn("thumbr-T"));
		Click(FriendX, ButtonY);
		Assert.True(IFacebook.Instance.m_bLoggedIn);
		Assert.Equal("FB:1000001", PlayerPrefs.GetString("CurrentPlayer"));
	}

	// The hint shows while an achievement given to the player is unclaimed.
	[Fact]
	public void TheHintShowsWhileAnAchievementIsUnclaimed()
	{
		Scenes.Start("MainPage");
		EngineHost.Frames(2);
		Assert.False(Drawn("k01_p06"));
		MPlayerPrefab.SetInt("Achievement1", 40);
		EngineHost.LoadScene("MainPage");
		EngineHost.Frames(2);
		Assert.True(Drawn("k01_p06"));
		MPlayerPrefab.SetInt("AchievementReceived1", 1);
		EngineHost.LoadScene("MainPage");
		EngineHost.Frames(2);
		Assert.False(Drawn("k01_p06"));
	}

	// The language cycles through every language and the rows follow; sound and music stay off
	// after the page is loaded again.
	[Fact]
	public void OptionsCycleTheLanguageAndKeepSoundAndMusic()
	{
		Scenes.Start("OptionPage");
		EngineHost.Frames(2);
		string english = UI(12001);
		ClickRow(0);
		Assert.NotEqual("ENG", MutiLanguage.GetCurLanguage());
		Assert.True(Drawn(UI(12001)));
		Assert.False(Drawn(english));
		for (int i = 1; i < CommonData.m_pUIContentTable.m_vLanguage.Count; i++)
			ClickRow(0);
		Assert.Equal("ENG", MutiLanguage.GetCurLanguage());
		Assert.True(Drawn(english));

		ClickRow(1);
		ClickRow(2);
		EngineHost.LoadScene("OptionPage");
		EngineHost.Frames(2);
		Assert.False(PlaySound.IsSoundEnabled);
		Assert.False(PlaySound.IsMusicEnabled);
		Assert.True(Drawn(UI(12003)));
		Assert.True(Drawn(UI(12005)));
	}

	// A backup saved to the game server comes back on load, after its confirmation.
	[Fact]
	public void ABackupSavedToTheServerLoadsBack()
	{
		StartBackupPage();
		MPlayerPrefab.SetInt("PC_Lv", 7);
		Backup(true);
		Assert.True(Drawn(UI(12035)));
		Assert.Equal(1, PlayerPrefs.GetInt("SaveReward_1"));
		Click(RowX, DialogY);

		MPlayerPrefab.SetInt("PC_Lv", 9);
		Backup(false);
		Assert.True(Drawn("Lv: 7"));
		Click(337, DialogY);
		Assert.Equal(7, PlayerPrefs.GetInt("PC_Lv"));
	}

	// A save needs the player's id; the server's echo must match the saved game; the save reward is
	// given once.
	[Fact]
	public void ASaveChecksThePlayerIdTheEchoAndTheOneTimeReward()
	{
		StartBackupPage();
		PlayerPrefs.DeleteKey("CurrentPlayer");
		Backup(true);
		Assert.True(Drawn(UI(12036)));
		Click(RowX, DialogY);

		PlayerPrefs.SetString("CurrentPlayer", "G:1000001");
		ClickRow(3);
		Click(278, DialogY);
		EngineHost.QueueClick(337, DialogY);
		EngineHost.Frames(1);
		MPlayerPrefab.SetInt("PC_Lv", 3);	// changed before the server's reply
		EngineHost.Frames(1);
		Assert.True(Drawn(UI(12037)));
		Assert.False(PlayerPrefs.HasKey("SaveReward_1"));
		Click(RowX, DialogY);

		MPlayerPrefab.SetIntUnique("GotSaveReward_1", 1);
		Backup(true);
		Assert.True(Drawn(UI(12035)));
		Assert.False(PlayerPrefs.HasKey("SaveReward_1"));
	}

	// No backup, an empty one and one that is no list all read as no backup, and nothing is loaded.
	[Fact]
	public void ALoadWithoutAUsableBackupFindsNone()
	{
		StartBackupPage();
		MPlayerPrefab.SetInt("PC_Lv", 9);
		foreach (string keylist in new[] { null, "[]", "{\"PC_Lv\":1}" })
		{
			if (keylist != null)
				GameServer.BackupSaveData("G:1000001", keylist);
			Backup(false);
			Assert.True(Drawn(UI(12039)));
			Click(RowX, DialogY);
		}
		Assert.Equal(9, PlayerPrefs.GetInt("PC_Lv"));
	}

	// Offline the game server answers nothing: a save and a load fail, and the login never goes through.
	[Fact]
	public void OfflineTheBackupAndTheLoginFail()
	{
		StartBackupPage();
		DBCommon.IsConnectedToInternet = false;
		Backup(true);
		Assert.True(Drawn(UI(12036)));
		Click(RowX, DialogY);
		Backup(false);
		Assert.True(Drawn(UI(12039)));

		Scenes.Start("OptionPage", "signin", "offline");
		K1DBRequest.Login();
		EngineHost.Frames(2);
		Assert.False(K1DBRequest.IsLoggedInK1Server);
	}

	// About shows the version and closes on a tap; the record dialog fills in the saved player and its
	// OK goes on to the backup, which asks for a sign-in first.
	[Fact]
	public void AboutAndTheRecordDialog()
	{
		Scenes.Start("OptionPage");
		EngineHost.Frames(2);
		ClickRow(4);
		Assert.True(Drawn(CommonData.VersionInfo));
		Click(RowX, 300);
		Assert.False(Drawn(CommonData.VersionInfo));

		MPlayerPrefab.SetInt("PC_Lv", 7);
		MPlayerPrefab.SetInt("PC_Money", 1234567);
		Click(122, 155);
		Assert.True(Drawn(UI(20102).Replace("%ACCOUNT", UI(20108)).Replace("%LEVEL", "7").Replace("%SILVER", 1234567.ToString("N0"))
			.Replace("%HONOR", "0").Replace("%DIAMOND", "0").Replace("%TIME", UI(20104))));
		Click(337, DialogY);
		Assert.True(Drawn(UI(100015)));
	}

	// The debug rows are there only in debug mode; each does its reset.
	[Fact]
	public void DebugRowsOnlyInDebugModeEachDoingItsReset()
	{
		Scenes.Start("OptionPage");
		EngineHost.Frames(2);
		ClickRow(5);
		Assert.False(Drawn("Normal Reset"));
		Assert.False(Logged("[MessageBox]"));

		CommonData.Settings["Debug"] = "1";
		MPlayerPrefab.SetInt("PC_Lv", 5);
		MPlayerPrefab.SetInt("Achievement4", 100);
		MPlayerPrefab.SetInt("AchievementReceived2", 1);
		ClickRow(8);
		Assert.Equal(new[] { true, true, true, false }, new[] { 1, 2, 3, 4 }.Select(id => PlayerPrefs.HasKey("Achievement" + id)).ToArray());
		Assert.False(PlayerPrefs.HasKey("AchievementReceived2"));

		ClickRow(10);
		Assert.Equal(10L, CommonData.m_pPlayerLevelTable.m_mapEntry[1].m_lExp);
		ClickRow(5);
		Assert.Equal(100L, CommonData.m_pPlayerLevelTable.m_mapEntry[1].m_lExp);
		Assert.False(PlayerPrefs.HasKey("PC_Lv"));

		ClickRow(6);
		Assert.Equal(new[] { 1, 10, 60 }, new[] { PlayerPrefs.GetInt("TestPCType"), PlayerPrefs.GetInt("Level_1_Onslaught"), PlayerPrefs.GetInt("Level_1_Wave") });
		ClickRow(7);
		Assert.Equal(new[] { 2, 1, 1 }, new[] { PlayerPrefs.GetInt("TestPCType"), PlayerPrefs.GetInt("Level_1_Onslaught"), PlayerPrefs.GetInt("Level_1_Wave") });
		ClickRow(9);
		Assert.True(Logged("[MessageBox] Dynamic Font Test"));
		Assert.Equal(new[] { "Events", "Use Happy Mode", "Normal", "Super", "Money" },
			EngineHost.Events.Where(e => e.StartsWith("[MessageBox] Debug Mode")).Select(e => e.Substring(25).Replace(" Reset !!!", "")).ToArray());
	}

	// A completed achievement shows its name, text and progress, pays its diamonds once and
	// stays claimed.
	[Fact]
	public void ACompletedAchievementPaysItsRewardOnce()
	{
		Scenes.Start("AchievementViewPage", "1", "100");
		EngineHost.Frames(2);
		Assert.True(Drawn("First Steps") && Drawn("Finish your first battle.") && Drawn("100%"));
		Click(512, 524);
		Assert.Equal(10, PlayerPrefs.GetInt("PC_Gold"));
		Assert.True(Drawn(UI(4009).Replace("%DIAMOND", "10")));
		Click(10, 10);
		Click(512, 524);
		EngineHost.LoadScene("AchievementViewPage");
		EngineHost.Frames(2);
		Click(512, 524);
		Assert.Equal(10, PlayerPrefs.GetInt("PC_Gold"));
		Assert.True(Drawn(UI(15001)));
	}

	// Rewards up to 999 are diamonds, above that honor; an incomplete achievement pays nothing.
	[Fact]
	public void RewardsAreDiamondsUpTo999AndHonorAbove()
	{
		Scenes.Start("AchievementViewPage", "3", "100");
		EngineHost.Frames(2);
		Click(512, 524);
		Assert.Equal(999, PlayerPrefs.GetInt("PC_Gold"));

		Scenes.Start("AchievementViewPage", "2", "100");
		EngineHost.Frames(2);
		Click(512, 524);
		Assert.Equal(new[] { 0, 1000 }, new[] { PlayerPrefs.GetInt("PC_Gold"), PlayerPrefs.GetInt("PC_Honor") });

		Scenes.Start("AchievementViewPage", "2", "99");
		EngineHost.Frames(2);
		Assert.True(Drawn("99%"));
		Click(512, 524);
		Assert.False(PlayerPrefs.HasKey("AchievementReceived2"));

		// Without a skin the panel draws in the default one.
		GameObject.Find("AchievementInfo").GetComponent<UIAchevementInfo>().Skin = null;
		EngineHost.Frames(1);
		Assert.True(Drawn(UI(15004)));
	}
}
