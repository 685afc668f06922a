/*
 * Exercises the settings screen, the merchandise shop, the affection popup and the help page
 * through a GameSession whose server and role the tests read and edit. A new instance is made for
 * every test, so the field initializer gives each one a fresh session, and Dispose closes it.
 * Purchases the client cannot complete are set on the server role under the store's lock, and a
 * restart of the session checks what the client kept.
 */
using System;
using Xunit;

// The settings jobs from the main screen, typed as a person would.
public class SettingsTests : IDisposable
{
	readonly GameSession game = new GameSession();

	public void Dispose() { game.Dispose(); }

	[Fact]
	public void ALockedHeadOnlyShowsWhyAnOpenOneBecomesTheAvatar()
	{
		game.Run("click SettingBtn", "wait 2", "click SettingSelectHead", "wait 1");
		// A locked head only shows its unlock message and leaves the avatar at 1.
		Assert.Contains("Des \"第10天解锁\"", game.Run("click HeaBack(Clone)#5", "wait 1"));
		Assert.Equal(1, game.Role.Data.BinaryData.Head);
		Assert.Contains("Des \"已解锁\"", game.Run("click HeaBack(Clone)#3", "wait 2"));
		Assert.Equal(2, game.Role.Data.BinaryData.Head);
		// The change reaches both the server role and the client's static role data.
		Assert.Equal(2, GameMain.m_RoleData.BinaryData.Head);
	}

	[Fact]
	public void MusicAndSoundSwitchesAreKeptAcrossARestart()
	{
		string shown = game.Run("click SettingBtn", "wait 2", "click SettingMUBtn", "click SettingMUCSwitch", "click SettingMUESwitch", "wait 2");
		// The music settings panel replaces the head picker.
		Assert.Contains("SettingMUCSwitch", shown);
		Assert.DoesNotContain("SettingSelectHead", shown);
		// Restarts the game over the same session, so the switch values checked next must have
		// been saved.
		game.Launch();
		Assert.Equal(1, Commons.MusicSwitch);
		Assert.Equal(1, Commons.MusEffSwitch);
	}

	[Fact]
	public void FeedbackRefusesAnEmptyTextAndASecondWithinTheCooldown()
	{
		game.Run("click SettingBtn", "wait 2", "click SettingPJBtn");
		// With no text typed, sending is refused.
		Assert.Contains("\"请输入反馈内容！\"", game.Run("click SettingSMBtn", "wait 1"));
		Assert.Contains("\"反馈成功！\"", game.Run("click Sure", "type Input 很好玩", "click SettingSMBtn", "wait 2"));
		// A second send right after the first is refused, with the time left shown.
		Assert.Contains("\"发送间隔限制，剩余时间：", game.Run("click Sure", "type Input 再来一条", "click SettingSMBtn", "wait 1"));
	}

	[Fact]
	public void BindsTheGuestToAPhoneNumber()
	{
		game.Run("click SettingBtn", "wait 2", "click SettingBDBtn", "type PhoneInput 0911555666", "click GetCodeButton", "wait 2");
		// The code comes from the server's store for the number the client asked a code for.
		string shown = game.Run("type CodeInput " + game.Server.Store.SmsCode("0911555666"), "type PasswordInput abc123", "click SubmitButton", "wait 3");
		Assert.Contains("\"绑定成功！\"", shown);
		Assert.DoesNotContain("SettingCanvas", shown);
		// The phone account now points to the guest's own role object, not a new one.
		Assert.Same(game.Role, game.Server.Store.Accounts["0911555666"].Role);
	}

	[Fact]
	public void RedeemsBoughtMerchandiseWithAFullAddressAndListsTheOrder()
	{
		Assert.Contains("Explain \"60宝石\"", game.Run("click PeripheryBtn", "wait 2", "click BuyButton", "wait 2"));
		// The gem top-up is paid with money, answered unpaid: the test sets the purchase on the server.
		lock (game.Server.Store) game.Role.MerchandiseBought = 1;
		game.Run("click BackButton", "wait 1");
		// One purchase shows one redemption left; after a redemption it shows none.
		Assert.Contains("Times \"已购买1次\\n还可兑换1次\"", game.Run("click PeripheryBtn", "wait 2"));
		game.Run("click RedeemButton", "wait 1", "type NameInput 王小明", "type CountryInput 台湾", "type PostcodeInput 100", "type PhoneInput 0911000222");
		// Every other field is filled, so only the missing address causes the refusal.
		Assert.Contains("\"地址不能为空，请重新输入！\"", game.Run("click SubmitButton", "wait 1"));
		Assert.Contains("\"兑换成功，请联系客服确认购买信息！\"", game.Run("click Sure", "type AddressInput 台北市信义路1号", "click SubmitButton", "wait 2"));
		string shown = game.Run("click Sure", "wait 1", "click OrdersButton", "wait 2");
		Assert.Contains("Times \"已购买1次\\n还可兑换0次\"", shown);
		Assert.Contains("Address \"台北市信义路1号\"", shown);
	}

	[Fact]
	public void TheMerchandiseVideoDownloadsAndPlays()
	{
		// The page hides for the video and opens again at its end.
		string shown = game.Run("click PeripheryBtn", "wait 1", "click VideoButton", "wait 4");
		Assert.DoesNotContain("资源下载失败", shown);
		Assert.Contains("UIPeripheryPage(Clone)", shown);
	}

	[Fact]
	public void AnAffectionRiseShowsTheScorePopupForTwoSeconds()
	{
		// Raises girl 1001's feeling by 30 over its current value, so the popup shows +30.
		lock (game.Server.Store) GameServer.Handlers.SetFeeling(game.Role.Session, game.Role, 1001, game.Role.Girls[0].Girl_Feeling + 30);
		Assert.Matches("Increase \\[ScoreShow\\]\\s+Score \"\\+30\"", game.Run("wait 1"));
		// Two more seconds later the popup is gone.
		Assert.DoesNotContain("Increase [ScoreShow]", game.Run("wait 2"));
	}

	// The help fades in once the phone's call to it connects; an entry jumps to its panel, and the help opens again.
	[Fact]
	public void HelpFromThePhoneFadesInJumpsFromAnEntryToItsPanelAndOpensAgain()
	{
		game.Run("click Canvas/Btns/PhoneBtn", "wait 3", "click HelpBtn", "wait 4");
		// Four seconds after the call starts, the help is still fully transparent.
		Assert.Equal(0f, HelpCanvas.Instance._canvasGroup.alpha);
		Assert.Contains("Title \"好感度\"", game.Run("wait 6"));
		Assert.Equal(1f, HelpCanvas.Instance._canvasGroup.alpha);
		Assert.Contains("Title \"打工\"", game.Run("click FeaturesBtn(Clone)#2", "wait 1"));
		string shown = game.Run("click HelpGotoBtn", "wait 4");
		Assert.Contains("WorkCanvas(Clone)", shown);
		Assert.DoesNotContain("HelpCanvas", shown);
		// The help can be opened again after leaving it through an entry's jump.
		Assert.Contains("Title \"好感度\"", game.Run("click WorkCanvas(Clone)/ReturnBtn", "wait 3", "click Canvas/Btns/PhoneBtn", "wait 3", "click HelpBtn", "wait 10"));
	}
}
