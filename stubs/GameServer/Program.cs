// Stand-in for the game's servers: TCP game server and HTTP hosts on loopback.
namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
		}
	}
}
