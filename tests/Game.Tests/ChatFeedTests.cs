/*
 * Drives the game's chat, friends' feed and video-comment screens by typed commands through a
 * GameSession, then checks both what the client shows and what the server's Role stored. Each test
 * builds its own session, through MainScreen or directly with a role setup or a starting day, and
 * Dispose ends it and clears the video-length variable one test sets. Replies arrive after timed
 * waits, so a check that an answer is still absent comes before the wait that brings it.
 */
using System;
using ProtoLogin;
using UnityEngine;
using Xunit;

// The chat, friends' feed and video-comment jobs, typed as a person would from the main screen. The visitor's
// girl is on day 3 (chat and feed open) with yesterday's chat and feed post behind her.
public class ChatFeedTests : IDisposable
{
	/// <summary>
	/// Every test must assign it before it ends, since Dispose calls its Dispose unconditionally.
	/// </summary>
	GameSession game;
	/// <summary>
	/// The server-side role, read to check what the server recorded rather than what the client
	/// shows.
	/// </summary>
	GameServer.Role role;

	public void Dispose()
	{
		// Cleared so the video length set by the comment test does not carry into later tests.
		System.Environment.SetEnvironmentVariable("ENGINE_VIDEO_SECONDS", null);
		game.Dispose();
	}

	void MainScreen(uint gems = 50)
	{
		game = new GameSession(r =>
		{
			r.Data.Name = "小明";
			r.Data.Gem = gems;
			r.Girls[0].Day = 3;
			// Each exchange gets choose 1 for chat 1 and 0 for chat 2, and the timestamp
			// 1700000000 + 2 × 86400 = 1700172800, two days past the base.
			GirlBinaryData girl = r.GirlData[0];
			// The first day has no chat; day 2's has two exchanges.
			for (sbyte chat = 1; chat <= 2; chat++)
				girl.Girl1_wxlist.Add(new WX_Data { day = 2, path = "0", chat = chat, choose = (byte)(chat == 1 ? 1 : 0), timestamp = 1700000000u + 2 * 86400u });
			// One feed post for day 2, and two PassTime stamps one day (86400 seconds) apart.
			girl.Girl_pylist.Add(new PY_Data { day = 2, path = "0" });
			girl.PassTime.AddRange(new uint[] { 1700000000u, 1700086400u });
		});
		role = game.Role;
	}

	string Run(params string[] commands) { return game.Run(commands); }

	[Fact]
	public void ChatAnswerComesAfterTheWait()
	{
		MainScreen();
		Assert.Contains("\"好呀！\"", Run("click WXBtn", "wait 3"));
		// Half a second after sending, her reply is not yet shown, but the chosen line and its +2
		// score are.
		string shown = Run("click ChatBar", "click ChatOption1", "click ChatSend", "wait 0.5");
		Assert.Contains("\"最近在忙什么？\"", shown);
		Assert.DoesNotContain("在准备考试呢。", shown);
		Assert.Contains("Score \"+2\"", shown);
		Assert.Contains("\"在准备考试呢。\"", Run("wait 3"));
		// [^1] is the list's last entry, the exchange just sent: day 3, chat 1, choice 0, with
		// Girl_Progress at 2.
		WX_Data sent = role.GirlData[0].Girl1_wxlist[^1];
		Assert.Equal("3 1 0 2", $"{sent.day} {sent.chat} {sent.choose} {role.GirlData[0].Girl_Progress}");
	}

	// A role the server starts on day 5 is offered day 5's lines (the days before chatted to their end). From day 5 on
	// an exchange's second line is curt: her affection falls by its score, and the chat shows it when it opens again.
	[Fact]
	public void ALaterDaysChatOffersItsLinesAndACurtOneLowersHerAffection()
	{
		game = new GameSession(startingDay: 5);
		role = game.Role;
		Assert.Contains("\"1.今天谢谢你。\"", Run("click WXBtn", "wait 3", "click ChatBar"));
		Assert.Contains("Score \"-1\"", Run("click ChatOption2", "click ChatSend", "wait 0.5"));
		// Server role and client static both read -1, matching the Score the curt line showed.
		Assert.Equal("-1 -1", $"{role.Girls[0].Girl_Feeling} {GameMain.Girl_Feeling}");
		WX_Data sent = role.GirlData[0].Girl1_wxlist[^1];
		Assert.Equal("5 1 1", $"{sent.day} {sent.chat} {sent.choose}");
		Assert.Contains("\"……好吧。\"", Run("wait 4", "click ChatReturn", "wait 3", "click WXBtn", "wait 3"));
	}

