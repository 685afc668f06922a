using PribeZa.UI;
using UnityEngine;
using Xunit;

public class MainScreenTests : System.IDisposable
{
	public MainScreenTests()
	{
		Player.FrameMilliseconds = 0;
		Player.Start();
		GameObject camera = new GameObject("GameMainCamera");
		new GameObject("Canvas").transform.SetParent(camera.transform);
	}

	public void Dispose() { Player.Stop(); }

	[Fact]
	public void NoticePageShowsUnderItsLayerConfirmsOnceAndIsReused()
	{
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
