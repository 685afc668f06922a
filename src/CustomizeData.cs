/// <summary>
/// Plain records for one customizable outfit with its votes and one player's ranking row.
/// </summary>
public class CustomizeData
{
	public int custom_id;
	public string clothes_name;
	public string clothes_image_name;
	public int votes;
}

public class CustomizeRankIngVo
{
	public int user_id;
	public string nickname;
	public int votes;
	public int image;
}
