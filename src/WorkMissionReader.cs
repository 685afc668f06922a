/// <summary>
/// Plain data record for one work mission, with no logic of its own.
/// </summary>
public class WorkMissionReader 
{
	public byte byId;
	public string strName,strPic;
	public int iTime, iReward, iZJ;

	public byte byType1;
	public int iValue1;

	public byte byType2;
	public int iValue2;
}
