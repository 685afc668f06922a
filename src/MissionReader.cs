/*
 * Plain record for one row of the task table, filled by Missions.IECreateMission.
 */
using UnityEngine;

/// <summary>
/// 任务表
/// </summary>
public class MissionReader
{
    public byte byId;
    public string strName;
    public string strPic;
    public int iTime;
    public byte byNum;
    public int iHeart;
    public byte byUnLock;
}
