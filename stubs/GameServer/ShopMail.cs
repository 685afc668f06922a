// Stand-in for the game's servers: the shop (11,x) and sign-in (12,x) requests and the mail pushes, computed
// from the role's state. The shop's prices and the VIP rewards are read from the shop and VIP files the game
// itself loads (SyncFolder); the sign-in rewards and VIP thresholds are the rows of the client's sign and vip
// tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using ProtoLogin;
using ProtoMail;
using ProtoMain;
using ProtoShop;
using ProtoSignIn;

namespace GameServer
{
	public static partial class Handlers
	{
		/// <summary>Day n (from 1) of the sign board: prize item id and count (the client's sign table).</summary>
		private static readonly int[][] SignRewards =
		{
			new[] { 1, 500 }, new[] { 2, 10 }, new[] { 1, 800 }, new[] { 3, 1 }, new[] { 1, 1000 }, new[] { 2, 20 }, new[] { 1101, 1 },
		};

		/// <summary>Money recharged to reach VIP level n (the client's vip table).</summary>
		private static readonly uint[] VipMoney = { 0, 6, 30, 68, 128, 328, 648, 1000, 2000 };

		/// <summary>Orders the store reported paid. The store stand-in answers unpaid; only a test adds here.</summary>
		public static readonly HashSet<string> PaidOrders = new HashSet<string>();

		public const byte GemUnlockGirl = 1;

		private static JsonElement SyncFile(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "SyncFolder", path);
			return JsonDocument.Parse(File.ReadAllText(file)).RootElement;
		}

		public static void ShopRequest(Session session, Role role, byte sub, byte[] body)
		{
			switch (sub)
			{
				case 1: ShopBuy(session, role, Read<CTS_ShopBuy>(body)); break;
				case 3: VipGift(session, role, Read<CTS_VipGift>(body).vip); break;
				case 5: StorePurchase(session, role, Read<CTS_BuyAndriodItem>(body)); break;
				case 8: BuyGirl(session, role, Read<CTS_BuyGirl>(body)); break;
				default: Console.Error.WriteLine("server: no handler for (11,{0})", sub); break;
			}
		}

		private static void ShopBuy(Session session, Role role, CTS_ShopBuy buy)
		{
			JsonElement shop = SyncFile("Shop/shop.json");
			if (buy.menu_index >= shop.GetArrayLength())
				return;
			JsonElement items = shop[buy.menu_index].GetProperty("items");
			if (buy.item_index >= items.GetArrayLength())
				return;
			JsonElement item = items[buy.item_index];
			uint price = (uint)item.GetProperty("price").GetDouble();
			string unit = item.GetProperty("unit").GetString();
			// The last page is for members only.
			if (buy.menu_index == shop.GetArrayLength() - 1 && role.Data.BinaryData.Money == 0)
				return;
			if (unit == "金币" && role.Data.Gold >= price)
			{
				role.Data.Gold -= price;
				session.Send(3, 9, new STC_UpdateGold { Gold = (int)role.Data.Gold });
			}
			else if (unit == "宝石" && role.Data.Gem >= price)
			{
				role.Data.Gem -= price;
				session.Send(3, 10, new STC_UpdateGem { Gem = (int)role.Data.Gem });
			}
			else
				return;
			uint id = (uint)item.GetProperty("id").GetInt32();
			Grant(session, role, id, 1);
			session.Send(11, 2, new STC_ShopBuy { itemid = id, count = 1 });
		}

		/// <summary>Gold (1) and gems (2) go to the balances, every other item into the bag.</summary>
		public static void Grant(Session session, Role role, uint id, int count)
		{
			if (id == 1)
			{
				role.Data.Gold += (uint)count;
				session?.Send(3, 9, new STC_UpdateGold { Gold = (int)role.Data.Gold });
				return;
			}
			if (id == 2)
			{
				role.Data.Gem += (uint)count;
				session?.Send(3, 10, new STC_UpdateGem { Gem = (int)role.Data.Gem });
				return;
			}
			List<Bag_Data> bag = role.Data.BinaryData.Bag_List;
			Bag_Data entry = bag.Find(b => b.id == id);
			if (entry == null)
				bag.Add(entry = new Bag_Data { id = (ushort)id });
			entry.count += (ushort)count;
			session?.Send(3, 13, new Packet().Messages(bag));
		}

