using System;
using System.IO;
using ProtoLogin;
using UnityEngine;
using Xunit;

// The chat, friends' feed and video-comment jobs, typed as a person would from the main screen. The visitor's
// role is set up on the server before the login: on day 3 (chat and feed open) with two days of chat behind it.
public class ChatFeedTests : IDisposable
{
	GameServer.Server server = GameServer.Server.Start();
	GameServer.Role role;
	string data = Path.Combine(Path.GetTempPath(), "chatfeedtests-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		Player.Stop();
		server.Stop();
		MediaPlayerCtrl.PlaySeconds = 0;
		Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", null);
		Directory.Delete(data, true);
	}

	void MainScreen(byte day = 3, uint gems = 50, float videoSeconds = 0)
	{
		server.Store.StartingGuideStep = 210;
		Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", "chatfeed");
		role = server.Store.VisitorRole("internal:chatfeed0");
		role.Data.Name = "小明";
		role.Data.Gem = gems;
		role.Girls[0].Day = day;
		GirlBinaryData girl = role.GirlData[0];
		for (ushort chatDay = 1; chatDay < day; chatDay++)
			for (sbyte chat = 1; chat <= 2; chat++)
				girl.Girl1_wxlist.Add(new WX_Data { day = chatDay, path = "0", chat = chat, choose = (byte)(chatDay == 1 && chat == 1 ? 1 : 0), timestamp = 1700000000u + chatDay * 86400u });
		if (day > 2) girl.Girl_pylist.Add(new PY_Data { day = 2, path = "0" });
		girl.PassTime.AddRange(new uint[] { 1700000000u, 1700086400u });
		Launch(videoSeconds);
	}

	// Starts the game as a fresh process would (same device data) and logs in to the main screen.
	void Launch(float videoSeconds = 0, params string[] login)
	{
		Player.Stop();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		typeof(LoginTests).GetMethod("ResetStatics", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
		Player.FrameMilliseconds = 5;
		Player.Start();
		Run("wait 4");
		Run(login.Length > 0 ? login : new[] { "click VisitorButton" });
		Run("wait 3", "click Girl(Clone)", "wait 3");
		MediaPlayerCtrl.PlaySeconds = videoSeconds;
		Run("click StartGameBtn", "wait 5");
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	[Fact]
	public void ChatAnswerComesAfterTheWait()
	{
		MainScreen();
		Assert.Contains("\"好呀！\"", Run("click WXBtn", "wait 3"));
		string shown = Run("click ChatBar", "click ChatOption1", "click ChatSend", "wait 0.5");
		Assert.Contains("\"最近在忙什么？\"", shown);
		Assert.DoesNotContain("在准备考试呢。", shown);
		Assert.Contains("\"在准备考试呢。\"", Run("wait 3"));
		WX_Data sent = role.GirlData[0].Girl1_wxlist[^1];
		Assert.Equal("3 1 0 -1", $"{sent.day} {sent.chat} {sent.choose} {role.GirlData[0].Girl_Progress}");
	}

	[Fact]
	public void InstantAnswerTakesAGem()
	{
		MainScreen();
		Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption2", "click ChatSend", "wait 0.5");
		Assert.Contains("\"突然这么说……\"", Run("click ChatSend", "wait 0.2"));
		Assert.Equal("49 49", $"{GameMain.m_RoleData.Gem} {role.Data.Gem}");
	}

	[Fact]
	public void InstantAnswerIsRefusedWithoutGems()
	{
		MainScreen(gems: 0);
		string shown = Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption2", "click ChatSend", "wait 0.5", "click ChatSend", "wait 0.2");
		Assert.Contains("您的宝石不足哦～", shown);
		Assert.DoesNotContain("突然这么说……", shown);
	}

	[Fact]
	public void PullingTheChatDownShowsTheDayBefore()
	{
		MainScreen();
		Assert.DoesNotContain("周末有空吗？", Run("click WXBtn", "wait 3"));
		Assert.Contains("\"周末有空吗？\"", Run("drag Messages 0 -600", "wait 2"));
	}

	[Fact]
	public void TappingAVoiceLinePlaysIt()
	{
		MainScreen();
		Run("click WXBtn", "wait 3", "drag Messages 0 -600", "wait 2", "click Voice", "wait 1");
		AudioSource voice = ManagerScript.Instance.m_PlayVoice.GetComponent<AudioSource>();
		Assert.Equal("wx_1001_1_2", voice.clip.name);
		Assert.True(voice.isPlaying);
	}

	[Fact]
	public void LeavingTheChatShowsTheMainScreenAndItReopens()
	{
		MainScreen();
		Run("click WXBtn", "wait 3");
		Assert.DoesNotContain("MicorChatTwoCanvas", Run("click ChatReturn", "wait 2"));
		Assert.True(GameMain.Instance.MainLock);
		Assert.Contains("\"好呀！\"", Run("click WXBtn", "wait 3"));
	}

	[Fact]
	public void AfterARestartTheChatShowsTodaysExchangeAndIsDone()
	{
		MainScreen();
		Run("click WXBtn", "wait 3", "click ChatBar", "click ChatOption1", "click ChatSend", "wait 0.5", "wait 3");
		Launch(0, "click AgreementToggle", "click QuickLoginButton");
		string shown = Run("click WXBtn", "wait 3");
		Assert.Contains("\"在准备考试呢。\"", shown);
		Assert.DoesNotContain("ChatSend [", shown);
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
		Assert.Equal("1 1", $"{post.good} {post.choose}");
		Assert.DoesNotContain("FriendCircleCanvas", Run("click FeedReturn", "wait 2"));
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
		System.Net.Http.HttpClient web = new System.Net.Http.HttpClient();
		web.PostAsync("http://api.studio.example/barrage/", new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> { ["video_name"] = "1001_m1_main", ["time"] = "8", ["content"] = "前排围观" })).Wait();
		MainScreen(0, 50, 20);
		Assert.Contains("\"你好呀\"", Run("type Field 你好呀", "click CommentSend", "wait 0.5"));
		Assert.Contains("\"前排围观\"", Run("wait 6"));
		Run("type Field 我是GM", "click CommentSend", "wait 0.5");
		string stored = System.Text.RegularExpressions.Regex.Unescape(web.GetStringAsync("http://api.studio.example/barrage/1001_m1_main").Result);
		Assert.Contains("你好呀", stored);
		Assert.DoesNotContain("我是GM", stored);
		Assert.DoesNotContain("CommentSend", Run("click CommentSwitch", "wait 1"));
		Assert.Contains("CommentSend", Run("click CommentSwitch", "wait 1"));
	}
}
