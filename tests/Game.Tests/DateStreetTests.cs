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
		// The visitor's role, made ahead of the login (its key: the device's id and account 0, twice) and past day 9.
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "device-id"), "datestreet");
		role = server.Store.VisitorRole("internal:datestreet00");
		role.Girls[0].Day = 12;
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4", "click VisitorButton", "wait 3", "type NameInput 小明", "click SetNameButton", "wait 2", "click NextMask", "wait 1", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 10");
	}

	public void Dispose()
	{
		Player.Stop();
		server.Stop();
		Directory.Delete(data, true);
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	[Fact]
	public void Probe()
	{
		System.Console.Error.WriteLine("P1 " + Run("click Canvas/Btns/PhoneBtn", "wait 3"));
		System.Console.Error.WriteLine("P2 " + Run("click CallBtn", "wait 10"));
		System.Console.Error.WriteLine("P3 " + Run("click Place(Clone)", "wait 3"));
		System.Console.Error.WriteLine("P4 " + Run("click Place2(Clone)", "wait 3"));
		System.Console.Error.WriteLine("P5 " + Run("click MovieChat/NextButton", "click MovieChat/NextButton", "click MovieChat/NextButton", "wait 3"));
	}
}
