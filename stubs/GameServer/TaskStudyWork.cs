// Stand-in for the game's servers: the task (9,x), study (8,x) and work (7,x) requests. Durations, prices,
// rewards and daily limits come from the game's own config (heartshore.sql, SyncFolder/viptimes.json);
// start times, counts, gold, gems, feeling and attributes are kept in the role.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using LitJson;
using ProtoLogin;
using ProtoMain;
using ProtoStudy;
using ProtoTask;
using ProtoWork;

namespace GameServer
{
	public static partial class Handlers
	{
		/// <summary>An ad takes this many seconds off a running task, study or job.</summary>
		private const int AdSeconds = 1800;

		private static uint Now()
		{
			return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Gems for finishing at once: one for every started 120 seconds left, as the client shows.</summary>
		private static int FinishPrice(uint starttime, int time)
		{
			long left = time - ((long)Now() - starttime);
			return left <= 0 ? 0 : (int)Math.Ceiling(left / 120.0);
		}

		/// <summary>1 marks finished; a running start time is 2 or more.</summary>
		private static bool Finished(uint starttime, int time)
		{
			return starttime == 1 || (starttime > 1 && (long)Now() - starttime >= time);
		}

		/// <summary>The ad's cut: the start moves back, or the run is marked finished when less is left.</summary>
		private static uint AdCut(uint starttime, int time)
		{
			long left = time - ((long)Now() - starttime);
			return left <= AdSeconds ? 1u : starttime - AdSeconds;
		}

		private static bool Pay(Session session, Role role, int gold, int gems)
		{
			if (role.Data.Gold < gold || role.Data.Gem < gems)
				return false;
			role.Data.Gold = (uint)(role.Data.Gold - gold);
			role.Data.Gem = (uint)(role.Data.Gem - gems);
			if (gold != 0)
				session.Send(3, 9, new STC_UpdateGold { Gold = (int)role.Data.Gold });
			if (gems != 0)
				session.Send(3, 10, new STC_UpdateGem { Gem = (int)role.Data.Gem });
			return true;
		}

		private static void Refuse(byte main, byte sub, string why)
		{
			Console.Error.WriteLine("server: ({0},{1}) refused: {2}", main, sub, why);
		}

		// ---- tasks (9,x); the running task is the current girl's TaskData ----

		/// <summary>Daily counter and bought extras of tasks 1..7, as TaskHandler and Mission pair them.</summary>
		private static readonly string[] TaskKeys = { null, "ds", "zf", "wg", "hc", "hylg", "yy", "dl" };

		private static int TaskCount(RoleBinaryData data, int id)
		{
			switch (id)
			{
				case 1: return data.ds_count;
				case 2: return data.zf_count;
				case 3: return data.wg_count;
				case 4: return data.hc_count;
				case 5: return data.hylg_count;
				case 6: return data.yy_count;
				default: return data.dl_count;
			}
		}

		private static int TaskAdd(RoleBinaryData data, int id, int step)
		{
			switch (id)
			{
				case 1: return data.ds_add += (short)step;
				case 2: return data.zf_add += (short)step;
				case 3: return data.wg_add += (short)step;
				case 4: return data.hc_add += (short)step;
				case 5: return data.hylg_add += (byte)step;
				case 6: return data.yy_add += (byte)step;
				default: return data.dl_add += (byte)step;
			}
		}

		private static void CountTask(RoleBinaryData data, int id)
		{
			switch (id)
			{
				case 1: data.ds_count++; break;
				case 2: data.zf_count++; break;
				case 3: data.wg_count++; break;
				case 4: data.hc_count++; break;
				case 5: data.hylg_count++; break;
				case 6: data.yy_count++; break;
				default: data.dl_count++; break;
			}
		}

		public static void TaskRequest(Session session, Role role, byte sub, byte[] body)
		{
			GirlBinaryData girl = role.Current;
			if (girl == null)
				return;
			GZ_Data task = girl.TaskData;
			switch (sub)
			{
				case 1:
				{
					CTS_StartTask request = Read<CTS_StartTask>(body);
					Dictionary<string, string> row = Config.Row("task", request.num);
					if (row == null || request.num < 1 || request.num > 7 || task.starttime != 0)
					{
						Refuse(9, 1, "no such task, or a task runs");
						return;
					}
					if (role.CurrentInfo.Day < int.Parse(row["day" + (role.CurrentGirl - 1000)]))
					{
						Refuse(9, 1, "locked");
						return;
					}
					if (request.type == 0)
					{
						if (TaskCount(role.Data.BinaryData, request.num) >= Config.Vip(role, TaskKeys[request.num]))
						{
							Refuse(9, 1, "no attempts left today");
							return;
						}
						CountTask(role.Data.BinaryData, request.num);
					}
					else
					{
						// A bought attempt costs three fifths of the reward plus 10 per attempt already bought.
						int price = int.Parse(row["heart"]) / 5 * 3 + 10 * TaskAdd(role.Data.BinaryData, request.num, 0);
						if (!Pay(session, role, 0, price))
						{
							Refuse(9, 1, "not enough gems");
							return;
						}
						TaskAdd(role.Data.BinaryData, request.num, 1);
					}
					task.worknum = request.num;
					task.starttime = Now();
					session.Send(9, 2, new STC_StartTask { type = request.type, num = request.num, timestamp = task.starttime });
					break;
				}
				case 3:
				{
					CTS_FilishTask request = Read<CTS_FilishTask>(body);
					if (task.worknum != request.num || task.starttime <= 1)
					{
						Refuse(9, 3, "the task does not run");
						return;
					}
					int time = int.Parse(Config.Row("task", request.num)["time"]);
					if (!FinishRun(session, role, request.type, ref task.starttime, time))
					{
						Refuse(9, 3, "not paid");
						return;
					}
					session.Send(9, 4, new STC_FilishTask { type = request.type, num = request.num });
					break;
				}
				case 5:
				{
					CTS_GetTask request = Read<CTS_GetTask>(body);
					if (task.worknum != request.num || !Finished(task.starttime, int.Parse(Config.Row("task", request.num)["time"])))
					{
						Refuse(9, 5, "the task is not finished");
						return;
					}
					short heart = short.Parse(Config.Row("task", request.num)["heart"]);
					girl.Girl_Feeling += heart;
					role.CurrentInfo.Girl_Feeling = girl.Girl_Feeling;
					task.worknum = 0;
					task.starttime = 0;
					session.Send(9, 6, new STC_GetTask { num = request.num, feel = heart });
					session.Send(3, 11, new STC_UpdateFeel { Girlid = role.CurrentGirl, Feel = girl.Girl_Feeling });
					break;
				}
				default:
					Refuse(9, sub, "no handler");
					break;
			}
		}

		/// <summary>Finish at once: type 0 pays gems, type 1 is a watched ad; type 2 needs a subscription, which no role has.</summary>
		private static bool FinishRun(Session session, Role role, byte type, ref uint starttime, int time)
		{
			if (type == 0)
			{
				if (!Pay(session, role, 0, FinishPrice(starttime, time)))
					return false;
				starttime = 1;
				return true;
			}
			if (type == 1)
			{
				starttime = AdCut(starttime, time);
				return true;
			}
			return false;
		}

		// ---- study (8,x); the running study is BinaryData.StudyData ----

		private static short Attribute(RoleBinaryData data, int type)
		{
			switch (type)
			{
				case 1: return data.wh_value;
				case 2: return data.ys_value;
				case 3: return data.tn_value;
				default: return data.rz_value;
			}
		}

		/// <summary>Adds to an attribute, kept within 0..999 as the client does.</summary>
		private static void AddAttribute(RoleBinaryData data, int type, int value)
		{
			short result = (short)Math.Max(0, Math.Min(999, Attribute(data, type) + value));
			switch (type)
			{
				case 1: data.wh_value = result; break;
				case 2: data.ys_value = result; break;
				case 3: data.tn_value = result; break;
				default: data.rz_value = result; break;
			}
		}

		/// <summary>Lowest attribute of studyValue levels 2..12, as StudyMission.GetPay maps them.</summary>
		private static readonly int[] LevelFloors = { 50, 100, 150, 200, 300, 400, 500, 600, 700, 800, 900 };

		private static int StudyLevel(short value)
		{
			int level = 1;
			foreach (int floor in LevelFloors)
				if (value >= floor)
					level++;
			return level;
		}

		public static void StudyRequest(Session session, Role role, byte sub, byte[] body)
		{
			GZ_Data study = role.Data.BinaryData.StudyData;
			switch (sub)
			{
				case 1:
				{
					CTS_StartStudy request = Read<CTS_StartStudy>(body);
					if (request.num < 1 || request.num > 4 || study.starttime != 0)
					{
						Refuse(8, 1, "no such course, or a study runs");
						return;
					}
					Dictionary<string, string> level = Config.Row("studyValue", StudyLevel(Attribute(role.Data.BinaryData, request.num)));
					if (request.type == 0)
					{
						if (role.Data.StudyCount >= Config.Vip(role, "xx") || !Pay(session, role, int.Parse(level["pay"]), 0))
						{
							Refuse(8, 1, "no studies left today, or not enough gold");
							return;
						}
						role.Data.StudyCount++;
					}
					else if (!Pay(session, role, 0, int.Parse(level["prefect"])))
					{
						Refuse(8, 1, "not enough gems");
						return;
					}
					role.StudyType = request.type;
					study.worknum = request.num;
					study.starttime = Now();
					session.Send(8, 2, new STC_StartStudy { num = request.num, timeStamp = study.starttime });
					break;
				}
				case 3:
				{
					CTS_FilishStudy request = Read<CTS_FilishStudy>(body);
					if (study.worknum != request.num || study.starttime <= 1)
					{
						Refuse(8, 3, "the study does not run");
						return;
					}
					if (!FinishRun(session, role, request.type, ref study.starttime, StudyTime(role, request.num)))
					{
						Refuse(8, 3, "not paid");
						return;
					}
					session.Send(8, 4, new STC_FilishStudy { type = request.type, num = request.num });
					break;
				}
				case 5:
				{
					CTS_GetStudy request = Read<CTS_GetStudy>(body);
					if (study.worknum != request.num || !Finished(study.starttime, StudyTime(role, request.num)))
					{
						Refuse(8, 5, "the study is not finished");
						return;
					}
					// The course's attribute grows with its level, doubled by a perfect study; the
					// next attribute gains a fifth of it.
					int level = StudyLevel(Attribute(role.Data.BinaryData, request.num));
					short value = (short)((10 + 2 * level) * (role.StudyType == 1 ? 2 : 1));
					byte type1 = (byte)(request.num % 4 + 1);
					short value1 = (short)(value / 5);
					AddAttribute(role.Data.BinaryData, request.num, value);
					AddAttribute(role.Data.BinaryData, type1, value1);
					study.worknum = 0;
					study.starttime = 0;
					session.Send(8, 6, new STC_GetStudy { num = request.num, value = value, type1 = type1, value1 = value1 });
					break;
				}
				default:
					Refuse(8, sub, "no handler");
					break;
			}
		}

		/// <summary>The study's duration is fixed by the attribute's level when it started; the attribute does not change while it runs.</summary>
		private static int StudyTime(Role role, int num)
		{
			return int.Parse(Config.Row("studyValue", StudyLevel(Attribute(role.Data.BinaryData, num)))["time"]);
		}

		// ---- work (7,x); opened jobs are BinaryData.Work_List ----

		public static void WorkRequest(Session session, Role role, byte sub, byte[] body)
		{
			RoleBinaryData data = role.Data.BinaryData;
			switch (sub)
			{
				case 1:
				{
					byte num = Read<CTS_OpenWork>(body).num;
					Dictionary<string, string> row = Config.Row("work", num);
					if (row == null || Job(data, num) != null)
					{
						Refuse(7, 1, "no such job, or already open");
						return;
					}
					for (int i = 1; i <= 2; i++)
					{
						int type = int.Parse(row["type" + i]);
						if (type > 0 && Attribute(data, type) < int.Parse(row["value" + i]))
						{
							Refuse(7, 1, "attributes too low");
							return;
						}
					}
					if (!Pay(session, role, int.Parse(row["zjf"]), 0))
					{
						Refuse(7, 1, "not enough gold");
						return;
					}
					data.Work_List.Add(new GZ_Data { worknum = num, starttime = 0 });
					session.Send(7, 2, new STC_OpenWork { num = num });
					break;
				}
				case 3:
				{
					byte num = Read<CTS_StartWork>(body).num;
					GZ_Data job = Job(data, num);
					if (job == null || data.Work_List.Exists(w => w.starttime != 0) || data.Work_Count >= Config.Vip(role, "dg"))
					{
						Refuse(7, 3, "not open, a job runs, or no works left today");
						return;
					}
					job.starttime = Now();
					data.Work_Count++;
					session.Send(7, 4, new STC_StartWork { num = num, timeStamp = job.starttime });
					break;
				}
				case 5:
				{
					CTS_FilishWork request = Read<CTS_FilishWork>(body);
					GZ_Data job = Job(data, request.num);
					if (job == null || job.starttime <= 1
						|| !FinishRun(session, role, request.type, ref job.starttime, int.Parse(Config.Row("work", request.num)["time"])))
					{
						Refuse(7, 5, "the job does not run, or not paid");
						return;
					}
					session.Send(7, 6, new STC_FilishWork { type = request.type, num = request.num });
					break;
				}
				case 7:
				{
					byte num = Read<CTS_PayWork>(body).num;
					GZ_Data job = Job(data, num);
					if (job == null || !Finished(job.starttime, int.Parse(Config.Row("work", num)["time"])))
					{
						Refuse(7, 7, "the job is not finished");
						return;
					}
					job.starttime = 0;
					role.Data.Gold += uint.Parse(Config.Row("work", num)["reward"]);
					session.Send(7, 8, new STC_PayWork { num = num });
					session.Send(3, 9, new STC_UpdateGold { Gold = (int)role.Data.Gold });
					break;
				}
				default:
					Refuse(7, sub, "no handler");
					break;
			}
		}

		private static GZ_Data Job(RoleBinaryData data, byte num)
		{
			return data.Work_List.Find(w => w.worknum == num);
		}
	}

