using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The ShopPage scene: tabs (74+92*i,142); the list's rows at y 300 and 460; board Preview (160,610), Buy (330,610).
public class StoreTests : IDisposable
{
	public void Dispose()
	{
		CommonData.Settings = null;
	}

	static CMainPlayer Shop(params string[] args)
	{
		Scenes.Start("ShopPage", args);
		EngineHost.Frames(2);
		return GameObject.Find("MainPlayer").GetComponent<CMainPlayer>();
	}

	static void Click(float x, float y, int frames = 2)
	{
		EngineHost.QueueClick(x, y);
		EngineHost.Frames(frames);
	}

	static bool Drawn(string text)
	{
		return GUI.DrawList.Any(d => d.Text == text);
	}

	// The entry names the list shows, top row first.
	static string[] Names()
	{
		return GUI.DrawList.Where(d => d.Kind == "label" && (d.Rect.y == 309 || d.Rect.y == 469)).Select(d => d.Text).ToArray();
	}

	// The state label of the list's top row.
	static string TopState()
	{
		return GUI.DrawList.Last(d => d.Kind == "label" && d.Rect.x == 45 && d.Rect.y == 391).Text;
	}

	static string[] RiderParts(CMainPlayer pc)
	{
		return pc.PCModel.GetComponent<SkinnedMeshRenderer>().materials.Select(m => m.name).ToArray();
	}

