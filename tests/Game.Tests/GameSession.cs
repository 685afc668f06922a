using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// A visitor's game on the main screen, started as a fresh process would: the server stand-in in this process,
// a data folder of its own. The role is set on the server (its girl on day 5, when the main buttons used here
// show, and what prepare sets) before the game is started again and shows the main screen.
public class GameSession : IDisposable
{
	public GameServer.Server Server;
	public GameServer.Role Role;
	readonly string data = Path.Combine(Path.GetTempPath(), "gamesession-" + Guid.NewGuid().ToString("N"));

	// startingDay: the day the server starts the new role at (as GAMESERVER_DAY does), instead of moving it to day 5.
	public GameSession(Action<GameServer.Role> prepare = null, byte startingDay = 0)
	{
		Server = GameServer.Server.Start();
		Server.Store.StartingGuideStep = 210;
		Server.Store.StartingDay = startingDay;
		Launch();
		Run("click VisitorButton");
		Await("SetNameButton");
		Run("click SetNameButton");
		Await("Girl(Clone) [Girl]");
		foreach (GameServer.Role role in Server.Store.Visitors.Values) Role = role;
		lock (Server.Store)
		{
			if (startingDay == 0)
				Role.Girls[0].Day = 5;
			if (prepare != null) prepare(Role);
		}
		Launch();
		EnterGame();
	}

	// From the login screen into the game: the quick login, the girl, her main screen.
	public void EnterGame()
	{
		Run("click AgreementToggle", "click QuickLoginButton");
		Await("Girl(Clone) [Girl]");
		Run("wait 1", "click Girl(Clone)");
		Await("StartGameBtn");
		Run("click StartGameBtn");
		Await("PlayerInfo [PlayerInfo]");
		Run("wait 2");
	}

	public void Dispose()
	{
		Player.Stop();
		Server.Stop();
		Directory.Delete(data, true);
	}

	// Starts the game as a fresh process would (the device's data folder is kept) and waits for the screen to show the text.
	public string Launch(string awaited = "LoginGroup")
	{
		Player.Stop();
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		return Await(awaited);
	}

	// Lets the game run until the screen shows the text (at most 20 seconds of game time), and returns the screen.
	public string Await(string text)
	{
		string shown = "";
		for (int i = 0; i < 40 && !shown.Contains(text); i++) shown = Run("wait 0.5");
		return shown;
	}

	// Runs the commands as typed, then shows the screen.
	public string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		output += Player.Execute("show");
		return output;
	}
}
