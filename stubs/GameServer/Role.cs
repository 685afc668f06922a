// Stand-in for the game's servers: the accounts and roles, kept in memory. One role per account; the state
// is held in the game's own message classes (RoleData, GirlInfo, GirlBinaryData) so replies write it as is.
using System;
using System.Collections.Generic;
using ProtoLogin;

namespace GameServer
{
	public class Role
	{
		public uint Uid;
		public uint Ticket;
		public string Encrypt;
		/// <summary>The guide step saved by (3,16); 0 starts the guide.</summary>
		public byte Newbie;
		/// <summary>RoleBinaryData keeps StudyType private, so the server holds it here.</summary>
		public byte StudyType;
		public RoleData Data = new RoleData();
		/// <summary>Index i is girl 1001 + i.</summary>
		public List<ProtoLogin.GirlInfo> Girls = new List<ProtoLogin.GirlInfo>();
		public List<GirlBinaryData> GirlData = new List<GirlBinaryData>();
		/// <summary>The girl chosen by (2,6); 0 while on the girl choice.</summary>
		public ushort CurrentGirl;
		public Session Session;
		/// <summary>Mails in the order the client lists them.</summary>
		public List<ProtoMail.Mail_Data> Mails = new List<ProtoMail.Mail_Data>();
		/// <summary>The outfit each girl wears, by girl id.</summary>
		public Dictionary<int, int> Clothes = new Dictionary<int, int>();
		/// <summary>Unix day of the last sign-in.</summary>
		public long SignInDay = -1;
		/// <summary>When the girl's pending chat and feed answers arrive (unix seconds; 0: none pending).</summary>
		public uint ChatAnswerAt, FeedAnswerAt;
		/// <summary>Unix day the daily counts (tasks, dates, works, studies) belong to.</summary>
		public long CountsDay = Handlers.Today;
		/// <summary>Merchandise packs bought (paid with money: behind billing), each redeemable once.</summary>
		public int MerchandiseBought;
		/// <summary>The heartbeats while in the game; the second brings the welcome mail.</summary>
		public int BeatsInGame;

		public const int GirlCount = 2;

		public Role(uint uid, Random random)
		{
			Uid = uid;
			Encrypt = random.Next().ToString("x8") + random.Next().ToString("x8");
			Data.Uid = uid;
			Data.Name = string.Empty;
			Data.Gold = 1000;
			Data.Gem = 50;
			Data.BinaryData.Head = 1;
			for (int i = 0; i < 6; i++)
				Data.Shop_List.Add(1);
			for (int i = 0; i < GirlCount; i++)
			{
				// Head 0: her portrait of the girl choice (girl{id}_zp_0); n is her selfie n.
				Girls.Add(new ProtoLogin.GirlInfo());
				Data.Collect_List.Add(new Collect_Data());
				GirlBinaryData girl = new GirlBinaryData { GirlId = (ushort)(1001 + i), Girl_Progress = 1, Girl_Path = "0" };
				// Entry i of the feed list belongs to day i + 1; the day change appends the next one.
				girl.Girl_pylist.Add(new PY_Data { day = 1, path = "0" });
				GirlData.Add(girl);
			}
		}

		/// <summary>Once the role is in the game, the welcome mail arrives, pushed to it by (13,7) (mail reaching an online role).</summary>
		public void Welcome(Session session)
		{
			Mails.Add(new ProtoMail.Mail_Data
			{
				id = 1, title = "欢迎", content = "欢迎来到游戏，送上见面礼。", time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
				itemlist = { new ProtoMail.MailItem { id = 1, count = 500 }, new ProtoMail.MailItem { id = 2, count = 10 } },
			});
			session.Send(13, 7, new ProtoMail.STC_NewMail());
		}

		public ProtoLogin.GirlInfo Girl(ushort girlId)
		{
			int index = girlId - 1001;
			return index >= 0 && index < Girls.Count ? Girls[index] : null;
		}

		/// <summary>The client's rule: 1001 is always open; 1002 once 1001 reached day 20 or was bought.</summary>
		public bool GirlOpen(ushort girlId)
		{
			if (girlId == 1001)
				return true;
			ProtoLogin.GirlInfo girl = Girl(girlId);
			return girl != null && (girl.Lock == 1 || Girls[0].Day >= 20);
		}

		public GirlBinaryData Current
		{
			get { return CurrentGirl == 0 ? null : GirlData[CurrentGirl - 1001]; }
		}