	[Fact]
	public void InstantAnswerTakesAGem()
	{
		MainScreen();
		Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption2", "click ChatSend", "wait 0.5");
		// A second ChatSend while her answer is pending buys it at once: 50 gems become 49 on
		// client and server alike.
		Assert.Contains("\"突然这么说……\"", Run("click ChatSend", "wait 0.2"));
		Assert.Equal("49 49", $"{GameMain.m_RoleData.Gem} {role.Data.Gem}");
	}

	[Fact]
	public void InstantAnswerIsRefusedWithoutGems()
	{
		// With 0 gems the same second tap is refused and her answer does not appear.
		MainScreen(0);
		string shown = Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption2", "click ChatSend", "wait 0.5", "click ChatSend", "wait 0.2");
		Assert.Contains("您的宝石不足哦～", shown);
		Assert.DoesNotContain("突然这么说……", shown);
	}

	// A role the server starts on day 4 has the chats of days 2 and 3 behind it, played by their last answers.
	[Fact]
	public void PullingTheChatDownShowsTheDayBefore()
	{
		game = new GameSession(startingDay: 4);
		string shown = Run("click WXBtn", "wait 3");
		Assert.Contains("\"想你了。\"", shown);
		// Day 2's last line stays out of view until the message list is dragged down 600 units.
		Assert.DoesNotContain("下雨天适合睡觉。", shown);
		Assert.Contains("\"下雨天适合睡觉。\"", Run("drag Messages 0 -600", "wait 2"));
	}

	[Fact]
	public void TappingAVoiceLinePlaysIt()
	{
		MainScreen();
		Run("click WXBtn", "wait 3", "click Voice", "wait 1");
		AudioSource voice = ManagerScript.Instance.m_PlayVoice.GetComponent<AudioSource>();
		// The clip name ties the voice played to the tapped line.
		Assert.Equal("wx_1001_2_2", voice.clip.name);
		Assert.True(voice.isPlaying);
	}

	[Fact]
	public void LeavingTheChatShowsTheMainScreenAndItReopens()
	{
		MainScreen();
		Run("click WXBtn", "wait 3");
		Assert.DoesNotContain("MicorChatTwoCanvas", Run("click ChatReturn", "wait 2"));
		// Leaving the chat returns to the main screen with MainLock set.
		Assert.True(GameMain.Instance.MainLock);
		Assert.Contains("\"好呀！\"", Run("click WXBtn", "wait 3"));
	}

