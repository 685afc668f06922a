/*
 * Holds the main scene's shared state in static fields (girl list, player data, current girl
 * state, affection) and exposes the scene object through Instance, which is set in Awake. The main
 * UI's mode is an Animator state plus MainLock: ShowUI and ShowGameMain set it true, while HideUI,
 * ShowPlayerInfo and ShowGirlInfo set it false, and other scripts check it before reacting.
 * CreateUI waits for MainLock, then loads the canvas at once or, on day 0, after the day-change
 * movie ends; loading the canvas also requests the next day's movie. DestroyGameMain and
 * ToGirlsChoice tear the scene down, and OnDestroy clears the shared lists unless a girl change is
 * under way.
 */
using UnityEngine;
using System.Collections;
using Mono.Data.Sqlite;
using ProtocolBuffer;
using ProtoMain;
using ProtoLogin;
using LitJson;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PribeZa.UI;

public class RoleData_Ex
{
    public static int ServerTimeStamp;
}

public class GameMain : MonoBehaviour
{

    public Animator MainAnimator;

    [HideInInspector]
    public Camera m_MainCamera;

    [HideInInspector]
    public bool MainLock = false;//游戏可以点击

    [HideInInspector]
    public bool GameOver = false;



    public static string m_encrypt;//从登陆传过来的加密验证key,
    public static string m_uid;
    /// <summary>
    /// ChangeDay compares this against the day's max_exp; UpDataCurGilrFeeling writes the list
    /// entry, not this field.
    /// </summary>
    public static short Girl_Feeling;

    public RoleData_Ex m_RoleDataEx = new RoleData_Ex();
    /// <summary>
    /// Indexed by GirlId - 1001 here and by Commons.Instance.byGirlOrder in other scripts.
    /// </summary>
    public static List<ProtoLogin.GirlInfo> m_GirlInfo = new List<ProtoLogin.GirlInfo>();//姑娘的信息结构
    public static RoleData m_RoleData = new RoleData();//玩家的信息结构
    public static GirlBinaryData m_GirlBinaryData = new GirlBinaryData();//姑娘的当前状态结构
    public delegate void OnHideUI();

    public event OnHideUI HideUI_Event;

    /// <summary>
    /// Set in Awake, so Instance is null before then; a later Awake replaces it.
    /// </summary>
    private static GameMain s_Instance = null;

    public static GameMain Instance
    {
        get
        {
            return s_Instance;
        }
    }

    /// <summary>
    /// 更新当前姑娘的好感度
    /// </summary>
    /// <param name="feeling"></param>
    public static void UpDataCurGilrFeeling(short feeling)
    {
        List<ProtoLogin.GirlInfo> _tmp = GameMain.m_GirlInfo;
        // Finds the entry whose index i satisfies 1001 + i == GirlId, e.g. GirlId 1003 updates
        // index 2; an id outside the list changes nothing.
        for (int i = 0; i < _tmp.Count; i++)
        {
            if (1001 + i == GameMain.m_GirlBinaryData.GirlId)
            {
                GameMain.m_GirlInfo[i].Girl_Feeling = feeling;
                break;
            }
        }
    }

    /// <summary>
    /// 判断是否过了换日
    /// </summary>
    /// <returns></returns>
    public bool IsDay6()
    {
        // True only when the first girl's day is 6 or more and the guide is at step 210 or beyond.
        if (m_GirlInfo[0].Day > 5)
        {
            if (Commons.Instance.byGuideStep >= 210)
            {
                return true;
            }
        }
        return false;
    }
    void Awake()
    {
        s_Instance = this;
        m_MainCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// 根据当前姑娘，预下载之后的几个好感度影片
    /// </summary>
    public void Prestrain()
    {
        // Runs only on a Wi-Fi or wired connection; mobile data or no network skips the download.
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return;
        }

        // On the last available day there is no next movie.
        if (m_GirlInfo[m_GirlBinaryData.GirlId - 1001].Day == Commons.ByNowGirlDay)//姑娘为当前天数
        {
            return;
        }
        //查询下一个影片
        int next = m_GirlInfo[m_GirlBinaryData.GirlId - 1001].Day + 1;
        // Each girl has her own table, e.g. movie1001, and the row id is the next day: day 2
        // queries id 3.
        string selectMessage = string.Format("select movie from movie{0} where id ={1}", m_GirlBinaryData.GirlId, next);
        SqliteDataReader sr = SqLiteConnector.Instance.ExecuteQuery(selectMessage);
        sr.Read();
        string key = sr.GetString(sr.GetOrdinal("movie"));

        // The movie column holds a JSON array, and only its first element is used as the file
        // name.
        JsonData jd = JsonMapper.ToObject(key);
        string movie = (string)jd[0];
        //movie动画名字
        string fullName = string.Format(@"{0}" + @"/SyncFolder" + @"/Memory" + @"/Resource" + @"/Movie/" + "{1}" + ".mp4", Application.persistentDataPath, movie);
        FileInfo fi = new System.IO.FileInfo(fullName);

        if (!fi.Exists)
        {
            CTS_DownLoadPath SResource = new CTS_DownLoadPath();
            // The requested name is the first two underscore-separated parts, e.g. a_b_c becomes
            // a_b, so the movie name needs at least one underscore.
            string[] name = movie.Split('_');
            SResource.type = (byte)1;
            SResource.name = string.Format("{0}_{1}", name[0], name[1]);//影片的名字
            ManagerScript.Instance.m_ClientNetwork.Send(SResource, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath, false);
        }

    }

