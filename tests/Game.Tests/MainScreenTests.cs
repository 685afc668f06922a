using System;
using System.IO;
using PribeZa.UI;
using UnityEngine;
using Xunit;

// The main screen and the shared systems, typed as a person would, against the server stand-in in this process.
public class MainScreenTests : IDisposable
{
	protected GameServer.Server server = GameServer.Server.Start();
	protected string data = Path.Combine(Path.GetTempPath(), "maintests-" + Guid.NewGuid().ToString("N"));

	public MainScreenTests() { Launch(); }

	// Starts the game as a fresh process would (the device's data folder is kept) and waits for the login screen.
	protected void Launch()
	{
		Player.Stop();
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4");
	}

	public void Dispose()
	{
		Player.Stop();
		LoginTests.ResetStatics();
		server.Stop();
		Directory.Delete(data, true);
	}

	protected static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	protected GameServer.Role Role() { foreach (GameServer.Role role in server.Store.Visitors.Values) return role; return null; }

	// A visitor's new role: its name, the first girl, the tutorial's first steps, the day-0 movie, the main screen.
	protected string NewRoleToMainScreen()
	{
		Run("click VisitorButton", "wait 3", "click SetNameButton", "wait 2", "click NextMask", "wait 1", "click Girl(Clone)", "wait 3");
		return Run("click StartGameBtn", "wait 10");
	}

	// The same past the tutorial, through the opening movie's choice to the first day.
	protected string ToMainScreen()
	{
		server.Store.StartingGuideStep = 210;
		NewRoleToMainScreen();
		return Run("click YesButton", "wait 6");
	}

	// The next start of the game: the notice closed, quick login, the first girl, the main screen.
	protected string Relaunch()
	{
		Launch();
		Run("click ConfirmButton", "click AgreementToggle", "click QuickLoginButton", "wait 3", "click Girl(Clone)", "wait 3");
		return Run("click StartGameBtn", "wait 10");
	}

	// A message the server sends this role on its own.
	protected void Push(byte main, byte sub, ProtocolBuffer.IExtensible message)
	{
		lock (server.Store) Role().Session.Send(main, sub, message);
	}

	[Fact]
	public void TutorialRunsFromANewRoleThroughItsFirstDayChangeAndIsRestoredAtTheNextLogin()
	{
		NewRoleToMainScreen();
		Assert.Contains("我是你的好兄弟", Run("click YesButton", "wait 6"));
		Assert.Equal(5, Role().Newbie);
		Assert.Equal(1, GameMain.m_GirlInfo[0].Day);
		Assert.Contains("感情值", Run("click NextMask", "wait 1"));
		string shown = Run("click TipFrame", "wait 6");
		Assert.Contains("TiShiParObj(Clone)", shown);
		Assert.Contains("<color=#3bfe52>任务</color>", shown);
		Assert.DoesNotContain("恭喜进入下一阶段", shown);
		const string Task = "MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork/";
		Assert.Contains("点击<color=#3bfe52>开始任务</color>吧", Run("click MIBtn", "wait 3"));
		Assert.Contains("\"时间就是金钱，点击立即完成，获得感情值。\"", Run("click " + Task + "StartWorkBtn", "wait 2"));
		Assert.Contains("\"点击确定。\"", Run("click " + Task + "ImmiditlyBtn", "wait 2"));
		Assert.Contains("\"点击领取。\"", Run("click Sure", "wait 4"));
		Assert.Contains("回房间看看会发生什么吧", Run("click " + Task + "GetRewardBtn", "wait 3"));
		Assert.DoesNotContain("MissionCanvas(Clone) [", Run("click ReturnBtn", "wait 3"));
		Assert.Equal(19, Role().Newbie);
		shown = Run("wait 8");
		Assert.Contains("\"恭喜进入下一阶段\"", shown);
		Assert.Contains("\"今天就这样，我们到明天看看吧。\"", shown);
		Assert.Contains("\"我们已经获得了女孩的微聊。\"", Run("click Sure", "wait 8"));
		Assert.Equal("2 23", $"{Role().Girls[0].Day} {Role().Newbie}");
		Assert.Contains("\"我们已经获得了女孩的微聊。\"", Relaunch());
	}

	[Fact]
	public void ButtonUnlockedOnItsTutorialStepShowsAndTheTutorialGoesOn()
	{
		ToMainScreen();
		Role().Girls[0].Day = 4;
		Role().Newbie = 50;
		Assert.Contains("\"已努力了这么多，现在可以和女孩约会啦。\"", Relaunch());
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
		Assert.DoesNotContain("BackFrame", Run("click NextMask"));
		Relaunch();
		Assert.DoesNotContain("GuideCanvas", Run("click StudyBtn", "wait 3"));
	}

	[Fact]
	public void TappingTheMainScreenShowsAHeartThatGoes()
	{
		ToMainScreen();
		Assert.Contains("touchheart(Clone) [HeartDestroy]", Run("click BackGround"));
		Assert.DoesNotContain("touchheart", Run("wait 3"));
	}

	[Fact]
	public void NoticeBoardShowsAtLoginAndCloses()
	{
		Assert.Contains("Text \"欢迎来到游戏！", Player.Execute("show"));
		Assert.DoesNotContain("NoticeCanvas", Run("click ConfirmButton"));
	}

