// Stand-in for the game's servers: the main-screen requests (3,x): guide progress, day change, head,
// downloads, the update gift; and the pushes that keep the client's currencies and bag in step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using ProtoLogin;
using ProtoMain;

namespace GameServer
{
	public static partial class Handlers
	{
		public static uint Now
		{
			get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		private static void MainRequest(Session session, Role role, Store store, byte sub, byte[] body)
		{
			ProtoLogin.GirlInfo info = role.CurrentInfo;
			GirlBinaryData girl = role.Current;
			switch (sub)
			{
				case 5:
					if (girl == null)
						return;
					// The next day of the current girl; the choice of a choice day names the story path.
					CTS_ChangeDay change = Read<CTS_ChangeDay>(body);
					// Refused while her affection is short of the day's limit (role_grow_up: exp for girl 1001, exp2 for 1002), as the client checks.
					string[] limit = store.Data.Row("role_grow_up", info.Day);
					if (limit != null && girl.GirlId - 1000 < limit.Length && girl.Girl_Feeling < int.Parse(limit[girl.GirlId - 1000]))
						return;
					info.Day++;
					info.Activity = 0;
					info.Girl_Feeling = girl.Girl_Feeling = 0;
					girl.Girl_Progress = 1;
					girl.Girl_Path = change.select.ToString();
					// The day's movie joins the girl's memories (a new one: the client shows the unlock).
					role.Data.Collect_List[girl.GirlId - 1001].hy.Add(new Collect_Item { id = info.Day });
					session.Send(6, 7, new ProtoDate.STC_Collect { girlid = girl.GirlId, type = 1, id = info.Day });
					// So do the selfies and photos due that day.
					foreach (ProtoDate.STC_Collect due in DueCollects(store, role, girl.GirlId, info.Day))
						session.Send(6, 7, due);
					// The first day (from the opening movie) is set by the client itself and has its feed entry already.
					if (info.Day == 1)
						break;
					girl.PassTime.Add(Now);
					girl.Girl_pylist.Add(new PY_Data { day = (ushort)(girl.Girl_pylist[girl.Girl_pylist.Count - 1].day + 1), path = girl.Girl_Path });
					session.Send(3, 6, new STC_ChangeDay { passtime = Now, path = girl.Girl_Path });
					break;
				case 14:
					// The stored name (MD5 name) of a movie (1) or photo (2) from the game's resource maps.
					CTS_DownLoadPath download = Read<CTS_DownLoadPath>(body);
					string map = download.type == 2 ? "EncryptionXIEZHENMD5Map.json" : "EncryptionVideoMD5Map.json";
					JsonElement names = store.Data.Json(Path.Combine("ResMD5MapJson", map));
					JsonElement stored;
					string path = names.ValueKind == JsonValueKind.Object && names.TryGetProperty(download.name, out stored) ? stored.GetString() : download.name;
					session.Send(3, 15, new STC_DownLoadPath { type = download.type, path = path, name = download.name });
					break;
				case 16:
					byte step = Read<CTS_SaveNewbie>(body).value;
					role.Newbie = step;
					session.Send(3, 17, new STC_SaveNewbie { value = step });
					break;
				case 18:
					// Type 0 is the player's head, type n the head of girl n.
					CTS_SetHead head = Read<CTS_SetHead>(body);
					if (head.type == 0)
						role.Data.BinaryData.Head = head.id;
					else if (head.type <= role.Girls.Count)
						role.Girls[head.type - 1].Head = head.id;
					else
						return;
					session.Send(3, 19, new STC_SetHead { type = head.type, id = head.id });
					break;
				case 26:
					if (role.Data.Update_Gift != 1)
						return;
					role.Data.Update_Gift = 0;
					foreach (JsonElement gift in store.Data.Json(Path.Combine("files", "updategift.json")).EnumerateArray())
						Grant(session, role, (uint)gift.GetProperty("id").GetInt32(), gift.GetProperty("count").GetInt32());
					session.Send(3, 27, new STC_UpdateGift());
					break;
				default:
					Console.Error.WriteLine("server: no handler for (3,{0})", sub);
					break;
			}
		}

		/// <summary>Gives an item: 1 gold, 2 gems, others into the bag; the client is told the new totals.</summary>
		public static void Grant(Session session, Role role, uint id, int count)
		{
			RoleData data = role.Data;
			if (id == 1)
			{
				data.Gold = (uint)Math.Max(0, data.Gold + count);
				session.Send(3, 9, new STC_UpdateGold { Gold = (int)data.Gold });
			}
			else if (id == 2)
			{
				data.Gem = (uint)Math.Max(0, data.Gem + count);
				session.Send(3, 10, new STC_UpdateGem { Gem = (int)data.Gem });
			}
			else if (id > 3)
			{
				List<Bag_Data> bag = data.BinaryData.Bag_List;
				Bag_Data item = bag.Find(b => b.id == id);
				if (item == null)
					bag.Add(item = new Bag_Data { id = (ushort)id, type = (byte)(id / 100 % 10) });
				item.count = (ushort)(item.count + count);
				if (item.count == 0)
					bag.Remove(item);
				session.Send(3, 13, new Packet().Messages(bag));
				if (id >= 1400 && id <= 1404 && count > 0) // a blessing card of the five-blessing event
					session.Send(10, 100, new ProtoBag.STC_NotifyFudai { itemid = id });
			}
		}

		/// <summary>
		/// The selfies (type 4) and photos (type 3) of the girl's album (GirlMemory/sc_*.json) whose lock tip
		/// (scdescribe, 3000+id and 4000+id) names this day: kept as unlocked, and the replies that tell the client.
		/// </summary>
		public static List<ProtoDate.STC_Collect> DueCollects(Store store, Role role, ushort girlId, int day)
		{
			List<ProtoDate.STC_Collect> due = new List<ProtoDate.STC_Collect>();
			Collect_Data collected = role.Data.Collect_List[girlId - 1001];
			JsonElement album = store.Data.Json(Path.Combine("GirlMemory", "sc_" + girlId + ".json"));
			foreach (byte type in new byte[] { 4, 3 })
			{
				JsonElement items;
				if (album.ValueKind != JsonValueKind.Object || !album.TryGetProperty(type == 4 ? "zp" : "xz", out items))
					continue;
				List<Collect_Item> list = type == 4 ? collected.zp : collected.xz;
				foreach (JsonElement item in items.EnumerateArray())
				{
					int id = item.GetProperty("id").GetInt32();
					string[] tip = store.Data.Row("scdescribe" + girlId, (type == 4 ? 3000 : 4000) + id);
					if (tip == null || tip.Length < 3 || tip[2] != day.ToString() || list.Exists(c => c.id == id))
						continue;
					list.Add(new Collect_Item { id = id, type = 1, count = 1 });
					due.Add(new ProtoDate.STC_Collect { girlid = girlId, type = type, id = (ushort)id, value = 1 });
				}
			}
			return due;
		}

		/// <summary>Takes a price in gold or gems; false (and nothing taken) when the role has too little.</summary>
		public static bool Spend(Session session, Role role, bool gems, int price)
		{
			if (price > (gems ? role.Data.Gem : role.Data.Gold))
				return false;
			if (price > 0)
				Grant(session, role, gems ? 2u : 1u, -price);
			return true;
		}

		/// <summary>The gems that finish a timer at once: one per started two minutes left.</summary>
		public static int FinishPrice(uint startTime, int seconds)
		{
			long left = startTime + (long)seconds - Now;
			return left <= 0 ? 0 : (int)((left + 119) / 120);
		}

		/// <summary>Sets the current feeling of a girl and tells the client.</summary>
		public static void SetFeeling(Session session, Role role, ushort girlId, int feeling)
		{
			ProtoLogin.GirlInfo info = role.Girl(girlId);
			if (info == null)
				return;
			info.Girl_Feeling = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, feeling));
			role.GirlData[girlId - 1001].Girl_Feeling = info.Girl_Feeling;
			session.Send(3, 11, new STC_UpdateFeel { Girlid = girlId, Feel = info.Girl_Feeling });
		}
	}
}
