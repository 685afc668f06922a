// Stand-in for the game's servers: the program. Usage: GameServer [tcpPort [httpPort]] (default 6677 and 80);
// the settings SERVER_GUIDE_STEP (210 is past the tutorial) and SERVER_DAY (every girl's day) set where a new role starts.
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
			byte value;
			if (byte.TryParse(Environment.GetEnvironmentVariable("SERVER_GUIDE_STEP"), out value))
				server.Store.StartingGuideStep = value;
			if (byte.TryParse(Environment.GetEnvironmentVariable("SERVER_DAY"), out value))
				server.Store.StartingDay = value;
			Console.Error.WriteLine("server: game server on 127.0.0.1:{0}, web hosts on 127.0.0.1:{1}", tcpPort, httpPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