	/// <summary>The game's config tables the server needs, read from the game's own files.</summary>
	public static class Config
	{
		private static Dictionary<string, List<Dictionary<string, string>>> s_Tables;
		private static JsonData s_Vip;

		/// <summary>The row of a table by its id, or null.</summary>
		public static Dictionary<string, string> Row(string table, int id)
		{
			Load();
			List<Dictionary<string, string>> rows;
			if (!s_Tables.TryGetValue(table, out rows))
				return null;
			return rows.Find(r => r["id"] == id.ToString());
		}

		/// <summary>A daily limit of the role's VIP level, from viptimes.json (the level is the highest whose money the role has reached).</summary>
		public static int Vip(Role role, string key)
		{
			Load();
			int level = 0;
			for (int i = 0; i < s_Vip.Count; i++)
			{
				if (role.Data.BinaryData.Money >= (int)s_Vip[i]["money"])
					level = i;
			}
			return (int)s_Vip[level][key];
		}

		private static void Load()
		{
			if (s_Tables != null)
				return;
			string baseDir = AppContext.BaseDirectory;
			s_Vip = JsonMapper.ToObject(File.ReadAllText(Path.Combine(baseDir, "StreamingAssets", "SyncFolder", "viptimes.json")));
			// heartshore.sql lives in the checkout's src/StreamingAssets, above the program's folder.
			string dir = baseDir;
			while (!File.Exists(Path.Combine(dir, "src", "StreamingAssets", "heartshore.sql")))
				dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
			string sql = File.ReadAllText(Path.Combine(dir, "src", "StreamingAssets", "heartshore.sql"));
			Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>();
			foreach (string table in new[] { "task", "studyValue", "work" })
			{
				Match create = Regex.Match(sql, @"CREATE TABLE " + table + @" \((.*?)\);", RegexOptions.Singleline);
				List<string> columns = new List<string>();
				foreach (string column in create.Groups[1].Value.Split(','))
					columns.Add(column.Trim().Split(' ')[0]);
				Match insert = Regex.Match(sql, @"INSERT INTO " + table + @" VALUES(.*?);", RegexOptions.Singleline);
				List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
				foreach (Match tuple in Regex.Matches(insert.Groups[1].Value, @"\(([^()]*)\)"))
				{
					Dictionary<string, string> row = new Dictionary<string, string>();
					string[] values = tuple.Groups[1].Value.Split(',');
					for (int i = 0; i < columns.Count; i++)
						row[columns[i]] = values[i].Trim().Trim('\'');
					rows.Add(row);
				}
				tables[table] = rows;
			}
			s_Tables = tables;
		}
	}
}
