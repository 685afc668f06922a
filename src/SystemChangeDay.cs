/*
 * Shows a day-change screen for the current girl and then plays that day's story movie.
 * PlayChangeDay reads the next day's row from a per-girl movie table and fills the chapter, title
 * and site texts. It also stores the movie JSON and choice options in fields, then starts
 * PlayChangeMovie. That coroutine shows the screen at once if the video is already local.
 * Otherwise it asks the server for a download path and waits for a download-success event.
 * PlayDayMovie reuses the stored fields, so PlayChangeDay must have run before it.
 */
using System;
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using ProtoMain;
using DG.Tweening;
using Utility;
using LitJson;
using System.Collections;

public class SystemChangeDay : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so Instance stays null until this component's Start has run.
	/// </summary>
	private static SystemChangeDay s_Instance = null;
	public static SystemChangeDay Instance
	{ 
		get{ return s_Instance; }
	}

	public UnityEngine.GameObject ChangeDayObj;
	public UnityEngine.UI.GridLayoutGroup LayoutGroup;
	public UnityEngine.UI.Text Title;
	public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Text Site;
    /// <summary>
    /// JSON array whose first element is the movie file name; written by PlayChangeDay and read by
    /// both coroutines.
    /// </summary>
    private string moviejson;
    /// <summary>
    /// A value of 1 means the day's movie offers a choice and the yes/no fields below were loaded
    /// for it.
    /// </summary>
    private byte choose;

    
    /// <summary>
    /// LayoutGroup spacing for chapter strings of 3, 4 or 5 characters; any other length keeps
    /// whatever spacing was set before.
    /// </summary>
    private Vector2 FontCount6 = new Vector2(24, 0);
    private Vector2 FontCount8 = new Vector2(42, 0);
    private Vector2 FontCount10 = new Vector2(60, 0);

    /// <summary>
    /// Refreshed only when choose is 1, so on other days these keep the values of an earlier day.
    /// </summary>
    private string yes = string.Empty;
    private string yes_char = string.Empty;

    private string no = string.Empty;
    private string no_char = string.Empty;


    private void Start()
	{
		s_Instance = this;
	}


    public System.Collections.IEnumerator PlayChangeMovie()
    {
        JsonData movie = JsonMapper.ToObject(moviejson);
        string m_movename = (string)movie[0];

        // PlayChangeDay clears MainLock just before starting this coroutine, but this line runs
        // before the first yield, so the lock ends up set.
        GameMain.Instance.MainLock = true;
        if (MonoSingletion<DownLoadManager>.Instance.CheckLocalResExist(m_movename, DownLoadTypeEm.Video))
        {
            GameMain.Instance.HideUI();
            ChangeDayObj.SetActive(true);
        }
        else
        {

            CTS_DownLoadPath m_DownloadInfo = new CTS_DownLoadPath();
            // Only the first two underscore-separated parts are requested, e.g. "a_b_c" becomes
            // "a_b"; a name with no underscore leaves m_Nemestr[1] out of range.
            string[] m_Nemestr = m_movename.Split('_');
            m_DownloadInfo.type = 1;
            m_DownloadInfo.name = string.Format("{0}_{1}", m_Nemestr[0], m_Nemestr[1]);
            ManagerScript.Instance.m_ClientNetwork.Send(m_DownloadInfo, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath);

            EventManager.OnEventCallBack callBack = null;
            // The match is a substring test, so a success event carrying the shortened name still
            // counts; the listener removes itself before showing the screen, so it acts once.
            callBack = (object[] obj) =>
            {
                if (m_movename.IndexOf(obj[0].ToString()) != -1)
                {
                    Singleton<EventManager>.Instance.RemoveEventListener(EventID.DownloadSuccess, callBack);
                    GameMain.Instance.HideUI();
                    ChangeDayObj.SetActive(true);
                }
            };
            Singleton<EventManager>.Instance.AddEventListener(EventID.DownloadSuccess, callBack);
            EventManager.OnEventCallBack callFaileBack = null;
            // A failure only clears the download flag and unregisters this handler; the success
            // listener stays registered.
            callFaileBack = (object[] obj) =>
            {
                Commons.bIsDownLoad = false;
                Singleton<EventManager>.Instance.RemoveEventListener(EventID.DownloadFaile, callFaileBack);
            };
            Singleton<EventManager>.Instance.AddEventListener(EventID.DownloadFaile, callFaileBack); 
        }
        // All work happens before this single yield; the screen may appear later, from the event
        // callback.
        yield return null;
    }

    public void PlayChangeDay()
    {
        // Girl ids start at 1001, so id 1001 is index 0; for example, girl 1002 on stored day 2
        // reads row id 3 of table movie1002.
        int day = GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day + 1;

        string sql = string.Format("select * from movie{0} where id ={1}", GameMain.m_GirlBinaryData.GirlId, day);

        SqliteDataReader reader = SqLiteConnector.Instance.ExecuteQuery(sql);

        // The result of Read is not checked; the Get calls below assume the row exists.
        reader.Read();
        string chapter = reader.GetString(reader.GetOrdinal("chapter"));
        string title = reader.GetString(reader.GetOrdinal("title"));
        string site = reader.GetString(reader.GetOrdinal("site"));
        moviejson = reader.GetString(reader.GetOrdinal("movie"));
        choose = reader.GetByte(reader.GetOrdinal("choose"));

        if (choose == 1)
        {
            yes = reader.GetString(reader.GetOrdinal("yes"));
            yes_char = reader.GetString(reader.GetOrdinal("yes_char"));
            no = reader.GetString(reader.GetOrdinal("no"));
            no_char = reader.GetString(reader.GetOrdinal("no_char"));
        }

        Title.text = chapter;
        int m_FontCount = chapter.Length;

        if (m_FontCount == 3)
        {
            LayoutGroup.spacing = FontCount6;
        }
        else if (m_FontCount == 4)
        {
            LayoutGroup.spacing = FontCount8;
        }
        else if (m_FontCount == 5)
        {
            LayoutGroup.spacing = FontCount10;
        }

        Name.text = title;
        Site.text = site;
        GameMain.Instance.MainLock = false;

        StartCoroutine("PlayChangeMovie");
    }

    //播放剧情电影
    public System.Collections.IEnumerator PlayDayMovie()
    {

        JsonData movie = JsonMapper.ToObject(moviejson);
        string moviename = (string)movie[0];


        bool bChoose = false;
        // With a choice, Play receives the four option texts and no change-day request is sent
        // from here; without one, the request follows once the movie finishes.
        if (choose == 1)
        {
            bChoose = true;
        }
        if (bChoose)
        {
            yield return StartCoroutine(ManagerScript.Instance.m_PlayMovie.Play(moviename,yes, yes_char, no, no_char, bChoose));
        }
        else
        {
            yield return StartCoroutine(ManagerScript.Instance.m_PlayMovie.Play(moviename, bChoose,false,true));

            //请求换日请求
            CTS_ChangeDay buffer = new CTS_ChangeDay();
            // A select value of 0 is sent for days without a choice.
            buffer.select = 0;
            ManagerScript.Instance.m_ClientNetwork.Send(buffer, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_ChangeDay);
            TalkingDataCtr.Instance.DayCompleted(Commons.Instance.byGirlOrder, (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day).ToString());
            if (Commons.Instance.byGuideStep < 210)
            {
                Commons.Instance.GuideCanvasScript.JugmentSaveStep();
            }

            // Moves a girl still at day 0 up to day 1 locally after the request is sent.
            if (GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day == 0)
                GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day = 1;
        }
    }

}
