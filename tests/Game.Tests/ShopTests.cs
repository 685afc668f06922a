/*
 * Drives the game through typed clicks and waits on a fresh GameSession and checks both the
 * returned screen text and the role data it exposes. Run takes a sequence of commands and returns
 * the screen as text, where entries like ShopGold [ShopGold] "500" pair an object name and tag
 * with its shown text. The tests cover the shop's tabs, the top bar's plus buttons, VIP pages, the
 * update gift, unlocking a girl and the bag. Taken together, the asserts read as a session that
 * starts with 1000 gold and 50 gems.
 */
using Xunit;

// The shop jobs from the main screen, typed as a person would.
public class ShopTests : System.IDisposable
{
	/// <summary>
	/// Each test assigns its own session first, because xUnit builds a new class instance per test
	/// and calls Dispose after it.
	/// </summary>
	GameSession game;

	public void Dispose() { game.Dispose(); }

	[Fact]
	public void BuysWithGoldAndGemsRefusesTooLittleGoldAndCloses()
	{
		game = new GameSession();
		// The waits give each panel time to open before the next click; #1, #2 and #3 pick among
		// same-named buttons.
		game.Run("click ShopButton", "wait 2", "click ClothButton");
		string shown = game.Run("click Buy#1", "wait 1");
		// Gold drops from 1000 to 500, and the purchase effect canvas appears.
		Assert.Contains("ShopGold [ShopGold] \"500\"", shown);
		Assert.Contains("BuyEffCanvas(Clone)", shown);
		// The second item costs more than the 500 left, so a refusal shows and gold stays at 500.
		Assert.Contains("\"金币不足\"", game.Run("click Buy#2", "wait 1"));
		Assert.Equal(500u, game.Role.Data.Gold);
		// Sure closes the refusal before Buy#3, which takes gems from 50 to 30.
		Assert.Contains("ShopGem [ShopGem] \"30\"", game.Run("click Sure", "click Buy#3", "wait 1"));
		Assert.Equal(30u, game.Role.Data.Gem);
		Assert.DoesNotContain("Shop(Clone)", game.Run("click BackButton", "wait 1"));
	}

	[Fact]
	public void RealMoneyIsAnsweredUnpaidAndMembersOnlyRefusesOthers()
	{
		game = new GameSession();
		game.Run("click ShopButton", "wait 2", "click MenuButton(Clone)#3");
		// The real-money item brings up no purchase effect, and gems stay at 50.
		Assert.DoesNotContain("BuyEffCanvas(Clone)", game.Run("click Buy#1", "wait 2"));
		Assert.Equal(50u, game.Role.Data.Gem);
		// Tab 5 holds a members-only item, which a non-member is refused.
		Assert.Contains("\"非会员无法购买\"", game.Run("click MenuButton(Clone)#5", "click Buy#1", "wait 1"));
	}

	[Fact]
	public void TheTopBarsPlusesOpenTheGoldPageWhichBuysGoldWithGemsAndTheGemPage()
	{
		game = new GameSession();
		Assert.Contains("Explain \"1000金币\"", game.Run("click Canvas/TopGroup/PlayerInfo/Gold/GoldAdd", "wait 2"));
		// The 1000-gold item lifts gold from 1000 to 2000 and costs 10 gems, leaving 40.
		Assert.Contains("ShopGold [ShopGold] \"2000\"", game.Run("click Buy#1", "wait 1"));
		Assert.Equal(40u, game.Role.Data.Gem);
		game.Run("click BackButton", "wait 1");
		Assert.Contains("Explain \"60宝石\"", game.Run("click Canvas/TopGroup/PlayerInfo/Gem/GemAdd", "wait 2"));
	}

	[Fact]
	public void VipPagesThroughLevelsAndClaimsTheLevelSixGiftOnce()
	{
		// Money is set before the session starts, so the VIP screen opens at level six.
		game = new GameSession(role => role.Data.BinaryData.Money = 700);
		string shown = game.Run("click VipBtn", "wait 2");
		Assert.Contains("Level \"当前等级六级\"", shown);
		// The amounts are in yuan, as the code reads them: 1000 - 700 yuan is 45.27 dollars.
		Assert.Contains("\"累计充值6元\"", shown);
		Assert.Contains("\"只需要再充值<color=#0995fd>45.27</color>美元就可以升到下一级\"", shown);
		// The go-to-shop button stays hidden here; the day-six test shows it.
		Assert.DoesNotContain("VipGoShop", shown);
		// Five page turns go from the first level's page to level 6's.
		for (int page = 2; page <= 6; page++) shown = game.Run("click VipFanYeLeft", "wait 2");
		Assert.Contains("PageLevel \"会员6级\"", shown);
		// Claiming adds one item 1104 and leaves gems at 50, and the claim button then disappears.
		shown = game.Run("click VipGetRewardBtn", "wait 2");
		Assert.Equal(1, game.Role.Data.BinaryData.Bag_List.Find(item => item.id == 1104).count);
		Assert.Equal(50u, game.Role.Data.Gem);
		Assert.DoesNotContain("VipGetRewardBtn", shown);
		shown = game.Run("click VipFanYeLeft", "wait 2");
		Assert.Contains("PageLevel \"会员7级\"", shown);
		// Level 7 is above the current level, so its page has no claim button.
		Assert.DoesNotContain("VipGetRewardBtn", shown);
		Assert.DoesNotContain("VipCanvas", game.Run("click VipReturn", "wait 1"));
		// Opened again after a page on, the page in view starts again at the first level.
		game.Run("click VipBtn", "wait 2", "click VipFanYeLeft", "wait 2", "click VipReturn", "wait 1");
		Assert.DoesNotContain("\"累计充值30元\"", game.Run("click VipBtn", "wait 2"));
	}

