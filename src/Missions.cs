/*
 * Builds and manages the list of task entries. On Start it reads every task row from the SQLite
 * task table, turns each VipTime row into a LevelValue, instantiates one Mission prefab per task
 * under MissionParent, then plays the panel's JumpOut. The fan-out methods forward SetValue,
 * WorkState, CancelMissioning and NormalBtn to every created Mission, and VipRefresh tears the
 * list down and rebuilds it. bIsImi, bVideoClick and bIsDeadTime are shared flags read and set by
 * the button scripts.
 */
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// One VipTime row: iMoney plus one byte per task code, each cast from int.
/// </summary>
public class LevelValue
{
    public int iMoney;
    public byte byHC;
    public byte byDS;
    public byte byZF;
    public byte byWG;
    public byte byYH;
    public byte byHYLG;
    public byte byYY;
    public byte byDL;
}
public class Missions : MonoBehaviour
{
    public Transform MissionParent;

    /// <summary>
    /// 任务列表管理
    /// </summary>
    [HideInInspector]
    public List<Mission> List_MI = new List<Mission>();

    /// <summary>
    /// Filled on every IECreateMission, so VipRefresh must clear it first to avoid duplicate rows.
    /// </summary>
    public List<LevelValue> List_LV = new List<LevelValue>();





    // Use this for initialization
    void Start()
    {
        StartCoroutine(CreateMission());
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 打工状态 变化次数
    /// </summary>
    public bool bIsImi=false;
    /// <summary>
    /// Like bIsImi, blocks MissionReturn.Click while set.
    /// </summary>
    public bool bVideoClick = false;

    /// <summary>
    /// MissionSWBtn reads this to decide whether a click on the running task shortens it.
    /// </summary>
    public bool bIsDeadTime=false;

    public void VipRefresh()
    {
        // List_LV and List_MI are cleared and the old job objects removed before the rebuild.
        for (int i = 0; i < List_MI.Count; i++)
        {
            // Unity's null check also skips entries already destroyed.
            if (List_MI[i] != null)
            {
                Destroy(List_MI[i].gameObject);
            }
        }
        List_MI.Clear();
        List_LV.Clear();
        // Unlike Start, the rebuild does not play JumpOut when done.
        StartCoroutine(IECreateMission());
    }

    /// <summary>
    /// 创建任务列表
    /// </summary>
    public IEnumerator CreateMission()
    {
        // JumpOut waits until every task object has been created, including the per-frame waits.
        yield return StartCoroutine(IECreateMission());
        MissionPanel.Instance.JumpOut();
    }


    public IEnumerator IECreateMission()
    {
        List<MissionReader> tempMR = new List<MissionReader>();

        // Rows arrive in id order, with the unlock day from column dayN, N being byGirlOrder plus
        // one.
        SqliteDataReader _sqliteDataReader = SqLiteConnector.Instance.ExecuteQuery("select id,name,time,heart,pic,day" + (Commons.Instance.byGirlOrder + 1) + " from task order by id");
        while (_sqliteDataReader.Read())
        {
            MissionReader mr = new MissionReader();
            mr.byId = _sqliteDataReader.GetByte(_sqliteDataReader.GetOrdinal("id"));
            mr.strName = _sqliteDataReader.GetString(_sqliteDataReader.GetOrdinal("name"));
            mr.strPic = _sqliteDataReader.GetString(_sqliteDataReader.GetOrdinal("pic"));
            mr.iTime = _sqliteDataReader.GetInt32(_sqliteDataReader.GetOrdinal("time"));
            mr.byNum = 0;
            mr.iHeart = _sqliteDataReader.GetInt32(_sqliteDataReader.GetOrdinal("heart"));
            mr.byUnLock = _sqliteDataReader.GetByte(_sqliteDataReader.GetOrdinal("day" + (Commons.Instance.byGirlOrder + 1)));
            tempMR.Add(mr);
        }

        for (int i = 0; i < Commons.Instance.VipTime.Count; i++)
        {
            LevelValue lv = new LevelValue();

            lv.iMoney = (int)Commons.Instance.VipTime[i]["money"];
            lv.byHC = (byte)((int)Commons.Instance.VipTime[i]["hc"]);
            lv.byDS = (byte)((int)Commons.Instance.VipTime[i]["ds"]);
            lv.byZF = (byte)((int)Commons.Instance.VipTime[i]["zf"]);
            lv.byWG = (byte)((int)Commons.Instance.VipTime[i]["wg"]);
            lv.byYH = (byte)((int)Commons.Instance.VipTime[i]["yh"]);
            lv.byHYLG = (byte)((int)Commons.Instance.VipTime[i]["hylg"]);
            lv.byYY = (byte)((int)Commons.Instance.VipTime[i]["yy"]);
            lv.byDL = (byte)((int)Commons.Instance.VipTime[i]["dl"]);

            List_LV.Add(lv);
        }

        //创建非银湖七行星的任务
        for (int i = 0; i < tempMR.Count; i++)
        {
            // Index 7 is skipped here and created last, so it becomes the final child and List_MI
            // entry; the code needs at least eight rows for tempMR[7].
            if (i != 7)
            {
                GameObject clone = Instantiate(Resources.Load("Mission/Mission")) as GameObject;

                // Yielding a plain object waits one frame, so one prefab appears per frame.
                yield return clone;

                clone.transform.SetParent(MissionParent);
                clone.transform.localScale = Vector3.one;
                clone.transform.localPosition = Vector3.zero;

                List_MI.Add(clone.GetComponent<Mission>());

                // InitValue runs as its own coroutine, so creation continues without waiting for
                // it.
                StartCoroutine(List_MI[List_MI.Count - 1].InitValue(tempMR[i].byId, tempMR[i].strName, tempMR[i].strPic, tempMR[i].iTime, tempMR[i].iHeart, tempMR[i].byUnLock));
            }
        }
        //创建银湖七行星的任务
        GameObject clone1 = Instantiate(Resources.Load("Mission/Mission")) as GameObject;

        yield return clone1;

        clone1.transform.SetParent(MissionParent);
        clone1.transform.localScale = Vector3.one;
        clone1.transform.localPosition = Vector3.zero;

        List_MI.Add(clone1.GetComponent<Mission>());

        StartCoroutine(List_MI[List_MI.Count - 1].InitValue(tempMR[7].byId, tempMR[7].strName, tempMR[7].strPic, tempMR[7].iTime, tempMR[7].iHeart, tempMR[7].byUnLock));

    }

    public void SetValue()
    {
        for (int i = 0; i < List_MI.Count; i++)
        {
            List_MI[i].SetValue();
        }
    }

    public void WorkState()
    {
        for (int i = 0; i < List_MI.Count; i++)
        {
            List_MI[i].WorkState();
        }
    }

    public void CancelWorking()
    {
        for (int i = 0; i < List_MI.Count; i++)
        {
            List_MI[i].CancelMissioning();
        }
    }

    public void NormalBtn()
    {
        for (int i = 0; i < List_MI.Count; i++)
        {
            List_MI[i].NormalBtn();
        }
    }

    /// <summary>
    /// Price of the most recently opened extra-start offer, set by MissionBuyStart.SetPrice and
    /// logged by MissionBuyStartBtn.
    /// </summary>
    public static int iImmAddMissPay = 0;
}