    /// <summary>
    /// 显示游戏主界面触摸按钮(上级)
    /// </summary>
    public void ShowUI()
    {
        // MainAnimator is null until LoadCanvas assigns it, so this and the other view switches do
        // nothing before the canvas exists.
        if (MainAnimator == null)
        {
            return;
        }
        MainAnimator.Play("Normal");
        MainLock = true;
        // HideUI stops this again with CancelInvoke on the same component.
        CtrBackGround.Instance.StartCompute();

        if (MainBtnsCtr.Instance != null)//除了玩家信息，其余三区的准备处理
        {
            MainBtnsCtr.Instance.ComTip();
            MainBtnsCtr.Instance.ShowUI();
        }
    }

    /// <summary>
    /// 关闭游戏主界面 - 角色界面状态--主界面状态
    /// </summary>
    public static void CloseMain()
    {
        if (Instance == null || MainBtnsCtr.Instance == null)
        {
            LogManager.LogError("-----------------GameMain.Instance=null----or--MainBtnsCtr.Instance=null-------");
            return;
        }

        //游戏场景可以操作，且不处于切换晚上状态
        if (Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)//如果游戏场景可以操作，且不处于切换晚上状态
        {
            Instance.HideUI();
            return;
        }
    }

    /// <summary>
    /// 打开游戏主界面 - 主界面状态
    /// </summary>
    public static void OpenMain()
    {
        if (Instance)
        {
            Instance.ShowUI();
            return;
        }
        LogManager.LogError("-----------------GameMain.Instance=null-------------");
    }
    /// <summary>
    /// 隐藏主页面按键
    /// </summary>
    public void HideUI()
    {
        if (MainAnimator == null)
        {
            return;
        }

        MainAnimator.Play("Hide");
        MainLock = false;
        CtrBackGround.Instance.CancelInvoke();
        MainBtnsCtr.Instance.HideUI();
    }

    /// <summary>
    /// 玩家信息界面
    /// </summary>
    public void ShowPlayerInfo()
    {
        if (MainAnimator == null)
        {
            return;
        }
        MainAnimator.Play("Info");
        MainLock = false;
    }

    /// <summary>
    /// 姑娘信息界面
    /// </summary>
    public void ShowGirlInfo()
    {
        if (MainAnimator == null)
        {
            return;
        }
        MainAnimator.Play("Girl");
        MainLock = false;
    }

    /// <summary>
    /// 游戏主界面创建
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreateUI()
    {
        // MainLock is set by ShowGameMain or ShowUI; until then this waits a frame at a time.
        while (!MainLock)
        {
            yield return null;
        }
        if (m_GirlInfo[m_GirlBinaryData.GirlId - 1001].Day == 0)//如果游戏开始（姑娘为初始日，并未帮助主角打开门的情况下）
        {
            //播放影片
            SystemChangeDay.Instance.PlayChangeDay();
            //注册影片播放结束事件，当影片播放完毕后，执行创建canvas界面操作
            ManagerScript.Instance.m_PlayMovie.SetFinishEvent(FinishPlayChangeDay);
        }
        else
        {
            LoadCanvas();
        }

 

    }

    void LoadCanvas()
    {

        UIResourceLoadMgr.GetUIPanel("Canvas", delegate(UnityEngine.Object obj, object[] param)
        {
            GameObject UIObj = obj as GameObject;  // 拿到实例化的GameObject Object对象

            // The canvas is parented to this camera object and rendered by its camera, and its
            // Animator becomes MainAnimator for the view switches.
            UIObj.transform.SetParent(this.transform);
            UIObj.GetComponent<Canvas>().worldCamera = m_MainCamera;
            Instance.MainAnimator = UIObj.GetComponent<Animator>();
            // The next movie is fetched once the main canvas, which holds the download page, is there.
            Prestrain();
        }, new object[0]);
    }

