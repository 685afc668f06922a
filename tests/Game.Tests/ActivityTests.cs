using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The activity pages typed from the start as a person would: a visitor past day 9 opens the street, its wardrobe's
// dessert draw (boxes, odds, the blessing card the server pushes), its rule popup and a story's tap game; the
// culture center's like. Against the server stand-in in this process.
public class ActivityTests : IDisposable
{
	GameServer.Server server = GameServer.Server.Start();
	string data = Path.Combine(Path.GetTempPath(), "activitytests-" + Guid.NewGuid().ToString("N"));
	GameServer.Role role;

	public ActivityTests()
	{
		server.Store.StartingGuideStep = 210;
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		// The visitor's role, made ahead of the login (its key: the device's id and account 0), past day 9.
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "device-id"), "activities");
		System.Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", "activities0");
		role = server.Store.VisitorRole("internal:activities00");
		role.Girls[0].Day = 12;
		Player.FrameMilliseconds = 4;
	}

	public void Dispose()
	{
		Player.Stop();
		server.Stop();
		System.Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", null);
		LoginTests.ResetStatics();
		Directory.Delete(data, true);
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	// Runs the commands, then frames until what the game shows matches the pattern (replies come in real time).
	static string Until(string pattern, params string[] commands)
	{
		string shown = Run(commands);
		for (int i = 0; i < 100 && !Regex.IsMatch(shown, pattern); i++)
		{
			Pause();
			shown = Player.Execute("show");
		}
		return shown;
	}

	// A tenth of a second of game time, after a pause for what comes in real time.
	static void Pause()
	{
		System.Threading.Thread.Sleep(20);
		Player.Execute("wait 0.1");
	}

	// The main screen, then the street as a first visit opens it (the notice that it opened, its tips, the guide's steps).
	static void OpenStreet()
	{
		Player.Start();
		Run("wait 4", "click VisitorButton", "wait 3", "type NameInput 小明", "click SetNameButton", "wait 2", "click NextMask", "wait 1", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 10");
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click StreetBtn", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 1", "click UIGuideMask(Clone)/Next", "click UIGuideMask(Clone)/Next", "wait 1");
	}

	// The draw page from the street's clothes shop (the wardrobe) and its draw button.
	static string OpenDraw()
	{
		OpenStreet();
		return Until("UIDrawMain", "click Places/toggery/Tap", "wait 2", "click UIClothMainPage(Clone)/CardsBtn");
	}

	[Fact]
	public void DrawOnceOpensTheBoxThenPaysGems()
	{
		Assert.Contains("\"使用甜点劵兑换\\n剩余1个\"", OpenDraw());
		Assert.Contains("\"获得甜点一个，获得礼物盒一个\"", Until("UIDrawGetPropShow", "click OneButton"));
		Assert.Matches("Prize \\[ItemSetProvideData\\]\\s+Icon.*\\s+Type \"\\w+\"\\s+Name \"\\w+\"", Run("click OpenButton", "wait 2"));
		Assert.Contains("\"购买一个甜点\\n20钻\"", Run("click UIDrawGetPropShow(Clone)/CloseButton", "click Cover", "wait 3"));
		Until("Value \"30\"", "click OneButton");
		Assert.Equal(30u, role.Data.Gem);
		Assert.Contains("UIClothMainPage(Clone)", Run("click UIDrawGetPropShow(Clone)/CloseButton", "click UIDrawMain(Clone)/CloseButton", "wait 1"));
	}

	[Fact]
	public void DrawTenTimesOpensTenBoxesThenIsRefusedWithoutVoucher()
	{
		OpenDraw();
		Assert.Contains("\"获得甜点十个，获得礼物盒十个\"", Until("UIDrawGetPropShow", "click TenButton"));
		Assert.Equal(10, Regex.Matches(Run("click OpenButton", "wait 6"), "Prize \\[ItemSetProvideData\\]").Count);
		Assert.Contains("\"购买10个甜点\\n180钻\"", Run("click UIDrawGetPropShow(Clone)/CloseButton"));
		Assert.Contains("\"钻石不足！\"", Run("click TenButton", "wait 2"));
		Assert.Equal(50u, role.Data.Gem);
	}

	[Fact]
	public void TheOddsListShowsTheSwipedLibrarysPrizes()
	{
		OpenDraw();
		string shown = Run("click OddsButton", "wait 1");
		Assert.Contains("\"晚礼服\"", shown);
		Assert.Contains("限定级服装   1%", shown);
		Assert.DoesNotContain("\"运动服\"", shown);
		// A long swipe stops at the last library: its page dot and its prizes.
		shown = Run("click UIDrawShowList(Clone)/CloseButton", "drag Libs -1000 0", "wait 3", "click OddsButton", "wait 1");
		Assert.Contains("\"运动服\"", shown);
		Assert.Contains("Dot0 [Toggle off]", shown);
		Assert.Contains("Dot1 [Toggle on]", shown);
	}

	// The first draw of the day wins a blessing card: the server pushes it, the card is turned over, then the page closes.
	[Fact]
	public void ABlessingCardIsRevealed()
	{
		OpenDraw();
		Assert.Contains("\"点击翻开\"", Until("UIActivityGetFelicity", "click OneButton"));
		Assert.Matches("Title \"恭喜获得 \\w+福\"", Run("click Cover"));
		Assert.DoesNotContain("UIActivityGetFelicity", Run("wait 4"));
	}

	// During a VIP level-up the card waits until the level-up screen hands over.
	[Fact]
	public void ABlessingCardWaitsForTheVipLevelUp()
	{
		OpenDraw();
		VipUpCanvas.isLevelUp = true;
		Until("UIDrawGetPropShow", "click OneButton");
		for (int i = 0; i < 100 && VipUpCanvas.mCallFun == null; i++)
			Pause();
		Assert.DoesNotContain("UIActivityGetFelicity", Run("wait 0.1"));
		VipUpCanvas.isLevelUp = false;
		VipUpCanvas.mCallFun();
		Assert.Contains("\"点击翻开\"", Run("wait 0.1"));
	}

	[Fact]
	public void TheStreetsRulePopupOpensAndCloses()
	{
		OpenStreet();
		Assert.Contains("Title \"街区规则\"", Run("click UIStreetMain(Clone)/Rule"));
		Assert.DoesNotContain("街区规则", Run("click UIMoraGameRule(Clone)/Frame/CloseButton"));
	}

	// The culture center tapped on the street, once its likes and their prizes arrived; a gold like shows the fragment won.
	[Fact]
	public void ALikeShowsTheFragmentItWon()
	{
		role.Data.Gold = 5000;
		OpenStreet();
		Until("Name \"\\w+碎片\"", "click Places/CultureCenter/Tap");
		string won = "Prize \\[ItemSetProvideData\\]\\s+Icon.*\\s+Type \"\\w+\"\\s+Name \"\\w+碎片\"";
		Assert.Matches(won, Until(won, "click UICultureCenterMainPage(Clone)/Gold/LikeBtn"));
		Assert.DoesNotContain("UIGetPropShowListPage(Clone)", Run("click UIGetPropShowListPage(Clone)/CloseButton"));
		Assert.Equal(2000u, role.Data.Gold);
	}

	// The street's second story, for a visitor who studied fitness (10, above the game's need): the shop keeper's stuck
	// cabinet is a tap game; a tap at every command from the countdown's end to the bars' end lifts the bar past the
	// miss zone (the middle or best zone, as the taps fall between decays), whose line follows.
	[Fact]
	public void TheTapGameInAStreetStoryPicksTheNextLine()
	{
		role.Data.BinaryData.tn_value = 10;
		OpenStreet();
		string dialog = "click UIStreetDialog(Clone)/Dialog";
		Run("click Places/Cafe/Tap", "wait 3", dialog, "wait 2", dialog, "wait 2", dialog, "wait 2", "click Answer1", "wait 3", dialog, "wait 3");
		string shown = Run("click Places/Ktv/Tap", "wait 3", dialog, "wait 2", dialog, "wait 2", dialog, "wait 1");
		Assert.Contains("\"我的能力值：10\"", shown);
		for (int i = 0; i < 20 && shown.Contains("CountDown"); i++)
			shown = Run("wait 0.2");
		for (int i = 0; i < 16; i++)
			Player.Execute("click TapButton");
		Assert.Matches("\"(开了一条缝，刚好够拿出一块蛋糕。|一下就拉开了！你好厉害。)\"", Run("wait 4"));
	}

	// After the first draw the main screen shows its own draw button; the draw page opens from it and closes back to it.
	[Fact]
	public void AfterAFirstDrawTheMainScreenOpensTheDraw()
	{
		OpenDraw();
		Until("UIDrawGetPropShow", "click OneButton");
		Run("click OpenButton", "wait 2", "click UIDrawGetPropShow(Clone)/CloseButton", "click Cover", "wait 3", "click UIDrawMain(Clone)/CloseButton", "wait 1");
		Assert.Contains("CardsBtn [CardsBtn]", Run("click UIClothMainPage(Clone)/BackBtn", "wait 2", "click UIStreetMain(Clone)/ReturnBtn", "wait 3"));
		Assert.Contains("\"购买一个甜点\\n20钻\"", Until("UIDrawMain", "click CardsBtn"));
		string shown = Run("click UIDrawMain(Clone)/CloseButton", "wait 2");
		Assert.DoesNotContain("UIDrawMain", shown);
		Assert.Contains("PlayerInfo [PlayerInfo]", shown);
	}
}
