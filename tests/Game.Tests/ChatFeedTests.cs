using System;
using System.IO;
using ProtoLogin;
using UnityEngine;
using Xunit;

// The chat, friends' feed and video-comment jobs, typed as a person would from the main screen. The visitor's
// role is on day 3 (chat and feed open), with two days of chat behind it.
public class ChatFeedTests : IDisposable
{
	GameServer.Server server;
	GameServer.Role role;
	string data = Path.Combine(Path.GetTempPath(), "chatfeedtests-" + Guid.NewGuid().ToString("N"));

	public ChatFeedTests()
	{
		server = GameServer.Server.Start();
		server.Store.StartingGuideStep = 210;
		Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", "chatfeed");
		role = server.Store.VisitorRole("internal:chatfeed0");
		role.Data.Name = "小明";
		role.Girls[0].Day = 3;
		GirlBinaryData girl = role.GirlData[0];
		for (ushort day = 1; day <= 2; day++)
			for (sbyte chat = 1; chat <= 2; chat++)
				girl.Girl1_wxlist.Add(new WX_Data { day = day, path = "0", chat = chat, choose = (byte)(day == 1 && chat == 1 ? 1 : 0), timestamp = 1700000000u + day * 86400u });
		girl.Girl_pylist.Add(new PY_Data { day = 2, path = "0" });
		girl.PassTime.AddRange(new uint[] { 1700000000u, 1700086400u });
		Console.SetError(new StreamWriter("/tmp/w13_stderr.txt") { AutoFlush = true });
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 0;
		Player.Start();
		Run("wait 4", "click VisitorButton", "wait 3", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 5");
	}

	public void Dispose()
	{
		Player.Stop();
		server.Stop();
		Environment.SetEnvironmentVariable("ENGINE_MAC_ADDRESS", null);
		Directory.Delete(data, true);
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	[Fact]
	public void OpenChat()
	{
		string shown = Run("click WXBtn", "wait 3");
		File.WriteAllText("/tmp/w13_show.txt", shown);
		Assert.Contains("MicorChatTwoCanvas", shown);
	}
}
