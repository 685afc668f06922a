using Xunit;

// The shop jobs from the main screen, typed as a person would; the girl is on day 5, when the shop opens.
public class ShopTests : System.IDisposable
{
	readonly GameSession game = new GameSession(role => role.Girls[0].Day = 5);

	public void Dispose() { game.Dispose(); }

	[Fact]
	public void BuysWithGoldAndGemsRefusesTooLittleGoldAndCloses()
	{
		game.Run("click ShopButton", "wait 2", "click ClothButton");
		string shown = game.Run("click ItemButton(Clone)#1", "wait 1");
		Assert.Contains("ShopGold [ShopGold] \"500\"", shown);
		Assert.Contains("BuyEffCanvas(Clone)", shown);
		Assert.Contains("\"金币不足\"", game.Run("click ItemButton(Clone)#2", "wait 1"));
		Assert.Equal(500u, game.Role.Data.Gold);
		Assert.Contains("ShopGem [ShopGem] \"30\"", game.Run("click OkButton", "click ItemButton(Clone)#3", "wait 1"));
		Assert.Equal(30u, game.Role.Data.Gem);
		Assert.DoesNotContain("Shop(Clone)", game.Run("click CloseButton", "wait 1"));
	}

	[Fact]
	public void RealMoneyIsAnsweredUnpaidAndMembersOnlyRefusesOthers()
	{
		game.Run("click ShopButton", "wait 2", "click MenuButton(Clone)#3");
		Assert.DoesNotContain("BuyEffCanvas(Clone)", game.Run("click ItemButton(Clone)#1", "wait 2"));
		Assert.Equal(50u, game.Role.Data.Gem);
		Assert.Contains("\"非会员无法购买\"", game.Run("click MenuButton(Clone)#4", "click ItemButton(Clone)#1", "wait 1"));
	}
}
