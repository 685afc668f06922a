// Stand-in for the game's servers: the main-screen requests (3,x): guide progress, day change, head,
// downloads, the update gift.
using System;
using ProtoMain;

namespace GameServer
{
	public static partial class Handlers
	{
		private static void MainRequest(Session session, Role role, Store store, byte sub, byte[] body)
		{
			switch (sub)
			{
				case 16:
					byte step = Read<CTS_SaveNewbie>(body).value;
					role.Newbie = step;
					session.Send(3, 17, new STC_SaveNewbie { value = step });
					break;
				default:
					Console.Error.WriteLine("server: no handler for (3,{0})", sub);
					break;
			}
		}

		private static void AreaRequest(Session session, Role role, Store store, byte main, byte sub, byte[] body)
		{
			Console.Error.WriteLine("server: no handler for ({0},{1})", main, sub);
		}
	}
}
