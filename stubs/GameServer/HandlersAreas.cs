// Stand-in for the game's servers: the requests of the areas: chat (4,x), feed (5,x), dates (6,x), work (7,x),
// study (8,x), jobs (9,x), bag (10,x), shop (11,x), sign-in (12,x), mail (13,x).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using ProtoLogin;

namespace GameServer
{
	public static partial class Handlers
	{
		/// <summary>Seconds an ad takes off a running task, study or work job, as the client's VedioDown.</summary>
		private const int AdSeconds = 1800;
		/// <summary>The daily count key of viptimes.json of tasks 1..7, as Mission pairs them.</summary>
		private static readonly string[] TaskKeys = { null, "ds", "zf", "wg", "hc", "hylg", "yy", "dl" };
		private static readonly int[] StudyLevels = { 0, 50, 100, 150, 200, 300, 400, 500, 600, 700, 800, 900 };

		/// <summary>The price (money) of an item of the girl's memory album (GirlMemory/sc_{girl}.json).</summary>
		private static int MemoryPrice(Store store, ushort girlId, string kind, int id)
		{
			foreach (JsonElement item in store.Data.Json(Path.Combine("GirlMemory", "sc_" + girlId + ".json")).GetProperty(kind).EnumerateArray())
				if (item.GetProperty("id").GetInt32() == id)
					return item.GetProperty("money").GetInt32();
			return 0;
		}