		public ProtoLogin.GirlInfo CurrentInfo
		{
			get { return CurrentGirl == 0 ? null : Girls[CurrentGirl - 1001]; }
		}
	}

	public class Account
	{
		public string Mobile;
		public string Password;
		public Role Role;
	}

	/// <summary>All server state. Every request runs under a lock on it.</summary>
	public class Store
	{
		public readonly Dictionary<uint, Role> Roles = new Dictionary<uint, Role>();
		/// <summary>Visitors by their device id (the channel_uid of a visitor login).</summary>
		public readonly Dictionary<string, Role> Visitors = new Dictionary<string, Role>();
		/// <summary>Phone accounts by mobile number.</summary>
		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
		/// <summary>The last code "texted" to each mobile number by pollcode.php.</summary>
		public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
		public readonly Random Random = new Random();
		public GameData Data;
		/// <summary>The guide step a new role starts at (0: the whole guide; 210: past it).</summary>
		public byte StartingGuideStep;
		/// <summary>The day the first girl of a new role starts at (0: the first day).</summary>
		public byte StartingDay;
		/// <summary>The gold and gems a new role starts with (null: 1000 and 50).</summary>
		public uint? StartingGold, StartingGem;
		/// <summary>1: a new role holds the update gift (Update_Gift) until it claims it.</summary>
		public byte StartingUpdateGift;
		private uint m_NextUid = 10001;

		public Role NewRole()
		{
			Role role = new Role(m_NextUid++, Random) { Newbie = StartingGuideStep };
			role.Girls[0].Day = StartingDay;
			role.Data.Gold = StartingGold ?? role.Data.Gold;
			role.Data.Gem = StartingGem ?? role.Data.Gem;
			role.Data.Update_Gift = StartingUpdateGift;
			// The tutorial's work steps (65-70) start job 1, which the client lets a role open itself only past them (step 71).
			if (StartingGuideStep < 71)
				role.Data.BinaryData.Work_List.Add(new GZ_Data { worknum = 1 });
			// The days before it as the day changes leave them: a feed entry and a pass time for each day after the first.
			GirlBinaryData first = role.GirlData[0];
			for (int day = 2; day <= StartingDay; day++)
			{
				first.PassTime.Add(Handlers.Now - (uint)(StartingDay - day + 1) * 86400);
				first.Girl_pylist.Add(new PY_Data { day = (ushort)day, path = first.Girl_Path });
			}
			// The chats of the days before it, each as its script runs when the last answer is chosen (at the day's start).
			for (int day = 2; day < StartingDay; day++)
			{
				System.Text.Json.JsonElement script = Data.Json("textfiles_wx/wx_" + first.GirlId + "_" + day + "_" + first.Girl_Path + ".json");
				for (int chat = 1, choose; chat >= 1 && chat <= script.GetArrayLength(); chat = script[chat - 1].GetProperty("next")[choose].GetInt32())
				{
					choose = script[chat - 1].GetProperty("send").GetArrayLength() - 1;
					first.Girl1_wxlist.Add(new WX_Data { day = (ushort)day, path = first.Girl_Path, chat = (sbyte)chat, choose = (byte)choose, timestamp = first.PassTime[day - 2] });
				}
			}
			// The memories the day changes of those days leave: each day's chapter, in id order (the client reads hy[id - 1]),
			// and the selfies and photos due that day.
			for (int day = 1; day <= StartingDay; day++)
			{
				role.Data.Collect_List[0].hy.Add(new Collect_Item { id = day });
				Handlers.DueCollects(this, role, first.GirlId, day);
			}
			Roles.Add(role.Uid, role);
			return role;
		}

		public Role VisitorRole(string deviceId)
		{
			Role role;
			if (!Visitors.TryGetValue(deviceId, out role))
			{
				role = NewRole();
				Visitors.Add(deviceId, role);
			}
			return role;
		}

		public bool NameTaken(string name, Role except)
		{
			foreach (Role role in Roles.Values)
				if (role != except && role.Data.Name == name)
					return true;
			return false;
		}

		/// <summary>The code pollcode.php sent to this number, if any.</summary>
		public string SmsCode(string mobile)
		{
			lock (this)
			{
				string code;
				return SmsCodes.TryGetValue(mobile, out code) ? code : null;
			}
		}
	}
}
