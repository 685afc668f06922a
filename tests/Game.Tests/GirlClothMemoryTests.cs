using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The girl's profile, the memory album, the wardrobe, the culture center and the clothes customization, typed
// as a person would from the main screen, against the server stand-in in this process.
public class GirlClothMemoryTests : IDisposable
{
	GameServer.Server server;
	string data = Path.Combine(Path.GetTempPath(), "girlclothmemory-" + Guid.NewGuid().ToString("N"));

	public GirlClothMemoryTests()
	{
		server = GameServer.Server.Start();
		server.Store.StartingGuideStep = 210;
	}

	public void Dispose()
	{
		Player.Stop();
		server.Stop();
		Directory.Delete(data, true);
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	GameServer.Role role;

	// A visitor at the main screen with the first girl; setUp changes the role on the server, then the game starts
	// again and logs in with it.
	string MainScreen(Action<GameServer.Role> setUp)
	{
		Launch();
		Run("click VisitorButton", "wait 3");
		foreach (GameServer.Role visitor in server.Store.Visitors.Values) role = visitor;
		role.Data.Name = "小明";
		setUp(role);
		Launch();
		return Run("click AgreementToggle", "click QuickLoginButton", "wait 3", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 10");
	}

	void Launch()
	{
		Player.Stop();
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4");
	}

	static ProtoLogin.Collect_Item Item(ushort id, byte type) { return new ProtoLogin.Collect_Item { id = id, type = type }; }

	// The girl's memory book with chapter 1 unlocked and chapters 2 and 3 reached but locked.
	string MemoryBook(Action<GameServer.Role> setUp)
	{
		MainScreen(r =>
		{
			r.Girls[0].Day = 10;
			r.Data.Collect_List[0].hy.AddRange(new[] { Item(1, 1), Item(2, 0), Item(3, 0) });
			setUp(r);
		});
		return Run("click MemoryBtn", "wait 4", "click MemoryGirl(Clone)", "wait 4");
	}

	// A chat reply that tells a fact of hers (the day-6 script's "collect") unlocks it on her profile.
	[Fact]
	public void ProfileCardShowsTheGirlAndAFactAChatToldAndCloses()
	{
		MainScreen(r => r.Girls[0].Day = 6);
		Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption2", "click ChatSend", "wait 4", "click ChatReturn", "wait 3");
		string shown = Run("click DataBtn", "wait 3");
		Assert.Contains("\"林夏\"", shown);
		Assert.Contains("165cm", shown);
		Assert.Contains("\"<color=#E36280FF>画画</color>\"", shown);
		Assert.DoesNotContain("DataCanvas", Run("click NextMask", "click NextMask", "click ReturnBtn", "wait 2"));
	}

	[Fact]
	public void MemoryUnlocksForItsGoldAndIsRefusedWhenGoldIsShort()
	{
		Assert.Contains("\"第3章\"", MemoryBook(r => r.Data.Gold = 700));
		Assert.Contains("\"需要600金币解锁\"", Run("click Memorys(Clone)/Card0", "wait 1"));
		Run("click Sure", "wait 3");
		Assert.Equal(100u, role.Data.Gold);
		Assert.Equal(1, role.Data.Collect_List[0].hy[2].type);
		Assert.Equal(1, GameMain.m_RoleData.Collect_List[0].hy[2].type);
		Assert.Contains("\"金币不足\"", Run("wait 6", "click Memorys(Clone)/Card1", "wait 1"));
		Run("click Sure", "wait 3");
		Assert.Equal(0, role.Data.Collect_List[0].hy[1].type);
		Assert.Equal(100u, GameMain.m_RoleData.Gold);
	}

	// The book counts its chapters; its tabs switch in any order and back; an unlocked chapter's clip plays, and
	// after it the album's taps still answer: the same clip plays again; closed and opened again, it answers still.
	[Fact]
	public void AlbumTabsSwitchInAnyOrderAndAClipPlaysTwice()
	{
		string shown = MemoryBook(r => { });
		Assert.Contains("UnLock \"1\"", shown);
		Assert.Contains("Lock \"11\"", shown);
		int ends = 0;
		ManagerScript.Instance.m_PlayMovie.scrMedia.OnEnd += () => ends++;
		Run("click Memorys(Clone)/Card2", "wait 3");
		Assert.Equal(1, ends);
		Assert.Contains("ZhenCangs(Clone)", Run("click Tab4", "wait 3"));
		Assert.Contains("ZiPai(Clone)", Run("click Tab2", "wait 3"));
		Assert.Contains("XieZhens(Clone)", Run("click Tab3", "wait 3"));
		Assert.Contains("YueHuis(Clone)", Run("click Tab1", "wait 3"));
		Assert.Contains("Memorys(Clone)", Run("click Tab0", "wait 3"));
		Run("click Memorys(Clone)/Card2", "wait 3");
		Assert.Equal(2, ends);
		Run("click Tab1", "wait 3");
		Assert.DoesNotContain("YueHuis(Clone)", Run("click ReturnBtn", "wait 3"));
		Assert.DoesNotContain("MemoryCanvas", Run("click ReturnBtn", "wait 3"));
		// Closed on another tab than the memories, the album opens again as the first time and its tabs answer.
		Assert.Contains("Memorys(Clone)", Run("click MemoryBtn", "wait 4", "click MemoryGirl(Clone)", "wait 4"));
		Assert.Contains("XieZhens(Clone)", Run("click Tab3", "wait 3"));
	}

	[Fact]
	public void AdWatchedTakes500GoldOffAMemory()
	{
		MemoryBook(r => r.Data.Gold = 100);
		Assert.Contains("\"看广告减500金\"", Run("click Memorys(Clone)/Card0", "wait 1"));
		Assert.Contains("Text \"100\"", Run("click CancelButton", "wait 5"));
		Assert.Equal(1, role.Data.Collect_List[0].hy[2].count);
		Run("wait 6", "click Memorys(Clone)/Card0", "wait 1", "click Sure", "wait 3");
		Assert.Equal(0u, role.Data.Gold);
		Assert.Equal(1, role.Data.Collect_List[0].hy[2].type);
	}

	// A memory costing 500 gold or less is unlocked by the ad alone, without gold.
	[Fact]
	public void AdWatchedUnlocksAMemoryOf500OrLess()
	{
		MemoryBook(r => r.Data.Gold = 100);
		Assert.Contains("\"看广告解锁\"", Run("click Memorys(Clone)/Card1", "wait 1"));
		Run("click CancelButton", "wait 5");
		Assert.Equal(1, role.Data.Collect_List[0].hy[1].type);
		Assert.Equal(1, GameMain.m_RoleData.Collect_List[0].hy[1].type);
		Assert.Equal(100u, role.Data.Gold);
	}

	// A photo opens with the five blessing cards, and the server takes them: asked with one card short on the server
	// (the game believing it holds all five), it refuses.
	[Fact]
	public void PhotoUnlocksWithTheFiveBlessingCardsAndTakesThem()
	{
		MemoryBook(r =>
		{
			for (ushort card = 1400; card <= 1403; card++)
				r.Data.BinaryData.Bag_List.Add(new ProtoLogin.Bag_Data { id = card, type = 4, count = 1 });
		});
		GameMain.m_RoleData.BinaryData.Bag_List.Add(new ProtoLogin.Bag_Data { id = 1404, type = 4, count = 1 });
		Assert.Contains("\"是否用五福解开？\"", Run("click Tab3", "wait 3", "click XieZhens(Clone)/Card0/LockImg", "wait 1"));
		Run("click Sure", "wait 3");
		Assert.Empty(role.Data.Collect_List[0].xz);
		Assert.Equal(4, role.Data.BinaryData.Bag_List.Count);
		lock (server.Store)
			role.Data.BinaryData.Bag_List.Add(new ProtoLogin.Bag_Data { id = 1404, type = 4, count = 1 });
		Run("wait 3", "click XieZhens(Clone)/Card0/LockImg", "wait 1", "click Sure", "wait 3");
		Assert.Single(role.Data.Collect_List[0].xz);
		Assert.Empty(role.Data.BinaryData.Bag_List);
		Assert.Empty(GameMain.m_RoleData.BinaryData.Bag_List);
	}

	[Fact]
	public void TreasuredVideoUnlocksForGemsThenDownloadsAndPlays()
	{
		MemoryBook(r => r.Data.Gem = 50);
		PlayerPrefs.SetInt("PayVedio", 1);
		Assert.Contains("\"需要50宝石解锁\"", Run("click Tab4", "wait 3", "click ZhenCangs(Clone)/Card0", "wait 1"));
		Run("click Sure", "wait 3");
		Assert.Equal(0u, role.Data.Gem);
		Assert.Single(role.Data.Collect_List[0].zc);
		MediaPlayerCtrl media = ManagerScript.Instance.m_PlayMovie.scrMedia;
		string played = null;
		media.OnEnd += () => played = media.m_strFileName;
		Run("wait 7", "click ZhenCangs(Clone)/Card0", "wait 2");
		Assert.EndsWith("/Memory/Resource/Movie/1001_zc_1.mp4", played);
	}

	[Fact]
	public void TreasuredVideoIsRefusedWhenGemsAreShort()
	{
		MemoryBook(r => r.Data.Gem = 49);
		PlayerPrefs.SetInt("PayVedio", 1);
		Assert.Contains("\"宝石不足\"", Run("click Tab4", "wait 3", "click ZhenCangs(Clone)/Card0", "wait 1"));
		Run("click Sure", "wait 3");
		Assert.Equal(49u, role.Data.Gem);
		Assert.Empty(role.Data.Collect_List[0].zc);
	}

	// A role started on day 10 has the chapters of days 1 to 10 in id order (the book shows the newest first) and the
	// selfie due on day 5, which becomes her portrait.
	[Fact]
	public void ARoleStartedOnALaterDayHasItsChaptersAndItsSelfieBecomesHerPortrait()
	{
		server.Store.StartingDay = 10;
		MainScreen(r => { });
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, role.Data.Collect_List[0].hy.ConvertAll(c => c.id));
		Assert.Contains("Card0 [MemoryHuiYi]\n              Main texture \"memery1001_hy_10\"\n              Name \"第10章\"", Run("click MemoryBtn", "wait 4", "click MemoryGirl(Clone)", "wait 4"));
		Run("click Tab2", "wait 3", "click ZiPai(Clone)", "wait 2");
		Assert.Equal(1, role.Girls[0].Head);
		Assert.Equal(1, GameMain.m_GirlInfo[0].Head);
	}

	// The photo whose tip names day 2 comes with the day change to day 2, and opens large.
	[Fact]
	public void APhotoDueOnTheNextDayUnlocksWithItAndOpensLarge()
	{
		MainScreen(r => { r.Girls[0].Day = 1; r.GirlData[0].Girl_Progress = -1; });
		lock (server.Store) GameServer.Handlers.SetFeeling(role.Session, role, 1001, 500);
		Run("wait 7", "click Sure", "wait 8");
		Assert.Equal(1, GameMain.m_RoleData.Collect_List[0].xz[0].id);
		Run("click MemoryBtn", "wait 4", "click MemoryGirl(Clone)", "wait 4", "click Tab3", "wait 3");
		Assert.Contains("Share [XZShareBtn]", Run("click XieZhens(Clone)/Card0/Picture", "wait 3"));
	}

	// A date picture a past cafe date unlocked opens large over the album (its return button hidden), and closes.
	[Fact]
	public void DatePictureOpensLargeAndCloses()
	{
		MemoryBook(r => r.Data.Collect_List[0].yy.Add(Item(1, 1)));
		Assert.Contains("\"咖啡店约会\"", Run("click Tab1", "wait 3"));
		string shown = Run("click YueHuis(Clone)/Card0/Picture", "wait 2");
		Assert.Contains("Big [MemoryYHSmall]", shown);
		Assert.DoesNotContain("ReturnBtn", shown);
		Assert.Equal("memery1001_yy_1", MemoryPanel.Instance.MemoryYueHuisScript._bigImg.texture.name);
		shown = Run("click YueHuis/Big", "wait 2");
		Assert.DoesNotContain("Big [MemoryYHSmall]", shown);
		Assert.Contains("ReturnBtn", shown);
	}

	// The wardrobe tapped on the street, its guide read, at the first girl's outfits.
	string Wardrobe(int debris)
	{
		StreetPlace("toggery", r => server.Sites.WardrobeOf(r).Debris[102] = debris);
		return Run("click UIGuideMask(Clone)/Next", "click UIGuideMask(Clone)/Next", "click ClothGirl0", "wait 10");
	}

	[Fact]
	public void WardrobeCraftsAnOutfitFromFragmentsThenEquipsIt()
	{
		Assert.Contains("\"白色连衣裙\"", Wardrobe(20));
		Assert.Contains("\"合成\"", Run("click Cloth1", "wait 2"));
		Assert.Contains("\"装备\"", Run("click EquipBtn", "wait 10"));
		Assert.Contains("\"已装备\"", Run("wait 5", "click EquipBtn", "wait 10"));
		Assert.Contains(102, server.Sites.WardrobeOf(role).Owned);
		Assert.Equal(102, server.Sites.WardrobeOf(role).Worn[1001]);
	}

	[Fact]
	public void WardrobeCraftIsRefusedWithoutEnoughFragments()
	{
		Assert.Contains("\"19/20\"", Wardrobe(19));
		Run("click Cloth1", "wait 2", "click EquipBtn", "wait 10");
		Assert.DoesNotContain(102, server.Sites.WardrobeOf(role).Owned);
		Assert.Equal(19, server.Sites.WardrobeOf(role).Debris[102]);
	}

	// The second girl's outfits show, her fixed one second; after the first girl's, whose second outfit is owned, the
	// tiles show only the second girl's owned count.
	[Fact]
	public void WardrobeShowsTheSecondGirlsOutfits()
	{
		StreetPlace("toggery", r => server.Sites.WardrobeOf(r).Owned.Add(102));
		Assert.Equal(2, Regex.Matches(Run("click UIGuideMask(Clone)/Next", "click UIGuideMask(Clone)/Next", "click ClothGirl0", "wait 10"), "UnLock \"1套\"").Count);
		string shown = Run("click UIClothMainPage(Clone)/BackBtn", "wait 3", "click ClothGirl1", "wait 10");
		Assert.Contains("\"职业套装\"", shown);
		Assert.Contains("\"星光礼服\"", shown);
		Assert.Single(Regex.Matches(shown, "UnLock \"1套\""));
	}

	// A place of the street tapped as a player would, once the street opened (its notice, tips and guide read).
	string StreetPlace(string place, Action<GameServer.Role> setUp)
	{
		MainScreen(r => { r.Girls[0].Day = 10; setUp(r); });
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click StreetBtn", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 1", "click UIGuideMask(Clone)/Next", "click UIGuideMask(Clone)/Next", "wait 1");
		return Run("click Places/" + place + "/Tap", "wait 10");
	}

