// Stand-in for the game's servers: the dessert draw paths of the signed JSON API (dessert/voucher,
// dessert/lucky_draw, dessert/lucky_draws), computed from the role's vouchers, gems and wardrobe. The libraries'
// prizes are the game's own DrawPropShowConfig (KuID = library, CID = the clothes); a box holds one of the
// library's clothes about one time in seven (when it draws a piece already owned, the box holds a fragment), else a fragment.
// The first draw of a day also wins a blessing card of the five-blessing event (pushed as (10,100)).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	public partial class Sites
	{
		/// <summary>Gems one draw and ten draws cost when no voucher is left, as the draw page checks.</summary>
		private const int DrawPrice = 20, TenDrawPrice = 180;

		private class Desserts
		{
			/// <summary>A new role's gift: one voucher of each kind.</summary>
			public int Vouchers = 1, TenVouchers = 1;
			/// <summary>Unix day of the last draw that won a blessing card.</summary>
			public long BlessingDay = -1;
		}

		private readonly Dictionary<uint, Desserts> m_Desserts = new Dictionary<uint, Desserts>();

		/// <summary>Library id, name and the image name its pictures start with.</summary>
		private static readonly object[][] DrawLibraries = { new object[] { 1, "浪漫甜点", "draw_lib_1" }, new object[] { 2, "夏日甜点", "draw_lib_2" } };

		private Desserts DessertsOf(Role role)
		{
			Desserts desserts;
			if (!m_Desserts.TryGetValue(role.Uid, out desserts))
				m_Desserts[role.Uid] = desserts = new Desserts();
			return desserts;
		}

		/// <summary>The reply to a dessert draw path, or null for another path.</summary>
		private Response ActivitiesApi(Request request, Role role, string path)
		{
			Desserts desserts = DessertsOf(role);
			if (path == "dessert/voucher")
				return Ok(new
				{
					voucher = desserts.Vouchers,
					ten_voucher = desserts.TenVouchers,
					draw_libs = DrawLibraries.Select(l => new { id = (int)l[0], name = (string)l[1], image = l[2], left_image = l[2] + "_left", right_image = l[2] + "_right" }).ToList()
				});
			if (path != "dessert/lucky_draw" && path != "dessert/lucky_draws")
				return null;
			bool ten = path == "dessert/lucky_draws";
			int library = Int(request, "lib");
			List<JsonElement> prizes = m_Store.Data.Json("JsonConfigData/DrawPropShowConfig.json").EnumerateObject()
				.Select(p => p.Value).Where(p => p.GetProperty("KuID").GetInt32() == library).ToList();
			if (!DrawLibraries.Any(l => (int)l[0] == library) || prizes.Count == 0)
				return Error(400, "没有这个甜点库");
			if (role.Session == null)
				return Error(418, "游戏服务器断开连接");
			if (ten ? desserts.TenVouchers > 0 : desserts.Vouchers > 0)
			{
				if (ten) desserts.TenVouchers--; else desserts.Vouchers--;
			}
			else if (!Handlers.Spend(role.Session, role, true, ten ? TenDrawPrice : DrawPrice))
				return Error(400, "钻石不足！");
			Wardrobe wardrobe = WardrobeOf(role);
			List<string[]> pieces = prizes.Where(p => p.GetProperty("Type").GetString() == "0")
				.Select(p => m_Store.Data.Row("clothes", int.Parse(p.GetProperty("CID").GetString()))).Where(r => r != null).ToList();
			List<string[]> fragments = prizes.Select(p => m_Store.Data.Row("clothes", int.Parse(p.GetProperty("CID").GetString()))).Where(r => r != null).ToList();
			Dictionary<int, int> wonClothes = new Dictionary<int, int>(), wonDebris = new Dictionary<int, int>();
			for (int box = 0; box < (ten ? 10 : 1); box++)
			{
				string[] row;
				if (pieces.Count > 0 && m_Store.Random.Next(7) == 0 && !wardrobe.Owned.Contains(Column(row = pieces[m_Store.Random.Next(pieces.Count)], 0)))
				{
					wardrobe.Owned.Add(Column(row, 0));
					wardrobe.New.Add(Column(row, 0));
					wonClothes[Column(row, 0)] = 1;
					continue;
				}
				row = fragments[m_Store.Random.Next(fragments.Count)];
				wardrobe.Debris[Column(row, 0)] = wardrobe.Debris.GetValueOrDefault(Column(row, 0)) + 1;
				wonDebris[Column(row, 0)] = wonDebris.GetValueOrDefault(Column(row, 0)) + 1;
			}
			if (desserts.BlessingDay != Today)
			{
				desserts.BlessingDay = Today;
				Handlers.Grant(role.Session, role, (uint)(1400 + m_Store.Random.Next(5)), 1);
			}
			return Ok(new { debris = Won(wonDebris, "碎片"), clothes = Won(wonClothes, string.Empty) });
		}

		private List<object> Won(Dictionary<int, int> won, string suffix)
		{
			return won.Select(w =>
			{
				string[] row = m_Store.Data.Row("clothes", w.Key);
				return (object)new { id = w.Key, count = w.Value, name = row[1] + suffix, image_name = row[4], level = Column(row, 2) };
			}).ToList();
		}
	}
}
