// Stand-in for the Unity player: builds the first scene and runs frames and typed commands.
namespace UnityEngine
{
	public static class Player
	{
		public static void Run(string[] args)
		{
		}
	}
}
