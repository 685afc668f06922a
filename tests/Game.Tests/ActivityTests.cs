using System;
using System.IO;
using UnityEngine;
using Xunit;
using System.Text.RegularExpressions;

public class ActivityTests : IDisposable
{
	GameServer.Server server;
	string data = Path.Combine(Path.GetTempPath(), "activitytests-" + Guid.NewGuid().ToString("N"));

	public ActivityTests()
	{
		server = GameServer.Server.Start();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		// The data folder as the update's first extract leaves it.
		string shipped = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "SyncFolder");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(data, "SyncFolder", Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		Player.FrameMilliseconds = 0;
		Player.Start();
	}

	public void Dispose() { Player.Stop(); server.Stop(); Directory.Delete(data, true); }

	string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	GameServer.Role role;

	// A role the server holds, reconnected as the game does after a dropped connection.
	void Reconnect()
	{
		Run("wait 1");
		role = server.Store.NewRole();
		role.Data.Name = "小明";
		role.Ticket = 7;
		PlayerPrefs.SetInt("uid", (int)role.Uid);
		PlayerPrefs.SetInt("ticket", 7);
		GameMain.m_uid = role.Uid.ToString();
		GameMain.m_encrypt = role.Encrypt;
		ManagerScript.Instance.ReLogin_Quick();
		for (int i = 0; i < 100 && role.Session == null; i++)
			Pause();
		GameObject camera = new GameObject("GameMainCamera");
		new GameObject("Canvas").transform.SetParent(camera.transform);
	}

	// The draw page as the wardrobe's draw button opens it.
	string OpenDraw()
	{
		Reconnect();
		new GameObject("ClothCardsBtn").AddComponent<ClothCardsBtn>();
		return Until("UIDrawMain", "click ClothCardsBtn");
	}

	// Runs the commands, then frames until what the game shows matches the pattern (replies come in real time).
	string Until(string pattern, params string[] commands)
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

	[Fact]
	public void DrawOnceAndOpenTheBox()
	{
		Assert.Contains("\"使用甜点劵兑换\\n剩余1个\"", OpenDraw());
		Assert.Contains("\"获得甜点一个，获得礼物盒一个\"", Until("UIDrawGetPropShow", "click OneButton"));
		string shown = Run("click OpenButton", "wait 2");
		Assert.Matches("Prize \\[ItemSetProvideData\\]\\s+Icon\\s+Type \"\\w+\"\\s+Name \"\\w+\"", shown);
		Assert.Contains("\"购买一个甜点\\n20钻\"", Run("click UIDrawGetPropShow(Clone)/CloseButton"));
	}

	[Fact]
	public void DrawTenTimesOpensTenBoxesThenIsRefusedWithoutVoucher()
	{
		OpenDraw();
		Assert.Contains("\"获得甜点十个，获得礼物盒十个\"", Until("UIDrawGetPropShow", "click TenButton"));
		string shown = Run("click OpenButton", "wait 6");
		Assert.Equal(10, Regex.Matches(shown, "Prize \\[ItemSetProvideData\\]").Count);
		Assert.Contains("\"购买10个甜点\\n180钻\"", Run("click UIDrawGetPropShow(Clone)/CloseButton"));
		Assert.Contains("\"钻石不足！\"", Run("click TenButton", "wait 2"));
	}

	[Fact]
	public void TheOddsListShowsTheLibrarysPrizes()
	{
		OpenDraw();
		string shown = Run("click OddsButton", "wait 1");
		Assert.Contains("\"晚礼服\"", shown);
		Assert.Contains("限定级服装   1%", shown);
		Assert.DoesNotContain("\"运动服\"", shown);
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

	// The culture center as the street opens it, once its ranking and likes arrived.
	string OpenCultureCenter()
	{
		Reconnect();
		GameMain.m_RoleData.Gold = role.Data.Gold = 5000;
		PribeZa.UI.TTUIPage.ShowPage<UICultureCenterMainPage>();
		return Until("Praises \"\\d", "wait 0.1");
	}

	[Fact]
	public void ALikeShowsTheFragmentItWon()
	{
		OpenCultureCenter();
		string shown = Until("UIGetPropShowListPage", "click UICultureCenterMainPage(Clone)/Gold/LikeBtn");
		Assert.Matches("Name \"\\w+碎片\"", shown);
		Assert.DoesNotContain("UIGetPropShowListPage(Clone)", Run("click UIGetPropShowListPage(Clone)/CloseButton"));
	}

	[Fact]
	public void TheRulePopupOpensAndCloses()
	{
		OpenCultureCenter();
		Assert.Contains("\"点赞规则\"", Run("click RuleBtn"));
		Assert.DoesNotContain("点赞规则", Run("click UIMoraGameRule(Clone)/Frame/CloseButton"));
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
}
