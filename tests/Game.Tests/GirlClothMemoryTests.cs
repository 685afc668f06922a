using System;
using System.IO;
using UnityEngine;
using Xunit;

// The girl's profile, the memory album, the wardrobe, the culture center and the clothes customization, typed
// as a person would from the main screen, against the server stand-in in this process.
public class GirlClothMemoryTests : IDisposable
{
	GameServer.Server server;
	string data = Path.Combine(Path.GetTempPath(), "girlclothmemory-" + Guid.NewGuid().ToString("N"));

	public GirlClothMemoryTests()
	{
		server = GameServer.Server.Start();
		server.Store.StartingGuideStep = 210;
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

	GameServer.Role role;

	// A visitor at the main screen with the first girl; setUp changes the role on the server, then the game starts
	// again and logs in with it.
	string MainScreen(Action<GameServer.Role> setUp)
	{
		Launch();
		Run("click VisitorButton", "wait 3");
		foreach (GameServer.Role visitor in server.Store.Visitors.Values) role = visitor;
		role.Data.Name = "小明";
		setUp(role);
		Launch();
		return Run("click AgreementToggle", "click QuickLoginButton", "wait 3", "click Girl(Clone)", "wait 3", "click StartGameBtn", "wait 10");
	}

	void Launch()
	{
		Player.Stop();
		LoginTests.ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4");
	}

	[Fact]
	public void Explore()
	{
		var err = new StringWriter(); Console.SetError(err);
		MainScreen(r => { r.Girls[0].Day = 10; r.Data.Collect_List[0].hy.Add(new ProtoLogin.Collect_Item { id = 1, type = 1 }); r.Data.Collect_List[0].hy.Add(new ProtoLogin.Collect_Item { id = 2 }); });
		string shown = Run("click DataBtn", "wait 3", "click NextMask", "click NextMask", "click ReturnBtn", "wait 2") + "\n=====\n" + Run("click MemoryBtn", "wait 4") + "\n=====\n" + Run("click MemoryGirl(Clone)", "wait 4");
		File.WriteAllText("/tmp/explore.err", err.ToString());
		var mp = MemoryPanel.Instance;
		File.WriteAllText("/tmp/explore.dbg", mp.MemorHuiYisScript.List_MemoryMems.Count + " " + (mp.MemorHuiYisScript.List_MemoryMems.Count > 0 ? mp.MemorHuiYisScript.List_MemoryMems[0].arr_mhy.Length : -1) + " " + (mp.MemoryMainScript.arr_MMZS[0].arr_HuiYi == null ? -1 : mp.MemoryMainScript.arr_MMZS[0].arr_HuiYi.Length) + " hy=" + string.Join(",", GameMain.m_RoleData.Collect_List[0].hy.ConvertAll(h => h.id + ":" + h.type)) + " order=" + mp.byNowGirlOrder);
		File.WriteAllText("/tmp/explore.txt", shown);
	}
}
