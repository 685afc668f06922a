using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Builds one card per row of the work table under MissionParent and relays state changes to every
/// card. Cards are built in id order, since List_WMS[num - 1] is looked up by work number.
/// </summary>
public class WorkMissions : MonoBehaviour
{
    public Transform MissionParent;

    [HideInInspector]
    public List<WorkMission> List_WMS = new List<WorkMission>();

    /// <summary>
    /// Set while one job is started and not yet paid; the other cards then show the grey start button.
    /// </summary>
    public bool bHasWork;
    /// <summary>
    /// Set while a card's countdown runs.
    /// </summary>
    public bool bIsDeadTime;
    /// <summary>
    /// Set while an instant finish or an ad is pending; the return button waits for it.
    /// </summary>
    public bool bIsImi;
    /// <summary>
    /// Gems of the last instant-finish offer, kept for the purchase report.
    /// </summary>
    public int iImmAddMissPay;

    void Start()
    {
        StartCoroutine(CreateMission());
    }

    public IEnumerator CreateMission()
    {
        // The panel jumps out only after every card has been created.
        yield return StartCoroutine(IECreateMission());
        WorkPanel.Instance.JumpOut();
    }

    public IEnumerator IECreateMission()
    {
        List<WorkMissionReader> tempWR = new List<WorkMissionReader>();
        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select id,name,pic,time,reward,zjf,type1,value1,type2,value2 from work order by id");
        while (reader.Read())
        {
            WorkMissionReader temp = new WorkMissionReader();
            temp.byId = reader.GetByte(reader.GetOrdinal("id"));
            temp.strName = reader.GetString(reader.GetOrdinal("name"));
            temp.strPic = reader.GetString(reader.GetOrdinal("pic"));
            temp.iTime = reader.GetInt32(reader.GetOrdinal("time"));
            temp.iReward = reader.GetInt32(reader.GetOrdinal("reward"));
            temp.iZJ = reader.GetInt32(reader.GetOrdinal("zjf"));
            temp.byType1 = reader.GetByte(reader.GetOrdinal("type1"));
            temp.iValue1 = reader.GetInt32(reader.GetOrdinal("value1"));
            temp.byType2 = reader.GetByte(reader.GetOrdinal("type2"));
            temp.iValue2 = reader.GetInt32(reader.GetOrdinal("value2"));
            tempWR.Add(temp);
        }

        // Read before the cards, whose WorkState shows the grey start button while a job runs.
        bHasWork = HasStartedWork();

        for (int i = 0; i < tempWR.Count; i++)
        {
            GameObject clone = Instantiate(Resources.Load("Work/WorkMission")) as GameObject;
            yield return clone;
            clone.transform.SetParent(MissionParent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;

            List_WMS.Add(clone.GetComponent<WorkMission>());
            StartCoroutine(List_WMS[List_WMS.Count - 1].InitValue(tempWR[i].byId, tempWR[i].strName, tempWR[i].strPic, tempWR[i].iTime,
                tempWR[i].iReward, tempWR[i].iZJ, tempWR[i].byType1, tempWR[i].iValue1, tempWR[i].byType2, tempWR[i].iValue2));
        }
    }

    /// <summary>
    /// A job with a start time other than 0 is running or waits for its pay.
    /// </summary>
    bool HasStartedWork()
    {
        for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
        {
            if (GameMain.m_RoleData.BinaryData.Work_List[i].starttime != 0)
                return true;
        }
        return false;
    }

    public void WorkState()
    {
        bHasWork = HasStartedWork();
        for (int i = 0; i < List_WMS.Count; i++)
        {
            List_WMS[i].WorkState();
        }
    }

    public void CancelWorking()
    {
        for (int i = 0; i < List_WMS.Count; i++)
        {
            List_WMS[i].CancelWorking();
        }
    }
}
