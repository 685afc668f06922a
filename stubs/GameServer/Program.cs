// Stand-in for the game's servers: the program. Usage: GameServer [tcpPort [httpPort]] (default 6677 and 80);
// settings for new roles from the environment (below).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int tcpPort = args.Length > 0 ? int.Parse(args[0]) : 6677;
			int httpPort = args.Length > 1 ? int.Parse(args[1]) : 80;
			Server server = Server.Start(tcpPort, httpPort);
			// Settings for new roles: GAMESERVER_GUIDE_STEP (210 skips the tutorial), GAMESERVER_DAY (the first girl's day),
			// GAMESERVER_GOLD and GAMESERVER_GEM (what it starts with).
			server.Store.StartingGuideStep = byte.Parse(Environment.GetEnvironmentVariable("GAMESERVER_GUIDE_STEP") ?? "0");
			server.Store.StartingDay = byte.Parse(Environment.GetEnvironmentVariable("GAMESERVER_DAY") ?? "0");
			string gold = Environment.GetEnvironmentVariable("GAMESERVER_GOLD"), gem = Environment.GetEnvironmentVariable("GAMESERVER_GEM");
			server.Store.StartingGold = gold == null ? null : uint.Parse(gold);
			server.Store.StartingGem = gem == null ? null : uint.Parse(gem);
			// GAMESERVER_UPDATE_GIFT=1: an update gift is on offer (each new role holds it until claimed).
			server.Store.StartingUpdateGift = byte.Parse(Environment.GetEnvironmentVariable("GAMESERVER_UPDATE_GIFT") ?? "0");
			Console.Error.WriteLine("server: game server on 127.0.0.1:{0}, web hosts on 127.0.0.1:{1}", tcpPort, httpPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