	[Fact]
	public void AfterARestartTheChatShowsTodaysExchangeAndOffersTheNext()
	{
		MainScreen();
		Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption1", "click ChatSend", "wait 0.5", "wait 3");
		// Launch restarts the client against the same server role, so the quick login finds the
		// exchange just made.
		game.Launch();
		Run("click AgreementToggle", "click QuickLoginButton", "wait 3", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 5");
		string shown = Run("click WXBtn", "wait 3", "click ChatBar");
		Assert.Contains("\"在准备考试呢。\"", shown);
		Assert.Contains("\"1.晚安，明天见。\"", shown);
	}

	[Fact]
	public void FeedPostTakesALikeAndAReplyHerAnswerComesAndTheFeedCloses()
	{
		MainScreen();
		Assert.Contains("\"下雨天，适合画画。\"", Run("click PYBtn", "wait 3"));
		Assert.Contains("\"小美,阿杰,小明\"", Run("click Like", "wait 0.5"));
		string shown = Run("click Reply", "click FeedOption1", "click FeedSend", "wait 0.5");
		Assert.Contains("小明</color>:画的是什么？", shown);
		Assert.DoesNotContain("秘密~", shown);
		Assert.Contains("回复<color=#4C64A2FF>小明</color>:秘密~", Run("wait 5"));
		PY_Data post = role.GirlData[0].Girl_pylist[1];
		// good 1 is the like, choose 1 the reply picked, and her feeling stands at 3 afterwards.
		Assert.Equal("1 1 3", $"{post.good} {post.choose} {role.Girls[0].Girl_Feeling}");
		Assert.DoesNotContain("FriendCircleCanvas", Run("click FeedReturn", "wait 2"));
	}

	// On day 5 the feed opens on the day's post; dragging back loads each day before it down to day 2. The
	// unlocked second girl, on her first day, has no day before it: her feed opens empty.
	[Fact]
	public void OnALaterDayTheFeedLoadsBackToTheSecondDay()
	{
		game = new GameSession(r =>
		{
			// Posts for days 2 to 5, each with a PassTime stamp day × 86400 seconds past the base;
			// Lock 1 on the second girl makes her selectable.
			for (ushort day = 2; day <= 5; day++)
			{
				r.GirlData[0].Girl_pylist.Add(new PY_Data { day = day, path = "0" });
				r.GirlData[0].PassTime.Add(1700000000u + day * 86400u);
			}
			r.Girls[1].Lock = 1;
		});
		Assert.Contains("\"新买的裙子。\"", Run("click PYBtn", "wait 3"));
		// Three drags of 1000 units load days 4, 3 and 2 in turn below day 5's post.
		string shown = Run("drag Feed 0 1000", "wait 1", "drag Feed 0 1000", "wait 1", "drag Feed 0 1000", "wait 1");
		Assert.Contains("\"周末想去看海。\"", shown);
		Assert.Contains("\"下雨天，适合画画。\"", shown);
		Run("click FeedReturn", "wait 2", "click ChangeGirlBtn", "wait 5", "click Girl(Clone)#2", "wait 3", "click StartGameBtn", "wait 10",
			"click YesButton", "wait 10", "click ConfirmButton", "wait 3");
		// Console.Error is captured while the second girl's empty feed opens and restored in
		// finally even if Run throws, so the log can be checked for exceptions.
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter error = Console.Error;
		Console.SetError(log);
		try { shown = Run("click PYBtn", "wait 3"); }
		finally { Console.SetError(error); }
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Contains("Top texture \"1002_friend_top\"", shown);
	}

	[Fact]
	public void FeedInstantAnswerTakesAGem()
	{
		MainScreen();
		Run("click PYBtn", "wait 3", "click Reply", "click FeedOption2", "click FeedSend", "wait 0.5");
		Assert.Contains(":画完给你看", Run("click FeedSend", "wait 0.2"));
		Assert.Equal("49 49", $"{GameMain.m_RoleData.Gem} {role.Data.Gem}");
	}

	[Fact]
	public void VideoCommentsLoadSendKeepABlockedWordOnTheDeviceAndSwitchOffAndOn()
	{
		game = new GameSession(r => r.Girls[0].Day = 0);
		System.Net.Http.HttpClient web = new System.Net.Http.HttpClient();
		// Posted straight to the web API before launch, at second 8, so the client loads it with
		// the video's comments.
		web.PostAsync("http://api.studio.example/barrage/", new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> { ["video_name"] = "1001_m1_main", ["time"] = "8", ["content"] = "前排围观" })).Wait();
		game.Launch();
		System.Environment.SetEnvironmentVariable("ENGINE_VIDEO_SECONDS", "20");
		Run("click AgreementToggle", "click QuickLoginButton", "wait 3", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 5");
		Assert.Contains("\"你好呀\"", Run("type Field 你好呀", "click CommentSend", "wait 0.5"));
		// The comment posted at second 8 shows after six more seconds.
		Assert.Contains("\"前排围观\"", Run("wait 6"));
		Run("type Field 我是GM", "click CommentSend", "wait 0.5");
		// Unescape undoes any JSON escapes so the stored text compares as typed; the blocked word
		// never reached the server.
		string stored = System.Text.RegularExpressions.Regex.Unescape(web.GetStringAsync("http://api.studio.example/barrage/1001_m1_main").Result);
		Assert.Contains("你好呀", stored);
		Assert.DoesNotContain("我是GM", stored);
		// Escape hides the comment input and CancelButton brings it back; CommentSwitch then turns
		// it off and on again.
		Assert.DoesNotContain("CommentSend", Run("key Escape"));
		Assert.Contains("CommentSend", Run("click CancelButton"));
		Assert.DoesNotContain("CommentSend", Run("click CommentSwitch", "wait 1"));
		Assert.Contains("CommentSend", Run("click CommentSwitch", "wait 1"));
	}
}