	// The list opens on the first weapon not owned; its board compares it with the weapon in hand;
	// buying it with silver pays, adds, wears and saves it, and the list then shows it equipped.
	[Fact]
	public void BuyingWithSilverPaysAddsSavesAndTheListShowsItEquipped()
	{
		Shop("PC_Lv=15", "PC_Money=6000", "PC_Item_20102=1", "PC_Item_20301=1");
		Assert.Equal(new[] { "Halberd", "Glaive" }, Names());
		Assert.Equal("Limited", TopState());

		Click(250, 360);
		Assert.True(Drawn("Attack + 110") && Drawn(" (+60)"));
		Click(330, 610);
		Assert.Equal(1000, PlayerPrefs.GetInt("PC_Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("PC_Item_20401"));
		Assert.Equal(20401, PlayerPrefs.GetInt("PC_WeaponA"));

		Click(300, 720);
		Assert.Equal("Equipped", TopState());
	}

	// Too little silver: the message and nothing bought. Diamonds: the confirm dialog first, the same item
	// again without it.
	[Fact]
	public void BuyingChecksTheMoneyAndAsksBeforeTheFirstDiamondPurchase()
	{
		CMainPlayer pc = Shop("PC_Lv=15", "PC_Money=4999", "PC_Gold=12", "PC_Item_20102=1", "PC_Item_20301=1");
		Click(250, 360);
		Click(330, 610);
		Assert.True(Drawn("Not enough silver."));
		Assert.Equal(4999, pc.m_iGameMoney);
		Assert.False(pc.HaveItem(20401));

		Click(300, 720);
		Click(350, 142);
		Click(260, 640, 8);
		Assert.Equal(new[] { "Rage Potion", "Knight Horn" }, Names());
		Click(250, 520);
		Click(330, 610);
		Assert.True(Drawn("Buy Knight Horn with diamonds?"));
		Assert.Equal(12, pc.m_iDiamond);
		Click(400, 530);
		Assert.Equal(7, PlayerPrefs.GetInt("PC_Gold"));
		Assert.Equal(5, PlayerPrefs.GetInt("PC_Item_50201"));

		Click(250, 520);
		Click(330, 610);
		Assert.False(Drawn("Buy Knight Horn with diamonds?"));
		Assert.Equal(2, PlayerPrefs.GetInt("PC_Gold"));
		Assert.Equal(10, PlayerPrefs.GetInt("PC_Item_50201"));

		Click(300, 720);
		Click(250, 520);
		Click(330, 610);
		Assert.True(Drawn("Not enough diamonds."));
	}

	// Real money goes to the app store's billing and stays unpaid; the KR operator confirms the price first.
	[Fact]
	public void RealMoneyStaysUnpaidAndKRConfirmsThePrice()
	{
		CMainPlayer pc = Shop("Operator=OPERATOR_KR");
		Click(442, 142);
		Click(250, 360);
		Click(330, 610);
		Assert.True(Drawn("Buy 100 Diamonds for 1?"));
		Assert.DoesNotContain(EngineHost.Events, e => e.StartsWith("[AppStore]"));
		Click(400, 530);
		Assert.Contains("[AppStore] purchase AK1501: unpaid", EngineHost.Events);
		Assert.False(pc.HaveItem(60001));
		Assert.Equal(0, pc.m_iDiamond);

		CommonData.Settings = null;
		pc = Shop();
		Click(442, 142);
		Click(250, 520);
		Click(330, 610);
		Assert.Contains("[AppStore] purchase AK1502: unpaid", EngineHost.Events);
		Assert.False(pc.HaveItem(60002));
	}

	// Each promotion (the Bank's third column, a row each) has a Go that closes the board and does what it says: its web
	// page, the offer wall, or the options page (the backup) through the loading page.
	[Fact]
	public void EachPromotionsGoDoesWhatItSays()
	{
		string[] done = { "OpenURL http://m.promo-games.example/rate", "OpenURL http://m.promo-games.example/update",
			"OpenURL http://m.promo-games.example/facebook", "OpenURL http://m.promo-games.example/weibo", "[Tapjoy] show offers",
			"OpenURL http://m.promo-games.example/serial", "OpenURL http://www.publisher-site.example/facebook",
			"OpenURL http://m.promo-games.example/partner", "LoadLevel OptionPage", "OpenURL http://m.promo-games.example/fans" };
		for (int row = 0; row < done.Length; row++)
		{
			Shop();
			Click(442, 142);
			Click(448, 230, 12);
			Click(448, 230, 12);
			for (int i = 0; i < row; i++)
				Click(260, 640, 12);
			Click(250, 360);
			Assert.True(Drawn("Go"));
			Click(330, 610, 3);
			Assert.False(Drawn("Go"));
			Assert.Contains(EngineHost.Events, e => e.EndsWith(done[row]));
		}
	}

	// Preview puts the item on the viewer's model and nothing else; Equip wears an owned item and saves it.
	[Fact]
	public void PreviewOnlyDressesTheModelAndEquipSaves()
	{
		CMainPlayer pc = Shop("PC_Item_30002=1");
		Click(250, 360);
		Click(160, 610);
		Assert.Contains("sword_02", RiderParts(pc));
		Assert.Equal(20101, pc.GetEquipCurrentWeapon());
		Assert.False(PlayerPrefs.HasKey("PC_WeaponA"));
		Click(300, 720);
		Assert.Equal("Sale", TopState());

		Click(166, 142);
		Assert.Equal(new[] { "Cloth Tunic", "Mail Coat" }, Names());
		Click(250, 520);
		Click(250, 610);
		Assert.Equal(30002, PlayerPrefs.GetInt("PC_Body"));
		Assert.Equal(new[] { "char_body_02", "char_head_01", "char_arms_01", "char_legs_01", "back_cape_01", "sword_01" }, RiderParts(pc));
		Assert.True(Drawn("Equipped"));
	}

	// Horses: the columns All, Unlocked (level limit up to the player's), Owned and Equipped, stepped by the
	// arrow; owned equipment above the level is not locked. A drag moves both menus; the dot follows the row.
	[Fact]
	public void ColumnsFilterTheCategoryAndBothMenusMoveTogether()
	{
		Shop("PC_Lv=5", "PC_Item_40002=1");
		Assert.Equal("DotOn", GUI.DrawList.Where(d => d.Text.StartsWith("Dot")).ElementAt(2).Text);
		Click(260, 640, 8);
		Assert.Equal("DotOn", GUI.DrawList.Where(d => d.Text.StartsWith("Dot")).ElementAt(3).Text);

		Click(258, 142);
		Assert.Equal(new[] { "Brown Horse", "War Horse" }, Names());
		Assert.False(Drawn("Locked"));
		string[][] columns = Enumerable.Range(0, 3).Select(i => { Click(448, 230, 12); return Names(); }).ToArray();
		Assert.Equal(new[] { "Brown Horse" }, columns[0]);
		Assert.Equal(new[] { "Brown Horse", "War Horse" }, columns[1]);
		Assert.Equal(new[] { "Brown Horse" }, columns[2]);
		Assert.True(Drawn("Equipped_on"));

		foreach (float x in new[] { 100f, 200f, 350f })
		{
			Input.SetTouch(new Vector2(x, 400));
			EngineHost.Frames(1);
		}
		Input.SetTouch(null);
		EngineHost.Frames(12);
		Assert.Equal(new[] { 2, 2 }, new[] { "TypeScrollMenu", "ShopScrollMenu" }.Select(n => GameObject.Find(n).GetComponent<CUIScrollMenu>().iColIdx));
		Assert.Equal(new[] { "Brown Horse", "War Horse" }, Names());
	}
}