		private static void AreaRequest(Session session, Role role, Store store, byte main, byte sub, byte[] body)
		{
			GirlBinaryData girl = role.Current;
			RoleBinaryData binary = role.Data.BinaryData;
			switch (main * 100 + sub)
			{
				case 401: // a chat line: kept with the day, path and chat it answers; the progress moves on to the script's next
					if (girl == null)
						return;
					ushort chatDay = role.CurrentInfo.Day;
					List<WX_Data> chats = girl.Girl1_wxlist;
					// A new day starts at its first chat, as the client does.
					sbyte chat = chats.Count > 0 && chats[chats.Count - 1].day < chatDay ? (sbyte)1 : girl.Girl_Progress;
					byte choose = Read<ProtoWei.CTS_WeiLiao>(body).num;
					JsonElement script = store.Data.Json("textfiles_wx/wx_" + girl.GirlId + "_" + chatDay + "_" + girl.Girl_Path + ".json");
					if (chat < 1 || chat > script.GetArrayLength() || choose >= script[chat - 1].GetProperty("send").GetArrayLength())
						return;
					chats.Add(new WX_Data { day = chatDay, path = girl.Girl_Path, chat = chat, choose = choose, timestamp = Now });
					girl.Girl_Progress = (sbyte)script[chat - 1].GetProperty("next")[choose].GetInt32();
					role.ChatAnswerAt = Now + (uint)script[chat - 1].GetProperty("time")[choose].GetInt32();
					session.Send(4, 2, new ProtoWei.STC_WeiLiao());
					// The chosen line's score (rising or falling) goes to her feeling.
					SetFeeling(session, role, girl.GirlId, role.CurrentInfo.Girl_Feeling + script[chat - 1].GetProperty("score")[choose].GetInt32());
					// A reply whose "collect" is "zl_N" tells fact N of her profile (DataCanvas's 20 facts): it unlocks.
					string told = script[chat - 1].GetProperty("collect")[choose].GetString();
					List<Collect_Item> facts = role.Data.Collect_List[girl.GirlId - 1001].zl;
					int fact;
					if (told.StartsWith("zl_") && int.TryParse(told.Substring(3), out fact) && !facts.Exists(c => c.id == fact))
					{
						facts.Add(new Collect_Item { id = fact, type = 1 });
						session.Send(6, 7, new ProtoDate.STC_Collect { girlid = girl.GirlId, type = 6, id = (ushort)fact, value = 1 });
					}
					break;
				case 403: // the pending answer at once, for a gem (the client takes the gem off itself, then hears the count)
					if (role.ChatAnswerAt <= Now || role.Data.Gem < 1)
						return;
					role.ChatAnswerAt = 0;
					session.Send(4, 4, new ProtoWei.STC_RightNow { timeStamp = Now });
					Spend(session, role, true, 1);
					break;
				case 501: // a reply to a feed post
					ProtoFriend.CTS_Friend reply = Read<ProtoFriend.CTS_Friend>(body);
					PY_Data post = FeedPost(role, reply.girlid, reply.day);
					if (post == null)
						return;
					post.choose = reply.num;
					JsonElement posts = store.Data.Json("textfiles_py/py_" + reply.girlid + "_" + reply.day + "_" + post.path + ".json");
					role.FeedAnswerAt = Now + (uint)(posts.GetArrayLength() > 0 ? posts[0].GetProperty("time").GetInt32() : 0);
					session.Send(5, 2, new ProtoFriend.STC_Friend());
					// The chosen answer's score (num counts from 1) goes to her feeling.
					if (posts.GetArrayLength() > 0 && reply.num >= 1 && reply.num <= posts[0].GetProperty("score").GetArrayLength())
						SetFeeling(session, role, (ushort)reply.girlid, role.Girl((ushort)reply.girlid).Girl_Feeling + posts[0].GetProperty("score")[reply.num - 1].GetInt32());
					break;
				case 503: // a like
					ProtoFriend.CTS_FriendGood good = Read<ProtoFriend.CTS_FriendGood>(body);
					post = FeedPost(role, good.girlid, good.day);
					if (post == null)
						return;
					post.good = 1;
					session.Send(5, 4, new ProtoFriend.STC_FriendGood());
					// A like earns the post's p_score.
					JsonElement liked = store.Data.Json("textfiles_py/py_" + good.girlid + "_" + good.day + "_" + post.path + ".json");
					if (liked.GetArrayLength() > 0)
						SetFeeling(session, role, (ushort)good.girlid, role.Girl((ushort)good.girlid).Girl_Feeling + liked[0].GetProperty("p_score").GetInt32());
					break;
				case 505: // the pending feed answer at once, for a gem (the client takes the gem off itself)
					if (role.FeedAnswerAt <= Now || role.Data.Gem < 1)
						return;
					role.FeedAnswerAt = 0;
					session.Send(5, 6, new ProtoFriend.STC_FrRightNow());
					Spend(session, role, true, 1);
					break;
				case 601: // invite: 1 when the dates of the day are used up (an extra date)
					ProtoDate.CTS_InviteGirl invite = Read<ProtoDate.CTS_InviteGirl>(body);
					// A bought date (1) costs three fifths of the date job's heart plus 10 gems per one bought before.
					string[] dateTask = store.Data.Row("task", 8);
					if (invite.type == 1 && (dateTask == null || !Spend(session, role, true, int.Parse(dateTask[3]) / 5 * 3 + 10 * binary.yh_add)))
						return;
					if (invite.type == 1)
						binary.yh_add++;
					binary.Girl_DatePlace = invite.placid;
					session.Send(6, 2, new ProtoDate.STC_InviteGirl { result = (byte)(binary.yh_count >= VipValue(store, role, "yh") ? 1 : 0) });
					break;
				case 603: // go out: the place's price in gold
					ProtoDate.CTS_GoStreet street = Read<ProtoDate.CTS_GoStreet>(body);
					string[] place = store.Data.Row("date_place", street.placeid);
					if (girl == null || !Spend(session, role, false, place == null ? 0 : int.Parse(place[3])))
						return;
					binary.yh_count++;
					DateChoices.Remove(role);
					binary.Girl_DatePlace = street.placeid;
					binary.Girl_DatePath = (byte)(role.CurrentInfo.Day % 2);
					role.CurrentInfo.Activity = 1;
					session.Send(6, 4, new ProtoDate.STC_GoStreet { placeid = street.placeid, path = binary.Girl_DatePath });
					// A first date at a place unlocks her date picture of that place, when her album lists one (yy id = place id).
					List<Collect_Item> pictures = role.Data.Collect_List[girl.GirlId - 1001].yy;
					if (MemoryPrice(store, girl.GirlId, "yy", street.placeid) > 0 && !pictures.Exists(c => c.id == street.placeid))
					{
						pictures.Add(new Collect_Item { id = street.placeid, type = 1 });
						session.Send(6, 7, new ProtoDate.STC_Collect { girlid = girl.GirlId, type = 2, id = street.placeid, value = 1 });
					}
					break;
				case 605: // a choice of the date script: its price (score type 2 gold, 3 gems) is paid
					ProtoDate.CTS_SelectChat select = Read<ProtoDate.CTS_SelectChat>(body);
					int answered = DateChoices.TryGetValue(role, out answered) ? answered : 0;
					DateChoices[role] = answered + 1;
					JsonElement choice = DateChoice(store, role, select.type == 1, answered);
					if (choice.ValueKind != JsonValueKind.Array || select.num >= choice.GetArrayLength())
						return;
					int kind = choice[select.num].GetProperty("type").GetInt32();
					if (kind == 2 || kind == 3)
						Spend(session, role, kind == 3, choice[select.num].GetProperty("value").GetInt32());
					break;
				case 610: // a judged line: the client picks the branch from the role's skills; nothing is kept
					break;
				case 606: // unlock a memory (type 1 date memories; 2.. the other collections)
					ProtoDate.CTS_Collect collect = Read<ProtoDate.CTS_Collect>(body);
					if (role.Girl(collect.girlid) == null)
						return;
					Collect_Data memories = role.Data.Collect_List[collect.girlid - 1001];
					Collect_Item memory = memories.hy.Find(c => c.id == collect.id);
					if (collect.type == 100) // an ad watched for a memory: 500 gold off its price, the unlock once that covers it
					{
						if (memory == null || memory.type == 1)
							return;
						memory.count++;
						if (MemoryPrice(store, collect.girlid, "hy", collect.id) - 500 * memory.count > 0)
						{
							session.Send(6, 7, new ProtoDate.STC_Collect { girlid = collect.girlid, type = 100, id = collect.id });
							break;
						}
						memory.type = 1;
						session.Send(6, 7, new ProtoDate.STC_Collect { girlid = collect.girlid, type = 1, id = collect.id, value = 1 });
						break;
					}
					// A memory costs its price in gold (500 less for each ad watched), a treasured video its price in gems.
					int price = collect.type == 1 ? MemoryPrice(store, collect.girlid, "hy", collect.id) - 500 * (memory == null ? 0 : memory.count)
						: collect.type == 5 ? MemoryPrice(store, collect.girlid, "zc", collect.id) : 0;
					List<Collect_Item> list = new[] { memories.hy, memories.yy, memories.xz, memories.zp, memories.zc, memories.zl }[Math.Min(5, Math.Max(0, collect.type - 1))];
					if ((collect.type == 1 ? memory == null || memory.type == 1 : list.Exists(c => c.id == collect.id)) || !Spend(session, role, collect.type == 5, Math.Max(0, price)))
						return;
					// A photo is unlocked with the five blessing cards (items 1400-1404), one of each taken.
					if (collect.type == 3)
					{
						List<Bag_Data> bag = role.Data.BinaryData.Bag_List;
						for (uint card = 1400; card <= 1404; card++)
							if (!bag.Exists(b => b.id == card && b.count > 0))
								return;
						for (uint card = 1400; card <= 1404; card++)
							Grant(session, role, card, -1);
					}
					if (collect.type == 1)
						memory.type = 1;
					else
						list.Add(new Collect_Item { id = collect.id, type = 1, count = 1 });
					session.Send(6, 7, new ProtoDate.STC_Collect { girlid = collect.girlid, type = collect.type, id = collect.id, value = 1 });
					break;
				case 608: // the special date of the girl's day (calendar table of the girl: day, place), once a day
					string[] special = girl == null ? null : store.Data.Table("calendar" + girl.GirlId).Find(r => r[0] == role.CurrentInfo.Day.ToString());
					if (special == null || role.CurrentInfo.Activity != 0)
						return;
					DateChoices.Remove(role);
					binary.Girl_DatePlace = byte.Parse(special[1]);
					binary.Girl_DatePath = 0;
					role.CurrentInfo.Activity = 1;
					session.Send(6, 9, new ProtoDate.STC_Calendar { placeid = binary.Girl_DatePlace, id = binary.Girl_DatePath });
					break;
				case 701: // open a work job (work table: id,name,pic,time,reward,zjf,type1,value1,type2,value2): its stats, then its agent fee in gold
					byte work = Read<ProtoWork.CTS_OpenWork>(body).num;
					string[] workRow = store.Data.Row("work", work);
					if (workRow == null || binary.Work_List.Exists(w => w.worknum == work))
						return;
					for (int i = 6; i <= 8; i += 2)
					{
						byte stat = byte.Parse(workRow[i]);
						if (stat >= 1 && stat <= 4 && Skill(binary, stat) < int.Parse(workRow[i + 1]))
							return;
					}
					if (!Spend(session, role, false, int.Parse(workRow[5])))
						return;
					binary.Work_List.Add(new GZ_Data { worknum = work });
					session.Send(7, 2, new ProtoWork.STC_OpenWork { num = work });
					break;
				case 703: // one job at a time, and the VIP level's works a day ("dg")
					GZ_Data job = binary.Work_List.Find(w => w.worknum == Read<ProtoWork.CTS_StartWork>(body).num);
					if (job == null || binary.Work_List.Exists(w => w.starttime != 0) || binary.Work_Count >= VipValue(store, role, "dg"))
						return;
					job.starttime = Now;
					binary.Work_Count++;
					session.Send(7, 4, new ProtoWork.STC_StartWork { num = job.worknum, timeStamp = job.starttime });
					break;
				case 705:
					ProtoWork.CTS_FilishWork finishWork = Read<ProtoWork.CTS_FilishWork>(body);
					job = binary.Work_List.Find(w => w.worknum == finishWork.num);
					if (job == null || !Finish(session, role, job, finishWork.type, WorkTime(store, job)))
						return;
					session.Send(7, 6, new ProtoWork.STC_FilishWork { type = finishWork.type, num = finishWork.num });
					break;
				case 707: // collect the pay
					job = binary.Work_List.Find(w => w.worknum == Read<ProtoWork.CTS_PayWork>(body).num);
					if (job == null || !Done(job, WorkTime(store, job)))
						return;
					job.starttime = 0;
					Grant(session, role, 1, int.Parse(store.Data.Row("work", job.worknum)[4]));
					session.Send(7, 8, new ProtoWork.STC_PayWork { num = job.worknum });
					break;
				case 801: // study one of the four skills: gold (0, the VIP level's studies a day "xx") or gems (1, perfect) by the skill's level
					ProtoStudy.CTS_StartStudy study = Read<ProtoStudy.CTS_StartStudy>(body);
					string[] level = store.Data.Row("studyValue", StudyLevel(role, study.num));
					if (level == null || binary.StudyData.starttime != 0 || (study.type == 0 && role.Data.StudyCount >= VipValue(store, role, "xx")) || !Spend(session, role, study.type == 1, int.Parse(level[study.type == 1 ? 3 : 1])))
						return;
					role.StudyType = study.type;
					if (study.type == 0)
						role.Data.StudyCount++;
					binary.StudyData.worknum = study.num;
					binary.StudyData.starttime = Now;
					session.Send(8, 2, new ProtoStudy.STC_StartStudy { num = study.num, timeStamp = Now });
					break;
				case 803:
					ProtoStudy.CTS_FilishStudy finishStudy = Read<ProtoStudy.CTS_FilishStudy>(body);
					level = store.Data.Row("studyValue", StudyLevel(role, binary.StudyData.worknum));
					if (binary.StudyData.worknum != finishStudy.num || !Finish(session, role, binary.StudyData, finishStudy.type, level == null ? 0 : int.Parse(level[2])))
						return;
					session.Send(8, 4, new ProtoStudy.STC_FilishStudy { type = finishStudy.type, num = finishStudy.num });
					break;
				case 805: // the skill grows by 10, 20 for a perfect study
					byte skill = Read<ProtoStudy.CTS_GetStudy>(body).num;
					level = store.Data.Row("studyValue", StudyLevel(role, skill));
					if (binary.StudyData.worknum != skill || skill < 1 || skill > 4 || !Done(binary.StudyData, level == null ? 0 : int.Parse(level[2])))
						return;
					short gain = (short)(role.StudyType == 1 ? 20 : 10);
					short value = (short)Math.Min(999, Skill(binary, skill) + gain);
					if (skill == 1) binary.wh_value = value;
					else if (skill == 2) binary.ys_value = value;
					else if (skill == 3) binary.tn_value = value;
					else binary.rz_value = value;
					binary.StudyData.worknum = 0;
					binary.StudyData.starttime = 0;
					session.Send(8, 6, new ProtoStudy.STC_GetStudy { num = skill, value = gain });
					break;
				case 901: // a job (task table: id,name,time,heart,pic,day1,day2) from the girl's unlock day: one of the
					// day's attempts (0), or a bought one (1) for three fifths of the heart plus 10 gems per one bought before
					ProtoTask.CTS_StartTask task = Read<ProtoTask.CTS_StartTask>(body);
					string[] row = store.Data.Row("task", task.num);
					if (girl == null || row == null || task.num > 7 || girl.TaskData.starttime != 0 || role.CurrentInfo.Day < int.Parse(row[4 + role.CurrentGirl - 1000]))
						return;
					FieldInfo counter = typeof(RoleBinaryData).GetField(TaskKeys[task.num] + (task.type == 0 ? "_count" : "_add"));
					int used = Convert.ToInt32(counter.GetValue(binary));
					if (task.type == 0 ? used >= VipValue(store, role, TaskKeys[task.num]) : !Spend(session, role, true, int.Parse(row[3]) / 5 * 3 + 10 * used))
						return;
					counter.SetValue(binary, Convert.ChangeType(used + 1, counter.FieldType));
					girl.TaskData.worknum = task.num;
					girl.TaskData.starttime = Now;
					session.Send(9, 2, new ProtoTask.STC_StartTask { type = task.type, num = task.num, timestamp = Now });
					break;
				case 903:
					ProtoTask.CTS_FilishTask finishTask = Read<ProtoTask.CTS_FilishTask>(body);
					row = store.Data.Row("task", finishTask.num);
					if (girl == null || row == null || girl.TaskData.worknum != finishTask.num || !Finish(session, role, girl.TaskData, finishTask.type, int.Parse(row[2])))
						return;
					session.Send(9, 4, new ProtoTask.STC_FilishTask { type = finishTask.type, num = finishTask.num });
					break;
				case 905: // the reward is the job's heart, added to the girl's feeling
					byte taskNum = Read<ProtoTask.CTS_GetTask>(body).num;
					row = store.Data.Row("task", taskNum);
					if (girl == null || row == null || girl.TaskData.worknum != taskNum || !Done(girl.TaskData, int.Parse(row[2])))
						return;
					girl.TaskData.worknum = 0;
					girl.TaskData.starttime = 0;
					short heart = short.Parse(row[3]);
					session.Send(9, 6, new ProtoTask.STC_GetTask { num = taskNum, feel = heart });
					SetFeeling(session, role, girl.GirlId, role.CurrentInfo.Girl_Feeling + heart);
					break;
				// use (a gift gives the current girl the affection its shop entry names), sell (for half the shop's gold
				// price, at least 1), wear, take off; an index out of the bag or a count of 0 is refused
				case 1001:
				case 1003:
				case 1005:
				case 1007:
					byte index = Read<ProtoBag.CTS_Use>(body).index;
					if (index >= binary.Bag_List.Count || binary.Bag_List[index].count == 0)
						return;
					Bag_Data item = binary.Bag_List[index];
					if (sub == 1 || sub == 3)
					{
						if (--item.count == 0)
							binary.Bag_List.RemoveAt(index);
						if (sub == 1 && girl != null && item.type == (byte)eBagItem.gift)
							SetFeeling(session, role, girl.GirlId, role.CurrentInfo.Girl_Feeling + ShopAffection(store, item.id));
						if (sub == 3)
						{
							role.Data.Gold += (uint)Math.Max(1, ShopGoldPrice(store, item.id) / 2);
							session.Send(3, 9, new ProtoMain.STC_UpdateGold { Gold = (int)role.Data.Gold });
						}
					}
					else
						item.equip = (byte)(sub == 5 ? 1 : 0);
					session.Send(10, (byte)(sub + 1), new ProtoBag.STC_Use { index = index });
					break;
				case 1101: // buy from the shop page and item of Shop/shop.json, in gold or gems
					ProtoShop.CTS_ShopBuy buy = Read<ProtoShop.CTS_ShopBuy>(body);
					JsonElement pages = store.Data.Json(Path.Combine("Shop", "shop.json"));
					if (buy.menu_index >= pages.GetArrayLength() || buy.item_index >= pages[buy.menu_index].GetProperty("items").GetArrayLength())
						return;
					JsonElement offer = pages[buy.menu_index].GetProperty("items")[buy.item_index];
					JsonElement unit;
					if (!offer.TryGetProperty("unit", out unit) || unit.GetString() == "现金")
						return; // paid with money: only the billing service sells it
					if (!Spend(session, role, unit.GetString() == "宝石", (int)offer.GetProperty("price").GetDouble()))
						return;
					uint bought = (uint)offer.GetProperty("id").GetInt32();
					JsonElement amount;
					int bundle = offer.TryGetProperty("count", out amount) ? amount.GetInt32() : 1; // the gold page names its amounts
					Grant(session, role, bought, bundle);
					session.Send(11, 2, new ProtoShop.STC_ShopBuy { itemid = bought, count = (ushort)bundle });
					break;
				case 1103: // the VIP 6 and VIP 7 gifts, once each, from that level on: the level's reward in Vip/vip.json
					byte vip = Read<ProtoShop.CTS_VipGift>(body).vip;
					if ((vip != 6 && vip != 7) || VipLevel(store, role) < vip || (vip == 6 ? binary.vip6_gift : binary.vip7_gift) == 1)
						return;
					if (vip == 6) binary.vip6_gift = 1; else binary.vip7_gift = 1;
					Grant(session, role, (uint)store.Data.Json(Path.Combine("Vip", "vip.json"))[vip - 1].GetProperty("reward").GetInt32(), 1);
					session.Send(11, 4, new ProtoShop.STC_VipGift { vip = vip });
					break;
				case 1108: // unlock girl n (1-based) for 200 gems
					byte order = Read<ProtoShop.CTS_BuyGirl>(body).girlid;
					if (order < 1 || order > role.Girls.Count || role.Girls[order - 1].Lock == 1 || !Spend(session, role, true, 200))
						return;
					role.Girls[order - 1].Lock = 1;
					session.Send(11, 9, new ProtoShop.STC_BuyGirl { girlid = order });
					break;
				case 1201: // sign in once a day: the prize of the next sign row
					byte how = Read<ProtoSignIn.CTS_SignIn>(body).type;
					List<string[]> signs = store.Data.Table("sign");
					if (binary.SigninActivity == 1 || binary.SigninCount >= signs.Count)
						return;
					string[] sign = signs[binary.SigninCount];
					// The client's rule (GetItemEffect.SetValue1Overri): a double row doubles for a paying role, the ad doubles any day.
					int count = int.Parse(sign[2]) * (role.Data.BinaryData.Money >= 1 && sign[0] == "1" ? 2 : 1) * (how == 1 ? 2 : 1);
					binary.SigninActivity = 1;
					binary.SigninCount++;
					role.SignInDay = Today;
					Grant(session, role, uint.Parse(sign[1]), count);
					session.Send(12, 2, new ProtoSignIn.STC_SignIn { id = uint.Parse(sign[1]), count = (ushort)count });
					break;
				case 1301:
					session.Send(13, 2, new Packet().List(role.Mails, (p, mail) => p.Str(mail.title).Str(mail.content).U32(mail.time).I8(mail.read).Messages(mail.itemlist)));
					break;
				case 1303:
					index = Read<ProtoMail.CTS_MailRead>(body).index;
					if (index >= role.Mails.Count)
						return;
					role.Mails[index].read = 1;
					session.Send(13, 4, new ProtoMail.STC_MailRead { index = index });
					break;
				case 1305:
					index = Read<ProtoMail.CTS_GetMailItem>(body).index;
					if (index >= role.Mails.Count)
						return;
					ReceiveMail(session, role, role.Mails[index]);
					session.Send(13, 6, new ProtoMail.STC_GetMailItem { index = index });
					break;
				default:
					Console.Error.WriteLine("server: no handler for ({0},{1})", main, sub);
					break;
			}
		}

