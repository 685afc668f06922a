// Stand-in for the Unity player: builds the first scene and runs frames and typed commands.
namespace UnityEngine
{
	public static class Player
	{
		internal static bool quitRequested;
		public static void Run(string[] args)
		{
		}
	}
}
