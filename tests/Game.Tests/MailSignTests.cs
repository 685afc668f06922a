/*
 * Drives the mailbox and the daily sign-in from the main screen through a GameSession, sending
 * click and wait commands. Each test checks both the text the screen prints and the role the
 * server holds. Every test builds its own session, some after editing the role first, and Dispose
 * closes it when the test ends. Each gold total asserted after signing (1500, 2000, 2600) is 1000
 * above the reward count the screen shows (500, 1000, 1600).
 */
using System;
using Xunit;

// The mailbox and daily sign-in jobs from the main screen, typed as a person would.
public class MailSignTests : IDisposable
{
	/// <summary>
	/// Assigned inside each test rather than in a constructor, so a test can pass a callback that
	/// edits the role before the game starts.
	/// </summary>
	GameSession game;

	public void Dispose() { game.Dispose(); }

	[Fact]
	public void MailboxShowsReadsCollectsOnceClosesAndReopensWithoutIt()
	{
		game = new GameSession();
		// Waits for the badge first, so the welcome mail has reached the client before the mailbox
		// opens.
		game.Await("Badge");
		string shown = game.Run("click MailBtn", "wait 2");
		Assert.Contains("Count \"1/20\"", shown);
		Assert.Contains("Title \"欢迎\"", shown);
		Assert.Contains("Content \"欢迎来到游戏，送上见面礼。\"", game.Run("click Mail(Clone)", "wait 1"));
		// Opening the mail is enough to set its read flag on the server's copy.
		Assert.Equal(1, game.Role.Mails[0].read);
		shown = game.Run("click GetItemBtn", "wait 2");
		Assert.Equal(1500u, game.Role.Data.Gold);
		Assert.Contains("Count \"0/20\"", shown);
		// Once collected, the mail's collect button is gone from the screen.
		Assert.DoesNotContain("GetItemBtn", shown);
		Assert.DoesNotContain("MailCanvas", game.Run("click ReturnBtn", "wait 1"));
		// Reopening still shows 0/20 and the gold is still 1500, so a collected mail is neither
		// listed nor paid out again.
		Assert.Contains("Count \"0/20\"", game.Run("click MailBtn", "wait 2"));
		Assert.Equal(1500u, game.Role.Data.Gold);
	}

	[Fact]
	public void TheWelcomeMailArrivesInTheGameByANewMailPushShowingTheBadge()
	{
		game = new GameSession();
		// The pattern lets any whitespace sit between the badge and its count line.
		Assert.Matches("Badge\\s+Count \"1\"", game.Await("Badge"));
		Assert.Equal("欢迎", game.Role.Mails[0].title);
	}

	[Fact]
	public void SignsTodayShowsTheRewardAndRefusesASecondSign()
	{
		game = new GameSession();
		// Sign1 is today's entry for a role that has not signed yet.
		game.Run("click SingBtn", "wait 2", "click Sign1", "wait 1");
		Assert.Matches("Item1 \\[GetItemItem\\]\\s+Icon.*\\s+Count \"500\"", game.Run("click Sure", "wait 1"));
		Assert.Equal(1500u, game.Role.Data.Gold);
		Assert.Contains("\"今天已经签到过了哟～\"", game.Run("click Sign2", "wait 1"));
		// The refused second sign leaves the server's sign-in count at one.
		Assert.Equal(1, game.Role.Data.BinaryData.SigninCount);
		Assert.DoesNotContain("SignCanvas", game.Run("click Sure", "click SignReturn", "wait 1"));
	}

	[Fact]
	public void SigningAfterTheAdDoublesAnyDay()
	{
		game = new GameSession();
		game.Run("click SingBtn", "wait 2", "click Sign1", "wait 1");
		// Choosing the ad here pays twice the plain reward: 1000 instead of 500.
		Assert.Matches("Item1 \\[GetItemItem\\]\\s+Icon.*\\s+Count \"1000\"", game.Run("click CancelButton", "wait 2"));
		Assert.Equal(2000u, game.Role.Data.Gold);
	}

	[Fact]
	public void ADoubleDayDoublesForAPayingRole()
	{
		// A paying role (Money >= 1): the test sets the payment the billing stand-in never makes.
		game = new GameSession(role => { role.Data.BinaryData.SigninCount = 2; role.Data.BinaryData.Money = 1; });
		// With two days already signed, Sign3 is today's entry.
		game.Run("click SingBtn", "wait 2", "click Sign3", "wait 1");
		Assert.Matches("Item1 \\[GetItemItem\\]\\s+Icon.*\\s+Count \"1600\"", game.Run("click Sure", "wait 2"));
		Assert.Equal(2600u, game.Role.Data.Gold);
	}
}
