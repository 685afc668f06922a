// Stand-in for the game's servers: the wardrobe (npc/clothes, user/clothes/...), the culture center's likes
// (praise/rank/month, npc/praises, npc/praise/gold|gem) and the clothes customization event (dress_custom/...)
// of the signed JSON API. Clothes come from the game's own clothes table; what each role owns, wears, holds
// in fragments, liked and voted is kept here by uid. Gold and gems are the role's, spent through the game
// server so the client is told the new totals.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Sites
	{
		/// <summary>Gold and gems a like costs, as the culture center page checks.</summary>
		private const int GoldPraisePrice = 3000, GemPraisePrice = 100;
		/// <summary>Gems a customization card costs; a vote is one card.</summary>
		private const int CardPrice = 300;

		public class Wardrobe
		{
			public readonly HashSet<int> Owned = new HashSet<int>();
			public readonly HashSet<int> New = new HashSet<int>();
			public readonly Dictionary<int, int> Debris = new Dictionary<int, int>();
			/// <summary>The clothes each npc wears, by npc id.</summary>
			public readonly Dictionary<int, int> Worn = new Dictionary<int, int>();
			/// <summary>"npc:gold" or "npc:gem" to the unix day of the last like.</summary>
			public readonly Dictionary<string, long> Praised = new Dictionary<string, long>();
			public int Cards;
			public int Votes;
		}

		private readonly Dictionary<uint, Wardrobe> m_Wardrobes = new Dictionary<uint, Wardrobe>();
		/// <summary>Likes per npc in the current month ("yyyy-MM").</summary>
		private readonly Dictionary<string, Dictionary<int, int>> m_Praises = new Dictionary<string, Dictionary<int, int>>();
		/// <summary>Votes per design of the customization event.</summary>
		private readonly Dictionary<int, int> m_DesignVotes = new Dictionary<int, int>();

		// clothes: id, name, level, how, map, belong, canget, equipimg, description
		private List<string[]> Clothes
		{
			get { return m_Store.Data.Table("clothes"); }
		}

		private static int Column(string[] row, int index)
		{
			return int.Parse(row[index]);
		}

		/// <summary>A role's wardrobe: each npc starts owning and wearing her clothes got by default (how 0).</summary>
		public Wardrobe WardrobeOf(Role role)
		{
			Wardrobe wardrobe;
			if (m_Wardrobes.TryGetValue(role.Uid, out wardrobe))
				return wardrobe;
			wardrobe = new Wardrobe();
			foreach (string[] row in Clothes)
			{
				if (Column(row, 3) != 0)
					continue;
				wardrobe.Owned.Add(Column(row, 0));
				if (!wardrobe.Worn.ContainsKey(Column(row, 5)))
					wardrobe.Worn[Column(row, 5)] = Column(row, 0);
			}
			m_Wardrobes[role.Uid] = wardrobe;
			return wardrobe;
		}

		/// <summary>Fragments that make one piece: ten per level of rarity.</summary>
		private static int DebrisNeeded(string[] row)
		{
			return Column(row, 2) * 10;
		}

		private static object Quantity(Wardrobe wardrobe, IEnumerable<string[]> rows)
		{
			List<string[]> list = rows.ToList();
			return new { owned = list.Count(r => wardrobe.Owned.Contains(Column(r, 0))), total = list.Count };
		}

		private static int Int(Request request, string name)
		{
			int value;
			return int.TryParse(request[name], out value) ? value : -1;
		}

		/// <summary>The reply to a path of these areas, or null when the path is not one of them.</summary>
		private Response GirlClothApi(Request request, Role role, string path)
		{
			string[] parts = path.Split('/');
			if (parts[0] == "dress_custom")
				return Customize(request, role, path);
			if (path == "praise/rank/month" || path.StartsWith("npc/praise"))
				return Praise(request, role, path);
			Wardrobe wardrobe = WardrobeOf(role);
			if (path == "user/clothes/quantity")
				return Ok(Quantity(wardrobe, Clothes));
			if (path == "user/npc/clothes/quantity")
			{
				int npc = Int(request, "npc_id");
				return Ok(Quantity(wardrobe, Clothes.Where(r => Column(r, 5) == npc)));
			}
			if (path == "npc/clothes" && request.Method == "POST")
			{
				int npc = Int(request, "npc_id"), clothes = Int(request, "clothes_id");
				string[] row = m_Store.Data.Row("clothes", clothes);
				if (row == null || Column(row, 5) != npc || !wardrobe.Owned.Contains(clothes))
					return Error(400, "没有这件衣服");
				wardrobe.Worn[npc] = clothes;
				// What the street shows her wearing.
				role.Clothes[npc] = clothes;
				return Ok(new { npc_id = npc, clothes_id = clothes });
			}
			if (path == "npc/clothes")
				return Ok(wardrobe.Worn.Select(w => new { clothes_id = w.Value, npc_id = w.Key }).ToList());
			if (path == "user/clothes/old")
			{
				wardrobe.New.Remove(Int(request, "clothes_id"));
				return Ok(1);
			}
			if (parts.Length == 3 && parts[0] == "user" && parts[2] == "clothes")
			{
				int npc;
				int.TryParse(parts[1], out npc);
				return Ok(Clothes.Where(r => Column(r, 5) == npc).Select(r => new
				{
					id = Column(r, 0),
					count = wardrobe.Owned.Contains(Column(r, 0)) ? 1 : 0,
					user_debris = wardrobe.Debris.GetValueOrDefault(Column(r, 0)),
					debris = DebrisNeeded(r),
					is_new = wardrobe.New.Contains(Column(r, 0)) ? 1 : 0,
					finish_event = 0
				}).ToList());
			}
			if (parts.Length == 4 && parts[0] == "user" && parts[1] == "clothes" && parts[3] == "unlock")
			{
				// Crafting spends the fragments one piece needs.
				int clothes;
				int.TryParse(parts[2], out clothes);
				string[] row = m_Store.Data.Row("clothes", clothes);
				if (row == null || wardrobe.Owned.Contains(clothes))
					return Error(400, "无法合成");
				if (wardrobe.Debris.GetValueOrDefault(clothes) < DebrisNeeded(row))
					return Error(400, "碎片不足");
				wardrobe.Debris[clothes] -= DebrisNeeded(row);
				wardrobe.Owned.Add(clothes);
				wardrobe.New.Add(clothes);
				return Ok(new { id = clothes });
			}
			return null;
		}

		private static long Today
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400; }
		}

		private Dictionary<int, int> MonthPraises
		{
			get
			{
				string month = DateTime.UtcNow.ToString("yyyy-MM");
				Dictionary<int, int> praises;
				if (!m_Praises.TryGetValue(month, out praises))
					m_Praises[month] = praises = new Dictionary<int, int>();
				return praises;
			}
		}

		/// <summary>The npcs that have clothes, in the clothes table's order.</summary>
		private List<int> Npcs
		{
			get { return Clothes.Select(r => Column(r, 5)).Distinct().ToList(); }
		}

		private List<object> DebrisList(int npc)
		{
			return Clothes.Where(r => Column(r, 5) == npc).Select(r => (object)new
			{
				debris_name = r[1] + "碎片",
				icon_name = r[4],
				level = Column(r, 2),
				id = Column(r, 0)
			}).ToList();
		}

		private Response Praise(Request request, Role role, string path)
		{
			Wardrobe wardrobe = WardrobeOf(role);
			if (path == "praise/rank/month")
			{
				Dictionary<int, int> praises = MonthPraises;
				return Ok(Npcs.Select(n => new { npc_id = n, praises = praises.GetValueOrDefault(n) })
					.OrderByDescending(p => p.praises).ToList());
			}
			if (path == "npc/praises")
			{
				return Ok(Npcs.Select(n => new
				{
					img = "npc_praise_" + n,
					npc_id = n,
					gem_praise = wardrobe.Praised.GetValueOrDefault(n + ":gem", -1) == Today ? 0 : 1,
					gold_praise = wardrobe.Praised.GetValueOrDefault(n + ":gold", -1) == Today ? 0 : 1,
					gem = DebrisList(n),
					gold = DebrisList(n)
				}).ToList());
			}
			bool gems = path == "npc/praise/gem";
			if (!gems && path != "npc/praise/gold")
				return null;
			int npc = Int(request, "npc_id");
			string key = npc + (gems ? ":gem" : ":gold");
			if (!Npcs.Contains(npc))
				return Error(400, "没有这个角色");
			if (wardrobe.Praised.GetValueOrDefault(key, -1) == Today)
				return Error(400, "今天已经点过赞了");
			if (role.Session == null)
				return Error(418, "游戏服务器断开连接");
			if (!Handlers.Spend(role.Session, role, gems, gems ? GemPraisePrice : GoldPraisePrice))
				return Error(400, gems ? "宝石不足" : "金币不足");
			wardrobe.Praised[key] = Today;
			MonthPraises[npc] = MonthPraises.GetValueOrDefault(npc) + 1;
			// The like wins one fragment of one of her clothes.
			List<string[]> rows = Clothes.Where(r => Column(r, 5) == npc).ToList();
			string[] won = rows[m_Store.Random.Next(rows.Count)];
			wardrobe.Debris[Column(won, 0)] = wardrobe.Debris.GetValueOrDefault(Column(won, 0)) + 1;
			return Ok(new { debris_name = won[1] + "碎片", icon_name = won[4], level = Column(won, 2) });
		}

		/// <summary>The customization event runs this month for the first npc; her clothes are the designs.</summary>
		private Response Customize(Request request, Role role, string path)
		{
			Wardrobe wardrobe = WardrobeOf(role);
			int npc = Npcs.FirstOrDefault();
			List<string[]> designs = Clothes.Where(r => Column(r, 5) == npc).ToList();
			switch (path)
			{
				case "dress_custom/custom/ranking":
					string[] attr = null;
					System.Text.Json.JsonElement dress = m_Store.Data.Json("JsonConfigData/RoleDressAttr.json");
					System.Text.Json.JsonElement entry;
					if (dress.ValueKind == System.Text.Json.JsonValueKind.Object && dress.TryGetProperty(npc.ToString(), out entry))
						attr = new[] { entry.GetProperty("Name").GetString(), entry.GetProperty("Girlimg").GetString() };
					DateTime now = DateTime.Now;
					return Ok(new
					{
						start_day = new DateTime(now.Year, now.Month, 1).ToString("yyyy-MM-dd"),
						npc_name = attr == null ? string.Empty : attr[0],
						npc_image_name = attr == null ? string.Empty : attr[1],
						customes = designs.Select(r => new { custom_id = Column(r, 0), clothes_name = r[1], clothes_image_name = r[4], votes = m_DesignVotes.GetValueOrDefault(Column(r, 0)) }).ToList()
					});
				case "dress_custom/user/ranking":
					return Ok(m_Wardrobes.Where(w => w.Value.Votes > 0 && m_Store.Roles.ContainsKey(w.Key)).OrderByDescending(w => w.Value.Votes)
						.Select(w => new { user_id = w.Key, nickname = m_Store.Roles[w.Key].Data.Name, votes = w.Value.Votes, image = (int)m_Store.Roles[w.Key].Data.BinaryData.Head }).ToList());
				case "dress_custom/user/rank":
					int rank = wardrobe.Votes == 0 ? 0 : 1 + m_Wardrobes.Values.Count(w => w.Votes > wardrobe.Votes);
					return Ok(new { rank = rank, votes = wardrobe.Votes });
				case "dress_custom/cards/buy":
				case "dress_custom/cards/vote":
					int quantity = Int(request, "quantity");
					bool vote = path.EndsWith("vote");
					int design = Int(request, "custom_id");
					if (quantity < 1 || quantity > 99 || (vote && !designs.Exists(r => Column(r, 0) == design)))
						return Error(400, "参数错误");
					if (role.Session == null)
						return Error(418, "游戏服务器断开连接");
					if (!Handlers.Spend(role.Session, role, true, quantity * CardPrice))
						return Error(400, "宝石不足");
					if (!vote)
					{
						wardrobe.Cards += quantity;
						return Ok(new { cards = wardrobe.Cards });
					}
					wardrobe.Votes += quantity;
					m_DesignVotes[design] = m_DesignVotes.GetValueOrDefault(design) + quantity;
					return Ok(new { custom_id = design, votes = m_DesignVotes[design] });
			}
			return null;
		}
	}
}
