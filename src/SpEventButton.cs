/*
 * Shows a spinning special-event button when the current girl's calendar has an entry for her
 * current day. A click downloads a voice clip and then sends a calendar request. CatchDay reads
 * the calendar table, stores the place in str_place and may start a one-time guide, and the click
 * path uses str_place to name the download. bHasCreateSpG, set by CreateGuide, is read by other
 * buttons through Instance to refuse clicks while that guide runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using UnityEngine.EventSystems;
using ProtocolBuffer;
using ProtoDate;

public class SpEventButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {
    public GameObject ShowObj;
    public Animation _animation;
    public Image _backImg;
    public bool bHasCreateSpG;

    /// <summary>
    /// Set on the first accepted click. Nothing in this class clears it, so later clicks are
    /// ignored until other code does.
    /// </summary>
    public bool isSend = false;

    float f_timer = 0;
    string str_place;

    static SpEventButton _instance;
    // Use this for initialization
    void Start () {
        _instance = this;

        CatchDay();
    }
	
	// Update is called once per frame
	void Update () {
        RotateBack();
    }

    public void CatchDay()
    {
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Activity == 0)
        {
            // The table name is built from the girl order, and the day is appended as text. For
            // byGirlOrder 2 and Day 15 the query is "select day,place from calendar1003 where day
            // =15".
            SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery("select day,place from calendar" + (1001 + Commons.Instance.byGirlOrder).ToString() + " where day =" + GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day);
            if (reader.Read())
            {
                str_place = (string)reader.GetString(reader.GetOrdinal("place"));

                ShowObj.gameObject.SetActive(true);
                CreateGuide();
            }
            else
            {
                ShowObj.gameObject.SetActive(false);
            }
        }
        else
        {
            ShowObj.gameObject.SetActive(false);
        }
    }

    public void Click()
    {
    }

    public void OnPointerDown(PointerEventData dataData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData dataData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData dataData)
    {
        if (isSend)
            return;
        if (Commons.Instance.PayGuilde != null)
            return;
        isSend = true;
        StartCoroutine(CheckVoice());
    }

    IEnumerator CheckVoice()
    {
        // The download key joins the table number and the place with an underscore; for girl order
        // 0 it is "1001_" followed by the place.
        string temp = (1001 + Commons.Instance.byGirlOrder) + "_" + str_place;

        // The server request and the guide step both run in the download callback, so they wait
        // for the voice clip. The coroutine itself finishes after a single yield.
        MonoSingletion<DownLoadManager>.Instance.DownLoad(temp, DownLoadTypeEm.Voice, true, (o) =>
        {
            CTS_Calendar calendarCTS = new CTS_Calendar();
            ManagerScript.Instance.m_ClientNetwork.Send(calendarCTS, (byte)Network_Cmd.Date, (byte)Network_Date.CTS_Calendar, false);

            // The guide is advanced only when it is on block 1.
            if (Commons.Instance.GuideCanvasScript != null && Commons.Instance.GuideCanvasScript.byWitchBlock == 1)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }

        }
        , null
        );

        yield return null;
    }

    public void CreateGuide()
    {
        // Runs only when girl 0 is on day 15, the "SPGuide" key is absent, the guide step is at
        // least 210 and the current girl order is 0.
        if (GameMain.m_GirlInfo[0].Day == 15 && !PlayerPrefs.HasKey("SPGuide"))
        {
            if (Commons.Instance.byGuideStep < 210 || Commons.Instance.byGirlOrder > 0)
                return;
            bHasCreateSpG = true;
            Commons.Instance.CreateGuide();
            Commons.Instance.GuideCanvasScript.SpecialEvent0();
        }
    }

    void RotateBack()
    {
        // Adds 2 degrees per frame, so the speed follows the frame rate: about 120 degrees per
        // second at 60 frames per second.
        _backImg.transform.localEulerAngles += new Vector3(0, 0, 2);
        // Wraps z back below 360 once it reaches or passes it.
        if (_backImg.transform.localEulerAngles.z >= 360)
            _backImg.transform.localEulerAngles = new Vector3(0, 0, _backImg.transform.localEulerAngles.z - 360);
    }

    public static SpEventButton Instance
    {
        get
        {
            return _instance;
        }
    }
}
