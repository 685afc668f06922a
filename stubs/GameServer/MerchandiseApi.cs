// Stand-in for the game's servers: the merchandise redemption paths of the game's JSON API (s2.studio.example),
// computed from the role's state.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Sites
	{
		/// <summary>Merchandise orders per role (user/convert).</summary>
		private readonly Dictionary<Role, List<Dictionary<string, object>>> m_Orders = new Dictionary<Role, List<Dictionary<string, object>>>();

		private static readonly string[] AddressFields = { "real_name", "address", "phone", "postcode", "country" };

		/// <summary>The merchandise paths of the game's JSON API, or null for another path.</summary>
		public Response MerchandiseApi(Request request, Role role, string path)
		{
			string[] parts = path.Split('/');
			if (path == "user/convert_times")
				return Ok(new { buy_times = role.MerchandiseBought, convert_times = role.MerchandiseBought - Orders(role).Count });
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
					if (Orders(role).Count >= role.MerchandiseBought)
						return Error(1, "没有可兑换的次数");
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

		private List<Dictionary<string, object>> Orders(Role role)
		{
			List<Dictionary<string, object>> orders;
			if (!m_Orders.TryGetValue(role, out orders))
				m_Orders[role] = orders = new List<Dictionary<string, object>>();
			return orders;
		}
	}
}
