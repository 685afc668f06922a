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
		Console.SetError(new StreamWriter("/tmp/w13_stderr.txt") { AutoFlush = true });
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		typeof(LoginTests).GetMethod("ResetStatics", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
		Player.FrameMilliseconds = 5;
		Player.Start();
		Run("wait 4", "click VisitorButton", "wait 3", "click Girl(Clone)", "wait 3");
		MediaPlayerCtrl.PlaySeconds = videoSeconds;
		if (videoSeconds > 0) new System.Net.Http.HttpClient().PostAsync("http://api.studio.example/barrage/", new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> { ["video_name"] = "1001_m1_main", ["time"] = "4", ["content"] = "前排围观" })).Wait();
		Run("click StartGameBtn", "wait 5");
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	[Fact]
	public void Dev()
	{
		string[] lines = File.ReadAllLines("/tmp/w13_cmds.txt");
		MainScreen(byte.Parse(lines[0]), 50, 20);
		string log = "";
		foreach (string c in lines[1..]) log += "\n>>>> " + c + "\n" + Run(c);
		File.WriteAllText("/tmp/w13_log.txt", log);
		File.WriteAllText("/tmp/w13_dbg.txt", $"word={Commons.Instance.WordCanvasObj != null} keys={(WordCanvas.Instance == null ? "-" : string.Join(",", WordCanvas.Instance.dicMesOrder.Keys))} t={ManagerScript.Instance.m_PlayMovie.GetMovieTime()} vid={WordCanvas.Instance?.GetVideoName} gem={GameMain.m_RoleData.Gem} sgem={role.Data.Gem} wx={role.GirlData[0].Girl1_wxlist.Count} prog={role.GirlData[0].Girl_Progress}");
	}
}