    void FinishPlayChangeDay()
    {
        LoadCanvas();
        // Removing the handler keeps later movies from reloading the canvas.
        ManagerScript.Instance.m_PlayMovie.DelFinishEvent(FinishPlayChangeDay);
    }

    /// <summary>
    /// 创建界面
    /// </summary>
    public void ShowGameMain()
    {
        DestroyObject(GetComponent<Animator>());
        DestroyObject(GetComponent<CanvasGroup>());//销毁gameobject对象的Animator/CanvasGroup组件
        UIResourceLoadMgr.DestroyUIPanel("GirlsCanvas(Clone)", null, new object[0]);//销毁该对象
        MainLock = true;
    }
    /// <summary>
    /// 隐藏UI  的方法
    /// </summary>
    public void DoHideUI_Event()
    {
        // WKBtn and WXBtn attach handlers in Start that open their panel only when their own
        // button was the one clicked.
        HideUI_Event();
    }

    //登出时销毁正在下载的协议
    public void DestroyGameMain()
    {
        // The main camera and canvas are destroyed before the login camera is loaded and shown.
        UIResourceLoadMgr.DestroyUIPanel("GameMainCamera", null, new object[0]);
        UIResourceLoadMgr.DestroyUIPanel("Canvas", null, new object[0]);
        UIResourceLoadMgr.LoadUIPanelBeforehand("LoginCamera", "LoginCamera", null, new object[0]);
        UIResourceLoadMgr.GetUIPanel("LoginCamera", null, new object[0]);//将下载的登录场景摄像头加载到场景中

        //当断线弹窗存在，且被下载下来，则将其删除
        if (Commons.Instance.ReconnectScript != null)
        {
            Destroy(Commons.Instance.ReconnectScript.gameObject);
        }
        if (SystemMessage.Instance.SystemMessageObj.activeSelf)
        {
            SystemMessage.Instance.SystemMessageObj.SetActive(false);
        }
        // Runs after the panels are gone so that their assets can be freed.
        Resources.UnloadUnusedAssets();

        // Downloads are stopped only when the manager and its object still exist.
        if (MonoSingletion<DownLoadManager>.Instance != null && MonoSingletion<DownLoadManager>.Instance.gameObject != null)
        {
            MonoSingletion<DownLoadManager>.Instance.StopAllDownLoad();
        }

    }

    public void ToGirlsChoice()
    {
        //销毁GameMainCamera
        Destroy(GameObject.Find("GameMainCamera"));

        //当断线弹窗存在，且被下载下来，则将其删除
        if (Commons.Instance.ReconnectScript != null)
        {
            Destroy(Commons.Instance.ReconnectScript.gameObject);
        }
        if (SystemMessage.Instance.SystemMessageObj.activeSelf)
        {
            SystemMessage.Instance.SystemMessageObj.SetActive(false);
        }
        UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas", "GirlsCanvas(Clone)", null, new object[0]);//将资源加载到内存中
        UIResourceLoadMgr.GetUIPanel("GirlsCanvas(Clone)", delegate(UnityEngine.Object obj, object[] param)//显示姑娘预下载页面资源内容
        {
            GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
        }, new object[0]);
    }


    void OnDestroy()
    {
        if (CtrBackGround.Instance != null)//销毁步骤包含
        {
            CtrBackGround.Instance.CancelAllInvoke();
        }

        // During a girl change the shared lists are kept; the flag is then reset so that the next
        // destroy clears them.
        if (!Commons.Instance.bIsChangeGirl)
        {
            m_GirlInfo.Clear();//姑娘基础状态结构
            m_RoleData.Shop_List.Clear();//礼品结构化数据
            m_RoleData.Collect_List.Clear();//手帐结构化数据
            m_RoleData.BinaryData.Work_List.Clear();//工作结构化数据
        }
        Commons.Instance.bIsChangeGirl = false;
        if (Commons.Instance.GuideCanvasScript != null)
        {
            Destroy(Commons.Instance.GuideCanvasScript.gameObject);
        }

        //destroy data
        StreetDataMgr.Instance.Clear();
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // On resume the web server reports the user's server id. A value of 0 shows a
            // disconnect message whose confirm button returns to the login camera through
            // DestroyGameMain.
            string requestUrl = CurrentBundleVersion.webGameServerIp + "user/serverid?uid=" + m_uid;
            NetLinkerManager.Http_Get_JsonData(requestUrl, false, (jd) =>
            {
                int code = int.Parse((jd["data"]).ToString());
                if (code == 0)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");

                    SystemMessage.Instance.SetMessage("提示", "游戏服务器断开连接", string.Empty, () =>
                    {
                        if (Instance)
                        {
                            Instance.DestroyGameMain();
                        }

                    }, null);
                }
            });
        }
    }
}
