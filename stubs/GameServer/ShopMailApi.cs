// Stand-in for the game's servers: the mail, avatar and merchandise paths of the game's JSON API
// (s2.studio.example) and the feedback page of the web API (api.studio.example), computed from the role's state.
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoMail;

namespace GameServer
{
	public partial class Sites
	{
		/// <summary>Feedback received by api.studio.example/feedback/: nickname and content.</summary>
		public readonly List<KeyValuePair<string, string>> Feedback = new List<KeyValuePair<string, string>>();

		/// <summary>Merchandise orders per role (user/convert).</summary>
		private readonly Dictionary<Role, List<Dictionary<string, object>>> m_Orders = new Dictionary<Role, List<Dictionary<string, object>>>();

		private static readonly string[] AddressFields = { "real_name", "address", "phone", "postcode", "country" };

		/// <summary>The paths of this file on the game's JSON API, or null for another path.</summary>
		public Response ShopMailApi(Request request, Role role, string path)
		{
			string[] parts = path.Split('/');
			if (path == "user/mails")
				return Ok(role.Mails.Select(MailJson).ToList());
			if (parts.Length == 4 && parts[0] == "user" && parts[1] == "mails")
			{
				Mail_Data mail = role.Mails.Find(m => m.id.ToString() == parts[2]);
				if (mail == null)
					return Error(1, "邮件不存在");
				if (parts[3] == "read")
				{
					mail.read = 1;
					return Ok(null);
				}
				if (parts[3] == "receive")
				{
					role.Mails.Remove(mail);
					foreach (ProtoMail.MailItem item in mail.itemlist)
						Handlers.Grant(role.Session, role, item.id, item.count);
					return Ok(null);
				}
			}
			if (path == "user/image")
			{
				byte head;
				if (!byte.TryParse(request["image"], out head))
					return Error(1, "头像错误");
				role.Data.BinaryData.Head = head;
				return Ok(head);
			}
			if (path == "user/convert_times")
				return Ok(new { buy_times = Orders(role).Count + 1, convert_times = Orders(role).Count });
			if (path == "user/convert/waybills")
				return Ok(Orders(role));
			if (path == "user/convert" || (parts.Length == 3 && parts[0] == "user" && parts[2] == "address"))
			{
				Dictionary<string, object> order = new Dictionary<string, object>();
				foreach (string field in AddressFields)
				{
					if (string.IsNullOrEmpty(request[field]))
						return Error(1, "地址信息不完整");
					order[field] = request[field];
				}
				if (path == "user/convert")
				{
					order["convert_id"] = Orders(role).Count + 1;
					order["is_send"] = 0;
					Orders(role).Add(order);
					return Ok(order);
				}
				Dictionary<string, object> old = Orders(role).Find(o => o["convert_id"].ToString() == parts[1]);
				if (old == null)
					return Error(1, "订单不存在");
				foreach (string field in AddressFields)
					old[field] = order[field];
				return Ok(old);
			}
			return null;
		}

		/// <summary>api.studio.example/feedback/: keeps the player's feedback.</summary>
		public Response FeedbackApi(Request request)
		{
			if (request.Path.Trim('/') != "feedback" || string.IsNullOrEmpty(request["content"]))
				return null;
			Feedback.Add(new KeyValuePair<string, string>(request["nickname"], request["content"]));
			return Ok(null);
		}

		private List<Dictionary<string, object>> Orders(Role role)
		{
			List<Dictionary<string, object>> orders;
			if (!m_Orders.TryGetValue(role, out orders))
				m_Orders[role] = orders = new List<Dictionary<string, object>>();
			return orders;
		}

		private static object MailJson(Mail_Data mail)
		{
			return new
			{
				id = mail.id,
				title = mail.title,
				content = mail.content,
				time = mail.time,
				read = mail.read,
				itemlist = mail.itemlist.Select(i => new { id = i.id, count = i.count }).ToList(),
			};
		}
	}
}
