/*
 * Plays the task, study and work panels from the main screen, each test on its own session that is
 * disposed at the end of its using block. Game sets the first girl's day before the session starts
 * and then hands the role data to an optional prepare step. The Task, Study and Work constants are
 * path prefixes to the buttons of the first entry in each list. The asserts check both the text
 * shown and the counters, currencies and skills left in the role data.
 */
using System;
using ProtoLogin;
using Xunit;

// Tasks, study and work, typed as a person would from the main screen of the first girl's day 6 (every panel open).
public class TaskStudyWorkTests
{
	/// <summary>
	/// A path prefix plus a button name clicks that button inside the first listed entry.
	/// </summary>
	const string Task = "MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/StartWork/", Study = "StudyCanvas(Clone)/Scroll/Grid/StudyMission(Clone)/Btns/",
		Work = "WorkCanvas(Clone)/Scroll/Grid/WorkMission(Clone)/Btns/";

	static GameSession Game(Action<RoleData> prepare = null, byte day = 6)
	{
		// prepare gets only role.Data, so a test that changes anything else builds its own
		// GameSession, as the new-day test does.
		return new GameSession(role => { role.Girls[0].Day = day; if (prepare != null) prepare(role.Data); });
	}

	[Fact]
	public void TaskStartsFinishesForGemsAndPaysItsHeart()
	{
		using (GameSession game = Game())
		{
			// Starting a task uses one of three daily attempts, which shows 2/3.
			Assert.Contains("\"每天次数2/3\"", game.Run("click MIBtn", "wait 3", "click " + Task + "StartWorkBtn", "wait 1"));
			Assert.Contains("\"需要缴纳3宝石\"", game.Run("click " + Task + "ImmiditlyBtn", "wait 1"));
			game.Run("click Sure", "wait 4", "click " + Task + "GetRewardBtn", "wait 2");
			// Finishing now costs 3 gems, 50 down to 47; the reward adds 10 feeling and resets
			// worknum to 0.
			Assert.Equal(47u, game.Role.Data.Gem);
			Assert.Equal(10, (int)game.Role.Current.Girl_Feeling);
			Assert.Equal(0, (int)game.Role.Current.TaskData.worknum);
			Assert.DoesNotContain("MissionCanvas", game.Run("click ReturnBtn", "wait 3"));
		}
	}

	[Fact]
	public void LockedTaskTellsItsUnlockDay()
	{
		using (GameSession game = Game(null, 1))
			Assert.Contains("\"该任务会在第2天解锁。\"", game.Run("click MIBtn", "wait 3", "click Lock#3", "wait 1"));
	}

	[Fact]
	public void TaskFinishNowIsRefusedWithoutGems()
	{
		using (GameSession game = Game(data => data.Gem = 0))
		{
			game.Run("click MIBtn", "wait 3", "click " + Task + "StartWorkBtn", "wait 1");
			Assert.Contains("\"宝石不足\"", game.Run("click " + Task + "ImmiditlyBtn", "wait 1"));
			game.Run("click Sure", "wait 2");
			// With the refusal, the task keeps running, so its starttime stays set.
			Assert.True(game.Role.Current.TaskData.starttime > 1);
		}
	}

	[Fact]
	public void ExtraTaskAttemptIsBoughtWithGemsWhenTheDaysAreUsedUp()
	{
		// ds_count = 3 uses up the day's three attempts, so only the grey start button shows.
		using (GameSession game = Game(data => data.BinaryData.ds_count = 3))
		{
			Assert.Contains("Price \"6\"", game.Run("click MIBtn", "wait 3", "click " + Task + "StartWorkGreyBtn", "wait 1"));
			game.Run("click BuyStartBtn", "wait 2");
			// The extra attempt costs 6 gems, 50 down to 44, and counts one in ds_add and worknum.
			Assert.Equal(44u, game.Role.Data.Gem);
			Assert.Equal(1, (int)game.Role.Data.BinaryData.ds_add);
			Assert.Equal(1, (int)game.Role.Current.TaskData.worknum);
		}
	}

