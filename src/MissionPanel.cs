/*
 * Controls the task panel: it publishes itself as a static instance, forwards left mouse presses
 * and releases to DragClick each frame, plays the jump animations and shows a tip with a task's
 * unlock day read from the task table. JumpOut registers the panel as MainBtnsCtr's return target,
 * and Return goes through MissionReturn.Click.
 */
using DG.Tweening;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public class MissionPanel : MonoBehaviour, InterFReturn
{
    public Missions MissionsScript;

    public DragClick DragClickScript;
    public Animation _animation;

    public MissionReturn MissionReturnScript;

    private static MissionPanel _instance;

    #region 购买额外任务次数
    /// <summary>
    /// 购买额外任务次数界面
    /// </summary>
    public MissionBuyStart MissionBuyStartScript;
    #endregion

    // Use this for initialization
    void Start()
    {
        // Instance returns null until this Start has run.
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DragClickScript.PressRay();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            DragClickScript.UnPressRay();
        }
    }
    public static byte WitchPhone = 0;
    /// <summary>
    /// Set to 1 by MissionReturn.Click and 0 by YHClick; MissionReturnEvent.Click reads it to
    /// return either to the main UI (1) or to the phone (any other value).
    /// </summary>
    public byte byWitchReturn = 0;

    #region 跳出和跳入
    public void JumpOut()
    {
        MainBtnsCtr.Instance.ITReturn = this;
        GameMain.Instance.ShowPlayerInfo();
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }
    #endregion

    #region 退出
    public void Return()
    {
        _missionReturn.Click();
    }
    #endregion


    public MissionReturn _missionReturn;
    /// <summary>
    /// 任务解锁提示面板
    /// </summary>
    public MemoryTipPanel MTPScript;
    public void ShowTip(byte order)
    {
        // The column is dayN with N equal to byGirlOrder plus one, e.g. order 0 reads day1.
        SqliteDataReader _sqliteDataReader = SqLiteConnector.Instance.ExecuteQuery("select day" + (Commons.Instance.byGirlOrder + 1) + " from task where id=" + order);
        if (_sqliteDataReader.Read())
        {
            int day = _sqliteDataReader.GetInt32(_sqliteDataReader.GetOrdinal("day" + (Commons.Instance.byGirlOrder + 1)));
            MTPScript.SetContent("该任务会在第" + day + "天解锁。");
        } 

        // The tip opens even when no row matches, keeping whatever text it had before.
        MTPScript.gameObject.SetActive(true);
    }
    /// <summary>
    /// 任务解锁提示面板
    /// </summary>
    public void HideTip()
    {
        MTPScript.gameObject.SetActive(false);
    }

    public static MissionPanel Instance
    {
        get { return _instance; }
    }
}
