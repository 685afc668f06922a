using Xunit;

// The shop jobs from the main screen, typed as a person would.
public class ShopTests : System.IDisposable
{
	GameSession game;

	public void Dispose() { game.Dispose(); }

	[Fact]
	public void BuysWithGoldAndGemsRefusesTooLittleGoldAndCloses()
	{
		game = new GameSession();
		game.Run("click ShopButton", "wait 2", "click ClothButton");
		string shown = game.Run("click ItemButton(Clone)#1", "wait 1");
		Assert.Contains("ShopGold [ShopGold] \"500\"", shown);
		Assert.Contains("BuyEffCanvas(Clone)", shown);
		Assert.Contains("\"金币不足\"", game.Run("click ItemButton(Clone)#2", "wait 1"));
		Assert.Equal(500u, game.Role.Data.Gold);
		Assert.Contains("ShopGem [ShopGem] \"30\"", game.Run("click Sure", "click ItemButton(Clone)#3", "wait 1"));
		Assert.Equal(30u, game.Role.Data.Gem);
		Assert.DoesNotContain("Shop(Clone)", game.Run("click BackButton", "wait 1"));
	}

	[Fact]
	public void RealMoneyIsAnsweredUnpaidAndMembersOnlyRefusesOthers()
	{
		game = new GameSession();
		game.Run("click ShopButton", "wait 2", "click MenuButton(Clone)#3");
		Assert.DoesNotContain("BuyEffCanvas(Clone)", game.Run("click ItemButton(Clone)#1", "wait 2"));
		Assert.Equal(50u, game.Role.Data.Gem);
		Assert.Contains("\"非会员无法购买\"", game.Run("click MenuButton(Clone)#4", "click ItemButton(Clone)#1", "wait 1"));
	}

	[Fact]
	public void VipPagesThroughLevelsAndClaimsTheLevelSixGiftOnce()
	{
		game = new GameSession(role => role.Data.BinaryData.Money = 700);
		string shown = game.Run("click VipBtn", "wait 2");
		Assert.Contains("Level \"当前等级六级\"", shown);
		Assert.DoesNotContain("VipGoShop", shown);
		for (int page = 2; page <= 6; page++) shown = game.Run("click VipFanYeLeft", "wait 2");
		Assert.Contains("PageLevel \"会员6级\"", shown);
		shown = game.Run("click VipGetRewardBtn", "wait 2");
		Assert.Equal(110u, game.Role.Data.Gem);
		Assert.DoesNotContain("VipGetRewardBtn", shown);
		shown = game.Run("click VipFanYeLeft", "wait 2");
		Assert.Contains("PageLevel \"会员7级\"", shown);
		Assert.DoesNotContain("VipGetRewardBtn", shown);
		Assert.DoesNotContain("VipCanvas", game.Run("click VipReturn", "wait 1"));
	}

	[Fact]
	public void GoesFromVipToTheShopOnDaySix()
	{
		game = new GameSession(role => role.Girls[0].Day = 6);
		Assert.Contains("VipGoShop", game.Run("click VipBtn", "wait 2"));
		string shown = game.Run("click VipGoShop", "wait 2");
		Assert.Contains("Shop(Clone)", shown);
		Assert.DoesNotContain("VipCanvas", shown);
		Assert.DoesNotContain("资源下载失败", shown);
	}

	[Fact]
	public void TheUpdateGiftAfterAnUpdateIsClaimedOnce()
	{
		game = new GameSession(role => { role.Data.Update_Gift = 1; UnityEngine.PlayerPrefs.SetInt("Update", 1); });
		Assert.Contains("Count \"2000\"", game.Run("click UpGiftBtn", "wait 2"));
		string shown = game.Run("click UPGiftRewardBtn", "wait 2");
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
		Assert.Equal(50u, game.Role.Data.Gem);
		Assert.Equal(1, game.Role.Girls[1].Lock);
	}

	[Fact]
	public void TheSecondGirlIsRefusedWithoutEnoughGems()
	{
		game = new GameSession(role => role.Data.Gem = 199);
		game.Run("click ChangeGirlBtn", "wait 5", "click Girl(Clone)#2", "wait 1");
		Assert.Contains("\"宝石不足\"", game.Run("click Sure", "wait 1"));
		Assert.Equal(199u, game.Role.Data.Gem);
		Assert.NotEqual(1, game.Role.Girls[1].Lock);
	}
}