		public static long Today
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400; }
		}

		/// <summary>A new day opens the sign-in again and the day's tasks, dates, works and studies (and is checked
		/// when the player info is sent).</summary>
		public static void NewDay(Role role)
		{
			RoleBinaryData binary = role.Data.BinaryData;
			if (role.SignInDay != Today)
				binary.SigninActivity = 0;
			if (role.CountsDay == Today)
				return;
			role.CountsDay = Today;
			binary.ds_count = binary.zf_count = binary.wg_count = binary.hc_count = binary.hylg_count = binary.yy_count = binary.dl_count = binary.yh_count = 0;
			binary.Work_Count = 0;
			role.Data.StudyCount = 0;
		}

		/// <summary>Takes a mail's attachments and removes it.</summary>
		public static void ReceiveMail(Session session, Role role, ProtoMail.Mail_Data mail)
		{
			foreach (ProtoMail.MailItem item in mail.itemlist)
				Grant(session, role, item.id, item.count);
			role.Mails.Remove(mail);
		}

		private static PY_Data FeedPost(Role role, int girlId, ushort day)
		{
			if (role.Girl((ushort)girlId) == null)
				return null;
			List<PY_Data> posts = role.GirlData[girlId - 1001].Girl_pylist;
			return day >= 1 && day <= posts.Count ? posts[day - 1] : null;
		}

		private static bool Done(GZ_Data timer, int seconds)
		{
			return timer.starttime == 1 || (timer.starttime > 1 && Now >= timer.starttime + (long)seconds);
		}

		/// <summary>Finishes a timer: 0 for gems (one per two minutes left), 1 after an ad (AdSeconds less);
		/// 2, for subscribers, is refused: the subscription is sold by the billing service only, so nobody has one.</summary>
		private static bool Finish(Session session, Role role, GZ_Data timer, byte how, int seconds)
		{
			if (timer.starttime <= 1 || how > 1)
				return false;
			if (how == 1)
			{
				long left = timer.starttime + (long)seconds - Now;
				timer.starttime = left <= AdSeconds ? 1 : timer.starttime - AdSeconds;
				return true;
			}
			if (how == 0 && !Spend(session, role, true, FinishPrice(timer.starttime, seconds)))
				return false;
			timer.starttime = 1;
			return true;
		}

		private static int WorkTime(Store store, GZ_Data job)
		{
			return int.Parse(store.Data.Row("work", job.worknum)[3]);
		}

		private static short Skill(RoleBinaryData binary, byte skill)
		{
			return skill == 1 ? binary.wh_value : skill == 2 ? binary.ys_value : skill == 3 ? binary.tn_value : binary.rz_value;
		}

		/// <summary>The client's study level (1-12) of a skill's value.</summary>
		private static int StudyLevel(Role role, byte skill)
		{
			short value = Skill(role.Data.BinaryData, skill);
			int level = 1;
			for (int i = 1; i < StudyLevels.Length; i++)
				if (value >= StudyLevels[i])
					level = i + 1;
			return level;
		}

		/// <summary>The affection a gift gives: N of its shop entry's text "好感度+N" (0 without one).</summary>
		private static int ShopAffection(Store store, uint id)
		{
			foreach (JsonElement offer in ShopOffers(store, id))
			{
				JsonElement text;
				int value;
				if (offer.TryGetProperty("text", out text) && text.GetString().StartsWith("好感度+") && int.TryParse(text.GetString().Substring(4), out value))
					return value;
			}
			return 0;
		}

		private static int ShopGoldPrice(Store store, uint id)
		{
			foreach (JsonElement offer in ShopOffers(store, id))
			{
				JsonElement unit;
				if (offer.TryGetProperty("unit", out unit) && unit.GetString() == "金币")
					return (int)offer.GetProperty("price").GetDouble();
			}
			return 0;
		}

		/// <summary>The shop's entries of this item, on every page of Shop/shop.json.</summary>
		private static IEnumerable<JsonElement> ShopOffers(Store store, uint id)
		{
			foreach (JsonElement page in store.Data.Json(Path.Combine("Shop", "shop.json")).EnumerateArray())
				foreach (JsonElement offer in page.GetProperty("items").EnumerateArray())
				{
					JsonElement itemId;
					if (offer.TryGetProperty("id", out itemId) && itemId.GetInt32() == id)
						yield return offer;
				}
		}

		/// <summary>The VIP level of the money paid, by the thresholds of viptimes.json.</summary>
		public static int VipLevel(Store store, Role role)
		{
			int level = 0;
			JsonElement levels = store.Data.Json("viptimes.json");
			for (int i = 0; i < levels.GetArrayLength(); i++)
				if (role.Data.BinaryData.Money >= levels[i].GetProperty("money").GetInt32())
					level = i;
			return level;
		}

		/// <summary>The choices answered in each role's current date script.</summary>
		private static readonly Dictionary<Role, int> DateChoices = new Dictionary<Role, int>();

		/// <summary>The prices (score) of the date script's choice after the given number of answered ones: the script of
		/// the girl's place and path (textfiles_yh), or of the calendar's special date (textfiles_yhplus).</summary>
		private static JsonElement DateChoice(Store store, Role role, bool special, int answered)
		{
			RoleBinaryData date = role.Data.BinaryData;
			if (role.Current == null)
				return default(JsonElement);
			JsonElement script = store.Data.Json(special
				? string.Format("textfiles_yhplus/{0}_p{1}_{2}.json", role.Current.GirlId, date.Girl_DatePlace, date.Girl_DatePath)
				: string.Format("textfiles_yh/{0}_p{1}.json", role.Current.GirlId, date.Girl_DatePlace));
			JsonElement chats;
			if (script.ValueKind != JsonValueKind.Object || !script.TryGetProperty("chat", out chats) || chats.GetArrayLength() == 0)
				return default(JsonElement);
			JsonElement path = chats[special || date.Girl_DatePath >= chats.GetArrayLength() ? 0 : date.Girl_DatePath];
			foreach (JsonElement entry in path.EnumerateArray())
				if (entry.GetProperty("n").GetString() == "选择" && answered-- == 0)
					return JsonDocument.Parse(entry.GetProperty("score").GetString()).RootElement;
			return default(JsonElement);
		}

		private static int VipValue(Store store, Role role, string name)
		{
			JsonElement levels = store.Data.Json("viptimes.json");
			JsonElement value;
			return levels.GetArrayLength() > 0 && levels[VipLevel(store, role)].TryGetProperty(name, out value) ? value.GetInt32() : 0;
		}
	}
}
