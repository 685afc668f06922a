// Stand-in for the game's servers: the login requests (2,x) and the dispatch of every TCP request.
using System;
using ProtoLogin;

namespace GameServer
{
	public static partial class Handlers
	{
		/// <summary>The oldest client bundle the server accepts (the client sends its bundle as version).</summary>
		public const ushort MinimumVersion = 29;

		public static void Dispatch(Session session, Store store, byte main, byte sub, byte[] body)
		{
			if (main == 2)
			{
				Login(session, store, sub, body);
				return;
			}
			// Everything else belongs to a logged-in role.
			Role role = session.Role;
			if (role == null || role.Session != session)
				return;
			switch (main)
			{
				case 3: MainRequest(session, role, store, sub, body); break;
				default: AreaRequest(session, role, store, main, sub, body); break;
			}
		}

		private static T Read<T>(byte[] body) where T : ProtocolBuffer.IExtensible, new()
		{
			T message = new T();
			ProtocolBuffer.Serializer.Deserialize(message, body);
			return message;
		}

		private static void Login(Session session, Store store, byte sub, byte[] body)
		{
			Role role = session.Role;
			if (sub == 1)
			{
				LoginRequest(session, store, Read<CTS_Login>(body));
				return;
			}
			if (role == null || role.Session != session)
				return;
			switch (sub)
			{
				case 0: // heartbeat: no reply; the second one in the game (the girl past her opening movie, the main screen up) brings the welcome mail
					if (role.CurrentInfo != null && role.CurrentInfo.Day >= 1 && ++role.BeatsInGame == 2)
						role.Welcome(session);
					break;
				case 4:
					session.Send(2, 5, GirlList(role));
					break;
				case 6:
					ushort girlId = Read<CTS_PlayerInfo>(body).girlid;
					if (!role.GirlOpen(girlId))
						return;
					role.CurrentGirl = girlId;
					NewDay(role);
					session.Send(2, 7, PlayerInfo(role));
					session.Send(2, 8, GirlData(role.Current));
					break;
				case 9:
					string name = Read<CTS_PlayerSetName>(body).name ?? string.Empty;
					name = name.Trim();
					// An empty reply name tells the client the name is refused.
					if (name.Length == 0 || store.NameTaken(name, role))
						name = string.Empty;
					else
						role.Data.Name = name;
					session.Send(2, 10, new STC_PlayerSetName { name = name });
					break;
				case 11:
					role.CurrentGirl = 0;
					session.Send(2, 12, new STC_BackGirlInfo());
					break;
			}
		}

		private static void LoginRequest(Session session, Store store, CTS_Login login)
		{
			STC_Login reply = new STC_Login { encrypt = string.Empty };
			Role role = null;
			if (login.version < MinimumVersion)
				reply.type = 3;
			else if (login.mode == 1)
			{
				// Reconnect with the uid and ticket of the last login; a stale ticket is sent back to login.
				store.Roles.TryGetValue(login.uid, out role);
				if (role != null && role.Ticket == login.ticket)
					reply.type = 7;
				else
				{
					role = null;
					reply.type = 8;
				}
			}
			else if (login.channel == "official")
			{
				Account account;
				if (store.Accounts.TryGetValue(login.channel_uid ?? string.Empty, out account) && account.Password == login.password)
					role = account.Role;
				reply.type = (byte)(role == null ? 0 : 1);
			}
			else if (string.IsNullOrEmpty(login.channel_uid))
				reply.type = 0;
			else
			{
				role = store.VisitorRole(login.channel + ":" + login.channel_uid);
				reply.type = 1;
			}

			if (role != null)
			{
				// One connection per role: an earlier one is told it was logged out elsewhere.
				if (role.Session != null && role.Session != session)
				{
					role.Session.Send(2, 2, new STC_Login { uid = role.Uid, type = 8, encrypt = string.Empty });
					role.Session.Role = null;
				}
				if (reply.type == 1)
				{
					role.Ticket = (uint)store.Random.Next(1, int.MaxValue);
					role.CurrentGirl = 0;
				}
				role.Session = session;
				session.Role = role;
				reply.uid = role.Uid;
				reply.ticket = role.Ticket;
				reply.encrypt = role.Encrypt;
			}
			session.Send(2, 2, reply);
		}

		public static Packet GirlList(Role role)
		{
			return new Packet()
				.Messages(role.Girls)
				.I8((sbyte)(role.Data.Name.Length > 0 ? 1 : 0))
				.U8(role.Newbie);
		}

		public static Packet PlayerInfo(Role role)
		{
			RoleData data = role.Data;
			RoleBinaryData binary = data.BinaryData;
			return new Packet()
				.U32(data.Uid).Str(data.Name).U32(data.Gold).U32(data.Gem)
				.List(data.Shop_List, (p, item) => p.U8(item))
				.List(data.Collect_List, (p, collect) => p
					.Messages(collect.hy).Messages(collect.yy).Messages(collect.xz)
					.Messages(collect.zp).Messages(collect.zc).Messages(collect.zl))
				// RoleBinaryData, inline
				.Messages(binary.Work_List)
				.U8(binary.Work_Count).Msg(binary.StudyData).U8(role.StudyType)
				.I16(binary.wh_value).I16(binary.ys_value).I16(binary.tn_value).I16(binary.rz_value)
				.U8(binary.hc_count).U8(binary.ds_count).U8(binary.zf_count).U8(binary.wg_count).U8(binary.yh_count)
				.U8(binary.SigninCount).U8(binary.SigninActivity)
				.Messages(binary.Bag_List)
				.U32(binary.Money).U8(binary.Head)
				.U16(0)
				.U8(binary.gift_count)
				.I16(binary.hc_add).I16(binary.ds_add).I16(binary.zf_add).I16(binary.wg_add).I16(binary.yh_add)
				.U8(binary.vip6_gift).U8(binary.vip7_gift).U8(binary.Girl_DatePlace).U8(binary.Girl_DatePath)
				.U8(binary.hylg_count).U8(binary.hylg_add).U8(binary.yy_count).U8(binary.yy_add)
				.U8(binary.dl_count).U8(binary.dl_add)
				// end of RoleBinaryData
				.U8(data.Update_Gift).U16(data.StudyCount);
		}

		public static Packet GirlData(GirlBinaryData girl)
		{
			return new Packet()
				.U16(girl.GirlId).I16(girl.Girl_Feeling).I8(girl.Girl_Progress).Str(girl.Girl_Path)
				.Messages(girl.Girl1_wxlist)
				.Messages(girl.Girl_pylist)
				.List(girl.PassTime, (p, time) => p.U32(time))
				.Msg(girl.TaskData);
		}
	}
}
