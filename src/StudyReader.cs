/*
 * Holds one study row's id, name and picture, read by StudyMissions.
 */
using UnityEngine;

public class StudyReader{
    public byte byId;
    public string strName;
    public string strPic;
}
