/// <summary>
/// Top-level message ids 1 to 13; each has its own Network_ subcommand enum.
/// </summary>
public enum Network_Cmd
{
	Check = 1,
	Login = 2,
	Main = 3,
	Wei = 4,
	Friend = 5,
	Date = 6,
	Work = 7,
	Study = 8,
	Task = 9,
	Bag = 10,
	Shop = 11,
	Signin = 12,
	Mail = 13,
}