		public static int VipLevel(Role role)
		{
			int level = 0;
			while (level + 1 < VipMoney.Length && role.Data.BinaryData.Money >= VipMoney[level + 1])
				level++;
			return level;
		}

		private static void VipGift(Session session, Role role, byte vip)
		{
			RoleBinaryData binary = role.Data.BinaryData;
			if ((vip != 6 && vip != 7) || VipLevel(role) < vip || (vip == 6 ? binary.vip6_gift : binary.vip7_gift) == 1)
				return;
			if (vip == 6)
				binary.vip6_gift = 1;
			else
				binary.vip7_gift = 1;
			int reward = SyncFile("Vip/vip.json")[vip - 1].GetProperty("reward").GetInt32();
			if (reward != 0)
				Grant(session, role, (uint)reward, 1);
			session.Send(11, 4, new STC_VipGift { vip = vip });
		}

		/// <summary>A store order is granted only when the store reported it paid.</summary>
		private static void StorePurchase(Session session, Role role, CTS_BuyAndriodItem purchase)
		{
			JsonElement order = JsonDocument.Parse(purchase.originalJson ?? "{}").RootElement;
			string orderId = order.TryGetProperty("orderId", out JsonElement o) ? o.GetString() : null;
			string productId = order.TryGetProperty("productId", out JsonElement p) ? p.GetString() : null;
			if (orderId == null || productId == null || !PaidOrders.Remove(orderId))
			{
				Console.Error.WriteLine("server: store order {0} is not paid", orderId);
				return;
			}
			session.Send(11, 7, new STC_BuyState { itemid = productId, orderid = orderId });
		}

		/// <summary>The second girl: 50000 gold (type 0) or 200 gems (type 1).</summary>
		private static void BuyGirl(Session session, Role role, CTS_BuyGirl buy)
		{
			ProtoLogin.GirlInfo girl = buy.girlid == 2 ? role.Girls[1] : null;
			if (girl == null || girl.Lock == 1)
				return;
			if (buy.type == GemUnlockGirl && role.Data.Gem >= 200)
			{
				role.Data.Gem -= 200;
				session.Send(3, 10, new STC_UpdateGem { Gem = (int)role.Data.Gem });
			}
			else if (buy.type == 0 && role.Data.Gold >= 50000)
			{
				role.Data.Gold -= 50000;
				session.Send(3, 9, new STC_UpdateGold { Gold = (int)role.Data.Gold });
			}
			else
				return;
			girl.Lock = 1;
			session.Send(11, 9, new STC_BuyGirl { girlid = buy.girlid });
		}

		/// <summary>Sign today: once a day; type 1 (after an ad) doubles the reward.</summary>
		public static void SignInRequest(Session session, Role role, byte sub, byte[] body)
		{
			if (sub != 1)
				return;
			byte type = Read<CTS_SignIn>(body).type;
			RoleBinaryData binary = role.Data.BinaryData;
			long today = DateTimeOffset.Now.ToUnixTimeSeconds() / 86400;
			if (role.SignInDay == today || binary.SigninCount >= SignRewards.Length)
				return;
			role.SignInDay = today;
			int[] reward = SignRewards[binary.SigninCount];
			int count = reward[1] * (type == 1 ? 2 : 1);
			binary.SigninCount++;
			binary.SigninActivity = 1;
			Grant(session, role, (uint)reward[0], count);
			session.Send(12, 2, new STC_SignIn { id = (uint)reward[0], count = (ushort)count });
		}

		/// <summary>Puts a mail in the role's box and tells the client (13,7).</summary>
		public static Mail_Data SendMail(Role role, string title, string content, params uint[] idCounts)
		{
			Mail_Data mail = new Mail_Data { title = title, content = content, time = (uint)DateTimeOffset.Now.ToUnixTimeSeconds() };
			uint last = 0;
			foreach (Mail_Data other in role.Mails)
				last = Math.Max(last, other.id);
			mail.id = last + 1;
			for (int i = 0; i + 1 < idCounts.Length; i += 2)
				mail.itemlist.Add(new ProtoMail.MailItem { id = idCounts[i], count = (int)idCounts[i + 1] });
			role.Mails.Add(mail);
			role.Session?.Send(13, 7, new STC_NewMail());
			return mail;
		}
	}
}