	[Fact]
	public void CultureCenterTakesOneGoldLikeADay()
	{
		StreetPlace("CultureCenter", r => r.Data.Gold = 7000);
		Assert.Contains("\"钻石不足是否前往充值？\"", Run("click UICultureCenterMainPage(Clone)/Gem/LikeBtn", "wait 2"));
		Run("click CancelButton", "click UICultureCenterMainPage(Clone)/Gold/LikeBtn", "wait 10");
		Assert.Equal(4000u, role.Data.Gold);
		Run("click UIGetPropShowListPage(Clone)/CloseButton", "wait 10", "click UICultureCenterMainPage(Clone)/Gold/LikeBtn", "wait 10");
		Assert.Equal(4000u, role.Data.Gold);
		Assert.Equal(4000u, GameMain.m_RoleData.Gold);
	}

	[Fact]
	public void ClothesCustomizationTakesAVoteOfCardsForADesign()
	{
		Assert.Contains("\"投递了0张定制卡\"", StreetPlace("clothCustomize", r => r.Data.Gem = 700));
		Assert.Contains("\"购买2张定制卡，将花费600钻\"", Run("click UIClothCustomizeMainPage(Clone)/Grid/Design/Card", "wait 2", "click Plus", "click Plus"));
		Assert.Contains("\"恭喜你成功投递2张投递卡！\"", Run("click Confirm", "wait 10"));
		Assert.Contains("\"投递了2张定制卡\"", Run("click Sure", "wait 10"));
		Assert.Equal(100u, role.Data.Gem);
	}
}
