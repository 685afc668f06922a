/*
 * On Start, reads every row of the study table, creates one StudyMission prefab instance per row
 * under MissionParent, initializes it from that row and collects it in List_SM. Only after the
 * whole list is built does the panel's JumpOut run. WorkState, CancelWorking and NormalBtn forward
 * the same call to every mission collected so far. The prefab is loaded from Resources once and
 * cached in Pre.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
public class StudyMissions : MonoBehaviour {
    public Transform MissionParent;
    [HideInInspector]
    public List<StudyMission> List_SM = new List<StudyMission>();
    private GameObject Pre;
    /// <summary>
    /// 即请加成
    /// </summary>
    public bool bIsImi;
    public bool  bIsDeadTime;
    /// <summary>
    /// 即请学宫下单价
    /// </summary>
    public int iImmAddMissPay;

    void Start()
    {
        StartCoroutine(CreateMission());
    }

	void Update () {
	
	}

    public IEnumerator CreateMission()
    {
         // Waiting on the inner coroutine means JumpOut runs only after every mission has been
         // created and initialized.
         yield return StartCoroutine(IECreateMission());
         StudyPanel.Instance.JumpOut();
    }

    public IEnumerator IECreateMission()
    {
        List<StudyReader> tempSR = new List<StudyReader>();
        // All rows are read into tempSR before any object is created.
        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select id,name,pic from study");
        while (reader.Read())
        {
            StudyReader temp = new StudyReader();
            temp.byId = reader.GetByte(reader.GetOrdinal("id"));
            temp.strName = reader.GetString(reader.GetOrdinal("name"));
            temp.strPic = reader.GetString(reader.GetOrdinal("pic"));
            tempSR.Add(temp);
        }

        // The prefab is loaded only on the first run; later runs reuse the cached one.
        if (Pre == null)
        {
            Pre = Resources.Load("Study/StudyMission") as GameObject;
        }
        for (int i = 0; i < tempSR.Count; i++ )
        {
            GameObject Free = GameObject.Instantiate(Pre) as GameObject;
            // This pauses the coroutine after each instance, so missions appear one per frame.
            yield return Free;
            // Assigning parent keeps the world transform, so local scale and position are reset
            // right after.
            Free.transform.parent = MissionParent;
            Free.transform.localScale = Vector3.one;
            Free.transform.localPosition = Vector3.zero;
            List_SM.Add(Free.GetComponent<StudyMission>());
            // This initializes the entry just added, using row i, so list order matches query
            // order.
            List_SM[List_SM.Count - 1].InitValue(tempSR[i].byId, tempSR[i].strName, tempSR[i].strPic);
        } 
    }

    /// <summary>
    /// 执行学业的工作状态
    /// </summary>
    public void WorkState()
    {
        // This only reaches missions created so far; while creation is still running, the list can
        // be partial.
        for (int i = 0; i < List_SM.Count; i++ )
        {
            List_SM[i].WorkState();
        }
    }

    /// <summary>
    /// 取消工作状态
    /// </summary>
    public void CancelWorking()
    {
        for (int i = 0; i < List_SM.Count; i++)
        {
            List_SM[i].CancelStuding();
        }
    }

    /// <summary>
    /// 恢复默认状态
    /// </summary>
    public void NormalBtn()
    {
        for (int i = 0; i < List_SM.Count; i++)
        {
            List_SM[i].NormalBtn();
        }
    }
}