	[Fact]
	public void GoesFromVipToTheShopOnDaySix()
	{
		game = new GameSession(role => role.Girls[0].Day = 6);
		Assert.Contains("VipGoShop", game.Run("click VipBtn", "wait 2"));
		string shown = game.Run("click VipGoShop", "wait 2");
		Assert.Contains("Shop(Clone)", shown);
		Assert.DoesNotContain("VipCanvas", shown);
		// The shop opens from VIP with no download-failure message.
		Assert.DoesNotContain("资源下载失败", shown);
	}

	[Fact]
	public void TheUpdateGiftAfterAnUpdateIsClaimedOnce()
	{
		game = new GameSession(role => role.Data.Update_Gift = 1);
		// With no commands, Run returns the current screen; the gift button is still hidden before
		// the update.
		Assert.DoesNotContain("UpGiftBtn", game.Run());
		// The update service names a newer program: the game asks to update, then the package is downloaded.
		System.Environment.SetEnvironmentVariable("ENGINE_NEWEST_VERSION", "1.1.11.0");
		try { Assert.Contains("\"游戏版本已更新:1.1.11.0\\n立即更新后领取大礼包\"", game.Launch("立即更新")); }
		finally { System.Environment.SetEnvironmentVariable("ENGINE_NEWEST_VERSION", null); }
		game.Run("click Sure");
		// After confirming the update, the session waits for the login group and then enters the
		// game again.
		game.Await("LoginGroup");
		game.EnterGame();
		Assert.Contains("Count \"2000\"", game.Run("click UpGiftBtn", "wait 2"));
		string shown = game.Run("click UPGiftRewardBtn", "wait 2");
		// The 2000-gold gift raises gold from 1000 to 3000, and Update_Gift drops to 0, so the
		// gift can't be claimed again.
		Assert.Equal(3000u, game.Role.Data.Gold);
		Assert.DoesNotContain("UpGiftBtn", shown);
		Assert.Equal(0, game.Role.Data.Update_Gift);
	}

	[Fact]
	public void UnlocksTheSecondGirlForGemsFromTheGirlChoice()
	{
		game = new GameSession(role => role.Data.Gem = 250);
		game.Run("click ChangeGirlBtn", "wait 5", "click Girl(Clone)#2", "wait 1");
		Assert.DoesNotContain("HotSale", game.Run("click Sure", "wait 2"));
		// Unlocking costs 200 gems: 250 becomes 50, and the second girl's Lock becomes 1.
		Assert.Equal(50u, game.Role.Data.Gem);
		Assert.Equal(1, game.Role.Girls[1].Lock);
	}

	[Fact]
	public void TheSecondGirlIsRefusedWithoutEnoughGems()
	{
		// 199 gems is one short of the 200 needed.
		game = new GameSession(role => role.Data.Gem = 199);
		game.Run("click ChangeGirlBtn", "wait 5", "click Girl(Clone)#2", "wait 1");
		Assert.Contains("\"宝石不足\"", game.Run("click Sure", "wait 1"));
		Assert.Equal(199u, game.Role.Data.Gem);
		Assert.NotEqual(1, game.Role.Girls[1].Lock);
	}

	[Fact]
	public void TheBagUsesAGiftSellsAnItemAndPutsOneOnAndOff()
	{
		game = new GameSession(role => role.Data.BinaryData.Bag_List.AddRange(new[] {
			new ProtoLogin.Bag_Data { id = 1101, type = 1, count = 2 }, new ProtoLogin.Bag_Data { id = 1102, type = 1, count = 1 } }));
		int feeling = game.Role.CurrentInfo.Girl_Feeling;
		game.Run("click BagButton", "wait 2", "click 1101");
		// The first use lowers 1101's count from 2 to 1 and adds 10 feeling.
		Assert.Contains("Count \"1\"", game.Run("click UseBtn", "wait 1"));
		Assert.Equal(feeling + 10, game.Role.CurrentInfo.Girl_Feeling);
		string shown = game.Run("click UseBtn", "wait 1");
		Assert.DoesNotContain("1101 [BagItem", shown);
		// The second use removes 1101 altogether, and the static GameMain.Girl_Feeling shows the
		// same +20.
		Assert.Equal(feeling + 20, GameMain.Girl_Feeling);
		Assert.Contains("EquipInfo \"已装备1件\"", game.Run("click 1102", "click PutOnBtn", "wait 1"));
		Assert.Contains("EquipInfo \"已装备0件\"", game.Run("click GetOffBtn", "wait 1"));
		// Selling 1102 empties the bag and brings gold from 1000 to 1450.
		Assert.DoesNotContain("1102 [BagItem", game.Run("click SellBtn", "wait 1"));
		Assert.Empty(game.Role.Data.BinaryData.Bag_List);
		Assert.Equal(1450u, game.Role.Data.Gold);
		Assert.DoesNotContain("BagCanvas", game.Run("click CloseBtn", "wait 1"));
	}
}
