// Stand-in for the game's servers: the chat (4,x) and friends' feed (5,x) requests, and the video comments
// (barrage) of the web API host. Chats and posts come from the game's own scripts (SyncFolder textfiles_wx and
// textfiles_py); the choices, likes, pending replies and comments are kept here and in the role.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using ProtoFriend;
using ProtoLogin;
using ProtoWei;

namespace GameServer
{
	public static partial class Handlers
	{
		/// <summary>When the girl's pending answer is due, by uid: the chat's and the feed's.</summary>
		private static readonly Dictionary<uint, uint> ChatReplyDue = new Dictionary<uint, uint>();
		private static readonly Dictionary<uint, uint> FeedReplyDue = new Dictionary<uint, uint>();

		/// <summary>The script textfiles_{kind}/{kind}_{girl}_{day}_{path}.json, or null when there is none.</summary>
		private static JsonData Script(string kind, ushort girlId, ushort day, string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "SyncFolder", "textfiles_" + kind,
				string.Format("{0}_{1}_{2}_{3}.json", kind, girlId, day, path));
			if (!File.Exists(file))
				return null;
			JsonData script = JsonMapper.ToObject(File.ReadAllText(file));
			return script.IsArray && script.Count > 0 ? script : null;
		}

		private static bool Pending(Dictionary<uint, uint> due, Role role)
		{
			uint at;
			return due.TryGetValue(role.Uid, out at) && at > Now();
		}

		public static void WeiRequest(Session session, Role role, byte sub, byte[] body)
		{
			GirlBinaryData girl = role.Current;
			if (girl == null)
				return;
			if (sub == 1)
			{
				byte num = Read<CTS_WeiLiao>(body).num;
				ushort day = role.CurrentInfo.Day;
				List<WX_Data> chats = girl.Girl1_wxlist;
				// The day's first chat is 1; later ones follow the progress the last answer set.
				int chat = chats.Count > 0 && chats[chats.Count - 1].day == day ? girl.Girl_Progress : 1;
				JsonData script = Script("wx", girl.GirlId, day, girl.Girl_Path);
				if (script == null || chat < 1 || chat > script.Count || num >= script[chat - 1]["send"].Count || Pending(ChatReplyDue, role))
				{
					Refuse(4, 1, "no chat line " + num + " of chat " + chat + " on day " + day);
					return;
				}
				JsonData line = script[chat - 1];
				chats.Add(new WX_Data { day = day, path = girl.Girl_Path, chat = (sbyte)chat, choose = num, timestamp = Now() });
				girl.Girl_Progress = (sbyte)(int)line["next"][num];
				ChatReplyDue[role.Uid] = Now() + (uint)(int)line["time"][num];
				session.Send(4, 2, new STC_WeiLiao());
			}
			else if (sub == 3)
			{
				if (!Pending(ChatReplyDue, role) || role.Data.Gem < 1)
				{
					Refuse(4, 3, "no answer to hurry or no gem");
					return;
				}
				// The client takes the gem off itself when the answer comes.
				role.Data.Gem--;
				ChatReplyDue.Remove(role.Uid);
				session.Send(4, 4, new STC_RightNow { timeStamp = Now() });
			}
		}

		public static void FriendRequest(Session session, Role role, byte sub, byte[] body)
		{
			if (sub == 1)
			{
				CTS_Friend reply = Read<CTS_Friend>(body);
				PY_Data post = FeedDay(role, reply.girlid, reply.day);
				JsonData script = post == null ? null : Script("py", (ushort)reply.girlid, reply.day, post.path);
				if (script == null || post.choose != 0 || reply.num < 1 || reply.num > script[0]["answer"].Count || Pending(FeedReplyDue, role))
				{
					Refuse(5, 1, "no comment " + reply.num + " to the post of day " + reply.day);
					return;
				}
				post.choose = reply.num;
				FeedReplyDue[role.Uid] = Now() + (uint)(int)script[0]["time"];
				session.Send(5, 2, new STC_Friend());
			}
			else if (sub == 3)
			{
				CTS_FriendGood like = Read<CTS_FriendGood>(body);
				PY_Data post = FeedDay(role, like.girlid, like.day);
				if (post == null || post.good != 0)
				{
					Refuse(5, 3, "no post of day " + like.day + " to like");
					return;
				}
				post.good = 1;
				session.Send(5, 4, new STC_FriendGood());
			}
			else if (sub == 5)
			{
				if (!Pending(FeedReplyDue, role) || role.Data.Gem < 1)
				{
					Refuse(5, 5, "no answer to hurry or no gem");
					return;
				}
				role.Data.Gem--;
				FeedReplyDue.Remove(role.Uid);
				session.Send(5, 6, new STC_FrRightNow());
			}
		}

		/// <summary>The feed entry of that girl's day (entry i is day i + 1), or null.</summary>
		private static PY_Data FeedDay(Role role, int girlId, ushort day)
		{
			int index = girlId - 1001;
			if (index < 0 || index >= role.GirlData.Count || day < 1 || day > role.GirlData[index].Girl_pylist.Count)
				return null;
			return role.GirlData[index].Girl_pylist[day - 1];
		}
	}

	public partial class Sites
	{
		/// <summary>Video comments by video name, then by the movie's second.</summary>
		private readonly Dictionary<string, SortedDictionary<int, List<string>>> m_Barrage = new Dictionary<string, SortedDictionary<int, List<string>>>();

		/// <summary>api.studio.example/barrage/{video} (GET: the comments by second) and /barrage/ (POST video_name,
		/// time, content), signed with the player's uid at the end of the sign.</summary>
		private Response Barrage(Request request)
		{
			string sign = request.Query.GetValueOrDefault("sign") ?? string.Empty;
			uint uid;
			// The sign is a 32-digit digest, a 10-digit timestamp, then the uid.
			if (sign.Length <= 42 || !uint.TryParse(sign.Substring(42), out uid) || !m_Store.Roles.ContainsKey(uid))
				return Error(418, "请重新登录");
			string video = request.Path.Trim('/').Substring("barrage".Length).Trim('/');
			SortedDictionary<int, List<string>> comments;
			if (request.Method == "POST")
			{
				video = request["video_name"];
				float second;
				if (video.Length == 0 || request["content"].Length == 0 || !float.TryParse(request["time"], out second))
					return Error(400, "参数错误");
				if (!m_Barrage.TryGetValue(video, out comments))
					m_Barrage[video] = comments = new SortedDictionary<int, List<string>>();
				if (!comments.ContainsKey((int)second))
					comments[(int)second] = new List<string>();
				comments[(int)second].Add(request["content"]);
				return Ok(null);
			}
			if (!m_Barrage.TryGetValue(video, out comments))
				return Ok(new object[0]);
			Dictionary<string, object> data = new Dictionary<string, object>();
			foreach (KeyValuePair<int, List<string>> second in comments)
				data[second.Key.ToString()] = second.Value.ConvertAll(content => new { content = content });
			return Ok(data);
		}
	}
}
