// Stand-in for the game's servers: the signed paths of the game's JSON API (s2.studio.example), the web API
// (api.studio.example: video comments, feedback) and the subscription host (subscribe.s6.studio.example).
using System;
using System.Collections.Generic;
using ProtoMail;

namespace GameServer
{
	public partial class Sites
	{
		/// <summary>Comments per video, by the second of the video they were sent at.</summary>
		private readonly Dictionary<string, SortedDictionary<int, List<string>>> m_Barrage = new Dictionary<string, SortedDictionary<int, List<string>>>();

		private Response SignedApi(Request request, Role role, string path)
		{
			string[] parts = path.Split('/');
			if (path == "user/mails")
			{
				List<object> mails = new List<object>();
				foreach (Mail_Data mail in role.Mails)
				{
					List<object> items = new List<object>();
					foreach (ProtoMail.MailItem item in mail.itemlist)
						items.Add(new { id = item.id, count = item.count });
					mails.Add(new { id = mail.id, title = mail.title, content = mail.content, time = mail.time, read = mail.read, itemlist = items });
				}
				return Ok(mails);
			}
			if (parts.Length == 4 && parts[0] == "user" && parts[1] == "mails" && (parts[3] == "read" || parts[3] == "receive"))
			{
				Mail_Data mail = role.Mails.Find(m => m.id.ToString() == parts[2]);
				if (mail == null)
					return Error(404, "邮件不存在");
				if (parts[3] == "read")
					mail.read = 1;
				else if (role.Session != null)
					Handlers.ReceiveMail(role.Session, role, mail);
				else
					return Error(418, "游戏服务器断开连接");
				return Ok(mail.id);
			}
			if (path == "mails/props/send")
			{
				// Mails the items an earlier session was owed: none are owed here, so it reports the mail count.
				return Ok(role.Mails.Count);
			}
			if (path == "user/image")
			{
				byte head;
				if (!byte.TryParse(request["image"], out head))
					return Error(400, "头像错误");
				role.Data.BinaryData.Head = head;
				return Ok(head);
			}
			if (path == "subscribe/voucher/state")
				return Ok(0);
			return StreetApi(request, role, path) ?? GirlClothApi(request, role, path) ?? MerchandiseApi(request, role, path) ?? ActivitiesApi(request, role, path) ?? Error(404, "未知的请求: " + path);
		}

		// api.studio.example: video comments (barrage) and feedback; signed with the client's sign only.
		private Response WebApi(Request request)
		{
			string path = request.Path.Trim('/');
			if (path == "feedback")
			{
				if (request["content"].Length == 0)
					return Error(400, "内容为空");
				Console.Error.WriteLine("server: feedback from {0}: {1}", request["nickname"], request["content"]);
				return Ok(1);
			}
			if (path == "barrage" && request.Method == "POST")
			{
				int second;
				int.TryParse(request["time"].Split('.')[0], out second);
				SortedDictionary<int, List<string>> comments;
				if (!m_Barrage.TryGetValue(request["video_name"], out comments))
					m_Barrage[request["video_name"]] = comments = new SortedDictionary<int, List<string>>();
				if (!comments.ContainsKey(second))
					comments[second] = new List<string>();
				comments[second].Add(request["content"]);
				return Ok(1);
			}
			if (path.StartsWith("barrage/"))
			{
				// {second: [{content}]} per second of the video; an empty list when it has none.
				SortedDictionary<int, List<string>> comments;
				if (!m_Barrage.TryGetValue(path.Substring(8), out comments) || comments.Count == 0)
					return Ok(new object[0]);
				Dictionary<string, List<object>> bySecond = new Dictionary<string, List<object>>();
				foreach (KeyValuePair<int, List<string>> second in comments)
					bySecond[second.Key.ToString()] = second.Value.ConvertAll(c => (object)new { content = c });
				return Ok(bySecond);
			}
			return Error(404, "未知的请求: " + path);
		}

		// subscribe.s6.studio.example: the subscription is sold by the billing service only, so nobody has one.
		private Response Subscribe(Request request)
		{
			if (Signed(request) == null)
				return Error(418, "请重新登录");
			if (request.Path.Trim('/') == "user/subscribe")
				return Ok(new { days = 0, voucher = 0, had_try = 0 });
			return Error(404, "未知的请求: " + request.Path);
		}
	}
}
