using System;
using System.IO;
using PribeZa.UI;
using UnityEngine;
using Xunit;

// The main screen and the shared systems, typed as a person would, against the server stand-in in this process.
public class MainScreenTests : IDisposable
{
	protected GameServer.Server server = GameServer.Server.Start();
	string data = Path.Combine(Path.GetTempPath(), "maintests-" + Guid.NewGuid().ToString("N"));

	public MainScreenTests()
	{
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4");
	}

	public void Dispose()
	{
		Player.Stop();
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

	// The same past the tutorial.
	protected string ToMainScreen()
	{
		server.Store.StartingGuideStep = 210;
		return NewRoleToMainScreen();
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
