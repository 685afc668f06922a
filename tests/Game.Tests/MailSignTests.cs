using System;
using Xunit;

// The mailbox and daily sign-in jobs from the main screen, typed as a person would.
public class MailSignTests : IDisposable
{
	GameSession game;

	public void Dispose() { game.Dispose(); }

	[Fact]
	public void MailboxShowsReadsCollectsOnceClosesAndReopensWithoutIt()
	{
		game = new GameSession();
		string shown = game.Run("click MailBtn", "wait 2");
		Assert.Contains("Count \"1/20\"", shown);
		Assert.Contains("Title \"欢迎\"", shown);
		Assert.Contains("Content \"欢迎来到游戏，送上见面礼。\"", game.Run("click Mail(Clone)", "wait 1"));
		Assert.Equal(1, game.Role.Mails[0].read);
		shown = game.Run("click GetItemBtn", "wait 2");
		Assert.Equal(1500u, game.Role.Data.Gold);
		Assert.Contains("Count \"0/20\"", shown);
		Assert.DoesNotContain("GetItemBtn", shown);
		Assert.DoesNotContain("MailCanvas", game.Run("click ReturnBtn", "wait 1"));
		Assert.Contains("Count \"0/20\"", game.Run("click MailBtn", "wait 2"));
		Assert.Equal(1500u, game.Role.Data.Gold);
	}

	[Fact]
	public void ANewMailPushShowsTheUnreadCountOnTheBadge()
	{
		game = new GameSession();
		lock (game.Server.Store)
		{
			game.Role.Mails.Add(new ProtoMail.Mail_Data { id = 2, title = "补偿", content = "维护补偿", itemlist = { new ProtoMail.MailItem { id = 2, count = 5 } } });
			game.Role.Session.Send(13, 7, new ProtoMail.STC_NewMail());
		}
		Assert.Matches("Badge\\s+Count \"2\"", game.Run("wait 2"));
	}

	[Fact]
	public void SignsTodayShowsTheRewardAndRefusesASecondSign()
	{
		game = new GameSession();
		game.Run("click SingBtn", "wait 2", "click Sign1", "wait 1");
		Assert.Matches("Item1 \\[GetItemItem\\]\\s+Icon.*\\s+Count \"500\"", game.Run("click Sure", "wait 1"));
		Assert.Equal(1500u, game.Role.Data.Gold);
		Assert.Contains("\"今天已经签到过了哟～\"", game.Run("click Sign2", "wait 1"));
		Assert.Equal(1, game.Role.Data.BinaryData.SigninCount);
		Assert.DoesNotContain("SignCanvas", game.Run("click Sure", "click SignReturn", "wait 1"));
	}

	[Fact]
	public void SigningAfterTheAdDoublesADoubleDay()
	{
		game = new GameSession(role => role.Data.BinaryData.SigninCount = 2);
		game.Run("click SingBtn", "wait 2", "click Sign3", "wait 1");
		Assert.Matches("Item1 \\[GetItemItem\\]\\s+Icon.*\\s+Count \"1600\"", game.Run("click CancelButton", "wait 2"));
		Assert.Equal(2600u, game.Role.Data.Gold);
	}
}
