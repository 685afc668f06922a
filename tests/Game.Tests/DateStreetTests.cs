using System.IO;
using UnityEngine;
using Xunit;

// Calendar, phone dates, date scripts and the street, driven in-process through the game's own panels.
public class DateStreetTests : System.IDisposable
{
	public DateStreetTests()
	{
		Player.FrameMilliseconds = 0;
		string data = Path.Combine(Path.GetTempPath(), "datestreet-" + System.Guid.NewGuid().ToString("N"));
		System.Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		// The data folder as the update's first extract leaves it.
		foreach (string file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets", "SyncFolder"), "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(data, "SyncFolder", Path.GetRelativePath(Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets", "SyncFolder"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		Player.Start();
		Player.RunFrames(5);
		GameMain.m_GirlInfo.Clear();
		GameMain.m_GirlInfo.Add(new ProtoLogin.GirlInfo { Day = 3 });
		Commons.Instance.byGirlOrder = 0;
	}

	public void Dispose() { Player.Stop(); }

	// The calendar shows the month the girl's day falls in, numbered from its first weekday, and a tap on the
	// special day shows what happens on it.
	[Fact]
	public void CalendarShowsTheMonthAndItsSpecialDay()
	{
		PlayerPrefs.SetInt("CalendarNew", 1);
		Object.Instantiate(Resources.Load("Calendar/CalendarCanvas"));
		Player.RunFrames(10);
		string shown = Player.Execute("show");
		Assert.Contains("\"六月\"", shown);
		Assert.Equal("1", GameObject.Find("CalendarCanvas(Clone)/Numbers/Day3/Number").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("31", GameObject.Find("CalendarCanvas(Clone)/Numbers/Day2/Number").GetComponent<UnityEngine.UI.Text>().text);
		Player.Execute("click CalendarCanvas(Clone)/Numbers/Day4");
		Assert.Equal("今天有特别的约会哦", CalendarPanel.Instance._describeText.text);
	}
}
