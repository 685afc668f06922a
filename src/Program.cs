// The start: loads the first scene (src/Resources/views.txt) and hands over to the engine stand-in's player loop.
public static class Program
{
	public static void Main(string[] args)
	{
		UnityEngine.Player.Run(args);
	}
}