	[Fact]
	public void ServerPushesUpdateTheTopBarAndShowTheFeelingScore()
	{
		ToMainScreen();
		lock (server.Store)
		{
			GameServer.Handlers.Grant(Role().Session, Role(), 1, 250);
			GameServer.Handlers.Grant(Role().Session, Role(), 2, -20);
			GameServer.Handlers.SetFeeling(Role().Session, Role(), 1001, 30);
		}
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
		Push(3, 25, new ProtoMain.STC_UpdateMoney { money = 6 });
		string shown = Run("wait 3");
		Assert.Contains("Title \"会员1级\"", shown);
		Assert.Contains("Title \"1级解锁功能\"", shown);
		Assert.Contains("\"+4\"", shown);
		Assert.DoesNotContain("VipUpCanvas", Run("click Cancel"));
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
		Assert.Contains("Label \"看广告立即完成\"", Run("click " + Task + "ImmiditlyBtn", "wait 1"));
		Run("click CancelButton", "wait 3");
		Assert.Equal(1u, Role().Current.TaskData.starttime);
		Run("click " + Task + "GetRewardBtn", "wait 2", "click " + Task + "StartWorkBtn", "wait 1");
		Assert.Contains("Label \"广告缓冲", Run("click " + Task + "ImmiditlyBtn", "wait 1"));
		Run("click CancelButton", "wait 3");
		Assert.NotEqual(1u, Role().Current.TaskData.starttime);
	}

	[Fact]
	public void FullAffectionAsksForTheNextDayDownloadsItsMovieAndUnlocksItsMemory()
	{
		ToMainScreen();
		Role().Girls[0].Day = 6;
		Role().GirlData[0].Girl_Progress = -1;
		Relaunch();
		// The movie plays from the downloaded file (which the game deletes once the movie is hidden).
		MediaPlayerCtrl media = ManagerScript.Instance.m_PlayMovie.scrMedia;
		string played = null;
		media.OnEnd += () => { if (played == null && File.Exists(media.m_strFileName.Remove(0, 8))) played = media.m_strFileName; };
		lock (server.Store) GameServer.Handlers.SetFeeling(Role().Session, Role(), 1001, 500);
		Assert.Contains("\"恭喜进入下一阶段\"", Run("wait 7"));
		Assert.Contains("\"误会\"", Run("click Sure", "wait 1"));
		Assert.Contains("Content \"恭喜解锁新的回忆！\"", Run("wait 4"));
		Run("wait 4");
		Assert.EndsWith(Path.Combine(data, "SyncFolder/Memory/Resource/Movie/1001_m7_main.mp4"), played);
		Assert.Equal(7, Role().Girls[0].Day);
		Assert.Equal(7, GameMain.m_GirlInfo[0].Day);
	}

	[Fact]
	public void LoginFetchesTheNextDaysMovieOnceTheMainScreenHoldsItsDownloadPage()
	{
		ToMainScreen();
		string shown = Relaunch();
		Assert.True(File.Exists(Path.Combine(data, "SyncFolder/Memory/Resource/Movie/1001_m2_main.mp4")));
		Assert.DoesNotContain("\nUIDownLoadPage(Clone)", shown);
		Assert.Same(TTUIRoot.Instance.fixedRoot, TTUIPage.GetPage<UIDownLoadPage>().transform.parent);
	}

	[Fact]
	public void AnAlbumPhotoIsSharedToFacebook()
	{
		ToMainScreen();
		Role().Data.Collect_List[0].xz.Add(new ProtoLogin.Collect_Item { id = 1, type = 1 });
		Relaunch();
		Run("click MemoryBtn", "wait 4", "click MemoryGirl(Clone)", "wait 4", "click Tab3", "wait 3", "click XieZhens(Clone)/Card0/Picture", "wait 3");
		Assert.Contains("Facebook [FBShareBtn]", Run("click Share", "wait 1"));
		StringWriter shared = new StringWriter();
		TextWriter error = Console.Error;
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
		for (int i = 0; i < 40 && back.BackGroundImg.texture.name == first; i++) Player.Execute("wait 0.25");
		Assert.NotEqual(first, back.BackGroundImg.texture.name);
		Assert.Matches("^1001_background_[0-3]$", back.BackGroundImg.texture.name);
		Assert.Equal(back.BackGroundImg.texture.name + "_mo", back.BackGroundMoImg.texture.name);
		Assert.Equal(first, back.BackFrontGroundImg.texture.name);
		Assert.True(back.BackFrontGroundImg.color.a < 1);
		Player.Execute("wait 2");
		Assert.Equal(back.BackGroundImg.texture.name, back.BackFrontGroundImg.texture.name);
	}

	[Fact]
	public void NoticePageShowsUnderItsLayerConfirmsOnceAndIsReused()
	{
		new GameObject("Canvas").transform.SetParent(new GameObject("GameMainCamera").transform);
		int confirmed = 0;
		TTUIPage.ShowPage<UISystemNotice>(new UISystemNoticeVo { title = "T", des = "first", btnText = "OK", mCallFun = () => confirmed++ });
		UISystemNotice page = TTUIPage.GetPage<UISystemNotice>();
		GameObject shown = page.gameObject;
		Assert.Same(TTUIRoot.Instance.normalRoot, page.transform.parent);
		Assert.Contains("\"first\"", Player.Execute("show"));
		Player.Execute("click UISystemNotice(Clone)/Ok");
		Assert.Equal(1, confirmed);
		Assert.False(TTUIPage.CheckIsShowing<UISystemNotice>());
		TTUIPage.ShowPage<UISystemNotice>(new UISystemNoticeVo { title = "T", des = "second", btnText = "OK" });
		Assert.Same(page, TTUIPage.GetPage<UISystemNotice>());
		Assert.Same(shown, page.gameObject);
		Assert.True(TTUIPage.CheckIsShowing<UISystemNotice>());
		Assert.Contains("\"second\"", Player.Execute("show"));
	}
}