	[Fact]
	public void StudyCostsGoldAndItsCollectRaisesTheSkill()
	{
		using (GameSession game = Game())
		{
			game.Run("click StudyBtn", "wait 3", "click " + Study + "StudyBtn", "wait 1", "click NormalLearn", "wait 1");
			// Normal study costs 100 gold, 1000 down to 900.
			Assert.Equal(900u, game.Role.Data.Gold);
			game.Run("click " + Study + "ImmiditlyBtn", "wait 1", "click Sure", "wait 4");
			Assert.Contains("\"学习结果:文化+10\"", game.Run("click " + Study + "GetRewardBtn", "wait 2"));
			// The culture skill, wh_value, goes from 0 to 10.
			Assert.Contains("WH \"10\"", game.Run("click StudyRewardPanel/OK", "wait 2"));
			Assert.Equal(10, (int)game.Role.Data.BinaryData.wh_value);
			Assert.DoesNotContain("StudyCanvas", game.Run("click ReturnBtn", "wait 3"));
		}
	}

	[Fact]
	public void PerfectStudyCostsGemsAndDoublesTheGain()
	{
		using (GameSession game = Game())
		{
			game.Run("click StudyBtn", "wait 3", "click " + Study + "StudyBtn", "wait 1", "click PerfectLearn", "wait 1");
			// Perfect study costs 5 gems, 50 down to 45, and no gold, and gives 20 instead of 10.
			Assert.Equal(45u, game.Role.Data.Gem);
			Assert.Equal(1000u, game.Role.Data.Gold);
			game.Run("click " + Study + "ImmiditlyBtn", "wait 1", "click Sure", "wait 4");
			Assert.Contains("\"学习结果:文化+20\"", game.Run("click " + Study + "GetRewardBtn", "wait 2"));
		}
	}

	[Fact]
	public void WorkOpensForItsFeeStartsFinishesForGemsAndPays()
	{
		using (GameSession game = Game())
		{
			Assert.Contains("\"需要缴纳50金币的中介费\"", game.Run("click WKBtn", "wait 3", "click " + Work + "InstroduceBtn", "wait 1"));
			game.Run("click Sure", "wait 2");
			Assert.Contains("\"每天的打工次数 2/3\"", game.Run("click " + Work + "StartWorkBtn", "wait 2"));
			game.Run("click " + Work + "ImmiditlyBtn", "wait 1", "click Sure", "wait 4");
			Assert.Contains("\"获得100金币\"", game.Run("click " + Work + "GetRewardBtn", "wait 1"));
			// Gold is 1000 minus the 50 fee plus the 100 pay, which is 1050; finishing now cost 5
			// gems.
			Assert.Contains("Gold \"1050\"", game.Run("click Sure", "wait 2"));
			Assert.Equal(45u, game.Role.Data.Gem);
			Assert.DoesNotContain("WorkCanvas", game.Run("click ReturnBtn", "wait 3"));
		}
	}

	[Fact]
	public void WorkIsRefusedWhenTheDaysWorksAreUsedUpOrTheSkillIsShort()
	{
		// Work_Count = 3 uses up the day's works; the single Work_List entry stands for the first
		// job.
		using (GameSession game = Game(data => { data.BinaryData.Work_Count = 3; data.BinaryData.Work_List.Add(new GZ_Data { worknum = 1 }); }))
		{
			Assert.Contains("\"今天的打工次数已用完\"", game.Run("click WKBtn", "wait 3", "click " + Work + "StartWorkBtn", "wait 1"));
			Assert.Contains("\"体能需要20以上\"", game.Run("click Sure", "click InstroduceBtn", "wait 1"));
			// Neither refusal starts a job or adds one: starttime stays 0, and the list keeps one
			// entry.
			Assert.Equal(0u, game.Role.Data.BinaryData.Work_List[0].starttime);
			Assert.Single(game.Role.Data.BinaryData.Work_List);
		}
	}

	[Fact]
	public void ANewDayGivesTheDaysWorksBack()
	{
		// With CountsDay moved back one, the session counts a new day and resets the three used
		// works.
		using (GameSession game = new GameSession(role => { role.Girls[0].Day = 6; role.Data.BinaryData.Work_Count = 3; role.CountsDay--; }))
			Assert.Contains("\"每天的打工次数 3/3\"", game.Run("click WKBtn", "wait 3"));
	}
}
