using System.IO;
using UnityEngine;
using Xunit;

// Calendar, phone dates, date scripts, the street and the street-era phone, typed from the main screen as a
// person would, against the server stand-in in this process.
public class DateStreetTests : System.IDisposable
{
	GameServer.Server server = GameServer.Server.Start();
	string data = Path.Combine(Path.GetTempPath(), "datestreet-" + System.Guid.NewGuid().ToString("N"));
	GameServer.Role role;

	public DateStreetTests()
	{
		server.Store.StartingGuideStep = 210;
		LoginTests.ResetStatics();
		System.Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		// The visitor's role, made ahead of the login (its key: the device's id and account 0, twice).
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "device-id"), "datestreet");
		System.Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", "datestreet0");
		role = server.Store.VisitorRole("internal:datestreet00");
	}

	// Logs in as the visitor whose first girl is at the given day and reaches the main screen (its videos, from then on,
	// last the seconds given).
	void Enter(byte day = 12, string videoSeconds = null, string settle = "wait 10")
	{
		role.Girls[0].Day = day;
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4", "click VisitorButton", "wait 3", "type NameInput 小明", "click SetNameButton", "wait 2", "click NextMask", "wait 1", "click Girl(Clone)", "wait 3");
		System.Environment.SetEnvironmentVariable("ENGINE_VIDEO_SECONDS", videoSeconds);
		Run("click StartGameBtn", settle);
	}

	public void Dispose()
	{
		System.Environment.SetEnvironmentVariable("ENGINE_VIDEO_SECONDS", null);
		Player.Stop();
		server.Stop();
		System.Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", null);
		Directory.Delete(data, true);
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	// The calendar shows the month the girl's day falls in, numbered from its first weekday; a tap on the special day
	// tells what happens on it, and the back button returns to the main screen.
	[Fact]
	public void CalendarShowsTheMonthAndItsSpecialDay()
	{
		Enter();
		string shown = Run("click Canvas/Side/Calendar", "wait 2", "click NextMask", "wait 1");
		Assert.Contains("Month \"六月\"", shown);
		Assert.Equal("1", GameObject.Find("CalendarCanvas(Clone)/Numbers/Day3/Number").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Contains("\"今天有特别的约会哦\"", Run("click CalendarCanvas(Clone)/Numbers/Day4"));
		Assert.DoesNotContain("CalendarCanvas", Run("click CalendarReturn", "wait 2"));
		// Today (day 12) is no special day: the main screen shows no special-date button.
		Assert.Null(GameObject.Find("Canvas/Side/SpEvent").GetComponentInChildren<UnityEngine.UI.Image>());
	}

	// The phone calls the girl, she is invited to the café (its price paid; the place's voices downloaded first), and the
	// date script plays: a voiced line, a paid choice and its reply, the judged line's branch from the role's skills, then
	// the main screen again, telling that the date's picture joined the album.
	[Fact]
	public void PhoneDateToTheCafePlaysItsScript()
	{
		Enter();
		Assert.Contains("\"约会次数: 3/3\"", Run("click Canvas/Btns/PhoneBtn", "wait 3"));
		Assert.Contains("\"咖啡店\"", Run("click CallBtn", "wait 10", "click Place(Clone)", "wait 3"));
		Assert.Contains("\"我们一起去喝咖啡？\"", Run("click Place2(Clone)", "wait 3"));
		Assert.Contains("\"来到了咖啡店。\"", Run("click MovieChat/Chat", "click MovieChat/Chat", "click MovieChat/Chat", "wait 3"));
		Assert.True(File.Exists(Path.Combine(data, "SyncFolder/VoiceChat/DateVoice/1001_1_1.mp3")));
		Assert.Contains("\"这里的拿铁很有名哦。\"", Run("click MovieChat/Chat", "wait 1"));
		Assert.Equal("1001_1_1", GameObject.Find("DateTimeCanvas/mAudioSourceObj").GetComponent<AudioSource>().clip.name);
		Assert.Contains("\"2.我请客吧(50金币)\"", Run("click MovieChat/Chat"));
		Assert.Contains("\"真的吗？谢谢你！\"", Run("click MovieChat/Select/Option2", "wait 1"));
		Assert.Equal(850u, role.Data.Gold);
		Assert.Equal(1, role.Data.BinaryData.yh_count);
		Assert.Contains("\"嗯……今天还行吧。\"", Run("click MovieChat/Chat", "wait 8"));
		string shown = Run("click MovieChat/Chat", "click MovieChat/Chat", "wait 1");
		Assert.DoesNotContain("DateTimeCanvas", shown);
		Assert.Contains("PhoneBtn [PhoneBtn, BtnUse]", shown);
		Assert.Contains("\"恭喜解锁新的约会\"", shown);
	}

	// With the day's dates used up, a place offers a bought date; its gems are paid and the girl is invited. A place
	// still locked tells what it needs.
	[Fact]
	public void UsedUpDatesOfferABoughtOneAndALockedPlaceTellsWhy()
	{
		role.Data.BinaryData.yh_count = 3;
		Enter();
		Assert.Contains("\"约会次数: 0/3\"", Run("click Canvas/Btns/PhoneBtn", "wait 3"));
		Assert.Contains("\"抱歉，文化值需要达到30才能开启。\"", Run("click CallBtn", "wait 10", "click Place(Clone)", "wait 3", "click Lock"));
		string shown = Run("click PlaceChooseCanvas(Clone)/Tip", "click Place2(Clone)", "wait 1");
		Assert.Contains("\"妹子已经累了，明天再说吧～\"", shown);
		Assert.Contains("Price \"30\"", shown);
		Assert.Contains("\"我们一起去喝咖啡？\"", Run("click BuyBtn", "wait 3"));
		Assert.Equal(20u, role.Data.Gem);
		Assert.Equal(1, role.Data.BinaryData.yh_add);
	}

	// A place dearer than the role's gold is refused before any invite.
	[Fact]
	public void APlaceDearerThanTheGoldIsRefused()
	{
		role.Data.Gold = 50;
		Enter();
		string shown = Run("click Canvas/Btns/PhoneBtn", "wait 3", "click CallBtn", "wait 10", "click Place(Clone)", "wait 3", "click Place2(Clone)", "wait 3");
		Assert.Contains("\"太贵了，还是下次吧。\"", shown);
		Assert.DoesNotContain("DateTimeCanvas", shown);
		Assert.Equal(0, role.Data.BinaryData.yh_count);
	}

	// Opens the street as a first visit does: the notice that it opened, the page's tips, the guide's two steps.
	static void OpenStreet()
	{
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click StreetBtn", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 1", "click UIGuideMask(Clone)/Next", "click UIGuideMask(Clone)/Next", "wait 1");
	}

	// Before the tenth chapter the street button shows locked, and a tap only tells when it opens.
	[Fact]
	public void TheStreetIsRefusedBeforeDayTen()
	{
		Enter(8);
		Assert.Contains("Tip \"第十章开放\"", Run("wait 1"));
		string shown = Run("click StreetBtn", "wait 2");
		Assert.Contains("\"街区将在第十章解锁！\"", shown);
		Assert.DoesNotContain("UIStreetMain(Clone)", shown);
	}

	// The street opens past day 9 (closing its notice plays the button's unlock effect); a locked event sends the player
	// to the place of the one before it; that event plays to its end, with a paid choice (its liking counted by the
	// server), and the next event opens.
	[Fact]
	public void StreetStoryEventPlaysToItsEnd()
	{
		Enter();
		StringWriter log = new StringWriter();
		TextWriter error = System.Console.Error;
		System.Console.SetError(log);
		try { OpenStreet(); }
		finally { System.Console.SetError(error); }
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Contains("\"请前往解锁咖啡店\"", Run("click Places/Ktv/Tap", "wait 2"));
		Assert.Contains("\"傍晚的街角，咖啡的香味飘了过来。\"", Run("click Sure", "click Places/Cafe/Tap", "wait 3"));
		Assert.Contains("\"该怎么回答呢？\"", Run("click UIStreetDialog(Clone)/Dialog", "wait 2", "click UIStreetDialog(Clone)/Dialog", "wait 2"));
		Assert.Contains("\"请你喝一杯（50金币）\"", Run("click UIStreetDialog(Clone)/Dialog", "wait 2"));
		Assert.Contains("\"嘿嘿，那就不客气啦。\"", Run("click Answer2", "wait 1", "click Sure", "wait 3"));
		Assert.Equal(950u, role.Data.Gold);
		Assert.Contains("\"本次事件花费了50金币\"", Run("click UIStreetDialog(Clone)/Dialog", "wait 3"));
		Assert.DoesNotContain("UIStreetDialog(Clone)", Run("click Sure", "wait 1"));
		string shown = Run("click Places/Ktv/Tap", "wait 3");
		Assert.DoesNotContain("请前往解锁", shown);
		Assert.Contains("UIStreetDialog(Clone)", shown);
	}

	// Story 1 with its free answer, then story 2 (the shop keeper's tap game left alone): the phone opens.
	string PlayFirstStories()
	{
		string dialog = "click UIStreetDialog(Clone)/Dialog";
		Run("click Places/Cafe/Tap", "wait 3", dialog, "wait 2", dialog, "wait 2", dialog, "wait 2", "click Answer1", "wait 3", dialog, "wait 3");
		return Run("click Places/Ktv/Tap", "wait 3", dialog, "wait 2", dialog, "wait 2", dialog, "wait 12", dialog, "wait 3");
	}

	// The phone, once a street girl was met, lists her among the contacts with the day's calls; a call rings and then
	// plays her story event.
	[Fact]
	public void PhoneCallsAStreetGirlAndHerStoryPlays()
	{
		Enter();
		OpenStreet();
		Assert.Contains("\"手机来啦！\"", PlayFirstStories());
		string shown = Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click UIRoleInfo(Clone)/Phone", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 3");
		Assert.Contains("\"剩余通话次数：3/3次\"", shown);
		Assert.Contains("Name \"店长\"", shown);
		Assert.Contains("\"店长拨通中", Run("click Contact/Call", "wait 3"));
		Assert.Contains("\"欢迎光临，今天有新到的甜点。\"", Run("wait 8"));
		Assert.Contains("\"剩余通话次数：2/3次\"", Run("wait 1"));
	}

	// The clothes promotion of the server's schedule, once the phone's guide is done: the street shows its countdown and pops
	// its poster up once; the poster's buy is answered unpaid and closes it.
	[Fact]
	public void ThePromotionPosterPopsUpOnceWithItsCountdown()
	{
		Enter();
		OpenStreet();
		Assert.DoesNotContain("Promotion [", PlayFirstStories());
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click UIRoleInfo(Clone)/Phone", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 3");
		string shown = Run("click UIPhoneMainPage(Clone)/Close", "wait 2");
		Assert.Contains("Clock [clockShow] \"71:59:", shown);
		Assert.Contains("TimeLeft [clockShow] \"71:59:", shown);
		shown = Run("click PromotionBuy", "wait 2");
		Assert.DoesNotContain("UIPromotionPage(Clone)", shown);
		Assert.DoesNotContain("BuyEffCanvas(Clone)", shown);
		shown = Run("click UIStreetMain(Clone)/ReturnBtn", "wait 2", "click StreetBtn", "wait 3");
		Assert.Contains("Promotion [", shown);
		Assert.DoesNotContain("UIPromotionPage(Clone)", shown);
	}

	// Meets the street girls, then opens the phone on the given tab.
	string OpenPhoneAfterTheFirstStories(string tab)
	{
		Enter();
		OpenStreet();
		PlayFirstStories();
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click UIRoleInfo(Clone)/Phone", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 3");
		return Run("click " + tab, "wait 3");
	}

	// The street girl met in a story has written: the chat tab lists her, new, with her last message; her chat shows her
	// text and her video, and she is read then.
	[Fact]
	public void PhoneChatShowsAStreetGirlsMessages()
	{
		string shown = OpenPhoneAfterTheFirstStories("weiliao");
		Assert.Contains("Name \"店长\"", shown);
		Assert.Contains("Last \"[视频]\"", shown);
		Assert.Contains("New", shown);
		shown = Run("click Npc", "wait 3");
		Assert.Contains("Text \"今天谢谢光临，新甜点给你留着哦。\"", shown);
		Assert.Contains("Play", shown);
		Assert.DoesNotContain("New", Run("click UIPhoneMainPage(Clone)/Close", "wait 2"));
	}

	// The saved tab lists the video a street girl sent; a tap downloads it and plays it on the small video page.
	[Fact]
	public void SavedVideoIsDownloadedThenPlays()
	{
		Assert.Contains("Caption \"甜点柜修好啦\"", OpenPhoneAfterTheFirstStories("shoucang"));
		System.Environment.SetEnvironmentVariable("ENGINE_VIDEO_SECONDS", "5");
		Assert.Contains("UIPhoneSmallVideoPage(Clone)", Run("click Videos/Content/Video", "wait 3"));
		Assert.True(File.Exists(Path.Combine(data, "SyncFolder/Memory/Resource/Movie/1014_v1.mp4")));
		Assert.DoesNotContain("UIPhoneSmallVideoPage(Clone)", Run("wait 8"));
	}

	// The street girl met calls on a later day, when the street opens again (not on the day they met); answering plays
	// her story event.
	[Fact]
	public void AStreetGirlCallsOnALaterDayAndTheAnsweredCallPlaysHerStory()
	{
		Enter();
		OpenStreet();
		PlayFirstStories();
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click UIStreetMain(Clone)/ReturnBtn", "wait 2");
		Assert.DoesNotContain("UIPhoneIncomingTelegramPage(Clone)", Run("click StreetBtn", "wait 3"));
		role.Girls[0].Day = 13;
		Run("click UIStreetMain(Clone)/ReturnBtn", "wait 2");
		Assert.Contains("Caller \"店长 来电", Run("click StreetBtn", "wait 3"));
		Assert.Contains("\"欢迎光临，今天有新到的甜点。\"", Run("click Answer", "wait 3"));
	}

	// A declined call is a missed one: the phone opens on the call history, and calling her back plays her story event.
	[Fact]
	public void ADeclinedCallIsCalledBackFromTheHistory()
	{
		Enter();
		OpenStreet();
		PlayFirstStories();
		role.Girls[0].Day = 13;
		Run("click UIGuideFunctionOpenNotice(Clone)/Close", "wait 2", "click UIStreetMain(Clone)/ReturnBtn", "wait 2", "click StreetBtn", "wait 3");
		Assert.DoesNotContain("UIPhoneIncomingTelegramPage(Clone)", Run("click Decline", "wait 3"));
		string shown = Run("click UIRoleInfo(Clone)/Phone", "wait 3", "click UIStreetGuideTipsNotice(Clone)/Close", "wait 3");
		Assert.Contains("Kind \"<color=#FF0000FF>未接电话</color>\"", shown);
		Assert.Contains("\"店长拨通中", Run("click CallBack", "wait 3"));
		Assert.Contains("\"欢迎光临，今天有新到的甜点。\"", Run("wait 8"));
	}

	// The subscription page offers the trial to a role never subscribed; the purchase, answered unpaid by the store,
	// leaves it unsubscribed with no voucher.
	[Fact]
	public void SubscriptionOffersTheTrialAndStaysUnsubscribedUnpaid()
	{
		Enter();
		string shown = Run("click subscribeBtn", "wait 3");
		Assert.Contains("Label \"试用\"", shown);
		Assert.Contains("Label \"未订阅\"", shown);
		Assert.Contains("\"试用与订阅\"", Run("click UISubscriptionPage(Clone)/Buy", "wait 1"));
		shown = Run("click UISystemNotice(Clone)/Ok", "wait 3");
		Assert.Contains("Label \"试用\"", shown);
		Assert.False(UISubscriptionPage.IsSubscribe());
	}

	// A girl's first day opens with her movie: its subtitles show in turn along it, and at its end the choice it asks.
	[Fact]
	public void MovieShowsItsSubtitlesThenItsChoice()
	{
		Enter(0, "7", "wait 2");
		Assert.Contains("Dialogue \"啊，我的书……\"", Run("wait 1"));
		Assert.Contains("Dialogue \"（要不要帮她捡起来呢？）\"", Run("wait 3"));
		Assert.DoesNotContain("\"帮她捡起书\"", Run("wait 1"));
		Assert.Contains("\"帮她捡起书\"", Run("wait 3"));
	}

	// On a day the girl's calendar marks, the special date button plays that day's date script once; an answer she
	// dislikes ends it at once.
	[Fact]
	public void SpecialDatePlaysOnItsDayOnce()
	{
		Enter(4);
		Assert.NotNull(GameObject.Find("Canvas/Side/SpEvent").GetComponentInChildren<UnityEngine.UI.Image>());
		Assert.Contains("\"特别的日子，来到了海边。\"", Run("click Canvas/Side/SpEvent", "wait 3"));
		Assert.Contains("\"2.今天是什么日子？\"", Run("click MovieChat/Chat", "wait 1", "click MovieChat/Chat", "wait 1"));
		string shown = Run("click MovieChat/Select/Option2", "wait 2");
		Assert.DoesNotContain("DateTimeCanvas", shown);
		Assert.DoesNotContain("SpEvent", shown);
		Assert.Equal(1, role.Girls[0].Activity);
	}
}
