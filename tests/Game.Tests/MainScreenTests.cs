/*
 * Plays the main screen end to end against a game server started in this process, typing commands
 * into the engine player and checking its printed screen, the server's role and the client's
 * static state. Each test gets its own server and its own temporary data folder, and the
 * constructor launches the player to the login screen. Relaunch restarts the player over the same
 * folder, so saved files and the server's role carry into the next login. Helpers create a visitor
 * role, skip or play the tutorial, and push messages or change affection on the server under the
 * store's lock. Dispose stops the player before the server and only then deletes the folder.
 */
using System;
using System.IO;
using PribeZa.UI;
using UnityEngine;
using Xunit;

// The main screen and the shared systems, typed as a person would, against the server stand-in in this process.
public class MainScreenTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for every test, so every test has a fresh server and store.
	/// </summary>
	protected GameServer.Server server = GameServer.Server.Start();
	/// <summary>
	/// A unique folder per instance keeps tests apart; Launch reuses it, so a relaunch sees what
	/// the previous run saved.
	/// </summary>
	protected string data = Path.Combine(Path.GetTempPath(), "maintests-" + Guid.NewGuid().ToString("N"));

	public MainScreenTests() { Launch(); }

	// Starts the game as a fresh process would (the device's data folder is kept) and waits for the login screen.
	protected void Launch()
	{
		// Relaunch calls this while a player is already running, so the old player is stopped and
		// the statics reset before the new start.
		Player.Stop();
		LoginTests.ResetStatics();
		// Set before Player.Start, so the new player uses this test's folder as its data path.
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		// Gives the login screen time to appear before the first assertion.
		Run("wait 4");
	}

	public void Dispose()
	{
		Player.Stop();
		LoginTests.ResetStatics();
		server.Stop();
		Directory.Delete(data, true);
	}

	/// <summary>
	/// Joins the output of every command and ends with a "show", so the result always finishes with
	/// the screen as it stands after the last command.
	/// </summary>
	protected static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	/// <summary>
	/// Returns the first visitor role in the store, or null when none exists. These tests log in a
	/// single visitor, whose role is reused by quick login on relaunch.
	/// </summary>
	protected GameServer.Role Role() { foreach (GameServer.Role role in server.Store.Visitors.Values) return role; return null; }

	// A visitor's new role: its name, the first girl, the tutorial's first steps, the day-0 movie, the main screen.
	protected string NewRoleToMainScreen()
	{
		// Names the role, picks the first girl and passes the first tutorial masks. The wait after
		// starting the game covers loading the main screen.
		Run("click VisitorButton", "wait 3", "click SetNameButton", "wait 2", "click NextMask", "wait 1", "click Girl(Clone)", "wait 3");
		return Run("click StartGameBtn", "wait 10");
	}

	// The same past the tutorial, through the opening movie's choice to the first day.
	protected string ToMainScreen()
	{
		// Set before the role exists, so the new role starts at step 210, the same step the full
		// tutorial reaches at the end of its fifth day.
		server.Store.StartingGuideStep = 210;
		NewRoleToMainScreen();
		// Answers the opening movie's choice, which leads to the first day.
		return Run("click YesButton", "wait 6");
	}

	// The next start of the game: the notice closed, quick login, the first girl, the main screen.
	protected string Relaunch()
	{
		Launch();
		// The notice is confirmed and the agreement ticked before quick login, which signs in the
		// visitor saved in the data folder.
		Run("click ConfirmButton", "click AgreementToggle", "click QuickLoginButton", "wait 3", "click Girl(Clone)", "wait 3");
		return Run("click StartGameBtn", "wait 10");
	}

	// A message the server sends this role on its own.
	protected void Push(byte main, byte sub, ProtocolBuffer.IExtensible message)
	{
		// Under the store's lock, like the handler calls made directly in these tests.
		lock (server.Store) Role().Session.Send(main, sub, message);
	}

	// The day's affection filled (the server's feeling, the chats of the day marked done), as the day's jobs would.
	void FillDay(int feeling)
	{
		// Changes the feeling on the server for girl 1001. The client's progress flag is then set
		// by hand.
		lock (server.Store) GameServer.Handlers.SetFeeling(Role().Session, Role(), 1001, feeling);
		GameMain.m_GirlBinaryData.Girl_Progress = -1;
	}

	[Fact]
	public void TutorialRunsFromANewRoleThroughItsDayChangesAndIsRestoredAtTheNextLogin()
	{
		NewRoleToMainScreen();
		Assert.Contains("我是你的好兄弟", Run("click YesButton", "wait 6"));
		// Answering the movie's choice puts the role at tutorial step 5 on day 1.
		Assert.Equal(5, Role().Newbie);
		Assert.Equal(1, GameMain.m_GirlInfo[0].Day);
		Assert.Contains("感情值", Run("click NextMask", "wait 1"));
		string shown = Run("click TipFrame", "wait 6");
		Assert.Contains("TiShiParObj(Clone)", shown);
		Assert.Contains("<color=#3bfe52>任务</color>", shown);
		Assert.DoesNotContain("恭喜进入下一阶段", shown);
		// The full path makes each click hit the mission list's buttons; WorkCanvas has buttons
		// with the same names.
		const string Task = "MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork/";
		Assert.Contains("点击<color=#3bfe52>开始任务</color>吧", Run("click MIBtn", "wait 3"));
		Assert.Contains("\"时间就是金钱，点击立即完成，获得感情值。\"", Run("click " + Task + "StartWorkBtn", "wait 2"));
		Assert.Contains("\"点击确定。\"", Run("click " + Task + "ImmiditlyBtn", "wait 2"));
		Assert.Contains("\"点击领取。\"", Run("click Sure", "wait 4"));
		Assert.Contains("回房间看看会发生什么吧", Run("click " + Task + "GetRewardBtn", "wait 3"));
		Assert.DoesNotContain("MissionCanvas(Clone) [", Run("click ReturnBtn", "wait 3"));
		// Returning from the mission leaves the role at step 19.
		Assert.Equal(19, Role().Newbie);
		// No click is needed here: the day change shows up during this wait.
		shown = Run("wait 8");
		Assert.Contains("\"恭喜进入下一阶段\"", shown);
		Assert.Contains("\"今天就这样，我们到明天看看吧。\"", shown);
		Assert.Contains("\"我们已经获得了女孩的微聊。\"", Run("click Sure", "wait 8"));
		Assert.Equal("2 23", $"{Role().Girls[0].Day} {Role().Newbie}");
		// Relaunching shows the same prompt again, so the tutorial resumes from the step stored on
		// the server.
		Assert.Contains("\"我们已经获得了女孩的微聊。\"", Relaunch());
		// Day 2: the chat.
		Run("click NextMask", "wait 1");
		Assert.Contains("\"点击这里的白色对话框，选择一个你觉得合适的开场白。选择对话\"", Run("click WXBtn", "wait 3"));
		Run("click ChatBar", "wait 1", "click ChatOption1", "wait 1");
		Run("click ChatSend", "wait 2");
		Assert.Contains("\"女孩每次回复的时间都是不确定的，你可要耐心等待啊！\"", Run("click NextMask", "wait 1"));
		Run("click NextMask", "wait 1", "click NextMask", "wait 1");
		Assert.Contains("\"记得每次都要完成微聊噢，不然是无法推进故事发展的。\"", Run("click ChatReturn", "wait 2"));
		Run("click NextMask", "wait 1");
		// Short of the day's limit (160) the server refuses a day change, and the client offers none.
		FillDay(150);
		// Asks for the day change directly, since the client offers none.
		ManagerScript.Instance.m_ClientNetwork.Send(new ProtoMain.CTS_ChangeDay(), 3, 5);
		Assert.DoesNotContain("恭喜进入下一阶段", Run("wait 6"));
		Assert.Equal(2, Role().Girls[0].Day);
		// At exactly the limit the change goes through. The limits asserted here are 160 on day 2,
		// 230 on day 3 and 310 on day 4.
		FillDay(160);
		Assert.Contains("\"恭喜进入下一阶段\"", Run("wait 6"));
		// Day 3 (the second change of this session): its own limit (230), then the friends' feed.
		Assert.Contains("\"快看！现在我们又有女孩的朋友圈了！\"", Run("click Sure", "wait 6", "click YesButton", "wait 6"));
		// At 200, below day 3's limit of 230, no change happens.
		FillDay(200);
		Assert.DoesNotContain("恭喜进入下一阶段", Run("wait 6"));
		Assert.Contains("\"这里就是朋友圈啦，可以滑动查看信息。\"", Run("click NextMask", "wait 1", "click PYBtn", "wait 3"));
		Run("click NextMask", "wait 1", "click NextMask", "wait 1", "click Reply", "wait 1", "click FeedOption1", "wait 1");
		Assert.Contains("\"另外，还可以为女主的朋友圈点赞噢，但是要记得，不是所有的都能点赞，你懂的（手点击点赞按钮）\"", Run("click FeedSend", "wait 2"));
		Run("click NextMask", "wait 1", "click NextMask", "wait 1", "click FeedReturn", "wait 2");
		FillDay(230);
		Assert.Contains("\"已经到100%，让我们回到房间，看看什么发生了吧。\"", Run("wait 6"));
		Assert.Contains("\"恭喜进入下一阶段\"", Run("click NextMask", "wait 6"));
		// Day 4: the phone date.
		Assert.Contains("\"已努力了这么多，现在可以和女孩约会啦。\"", Run("click Sure", "wait 8"));
		Run("click NextMask", "wait 1", "click Canvas/Btns/PhoneBtn", "wait 3", "click CallBtn", "wait 10", "click Place(Clone)", "wait 2", "click Place2(Clone)", "wait 3");
		Run("click MovieChat/Chat", "click MovieChat/Chat", "click MovieChat/Chat", "wait 3", "click MovieChat/Chat", "wait 1", "click MovieChat/Chat", "click MovieChat/Select/Option2", "wait 1");
		Assert.Contains("\"这样约会就算完成啦，约会可以提升感情值，还可以解锁写真福利噢。\"", Run("click MovieChat/Chat", "wait 8", "click MovieChat/Chat", "click MovieChat/Chat", "wait 3"));
		Run("click NextMask", "wait 1", "click NextMask", "wait 1");
		FillDay(310);
		Assert.Contains("\"恭喜进入下一阶段\"", Run("wait 6"));
		// Day 5: work on job 1, the shop's egg tart, the bag.
		Assert.Contains("\"要约会的话，钱是必不可少的，点击打工赚取我们的第一桶金吧。\"", Run("click Sure", "wait 8"));
		Assert.Contains("\"先从最简单的工作开始做起吧，点击开始工作。\"", Run("click NextMask", "wait 2", "click WKBtn", "wait 3"));
		Run("click StartWorkBtn", "wait 2");
		Assert.Contains("\"点击确定。\"", Run("click ImmiditlyBtn", "wait 2"));
		Assert.Contains("\"点击领取。\"", Run("click Sure", "wait 4"));
		Assert.Contains("\"点击返回。\"", Run("click GetRewardBtn", "wait 2"));
		Assert.Contains("\"赚到钱了，给女孩买一份礼物吧。\"", Run("click WorkCanvas(Clone)/ReturnBtn", "wait 3"));
		Assert.Contains("\"点击服装礼物。\"", Run("click NextMask", "wait 2", "click ShopButton", "wait 3"));
		Assert.Contains("\"点击购买蛋挞\"", Run("click ClothButton", "wait 2"));
		// Midway through day 5 the role is at step 82.
		Assert.Equal(82, Role().Newbie);
		Assert.Contains("\"点击返回\"", Run("click Buy#1", "wait 2"));
		Assert.Contains("\"有了蛋挞，就可以直接送给女孩加好感哦！\"", Run("click BackButton", "wait 3"));
		Assert.Contains("\"点击背包按钮，让我们找到之前买的蛋挞\"", Run("click NextMask", "wait 1"));
		Assert.Contains("\"点击赠送蛋挞，可以直接获得好感值噢！\"", Run("click BagButton", "wait 3"));
		Assert.Contains("\"记得要完成微聊，才能开启下一关噢！\"", Run("click NextMask", "wait 1"));
		Run("click NextMask", "wait 1");
		// Step 210 marks the end of the tutorial, the step ToMainScreen starts new roles at.
		Assert.Equal(210, Role().Newbie);
	}

	[Fact]
	public void ButtonUnlockedOnItsTutorialStepShowsAndTheTutorialGoesOn()
	{
		ToMainScreen();
		// Edited on the server role before Relaunch, so the next login loads day 4 at step 50.
		Role().Girls[0].Day = 4;
		Role().Newbie = 50;
		Assert.Contains("\"已努力了这么多，现在可以和女孩约会啦。\"", Relaunch());
		// Alpha 1 means the phone button is fully visible once the tutorial step that unlocks it
		// is restored.
		Assert.Equal(1f, MainBtnsCtr.Instance.PhoneBtnScript.CanvasGroupScript.alpha);
	}

	[Fact]
	public void StudyGuideRunsOnTheFirstVisitOnly()
	{
		ToMainScreen();
		Role().Girls[0].Day = 6;
		Relaunch();
		Assert.Contains("\"德智体全面发展才能获得女孩的芳心，让我们开始充电学习知识吧\"", Run("click StudyBtn", "wait 3"));
		Assert.Contains("\"点击开始学习，可以获得能力提升\"", Run("click NextMask"));
		Assert.Contains("\"约会中会不断出现能力考验，要时常记得提升自己的能力噢！\"", Run("click NextMask"));
		// After the third mask the guide's frame is gone.
		Assert.DoesNotContain("BackFrame", Run("click NextMask"));
		Relaunch();
		// On a later launch the study screen opens without the guide, so having seen it once is
		// kept.
		Assert.DoesNotContain("GuideCanvas", Run("click StudyBtn", "wait 3"));
	}

	[Fact]
	public void TappingTheMainScreenShowsAHeartThatGoes()
	{
		ToMainScreen();
		// The heart appears right after the tap, and is gone three seconds later.
		Assert.Contains("touchheart(Clone) [HeartDestroy]", Run("click BackGround"));
		Assert.DoesNotContain("touchheart", Run("wait 3"));
	}

	[Fact]
	public void NoticeBoardShowsAtLoginAndCloses()
	{
		// Asserts straight after launch, before Run sends any command.
		Assert.Contains("Text \"欢迎来到游戏！", Player.Execute("show"));
		Assert.DoesNotContain("NoticeCanvas", Run("click ConfirmButton"));
	}

	[Fact]
	public void ServerPushesUpdateTheTopBarAndShowTheFeelingScore()
	{
		ToMainScreen();
		lock (server.Store)
		{
			// Grants of type 1 show up in the gold counter and grants of type 2 in the gem
			// counter; a negative amount lowers the total.
			GameServer.Handlers.Grant(Role().Session, Role(), 1, 250);
			GameServer.Handlers.Grant(Role().Session, Role(), 2, -20);
			GameServer.Handlers.SetFeeling(Role().Session, Role(), 1001, 30);
		}
		// An attribute update of type 2 sets the client's ys_value, checked below as 7.
		Push(3, 12, new ProtoMain.STC_UpdateAttrValue { type = 2, value = 7 });
		string shown = Run("wait 1");
		Assert.Contains("Gold \"1250\"", shown);
		Assert.Contains("Gem \"30\"", shown);
		Assert.Contains("increaseParticl(Clone)", shown);
		Assert.Equal(30, GameMain.Girl_Feeling);
		Assert.Equal(7, (int)GameMain.m_RoleData.BinaryData.ys_value);
	}

	[Fact]
	public void MoneyUpdateRaisingTheVipLevelShowsThePopup()
	{
		ToMainScreen();
		// A money total of 6 reaches VIP level 1 and opens the level-up popup.
		Push(3, 25, new ProtoMain.STC_UpdateMoney { money = 6 });
		string shown = Run("wait 3");
		Assert.Contains("Title \"会员1级\"", shown);
		Assert.Contains("Title \"1级解锁功能\"", shown);
		Assert.Contains("\"+4\"", shown);
		Assert.DoesNotContain("VipUpCanvas", Run("click Cancel"));
		// Money 7 keeps the same level, so no popup opens.
		Push(3, 25, new ProtoMain.STC_UpdateMoney { money = 7 });
		Assert.DoesNotContain("VipUpCanvas", Run("wait 1"));
	}

	[Fact]
	public void RewardedAdFinishesATaskAndThenCoolsDown()
	{
		const string Task = "MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork/";
		ToMainScreen();
		Role().Girls[0].Day = 6;
		Relaunch();
		Run("click MIBtn", "wait 3", "click " + Task + "StartWorkBtn", "wait 1");
		// The first instant finish is offered through an ad.
		Assert.Contains("Label \"看广告立即完成\"", Run("click " + Task + "ImmiditlyBtn", "wait 1"));
		Run("click CancelButton", "wait 3");
		// After the ad, the task's start time on the server is 1.
		Assert.Equal(1u, Role().Current.TaskData.starttime);
		Run("click " + Task + "GetRewardBtn", "wait 2", "click " + Task + "StartWorkBtn", "wait 1");
		// A second instant finish right away shows the ad cooldown label instead.
		Assert.Contains("Label \"广告缓冲", Run("click " + Task + "ImmiditlyBtn", "wait 1"));
		Run("click CancelButton", "wait 3");
		// Cancelling during the cooldown does not set the start time to 1.
		Assert.NotEqual(1u, Role().Current.TaskData.starttime);
	}

	[Fact]
	public void FullAffectionAsksForTheNextDayDownloadsItsMovieAndUnlocksItsMemory()
	{
		ToMainScreen();
		Role().Girls[0].Day = 6;
		// Progress -1 on the server copy means the day's chats are done, so full affection alone
		// can change the day.
		Role().GirlData[0].Girl_Progress = -1;
		Relaunch();
		// The movie plays from the downloaded file (which the game deletes once the movie is hidden).
		MediaPlayerCtrl media = ManagerScript.Instance.m_PlayMovie.scrMedia;
		string played = null;
		// Records the file name only the first time a movie ends while its file is still on disk.
		// The first eight characters of the name are dropped to get the path checked.
		media.OnEnd += () => { if (played == null && File.Exists(media.m_strFileName.Remove(0, 8))) played = media.m_strFileName; };
		// Feeling 500 fills day 6's affection and starts the change to day 7.
		lock (server.Store) GameServer.Handlers.SetFeeling(Role().Session, Role(), 1001, 500);
		Assert.Contains("\"恭喜进入下一阶段\"", Run("wait 7"));
		Assert.Contains("\"误会\"", Run("click Sure", "wait 1"));
		Assert.Contains("Content \"恭喜解锁新的回忆！\"", Run("wait 4"));
		Run("wait 4");
		// The recorded movie is day 7's, inside this test's data folder.
		Assert.EndsWith(Path.Combine(data, "SyncFolder/Memory/Resource/Movie/1001_m7_main.mp4"), played);
		Assert.Equal(7, Role().Girls[0].Day);
		Assert.Equal(7, GameMain.m_GirlInfo[0].Day);
	}

	[Fact]
	public void LoginFetchesTheNextDaysMovieOnceTheMainScreenHoldsItsDownloadPage()
	{
		ToMainScreen();
		string shown = Relaunch();
		// After a relaunch on day 1, day 2's movie is already in the data folder.
		Assert.True(File.Exists(Path.Combine(data, "SyncFolder/Memory/Resource/Movie/1001_m2_main.mp4")));
		Assert.DoesNotContain("\nUIDownLoadPage(Clone)", shown);
		// The download page exists under the fixed root, but the show output has no line starting
		// with it.
		Assert.Same(TTUIRoot.Instance.fixedRoot, TTUIPage.GetPage<UIDownLoadPage>().transform.parent);
	}

	[Fact]
	public void AnAlbumPhotoIsSharedToFacebook()
	{
		ToMainScreen();
		// Adds photo 1 to the first collection on the server, so the album has a picture to open
		// after relaunch.
		Role().Data.Collect_List[0].xz.Add(new ProtoLogin.Collect_Item { id = 1, type = 1 });
		Relaunch();
		Run("click MemoryBtn", "wait 4", "click MemoryGirl(Clone)", "wait 4", "click Tab3", "wait 3", "click XieZhens(Clone)/Card0/Picture", "wait 3");
		Assert.Contains("Facebook [FBShareBtn]", Run("click Share", "wait 1"));
		StringWriter shared = new StringWriter();
		TextWriter error = Console.Error;
		// The share result is written to standard error, so the error stream is captured. The
		// finally block puts it back even if the click fails.
		Console.SetError(shared);
		try { Run("click Facebook", "wait 1"); }
		finally { Console.SetError(error); }
		Assert.Contains("facebook: shared http://cdn.example/nsjd/girl1/10011.jpg", shared.ToString());
	}

	[Fact]
	public void BackgroundTurnsToAnotherPictureAndCrossFades()
	{
		ToMainScreen();
		CtrBackGround back = CtrBackGround.Instance;
		string first = back.BackGroundImg.texture.name;
		Assert.Equal(first + "_mo", back.BackGroundMoImg.texture.name);
		// Polls in quarter seconds, up to 40 times (10 seconds), until the background picture
		// changes.
		for (int i = 0; i < 40 && back.BackGroundImg.texture.name == first; i++) Player.Execute("wait 0.25");
		Assert.NotEqual(first, back.BackGroundImg.texture.name);
		Assert.Matches("^1001_background_[0-3]$", back.BackGroundImg.texture.name);
		Assert.Equal(back.BackGroundImg.texture.name + "_mo", back.BackGroundMoImg.texture.name);
		// During the cross-fade the front image still holds the old picture, partly transparent.
		Assert.Equal(first, back.BackFrontGroundImg.texture.name);
		Assert.True(back.BackFrontGroundImg.color.a < 1);
		Player.Execute("wait 2");
		// Two seconds later the front image has caught up with the new picture.
		Assert.Equal(back.BackGroundImg.texture.name, back.BackFrontGroundImg.texture.name);
	}

	[Fact]
	public void NoticePageShowsUnderItsLayerConfirmsOnceAndIsReused()
	{
		new GameObject("Canvas").transform.SetParent(new GameObject("GameMainCamera").transform);
		int confirmed = 0;
		// The callback counts confirmations, so a second call would show up as 2.
		TTUIPage.ShowPage<UISystemNotice>(new UISystemNoticeVo { title = "T", des = "first", btnText = "OK", mCallFun = () => confirmed++ });
		UISystemNotice page = TTUIPage.GetPage<UISystemNotice>();
		GameObject shown = page.gameObject;
		Assert.Same(TTUIRoot.Instance.normalRoot, page.transform.parent);
		Assert.Contains("\"first\"", Player.Execute("show"));
		Player.Execute("click UISystemNotice(Clone)/Ok");
		Assert.Equal(1, confirmed);
		Assert.False(TTUIPage.CheckIsShowing<UISystemNotice>());
		TTUIPage.ShowPage<UISystemNotice>(new UISystemNoticeVo { title = "T", des = "second", btnText = "OK" });
		// Showing the page again reuses the same page object and the same GameObject rather than
		// creating new ones.
		Assert.Same(page, TTUIPage.GetPage<UISystemNotice>());
		Assert.Same(shown, page.gameObject);
		Assert.True(TTUIPage.CheckIsShowing<UISystemNotice>());
		Assert.Contains("\"second\"", Player.Execute("show"));
	}
}
