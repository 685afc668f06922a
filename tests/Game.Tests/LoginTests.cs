/*
 * Drives the first scene's login flows through Player's text commands against a game server
 * started in this process. xUnit builds a new instance for each test, so each test gets its own
 * server and temporary data folder. Launch restarts Player, resets the game's statics and points
 * ENGINE_DATA_PATH at that folder, so saved device data outlives a relaunch but not the test. Run
 * returns each command's output followed by a screen dump. Dispose stops the game, then the
 * server, then deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The login jobs from the first scene, typed as a person would, against the server stand-in in this process.
public class LoginTests : IDisposable
{
	GameServer.Server server;
	/// <summary>
	/// The GUID gives each test instance its own folder, so device data saved by one test never
	/// shows in another.
	/// </summary>
	string data = Path.Combine(Path.GetTempPath(), "logintests-" + Guid.NewGuid().ToString("N"));

	public LoginTests()
	{
		server = GameServer.Server.Start();
		// Every test therefore begins at the login screen, after four seconds of game time.
		Launch();
	}

	public void Dispose()
	{
		Player.Stop();
		server.Stop();
		Directory.Delete(data, true);
	}

	// Starts the game as a fresh process would (the device's data folder is kept) and waits for the login screen.
	void Launch()
	{
		// The running game is stopped before its statics are reset and before the data path
		// changes.
		Player.Stop();
		ResetStatics();
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", data);
		Player.FrameMilliseconds = 4;
		Player.Start();
		Run("wait 4");
	}

	// The game's static state starts over, as in a new process: values as first seen, collections and other
	// objects made anew.
	static Dictionary<FieldInfo, object> initial;

	internal static void ResetStatics()
	{
		// The snapshot is taken on the first call in the process and reused afterwards, so each
		// reset restores those first-seen values.
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			// Open generic types are skipped because their statics can't be read. A closed generic
			// base such as Base<Foo> is reached only through BaseType, since GetTypes yields only
			// the open definition. Constants are left out because they can't be set, and readonly
			// fields are left as they are.
			foreach (Type type in typeof(LoginMain).Assembly.GetTypes())
				foreach (Type t in new[] { type, type.BaseType })
					if (t != null && !t.ContainsGenericParameters && t.Assembly == type.Assembly)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			object value = field.Value;
			// Null, value types, strings, delegates and Unity objects are restored as stored. Any
			// other object is replaced by a new instance built through its parameterless
			// constructor, non-public ones included. If the type has none, the object recorded
			// first is put back.
			if (value != null && !(value is ValueType || value is string || value is Delegate || value is UnityEngine.Object))
				try { value = Activator.CreateInstance(value.GetType(), true); } catch (MissingMethodException) { }
			field.Key.SetValue(null, value);
		}
	}

	static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands) output += Player.Execute(command);
		return output + Player.Execute("show");
	}

	string Code(string mobile) { return server.Store.SmsCode(mobile); }

	/// <summary>
	/// The one-second wait comes before the SMS code is read from the server.
	/// </summary>
	string Register(string mobile)
	{
		Run("click RegisterButton", "type PhoneInput " + mobile, "click GetCodeButton", "wait 1");
		return Run("type CodeInput " + Code(mobile), "type PasswordInput abc123", "click PactToggle", "click SubmitButton", "click NewAccountButton", "wait 3");
	}

	[Fact]
	public void VisitorLoginCreatesARoleAndAsksForItsName()
	{
		Assert.Contains("SetNameButton", Run("click VisitorButton", "wait 3"));
		Assert.Single(server.Store.Visitors);
	}

	[Fact]
	public void PhoneLoginRefusesAWrongPasswordAndTakesTheRightOne()
	{
		Register("0911222333");
		Launch();
		Run("click ChangeAccountButton", "click AccountLoginButton", "type PhoneInput 0911222333", "type PasswordInput abc999");
		Assert.Contains("\"密码错误\"", Run("click PactToggle", "click LoginButton", "wait 3"));
		Assert.Contains("SetNameButton", Run("click Sure", "type PasswordInput abc123", "wait 3", "click LoginButton", "wait 3"));
	}

	[Fact]
	public void RegisterLogsInAndATakenNumberIsRefused()
	{
		Assert.Contains("SetNameButton", Register("0911000111"));
		Launch();
		Run("click ChangeAccountButton");
		Assert.Contains("\"该手机号已被注册！\"", Register("0911000111"));
	}

	[Fact]
	public void ResetPasswordLogsInWithTheNewOne()
	{
		Register("0911444555");
		Launch();
		Run("click ChangeAccountButton", "click AccountLoginButton", "click ForgotButton", "type PhoneInput 0911444555", "click GetCodeButton", "wait 1");
		Assert.Contains("\"找回您的密码\"", Player.Execute("show"));
		// A three-character password doesn't log in. The form stays open, so the next command only
		// retypes the password.
		Assert.DoesNotContain("SetNameButton", Run("type CodeInput " + Code("0911444555"), "type PasswordInput ab1", "click PactToggle", "click SubmitButton", "wait 3"));
		Assert.Contains("SetNameButton", Run("type PasswordInput new456", "click SubmitButton", "wait 3"));
		Assert.Equal("new456", server.Store.Accounts["0911444555"].Password);
	}

	[Fact]
	public void ReadingTheAgreementTicksIt()
	{
		Assert.Contains("AgreementToggle [Toggle off]", Run("click AgreementButton"));
		Assert.Contains("AgreementToggle [Toggle on]", Run("click AgreeButton"));
	}

	[Fact]
	public void SwitchAccountGoesBackToTheFirstLoginChoice()
	{
		Run("click VisitorButton", "wait 3");
		Launch();
		Assert.Contains("QuickLoginButton", Player.Execute("show"));
		string shown = Run("click ChangeAccountButton");
		Assert.Contains("VisitorButton", shown);
		Assert.DoesNotContain("QuickLoginButton", shown);
	}

	[Fact]
	public void AnEmptyNameIsRefusedAndANameLeadsToTheGirls()
	{
		Run("click VisitorButton", "wait 3", "type NameInput");
		Assert.Contains("\"*名字不能为空*\"", Run("click SetNameButton"));
		Assert.Contains("Girl(Clone)", Run("type NameInput 小明", "click SetNameButton", "wait 2"));
		Assert.Equal("小明", GameMain.m_RoleData.Name);
	}

	string ReachMainScreen()
	{
		Run("click VisitorButton", "wait 3", "click SetNameButton", "wait 2", "click NextMask", "wait 1", "click Girl(Clone)", "wait 3");
		return Run("click StartGameBtn", "wait 10");
	}

	[Fact]
	public void ChoosingAGirlReachesTheMainScreen()
	{
		string shown = ReachMainScreen();
		Assert.Contains("PlayerInfo [PlayerInfo]", shown);
		Assert.DoesNotContain("GirlsCanvas", shown);
	}

	/// <summary>
	/// Returns the first visitor, or null when there is none. These tests make at most one.
	/// </summary>
	GameServer.Role Visitor() { foreach (GameServer.Role role in server.Store.Visitors.Values) return role; return null; }

	[Fact]
	public void ReconnectsAfterTheServerDrops()
	{
		ReachMainScreen();
		server.DropConnections();
		Assert.Contains("\"与服务器断开连接请重新登录\"", Run("wait 1"));
		Assert.Contains("ReconnectCanvas", Run("click Sure"));
		string shown = Run("wait 4");
		Assert.DoesNotContain("ReconnectCanvas", shown);
		Assert.Contains("PlayerInfo [PlayerInfo]", shown);
		Assert.NotNull(Visitor().Session);
	}

	[Fact]
	public void TheBackKeysQuitClosesTheConnection()
	{
		Run("click VisitorButton", "wait 3");
		Assert.NotNull(Visitor().Session);
		Assert.Contains("\"是否退出游戏？\"", Run("key Escape"));
		Assert.DoesNotContain("是否退出游戏？", Run("click CancelButton", "wait 1"));
		Run("key Escape", "click Sure");
		Player.Stop();
		// The pause lets the server side see the closed connection before its Session is checked.
		System.Threading.Thread.Sleep(300);
		Assert.Null(Visitor().Session);
	}
}
