/*
 * Acts as a scene-wide singleton hub for popups, back-button handlers, reward queues, VIP
 * thresholds and two ad cooldown slots. Start publishes the instance, registers panel-return
 * handlers in Dic_delBtnFunc, reads the sound switches from PlayerPrefs and starts coroutines that
 * download the VIP thresholds and the cooldown table. Other scripts reach everything through
 * Commons.Instance, which stays null until Start has run. Popups are built from Resources or
 * through UIResourceLoadMgr callbacks, and List_UnLock, List_GetItem and List_BuyShow queue
 * entries for the effect panels to show. Both cooldown slots keep their state in PlayerPrefs and
 * share the dic_cdTime table and the ush_cdNeedTime field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using System;
using System.IO;
using System.Text;
using Utility;
using ProtoMain;
using PribeZa.UI;

/**
 *通用模块
 * */
public class Commons : MonoBehaviour
{
    //微信全员维护
    public bool bAllWXDown;

    #region 注册姓名

    /// <summary>
    /// Holds the name-entry panel while it exists; CreateSetNamePanel uses it to refuse a second
    /// copy, and Start resets it to null.
    /// </summary>
    [HideInInspector]
    public GameObject SetNameObj;

    #endregion

    #region 系统弹框
    /// <summary>
    /// 系统计算面板
    /// </summary>
    public Transform SystemCanvasTrans;
    #endregion

    #region 美图分享

    //美图保存姓名
    /// <summary>
    /// 如果是保存 姓名会根据start里的GiveName 来重命名照片
    /// </summary>
    [HideInInspector]
    public string strGirleName;

    #endregion

    #region 切换女神头像

    /// <summary>
    /// Index of the current girl into GameMain.m_GirlInfo, the GirlDays table and the memory data;
    /// adding 1001 gives the resource id, so order 2 becomes 1003.
    /// </summary>
    public byte byGirlOrder;

    /// <summary>
    /// 摄像头获取
    /// </summary>
    public Camera SystemCamera;

    /// <summary>
    /// 是否改变女神头像
    /// </summary>
    [HideInInspector]
    public bool bGirlHeadChange;

    #endregion

    #region 女神界面跳转

    /// <summary>
    /// 1:第一次进入
    /// 2:微聊
    /// 3:语音聊天
    /// 4:解锁界面
    /// </summary>
    public byte byChangePanel;

    /// <summary>
    /// 解锁表情
    /// </summary>
    public static byte byWitchUnlock;

    /// <summary>
    /// Filled by GetSynSprite and read back through InSprite, so it only holds the new sprite after
    /// that coroutine has finished.
    /// </summary>
    private Sprite mTheSprite;
    #endregion

    #region CD管理器
    /// <summary>
    /// Both constants are counts of seconds, and HowTime divides by them.
    /// </summary>
    private const int minute = 60;
    private const int hour = 3600;

    //拿到本地的vip时间
    private JsonData vipTimeJson;

    //是否已经拿到VipJson
    public bool bIsGetVip;

    #region 记录留言
    //盈回新消息
    public bool bYHNew;
    //樟坪新消息
    public bool bZPNew;
    //西子新消息
    public bool bXZNew;
    #endregion
    #endregion

    #region 解锁弹框
    /// <summary>
    /// Cached effect components; while one is null its panel still has to be instantiated, and
    /// after that it is reused.
    /// </summary>
    private GetItemEffect GetItemScript;
    private GetUnlockEffect UnlockEffectScript;
    #endregion

    #region 加载接口
    [HideInInspector]
    public LoadBar LoadBarScript;//第一次解压资源

    #endregion

    #region 新手引导
    [HideInInspector]
    public GuideCanvas GuideCanvasScript;

    /// <summary>
    /// 0:没开启，1：开启
    /// </summary>
    [HideInInspector]
    public byte byGuideStep;

    /// <summary>
    /// Guide-step threshold; MicroChatTwoReturn applies its guide checks only while byGuideStep is
    /// below this value.
    /// </summary>
    [HideInInspector]
    public short shGuideCount = 110;

    #endregion

    #region 写入碎片

    [HideInInspector]
    public ScoreCavans ScoreCanvasScript;

    /// <summary>
    /// 分数提示框总数
    /// </summary>
    public static sbyte sbyScorePCount;

    #endregion

    #region 粒子特效
    private Vector3 ClickPos;
    #endregion

    #region 设置界面声音控制
    /// <summary>
    /// 音乐开关
    /// </summary>
    public static byte MusicSwitch;
    /// <summary>
    /// 音效开关
    /// </summary>
    public static byte MusEffSwitch;
    #endregion

    #region 字幕特效
    public GameObject WordCanvasObj;
    #endregion

    #region 支付网络指引
    public GameObject PayGuilde;
    #endregion

    #region 购买提示
    private GameObject BuyShow_Obj;

    /// <summary>
    /// 需要弹出的列表
    /// </summary>
    public List<BuyShow> List_BuyShow = new List<BuyShow>();
    /// <summary>
    /// One entry for the purchase animation: a display name and an amount, queued in List_BuyShow
    /// for BuyEffCanvas.
    /// </summary>
    public struct BuyShow
    {
        public string str_name;
        public ushort ush_count;
    }
    #endregion

    #region 断开连接

    public ReconnectCanvas ReconnectScript;
    public static bool bIsGReCon;
    public static bool bIsPRecon;

    #endregion

    #region VIP升级
    public VipUpCanvas VipUpCanvasScript;

    /// <summary>
    /// vip之前等级
    /// </summary>
    public static byte by_S_VIPLv;

    /// <summary>
    /// 记录女神的日期
    /// </summary>
    public static byte ByNowGirlDay;

    public static bool bIsDownLoad = false;

    /// <summary>
    /// Recharge thresholds by VIP level, where the index is the level; SetLvM fills it once from
    /// VipTime, and being static it is shared by all instances.
    /// </summary>
    private static List<uint> List_LvM = new List<uint>();
    #endregion

    #region CD计时

    /// <summary>
    /// Two cooldown slots: index 0 belongs to the CompareToday/CheckTime group (ADB keys) and index
    /// 1 to the HY group. GetCDJson creates the array.
    /// </summary>
    [HideInInspector]
    public byte[] byUsedCount;

    /// <summary>
    /// Server timestamp per slot of the last daily reset, watched ad or no-ads claim; the elapsed
    /// cooldown time is counted from this value.
    /// </summary>
    [HideInInspector]
    public uint[] uiTimeStamp;

    /// <summary>
    /// 经过时间
    /// </summary>
    [HideInInspector]
    public int iOtherSeconds;

    /// <summary>
    /// 所需的时间
    /// </summary>
    [HideInInspector]
    public ushort ush_cdNeedTime;

    /// <summary>
    /// key 存用户使用次数1、2、3、4 对应的时间所需CD时间
    /// </summary>
    [HideInInspector]
    public Dictionary<byte, ushort> dic_cdTime = new Dictionary<byte, ushort>();

    /// <summary>
    /// 0 :no  1:yes
    /// </summary>
    [HideInInspector]
    public bool[] b_NoAds;

    /// <summary>
    /// 是否这这个ad领取红包奖励
    /// </summary>
    [HideInInspector]
    public bool[] bIsThisAd;

    /// <summary>
    /// ADB
    /// </summary>    
    [HideInInspector]
    public bool bIsAdCancel;

    /// <summary>
    /// Fixed cooldown in seconds (ten minutes) used while a slot is in no-ads mode, whatever the
    /// use count.
    /// </summary>
    const ushort ush_noAdsCdTime = 600;


    #endregion

    #region 客户端无缝切换女神

    public bool bIsChangeGirl;

    public static uint uiDelayGirlId;

    public static bool isDelayToLogin;

    #endregion
    #region Unity 回调

    /// <summary>
    /// On the first load FB.Init receives InitCallBack and OnHidenUnity as callbacks; if it has
    /// already been initialized, only ActivateApp is called.
    /// </summary>
    void Awake()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(this.InitCallBack, this.OnHidenUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Assigned in Start, not in Awake, so a script that reads Commons.Instance during its own
    /// Awake gets null.
    /// </summary>
    private static Commons _instance;
    #endregion

    #region Init Function
    void Start()
    {
        // The instance has to be published before the coroutines below start, because ChangeWXDown
        // and the handlers go through Instance.
        _instance = this;
        SetNameObj = null;
        sbyScorePCount = 0;
        // Uses Dictionary.Add, so it must run only once; a second run would throw on the duplicate
        // keys.
        InitDelReturnFunc();
        StartCoroutine(ChangeWXDown());
        GetMM();

        // GetCDJson allocates the slot arrays before its first yield, so they exist once Start
        // returns; calling CompareToday or CheckTime before Start would fail.
        StartCoroutine(GetCDJson());
        StartCoroutine(GetVipTime());
    }
    void Update()
    {

    }
    /// <summary>
    /// The bIsGetVip flag keeps two fetches from overlapping. The first request returns a base
    /// address as text, and viptimes.json is appended to it. If the second request fails, the data
    /// becomes an empty JSON array, so VipTime.Count is 0 rather than an exception.
    /// </summary>
    public IEnumerator GetVipTime()
    {
        if (!bIsGetVip)
        {
            bIsGetVip = true;
            WWW temp = new WWW("http://data.example/nsjd_game_dataurl.txt");
            yield return temp;
            string strVipPath = temp.text;
            strVipPath = string.Format("{0}{1}", strVipPath, "viptimes.json");
            WWW Vipjson = new WWW(strVipPath);
            yield return Vipjson;
            if (Vipjson.error != null)
            {
                vipTimeJson = JsonMapper.ToObject("[]");
            }
            else
            {
                vipTimeJson = JsonMapper.ToObject(Vipjson.text);
            }
            bIsGetVip = false;
        }
    }
    /// <summary>
    /// Stays null until GetVipTime has completed at least once; SetLvM reads it.
    /// </summary>
    public JsonData VipTime
    {
        get { return vipTimeJson; }
    }

    private void InitCallBack()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
        }
    }

    /// <summary>
    /// Setting timeScale to 0 freezes scaled time, which stops time-based gameplay and scaled waits
    /// while the game is hidden; 1 restores normal speed.
    /// </summary>
    private void OnHidenUnity(bool isGameShown)
    {
        // The game is paused while hidden and resumed when shown again.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    #endregion

    #region 返回一级场景
    /// <summary>
    /// Maps a panel name to the method that the back action runs for that panel.
    /// </summary>
    private void InitDelReturnFunc()
    {
        Dic_delBtnFunc.Add("MicroChatOne", MicroChatReturn);
        Dic_delBtnFunc.Add("MicroChatTwo", MicroChatTwoReturn);
        Dic_delBtnFunc.Add("MicroChatSendMes", MicroChatSendMes);
        Dic_delBtnFunc.Add("FriendCircle", FriendCircleReturn);
        Dic_delBtnFunc.Add("Phone", PhoneReturn);
    }
    public delegate void DeleBtnFunc();

    public Dictionary<string, DeleBtnFunc> Dic_delBtnFunc = new Dictionary<string, DeleBtnFunc>();
    /// <summary>
    /// The second chat level is cleared before the first is closed, and the state is set back to 0.
    /// </summary>
    public void MicroChatReturn()
    {
        MicroChatPanel.Instance.byWhatState = 0;
        MicroChatPanel.Instance.ClearChatTwo();
        MicroChatPanel.Instance.CloseChatOne();
    }
    /// <summary>
    /// While the guide is running (step below 110), step 33 advances the guide and goes on, any
    /// step below 33 blocks the back action completely, and steps 34 to 109 go on without
    /// advancing. After that, any pending unlock popup is shown, voice playback stops and the panel
    /// is cleared and closed.
    /// </summary>
    public void MicroChatTwoReturn()
    {
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
        {
            if (Commons.Instance.byGuideStep == 33)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            else if (Commons.Instance.byGuideStep < 33)
            {
                return;
            }
        }

        // A y scale of exactly 1 is treated as the message frame being fully open, so the frame is
        // closed first.
        if (MicroChatTwoPanel.Instance.MesFrameScript.transform.localScale.y == 1f)
        {
            MicroChatTwoPanel.Instance.MesFrameScript.CloseFrame();
        }

        MainBtnsCtr.Instance.ITReturn = null;

        if (Commons.Instance.List_UnLock.Count > 0)
        {
            Commons.Instance.CreateGetUnlock();
        }

        ManagerScript.Instance.m_PlayVoice.Stop();
        MicroChatTwoPanel.Instance.ClearMes();
        MicroChatTwoPanel.Instance.Close();
    }
    /// <summary>
    /// Guide steps up to 28 block sending. It also returns when no chat is selected (99), the frame
    /// is already open or the index is out of range. With the button in state 1 and nothing being
    /// sent, the choice is sent. Otherwise one gem buys an immediate reply, and with no gems a tip
    /// is shown.
    /// </summary>
    public void MicroChatSendMes()
    {
        if(Instance.byGuideStep <=28)
        {
            return;
        }

        if (MicroChatTwoPanel.Instance.MesFrameScript.GetWitchChat == 99 || MicroChatTwoPanel.Instance.MesFrameScript.bIsOpened || MicroChatTwoPanel.Instance.MesFrameScript.IndexOut)
        {
            return;
        }

        if (MicroChatTwoPanel.Instance.SendRecivBtnScript.GetState == 1 && !WXDragPanel.Instance.bIsSendMes)
        {
            TimeCount.Instance.ChatSend();
            // Records the chat, day and path before CheckHasSend runs, because that check compares
            // these MesFrame fields.
            MicroChatTwoPanel.Instance.MesFrameScript.SendChat = MicroChatTwoPanel.Instance.MesFrameScript.WitchChat;
            MicroChatTwoPanel.Instance.MesFrameScript.ushSendDay = GameMain.m_GirlInfo[(int)Commons.Instance.byGirlOrder].Day;
            MicroChatTwoPanel.Instance.MesFrameScript.strPath = GameMain.m_GirlBinaryData.Girl_Path;
            // Only a choice that differs from the last stored entry is echoed locally and sent to
            // the server; a repeat only restarts the wait timer.
            if (!CheckHasSend())
            {
                WXDragPanel.Instance.CreateNewMessage(0, 1, WXDragPanel.Instance.GetPlayerHead, MicroChatTwoPanel.Instance.MesFrameScript.GetSendMes, string.Empty, 0f, GameMain.m_RoleData.Name);
                ProtoWei.CTS_WeiLiao Js2cs_WeiLIao = new ProtoWei.CTS_WeiLiao();
                Js2cs_WeiLIao.num = MesFrame.by_nowWitchChoose;
                ManagerScript.Instance.m_ClientNetwork.Send(Js2cs_WeiLIao, (byte)Network_Cmd.Wei, (byte)Network_Wei.CTS_WeiLiao);

                TimeCount.Instance.SendAddWXdata();
            }
            else
            {
                MicroChatTwoPanel.Instance.MesFrameScript.StartWaitTime();
                MicroChatTwoPanel.Instance.MesFrameScript.MesSending();
            }

            // At guide step 29, newbie progress value 35 is saved on the server.
            if (Instance.byGuideStep == 29)
            {
                CTS_SaveNewbie mCTS_SaveNewbie = new CTS_SaveNewbie();
                mCTS_SaveNewbie.value = 35;
                ManagerScript.Instance.m_ClientNetwork.Send(mCTS_SaveNewbie, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie);
            }
            MainAudioSources.Instance.PlayEffectSound2(eButtons.botton);
        }
        else if (GameMain.m_RoleData.Gem >= 1)
        {
            ProtoWei.CTS_RightNow Js3cs_WeiNow = new ProtoWei.CTS_RightNow();
            ManagerScript.Instance.m_ClientNetwork.Send(Js3cs_WeiNow, (byte)Network_Cmd.Wei, (byte)Network_Wei.CTS_RightNow);
            TalkingDataCtr.Instance.PurchaseUse("微信立即回复", 1, 2);
            MainAudioSources.Instance.PlayEffectSound2(eButtons.botton01);
        }
        else
        {
            MicroChatTwoPanel.Instance.MesFrameScript.SetMesGemTip();
        }
    }

    /// <summary>
    /// 检测是否已经发过了此句话
    /// </summary>
    private bool CheckHasSend()
    {
        // A send counts as a duplicate when the last wx entry has chat equal to SendChat + 1, the
        // same day and the same choice. For example, SendChat 4 matches a last entry with chat 5
        // on day 3 with the same choice. An empty list gives false.
        if (GameMain.m_GirlBinaryData.Girl1_wxlist.Count > 0 &&
                MicroChatTwoPanel.Instance.MesFrameScript.SendChat + 1 == GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].chat &&
                MicroChatTwoPanel.Instance.MesFrameScript.ushSendDay == GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].day &&
                MesFrame.by_nowWitchChoose == GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].choose)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Blocked until guide step 48; unused assets are released before the panel closes.
    /// </summary>
    public void FriendCircleReturn()
    {
        if (Commons.Instance.byGuideStep < 48)
        {
            return;
        }

        MainBtnsCtr.Instance.ITReturn = null;
        Instance.MemoryCollect();
        FriendCircle.Instance.Close();
    }
public void PhoneReturn()
    {
        PhonePanel.Instance.Close();
    }
    #endregion
    #region Custom Function
    //获取网络图片
    public IEnumerator GetSynSprite(string path)
    {
        WWW img = null;
        img = new WWW(path);
        yield return img;
        mTheSprite = Sprite.Create(img.texture, new Rect(0, 0, img.texture.width, img.texture.height), new Vector2(0.5f, 0.5f));
        img.Dispose();
    }
    public Sprite InSprite()
    {
        return mTheSprite;
    }

    /// <summary>
    /// The RawImage and the callback are only touched when the load succeeded and gave an object;
    /// the callback runs after the texture has been assigned.
    /// </summary>
    public IEnumerator LoadAsset_Texture(string path, RawImage mRawImage = null, DELE_VOID mCallFun = null)
    {
        yield return StartCoroutine(Instance.Load(path, delegate (UnityEngine.Object o)
        {
            if (o)
            {
                if (mRawImage != null)
                {
                    mRawImage.texture = o as Texture;
                }
                if (mCallFun != null)
                {
                    mCallFun();
                }
            }
        }));
    }

    /// <summary>
    /// Each successful load is appended, so when several of these coroutines run at once, the list
    /// order follows completion order.
    /// </summary>
    public IEnumerator LoadAsset_Texture(string path, List<Texture> mtexture = null)
    {
        yield return StartCoroutine(Instance.Load(path, delegate (UnityEngine.Object o)
        {
            if (o && mtexture != null)
            {
                mtexture.Add(o as Texture);
            }
        }));
    }

    /// <summary>
    /// The callback only runs when there is no error. On failure a warning is logged and the caller
    /// gets no callback at all. The WWW is disposed after the callback returns.
    /// </summary>
    public IEnumerator Load(string path, OnResourceLoadedNoParams onloaded = null)
    {
        WWW img = null;
        img = new WWW(path);
        yield return img;
        if (string.IsNullOrEmpty(img.error))
        {
            if (onloaded != null)
            {
                onloaded(img.texture);
            }
        }
        else
        {
            Debug.LogWarning(string.Format("---------------------------资源加载失败-----------:{0}", path));
        }
        img.Dispose();
    }

    /// <summary>
    /// 微信维护完设置回去
    /// </summary>
    public IEnumerator ChangeWXDown()
    {
        // Waits frame by frame until GameMain exists, role data exists and Uid is no longer 0;
        // these three checks have to be done in this order to avoid null access.
        while (GameMain.Instance == null)
        {
            yield return null;
        }

        while (GameMain.m_RoleData == null)
        {
            yield return null;
        }

        while (GameMain.m_RoleData.Uid == 0)
        {
            yield return null;
        }

        // Day 0 means there is no chat file to request, so the coroutine ends.
        if (GameMain.m_GirlInfo[(int)Instance.byGirlOrder].Day == 0)
        {
            yield break;
        }
        string path = string.Empty;
        // Builds the path as AssetsPath + textfiles_wx/wx_{GirlId}_{Day}_{Girl_Path}.json; for
        // example, GirlId 1001, day 3 and path a give wx_1001_3_a.json. The response body is
        // disposed without being read.
        path = string.Format("{0}textfiles_wx/wx_{1}_{2}_{3}.json", ManagerScript.Instance.AssetsPath, GameMain.m_GirlBinaryData.GirlId, GameMain.m_GirlInfo[(int)Instance.byGirlOrder].Day, GameMain.m_GirlBinaryData.Girl_Path);
        WWW Chat = new WWW(path);
        yield return Chat;
        Chat.Dispose();
    }

    #region 女神界面
    public void CreateGirlPanel()
    {
        UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas", "GirlsCanvas(Clone)");
        // The girls are created in the callback, after the panel registered by the line above has
        // become available.
        UIResourceLoadMgr.GetUIPanel("GirlsCanvas(Clone)", (o, objs) =>
        {
            GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
        });
    }

    private IEnumerator IECreateGirlPanel()
    {
        // Instantiates synchronously; yielding the object resumes the coroutine on the next frame,
        // after which unused assets are released.
        yield return UnityEngine.Object.Instantiate(Resources.Load("Girls/GirlsCanvas"));
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region 设置姓名
    /// <summary>
    /// 创建注册姓名的页面
    /// </summary>
    public void CreateSetNamePanel()
    {
        if (SetNameObj != null)
        {
            return;
        }
        // JumpOut runs right after creation, so the panel opens itself.
        SetNameObj = Instantiate(Resources.Load("Main/CanvasSetName")) as GameObject;
        SetNameObj.GetComponent<SetName>().JumpOut();
    }

    public void CreateNotice()
    {
        GameObject theNoticeObj = Instantiate(Resources.Load("Notice/NoticeCanvas")) as GameObject;
        theNoticeObj.transform.localScale = Vector3.one;
        theNoticeObj.transform.localPosition = Vector3.zero;
    }

    public void CreateDownLoad()
    {
        GameObject DownObj = Instantiate(Resources.Load("Notice/DownLoadCanvas")) as GameObject;
        DownObj.transform.localScale = Vector3.one;
        DownObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 销毁输入姓名面板
    /// </summary>
    public void DestroySetName()
    {
        // Unity reports a destroyed object as equal to null, so CreateSetNamePanel can build a new
        // panel afterwards even though the field is not cleared.
        Destroy(SetNameObj);
    }
    #endregion

    #region 管理CD
    /// <summary>
    /// Values of an hour or more give hours and leftover minutes; for example, 3725 gives 1 hour 2
    /// minutes (3725/3600 = 1, 125/60 = 2). Anything shorter gives whole minutes only, so 59
    /// seconds shows 0 minutes.
    /// </summary>
    public string HowTime(int seconds)
    {
        if (seconds >= hour)
        {
            return string.Format("{0}小时{1}分", seconds / hour, (seconds % hour) / minute);
        }
        else
        {
            return string.Format("{0}分钟", seconds / minute);
        }
    }

    public int Minute
    {
        get { return minute; }
    }

    public int Hour
    {
        get { return hour; }
    }
    #endregion

    #region 系统弹框
    public void CreateSystemTip(string content, bool isAplah, float timeDouble = 1.0f)
    {
        GameObject SystemTipObj = Instantiate(Resources.Load("Commons/SystemTip")) as GameObject;
        // SystemCanvasTrans must be assigned in the inspector; every tip becomes a child of it.
        SystemTipObj.transform.SetParent(SystemCanvasTrans);
        SystemTipObj.transform.localPosition = Vector3.zero;
        SystemTipObj.transform.localScale = Vector3.one;
        SystemTipObj.GetComponent<SystemTip>().SetTip(content, isAplah, timeDouble);
    }
    #endregion

    #region 跳转Json解析微信聊天记录
    /// <summary>
    /// 进入微聊室，解析Json文件
    /// </summary>
    public void LoadTheJson()
    {
        StartCoroutine(LoadJson(GameMain.m_GirlInfo[(int)Instance.byGirlOrder].Day, GameMain.m_GirlBinaryData.Girl_Path));
    }
    /// <summary>
    /// 加载json函数
    /// </summary>
    private IEnumerator LoadJson(ushort day, string path)
    {
        // Waits for ManagerScript because the path needs its AssetsPath.
        while (ManagerScript.Instance == null)
        {
            yield return null;
        }

        if (day == 99)
        {
            yield break;
        }

        string listName = string.Empty;
        listName = string.Format("wx_{0}_{1}_{2}", GameMain.m_GirlBinaryData.GirlId, day, path);
        string Path = ManagerScript.Instance.AssetsPath + "textfiles_wx/" + listName + ".json";
        WWW WXChat = new WWW(Path);
        yield return WXChat;
        JsonData jsonMesContents = JsonMapper.ToObject(WXChat.text);
        if (jsonMesContents.Count == 0)
        {
            GameMain.m_GirlBinaryData.Girl_Progress = -1;
        }
        WXChat.Dispose();
    }
    #endregion

    #region 解锁成功弹框

    /// <summary>
    /// Reads List_GetItem[0], so the list must not be empty when this is called; the entry is not
    /// removed here. The panel is created once under the main camera and then reused.
    /// </summary>
    public void CreateGetItemEffect()
    {
        if (GetItemScript == null)
        {
            GameObject GetItemObj = Instantiate(Resources.Load("GetItem/GetItemPanel")) as GameObject;
            GetItemObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
            GetItemObj.transform.localScale = Vector3.one;
            GetItemObj.transform.localPosition = Vector3.zero;
            GetItemScript = GetItemObj.transform.GetComponentInChildren<GetItemEffect>();
            GetItemScript.SetValue1(Instance.List_GetItem[0].id, Instance.List_GetItem[0].count);
        }
        else
        {
            GetItemScript.SetValue1(Instance.List_GetItem[0].id, Instance.List_GetItem[0].count);
        }
        GetItemScript.SetItemPos(true);
    }

    /// <summary>
    /// After a 0.7 second delay, the popup is shown with the given text. The first List_UnLock
    /// entry is removed as soon as the load is requested, without waiting for the panel callback,
    /// and the list must not be empty at that point.
    /// </summary>
    public IEnumerator CreateGetUnlockEffect(string content)
    {
        yield return new WaitForSeconds(0.7f);
        if (UnlockEffectScript == null)
        {
            UIResourceLoadMgr.LoadUIPanelBeforehand("GetItem/GetUnlockPanel", "GetUnlockPanel(Clone)");
            UIResourceLoadMgr.GetUIPanel("GetUnlockPanel(Clone)", (o, objs) =>
            {
                GameObject getUnlockObj = o as GameObject;
                getUnlockObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                getUnlockObj.transform.localScale = Vector3.one;
                getUnlockObj.transform.localPosition = Vector3.zero;
                UnlockEffectScript = getUnlockObj.transform.GetComponentInChildren<GetUnlockEffect>();
                UnlockEffectScript.SetValue(content);
            });
        }
        else
        {
            UnlockEffectScript.SetValue(content);
        }
        List_UnLock.RemoveAt(0);
    }

    public struct GetItem
    {
        public uint id;
        public int count;
    }

    /// <summary>
    /// byWitch selects the unlock category that CreateGetUnlock and CreateGetItem switch on; ushid
    /// identifies the unlocked item.
    /// </summary>
    public struct UnLockDetal
    {
        public byte byWitch;

        public ushort ushid;
    }

    /// <summary>
    /// 解锁列表状态
    /// </summary>
    public List<UnLockDetal> List_UnLock = new List<UnLockDetal>();

    /// <summary>
    /// 需要弹出的列表
    /// </summary>
    public List<GetItem> List_GetItem = new List<GetItem>();

    /// <summary>
    /// 引导的界面解锁表情包
    /// </summary>
    public IEnumerator CreateGetItem()
    {
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < List_UnLock.Count; i++)
        {
            if (List_UnLock[i].byWitch == 1)
            {
                if (GameMain.m_GirlInfo[(int)Instance.byGirlOrder].Day > 6)
                {
                    StartCoroutine(CreateGetUnlockEffect("恭喜解锁新的回忆！"));
                }
                else
                {
                    List_UnLock.Clear();
                }

                if (MainBtnsCtr.Instance != null)
                {
                    StartCoroutine(MainBtnsCtr.Instance.ShowBtns(1.5f));
                }

                if (Instance.byGuideStep == 4)
                {
                    Instance.GuideCanvasScript.NextStep();
                }
                break;
            }
        }
    }
    /// <summary>
    /// Only byWitch values 2, 3, 4 and 6 show a popup. Any other value does nothing, and the entry
    /// stays at the head of List_UnLock. The list must not be empty.
    /// </summary>
    public void CreateGetUnlock()
    {
        switch (List_UnLock[0].byWitch)
        {
            case 2:
                StartCoroutine(CreateGetUnlockEffect("恭喜解锁新的约会"));
                break;
            case 3:
                StartCoroutine(CreateGetUnlockEffect("恭喜解锁新的写真"));
                break;
            case 4:
                StartCoroutine(CreateGetUnlockEffect("恭喜解锁新的自拍"));
                break;
            case 6:
                StartCoroutine(CreateGetUnlockEffect("恭喜解锁新的资料"));
                break;
            default:
                break;
        }
    }

    public GetUnlockEffect D_GetUnlockEffect
    {
        get
        {
            return UnlockEffectScript;
        }
    }
    #endregion
    #region 进入游戏加载接口
    /// <summary>
    /// The first call creates the canvas under GameMain at 0.8 scale; later calls restart loading
    /// on the existing LoadBar.
    /// </summary>
    public void CreateLoadBar()
    {
        if (LoadBarScript == null)
        {
            GameObject LoadBarCanvasObj = Instantiate(Resources.Load("Commons/LoadCanvas")) as GameObject;
            LoadBarCanvasObj.transform.SetParent(GameMain.Instance.transform);
            LoadBarCanvasObj.transform.localPosition = Vector3.zero;
            LoadBarCanvasObj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            LoadBarScript = LoadBarCanvasObj.GetComponent<LoadBar>();
        }
        else
        {
            LoadBarScript.StartLoading();
        }
    }
    #endregion

    #region 新手引导
    /// <summary>
    /// 创建新手引导
    /// </summary>
    public void CreateGuide()
    {
        if (GuideCanvasScript == null)
        {
            GameObject GuideCanvasObj = Instantiate(Resources.Load("ResGuide/GuideCanvas")) as GameObject;
            GuideCanvasObj.transform.localPosition = Vector3.zero;
            GuideCanvasObj.transform.localScale = Vector3.one;
            GuideCanvasScript = GuideCanvasObj.GetComponent<GuideCanvas>();
            if (GirlPanel.Instance)
            {
                GuideCanvasScript.SetCanvasCamera(GirlPanel.Instance._Camera);
            }
            if (GirlPanel.Instance != null)
            {
                GirlPanel.Instance.BackMaskObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 界面调用此函数，告诉引导界面，界面已经加载完成，可以跳转
    /// </summary>
    public void PanelOpen()
    {
        if (GuideCanvasScript != null)
        {
            GuideCanvasScript.bPanelIsOpen = true;
        }
    }
    #endregion

    #region 写入碎片
    /// <summary>
    /// The shown value is the new feeling minus GameMain.Girl_Feeling; for example, 85 against 80
    /// shows +5 and 78 shows -2. A difference of 0 shows nothing, but the counter still goes up. On
    /// the first call the canvas loads asynchronously and the difference is shown inside the
    /// callback.
    /// </summary>
    public void CreateScore(int nowFeeling)
    {
        int tempScore = nowFeeling - GameMain.Girl_Feeling;
        if (ScoreCanvasScript == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Commons/ScoreCanvas", (o, objs) =>
            {
                GameObject tempScoreCanvasObj = o as GameObject;
                tempScoreCanvasObj.transform.SetParent(GameMain.Instance.transform);
                tempScoreCanvasObj.transform.localScale = Vector3.one;
                tempScoreCanvasObj.transform.localPosition = Vector3.zero;
                ScoreCanvasScript = tempScoreCanvasObj.GetComponent<ScoreCavans>();

                if (tempScore > 0)
                {
                    ScoreCanvasScript.CreateIncrease(tempScore);
                }
                else if (tempScore < 0)
                {
                    ScoreCanvasScript.CreateReduce(tempScore);
                }
            });
        }
        else
        {
            if (tempScore > 0)
            {
                ScoreCanvasScript.CreateIncrease(tempScore);
            }
            else if (tempScore < 0)
            {
                ScoreCanvasScript.CreateReduce(tempScore);
            }
        }
        // sbyScorePCount is an sbyte, so in the default unchecked context it wraps from 127 to
        // -128.
        sbyScorePCount++;
    }
    /// <summary>
    /// 销毁碎片canvas
    /// </summary>
    public void DestroyScore()
    {
        // The counter is reset only when a canvas existed to destroy.
        if (ScoreCanvasScript != null)
        {
            Destroy(ScoreCanvasScript.gameObject);
            sbyScorePCount = 0;
        }
    }
    #endregion

    #region 手机内存控制
    public void MemoryCollect()
    {
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region 自动播放章草
    /// <summary>
    /// 章草自动播放
    /// </summary>
    public void AutoPlayZC(ushort id)
    {
        StartCoroutine(TheAutoPlayZC(id));
    }
    /// <summary>
    /// Builds the movie name {1001+order}_{resource}; id is 1-based and must be at least 1. When
    /// MemoryPanel is open, its cached data is used; otherwise sc_{1001+order}.json is downloaded
    /// and zc[id-1]["resource"] is read from it.
    /// </summary>
    private IEnumerator TheAutoPlayZC(ushort id)
    {
        string m_movename = string.Empty;
        if (MemoryPanel.Instance != null)
        {
            m_movename = string.Format("{0}_{1}", byGirlOrder + 1001, MemoryPanel.Instance.MemoryMainScript.arr_MMZS[byGirlOrder].arr_ZhenCang[id - 1].strResource);
        }
        else
        {
            string scpath = string.Format("{0}{1}{2}{3}", ManagerScript.Instance.AssetsPath, "GirlMemory/sc_", 1001 + byGirlOrder, ".json");
            WWW content = new WWW(scpath);
            yield return content;
            JsonData tempJson = JsonMapper.ToObject(content.text);
            JsonData zcJson = tempJson["zc"];
            m_movename = string.Format("{0}_{1}", 1001 + byGirlOrder, zcJson[id - 1]["resource"].ToString());
        }

        // A local video plays at once; otherwise a download is requested from the server, and
        // playback waits for the download event.
        if (MonoSingletion<DownLoadManager>.Instance.CheckLocalResExist(m_movename, DownLoadTypeEm.Video))
        {
            StartCoroutine(ManagerScript.Instance.m_PlayMovie.PlayVideoShowUI(m_movename));
        }
        else
        {
            CTS_DownLoadPath mCTS_DownLoadPath = new CTS_DownLoadPath();
            string[] tempname = m_movename.Split('_');
            mCTS_DownLoadPath.type = 1;
            // Only the first two underscore-separated parts are sent, so 1001_3_b requests 1001_3,
            // while 1001_3 is sent unchanged.
            mCTS_DownLoadPath.name = string.Format("{0}_{1}", tempname[0], tempname[1]);
            ManagerScript.Instance.m_ClientNetwork.Send(mCTS_DownLoadPath, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath);

            // The variable is declared before the lambda so that the listener can remove itself.
            // It fires when the event's first argument is a substring of the movie name, then
            // unsubscribes so it plays only once.
            EventManager.OnEventCallBack callBack = null;
            callBack = (object[] obj) =>
            {
                if (m_movename.IndexOf(obj[0].ToString()) != -1)
                {
                    StartCoroutine(ManagerScript.Instance.m_PlayMovie.PlayVideoShowUI(m_movename));
                    Singleton<EventManager>.Instance.RemoveEventListener(EventID.DownloadSuccess, callBack);
                }
            };
            Singleton<EventManager>.Instance.AddEventListener(EventID.DownloadSuccess, callBack);
        }
    }
    #endregion

    #region 创建特效
    /// <summary>
    /// 创建好感度加满特效
    /// </summary>
    public void CreateSpeedEffect(Transform target)
    {
        // The effect becomes a sibling of the target, at the target's local position.
        GameObject speedObj = Instantiate(Resources.Load("Particle/complete")) as GameObject;
        speedObj.transform.SetParent(target.parent);
        speedObj.transform.localScale = Vector3.one;
        speedObj.transform.localPosition = target.localPosition;
        speedObj.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// 创建热爱值爱心点击特效
    /// </summary>
    public void CreateHeart(Transform parent)
    {
        //适配
        ClickPos = new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, 0f);

        GameObject heartObj = Instantiate(Resources.Load("Particle/touchheart")) as GameObject;
        heartObj.transform.SetParent(parent);
        heartObj.transform.localPosition = ClickPos;
        heartObj.transform.localScale = Vector3.one;
        heartObj.GetComponent<ParticleSystem>().Play();
    }
    #endregion

    #region MusEffSwitch
    /// <summary>
    /// 从本地拿音乐音效开关
    /// </summary>
    private void GetMM()
    {
        if (!PlayerPrefs.HasKey("SetEffect"))
        {
            MusEffSwitch = 0;
        }
        else
        {
            MusEffSwitch = (byte)PlayerPrefs.GetInt("SetEffect");
        }

        if (!PlayerPrefs.HasKey("SetMusic"))
        {
            MusicSwitch = 0;
        }
        else
        {
            MusicSwitch = (byte)PlayerPrefs.GetInt("SetMusic");
        }
    }
    #endregion

    #region 字幕特效
    /// <summary>
    /// 字幕特效
    /// </summary>
    public void CreateWordCanvas(string videoName)
    {
        // WordCanvasObj is only assigned inside the load callback, so DestroyWordCanvas called
        // before loading finishes does not reach the new canvas.
        UIResourceLoadMgr.LoadUIPanel("ResWord/WordCanvas", (o, objs) =>
        {
            WordCanvasObj = o as GameObject;
            WordCanvasObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
            WordCanvasObj.transform.localScale = Vector3.one;
            WordCanvasObj.transform.localPosition = Vector3.zero;
            WordCanvasObj.GetComponent<WordCanvas>().SetWord(videoName);
        });
    }
    /// <summary>
    /// 销毁字幕特效
    /// </summary>
    public void DestroyWordCanvas()
    {
        if (WordCanvasObj != null)
        {
            Destroy(WordCanvasObj);
        }
    }
    #endregion

    #region 创建支付指引
    /// <summary>
    /// 添加Qq群指引
    /// </summary>
    public void CreateAddQQGuild()
    {
        // All three guide creators write to PayGuilde, so only the most recent guide stays
        // referenced.
        PayGuilde = Instantiate(Resources.Load("PayGuild/AddQQCanvas")) as GameObject;
        PayGuilde.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
        PayGuilde.transform.localPosition = Vector3.zero;
        PayGuilde.transform.localScale = Vector3.one;
        PayGuilde.GetComponent<PayGuildPanel>().StartBig();
    }

    /// <summary>
    /// 购买视频指引
    /// </summary>
    public void CreatePayVedioGuild()
    {
        PayGuilde = Instantiate(Resources.Load("PayGuild/PayVedioCanvas")) as GameObject;
        PayGuilde.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
        PayGuilde.transform.localPosition = Vector3.zero;
        PayGuilde.transform.localScale = Vector3.one;
        PayGuilde.GetComponent<PayGuildPanel>().StartBig();
    }

    /// <summary>
    /// 新手购买指引
    /// </summary>
    public void CreateNewPlayerGuild()
    {
        PayGuilde = Instantiate(Resources.Load("PayGuild/NewPlayerCanvas")) as GameObject;
        PayGuilde.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
        PayGuilde.transform.localPosition = Vector3.zero;
        PayGuilde.transform.localScale = Vector3.one;
        PayGuilde.GetComponent<PayGuildPanel>().StartBig();
    }

    /// <summary>
    /// 钻石不足时弹出一次新手指引
    /// </summary>
    public bool NoGemTipGuild()
    {
        if (Instance.byGuideStep >= 210 && !PlayerPrefs.HasKey("NoGemGuild"))
        {
            GameObject shopObj = GameObject.Find("Shop(Clone)");
            if (shopObj != null)
            {
                return false;
            }
            PlayerPrefs.SetInt("NoGemGuild", 1);
            CreateNewPlayerGuild();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 金币不足时弹出一次新手指引
    /// </summary>
    public bool NoGoldTipGuild()
    {
        if (Instance.byGuideStep >= 210 && !PlayerPrefs.HasKey("NoGoldGuild"))
        {
            GameObject shopObj = GameObject.Find("Shop(Clone)");
            if (shopObj != null)
            {
                return false;
            }
            PlayerPrefs.SetInt("NoGoldGuild", 1);
            CreateNewPlayerGuild();
            return true;
        }
        return false;
    }
    #endregion

    #region 创建购买宝石后出场动画
    private void CreateBuyShow()
    {
        // The canvas is only created when none exists. Entries keep building up in List_BuyShow,
        // and BuyEffCanvas reads them from there.
        if (BuyShow_Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Effect/BuyEffCanvas", (o, objs) =>
            {
                BuyShow_Obj = o as GameObject;
                BuyShow_Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                BuyShow_Obj.transform.localPosition = Vector3.zero;
                BuyShow_Obj.transform.localScale = Vector3.one;
                BuyShow_Obj.GetComponent<BuyEffCanvas>().StartScale();
            });
        }
    }
    /// <summary>
    /// 添加宝石到特效播放列表
    /// </summary>
    public void AddBuyShowList(uint itemid, ushort count)
    {
        string nameId = string.Empty;
        var reader = SqLiteConnector.Instance.ExecuteQuery("select name from item where id = " + itemid);
        if (reader.Read())
        {
            nameId = reader.GetString(reader.GetOrdinal("name"));
            BuyShow mBuyShow = new BuyShow();
            mBuyShow.str_name = nameId;
            mBuyShow.ush_count = count;
            List_BuyShow.Add(mBuyShow);
            CreateBuyShow();
        }
    }

    /// <summary>
    /// 添加购买的特殊道具
    /// </summary>
    public void AddBuyShowList(BuyShow temp)
    {
        List_BuyShow.Add(temp);
        CreateBuyShow();
    }

    /// <summary>
    /// counts must have at least as many elements as itemsid. The canvas is requested once after
    /// the loop, even when no id matched.
    /// </summary>
    public void ArrayShowList(uint[] itemsid, ushort[] counts)
    {
        string nameId = string.Empty;
        for (int i = 0; i < itemsid.Length; i++)
        {
            var reader = SqLiteConnector.Instance.ExecuteQuery("select name from item where id = " + itemsid[i]);
            if (reader.Read())
            {
                nameId = reader.GetString(reader.GetOrdinal("name"));
                BuyShow mBuyShow = new BuyShow();
                mBuyShow.str_name = nameId;
                mBuyShow.ush_count = counts[i];
                List_BuyShow.Add(mBuyShow);
            }
        }
        CreateBuyShow();
    }
    #endregion

    #region 金币不足弹出提示购买
    public void GoldLackingTips()
    {
        SystemMessage.Instance.Set_SureButtonName("是");
        SystemMessage.Instance.Set_CancleButtonName("否");
        SystemMessage.Instance.SetMessage("提示", "金币不足是否前往购买？", string.Empty, () =>
        {
            // Confirming opens shop tab 4; the gem prompt below opens tab 2.
            ShopMain.OpenShop(null, 4);
        }, null, true);
    }
    #endregion

    #region 宝石不足弹出提示
    public void GemLackingTips()
    {
        SystemMessage.Instance.Set_SureButtonName("是");
        SystemMessage.Instance.Set_CancleButtonName("否");
        SystemMessage.Instance.SetMessage("提示", "钻石不足是否前往充值？", string.Empty, () =>
        {
            ShopMain.OpenShop(null, 2);
        }, null, true);
    }
    #endregion

    #region 购买结果服务器回调
    /// <summary>
    /// 根据商城Id 添加到显示列表
    /// </summary>
    /// <param name="speicalId"></param>
    public void AddBuyShowList(string speicalId)
    {
        BuyShow mBuyShow = new BuyShow();

        if (speicalId.Equals("com.caldalio.belle.subscribe.1002") || speicalId.Equals("com.caldalio.belle.subscribe.1001"))
        {
            Singleton<EventManager>.Instance.DispatchEvent(EventID.SubscribeFinish);
            return;
        }

        switch (speicalId)
        {
            case "com.caldalio.belle.1001":
                mBuyShow.str_name = "几颗碎宝石";
                break;
            case "com.caldalio.belle.1002":
                mBuyShow.str_name = "一些碎宝石";
                break;
            case "com.caldalio.belle.1003":
                mBuyShow.str_name = "一小堆宝石";
                break;
            case "com.caldalio.belle.1004":
                mBuyShow.str_name = "一堆宝石";
                break;
            case "com.caldalio.belle.1005":
                mBuyShow.str_name = "一车宝石";
                break;
            case "com.caldalio.belle.1006":
                mBuyShow.str_name = "初来乍到礼包";
                break;
            case "com.caldalio.belle.1007":
                mBuyShow.str_name = "超值体验礼包";
                break;
            case "com.caldalio.belle.1008":
                mBuyShow.str_name = "有钱任性礼包";
                break;
            case "com.caldalio.belle.1009":
                mBuyShow.str_name = "宝石大亨";
                break;
            case "com.caldalio.belle.1010":
                mBuyShow.str_name = "精英礼包";
                break;
            case "com.caldalio.belle.1011":
                mBuyShow.str_name = "有钱倔强";
                break;
            case "com.caldalio.belle.1012":
                mBuyShow.str_name = "大月卡";
                Singleton<EventManager>.Instance.DispatchEvent(EventID.YueKaBuyFinish);
                break;
            case "com.caldalio.belle.1013":
                mBuyShow.str_name = "小月卡";
                Singleton<EventManager>.Instance.DispatchEvent(EventID.YueKaBuyFinish);
                break;
            case "com.caldalio.belle.1014":
                mBuyShow.str_name = "周末狂欢";
                break;
            case "com.caldalio.belle.1015":
                mBuyShow.str_name = "宝石和写真券";
                break;
            case "com.caldalio.belle.1016":
                mBuyShow.str_name = "钟晨-夏日狂欢服装";
				NetLinkerManager.Http_Get_Bytes_Sign("activities", (djd) => {
				    Singleton<ActivityDataManager>.Instance.UpDataActivityData(djd["data"]);
	                UIStreetMainPage page = TTUIPage.GetPage<UIStreetMainPage>();
	                if (page!=null)
	                {
	                    page.RefreshActivityState();
	                }
				});
				break;
        }

        mBuyShow.ush_count = 1;
        List_BuyShow.Add(mBuyShow);
        CreateBuyShow();
    }

    /// <summary>
    /// Only payid is forwarded; name and price are ignored.
    /// </summary>
    public static void Play(string payid, string name = "", string price = "")
    {
        AndroidPay.Instance.BuyCommodity(payid);
    }


    #endregion

    #region 断开连接

    /// <summary>
    /// The canvas is parented to the main camera only if GameMain exists, and StartConnect runs on
    /// both the new and the reused canvas.
    /// </summary>
    public void CreateRecCanvas()
    {
        if (ReconnectScript == null)
        {
            GameObject ReconObj = Instantiate(Resources.Load("Commons/ReconnectCanvas")) as GameObject;
            if (GameMain.Instance != null)
            {
                ReconObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
            }
            ReconObj.transform.localScale = Vector3.one;
            ReconObj.transform.localPosition = Vector3.zero;
            ReconnectScript = ReconObj.GetComponent<ReconnectCanvas>();
            ReconnectScript.StartConnect();
        }
        else
        {
            ReconnectScript.StartConnect();
        }
    }
    #endregion

    #region VIP升级
    /// <summary>
    /// Scans the thresholds from the highest down for the first one the recharge total meets. With
    /// [0, 100, 500, 1000] and Money 600, the level is 2. It only continues when that level is
    /// higher than the stored level. If the felicity page is showing, the popup is deferred through
    /// its callback. SetLvM must have filled the list first; an empty list gives level 0.
    /// </summary>
    public void CreateVipUp()
    {
        byte by_temp = 0;
        for (int i = List_LvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= List_LvM[i])
            {
                by_temp = (byte)i;
                break;
            }
        }
        if (by_temp > Commons.by_S_VIPLv)
        {
            Commons.by_S_VIPLv = by_temp;
            // Reaching level 8 triggers a separate analytics call.
            if (Commons.by_S_VIPLv == 8)
            {
                TalkingDataCtr.Instance.Vip8();
            }
        }
        else
        {
            return;
        }

        Singleton<EventManager>.Instance.DispatchEvent(EventID.RoleInfoChange);

        // An existing VipUpCanvas suppresses a second popup, although the stored level and the
        // event still update.
        if (VipUpCanvasScript == null)
        {
            if (!TTUIPage.CheckIsShowing<UIActivityGetFelicityPage>())
            {
                VipUpCanvas.isLevelUp = true;
                CreateVipUpCanvas();
            }
            else
            {
                UIActivityGetFelicityPage.mDELE_VOID = new DELE_VOID(this.CreateVipUpCanvas);
            }
        }
    }

    public void CreateVipUpCanvas()
    {
        GameObject VipUpObj = Instantiate(Resources.Load("VipUp/VipUpCanvas")) as GameObject;
        VipUpObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
        VipUpObj.transform.localScale = Vector3.one;
        VipUpObj.transform.localPosition = Vector3.zero;
        VipUpCanvasScript = VipUpObj.GetComponent<VipUpCanvas>();
        VipUpCanvasScript.SetVip();
    }

    /// <summary>
    /// vip对比钻石数库充值数量
    /// </summary>
    public void SetLvM()
    {
        // Fills the list only once. VipTime must already be loaded; an empty array leaves the list
        // empty, so a later call tries again.
        if (List_LvM.Count > 0)
        {
            return;
        }
        uint tempXs = 0;
        for (int i = 0; i < VipTime.Count; i++)
        {
            tempXs = (uint)(int)VipTime[i]["money"];
            List_LvM.Add(tempXs);
        }
    }

    public static List<uint> ListLvM
    {
        get { return List_LvM; }
    }

    /// <summary>
    /// 分享功能
    /// witch 确定哪一张照片
    /// </summary>
    public void FBShare(int witch)
    {
        // The image link comes from MemoryPanel's girl order and the photo number; order 0 and
        // witch 3 give folder girl1 and file 10013.jpg. The same link is passed as both the
        // content and the photo URL.
        string strZCDownLoad = string.Format("http://cdn.example/nsjd/girl{0}/{1}{2}.jpg", MemoryPanel.Instance.byNowGirlOrder + 1, 1001 + MemoryPanel.Instance.byNowGirlOrder, witch);
        Uri mLink = new Uri(strZCDownLoad);
        Uri photoUri = new Uri("http://www.sina.com");

        FB.ShareLink(
                contentURL: mLink,
                contentTitle: "女神驾到",
                contentDescription: "写真",
                photoURL: mLink,
                callback: ShareCallBack
                );
    }
    private void ShareCallBack(IShareResult result)
    {
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
        }
    }
    #endregion

    #region 获得女神的日期
    public void GetTheGirlDay()
    {
        // GirlDays is an array indexed by byGirlOrder; the day field of that entry is cast to
        // byte.
        TextAsset GirlDef = Instantiate(Resources.Load("GirlDays")) as TextAsset;
        JsonData mGirlDays = JsonMapper.ToObject(GirlDef.text);

        ByNowGirlDay = (byte)(int)mGirlDays[(int)Instance.byGirlOrder]["day"];
    }

    #endregion

    #region CD计时

    /// <summary>
    /// 拿CD配置表
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetCDJson()
    {
        // Both slots are allocated before the first yield, so the cooldown methods can be used as
        // soon as Start has returned.
        byUsedCount = new byte[2];
        uiTimeStamp = new uint[2];

        b_NoAds = new bool[2];
        bIsThisAd = new bool[2];

        // Default table {0:120}. A successful, non-empty download replaces it with one entry per
        // array position: [{"cd":60},{"cd":300}] becomes {0:60, 1:300}. A failure or an empty
        // array keeps the default. Add would throw if this ran twice.
        dic_cdTime.Add(0, 120);

        string download = "http://cos.example/myfiles/adbTime.json";
        WWW www = new WWW(download);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            LogManager.LogError("----------------adbTime.json下载失败！");
        }
        else
        {
            JsonData mJsonData = JsonMapper.ToObject(www.text);
            if (mJsonData.Count > 0)
            {
                dic_cdTime.Clear();
                for (int i = 0; i < mJsonData.Count; i++)
                {
                    dic_cdTime.Add((byte)i, (ushort)(int)mJsonData[i]["cd"]);
                }
            }
        }

    }


    /// <summary>
    /// 按日期重置广告次数
    /// </summary>
    public void CompareToday()
    {
        // The stored value 0 means the no-ads cooldown is active (written by NOAdsSet); 1 means it
        // has ended.
        if (PlayerPrefs.HasKey("NoADB"))
        {
			if (PlayerPrefs.GetInt("NoADB") == 0)
            {
                b_NoAds[0] = true;
            }
            else
            {
                b_NoAds[0] = false;
            }
        }

        // First run: the current server time becomes the stamp and the use count starts at 0.
        if (!PlayerPrefs.HasKey("ADBTime"))
        {
            uiTimeStamp[0] = (uint)ComputeTime.GetServerTimeStamp();
            PlayerPrefs.SetString("ADBTime", uiTimeStamp[0].ToString());
            byUsedCount[0] = 0;
            PlayerPrefs.SetInt("ADBCount", 0);
        }
        else
        {
            uiTimeStamp[0] = Convert.ToUInt32(PlayerPrefs.GetString("ADBTime"));

            DateTime oldtiem = ComputeTime.GetNoralTime(PlayerPrefs.GetString("ADBTime"));
            // A stamp later than the current server time leaves the slot as it is and returns
            // before any day comparison.
            if (uiTimeStamp[0] > (uint)ComputeTime.GetServerTimeStamp())
            {
                return;
            }
            DateTime nowTime = ComputeTime.GetNoralTime(((uint)ComputeTime.GetServerTimeStamp()).ToString());
            // Only the day-of-month is compared. A new day resets the in-memory count and the
            // stamp; otherwise the stored count is loaded.
            if (nowTime.Day != oldtiem.Day)
            {
                byUsedCount[0] = 0;
                uiTimeStamp[0] = (uint)ComputeTime.GetServerTimeStamp();
                PlayerPrefs.SetString("ADBTime", uiTimeStamp[0].ToString());
            }
            else
            {
                byUsedCount[0] = (byte)PlayerPrefs.GetInt("ADBCount");
            }

        }
    }

    /// <summary>
    /// 判断CD时间是否到了
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CheckTime(byte type)
    {
        // In normal mode, zero uses today means the ad is available at once. Otherwise the
        // cooldown is looked up by use count and clamped to the last entry; with {0:60, 1:300,
        // 2:600}, count 1 needs 300 and count 5 needs 600. In no-ads mode, 600 seconds applies.
        if (!b_NoAds[0])
        {
            if (byUsedCount[0] == 0)
            {
                ush_cdNeedTime = 0;
                iOtherSeconds = 0;
                return true;
            }
            if (byUsedCount[0] < dic_cdTime.Count)
            {
                ush_cdNeedTime = dic_cdTime[byUsedCount[0]];
            }
            else
            {
                ush_cdNeedTime = dic_cdTime[(byte)(dic_cdTime.Count - 1)];
            }
        }
        else
        {
            ush_cdNeedTime = ush_noAdsCdTime;
        }
        iOtherSeconds =(int)(ComputeTime.GetServerTimeStamp() - uiTimeStamp[0]);
        // When the cooldown has passed, no-ads mode ends and 1 is saved, so the next check uses
        // the table again.
        if (iOtherSeconds >= ush_cdNeedTime)
        {
            if (b_NoAds[0])
            {
                b_NoAds[0] = false;
                PlayerPrefs.SetInt("NoADB", 1);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// adb广告设置
    /// </summary>
    public void ADBDown()
    {
        // Only counts when bIsThisAd[0] has been set for this ad. The flag is cleared at the end
        // so that one ad counts once. byUsedCount is a byte and wraps after 255.
        if (!bIsThisAd[0])
        {
            return;
        }
        byUsedCount[0]++;
        PlayerPrefs.SetInt("ADBCount", byUsedCount[0]);
        uiTimeStamp[0] = (uint)ComputeTime.GetServerTimeStamp();
        PlayerPrefs.SetString("ADBTime", uiTimeStamp[0].ToString());
        bIsThisAd[0] = false;
    }

    /// <summary>
    /// 获得还剩多久时间
    /// </summary>
    /// <returns></returns>
    public int GetOtherSeconds()
    {
        // Uses ush_cdNeedTime from the last CheckTime or NOAdsSet call. That field is shared with
        // the HY slot, so the matching check has to run first. For example, a need of 300 with 120
        // elapsed returns 180.
        iOtherSeconds = (int)(ComputeTime.GetServerTimeStamp() - uiTimeStamp[0]);
        if (ush_cdNeedTime - iOtherSeconds > 0)
        {
            return ush_cdNeedTime - iOtherSeconds;
        }
        else
        {
            if (b_NoAds[0])
            {
                b_NoAds[0] = false;
                PlayerPrefs.SetInt("NoADB", 1);
            }
        }
        return 0;
    }

    /// <summary>
    /// 领取ADB奖励
    /// </summary>
    public void NOAdsSet()
    {
        if (!bIsThisAd[0])
        {
            return;
        }
        // Puts slot 0 into no-ads mode with the fixed 600-second cooldown and restarts the clock
        // from now.
        b_NoAds[0] = true;
        PlayerPrefs.SetInt("NoADB", 0);
        ush_cdNeedTime = ush_noAdsCdTime;
        uiTimeStamp[0] =(uint)ComputeTime.GetServerTimeStamp();        
        PlayerPrefs.SetString("ADBTime", uiTimeStamp[0].ToString());
        bIsThisAd[0] = false;        
    }
    #endregion

    #region 会有广告的CD
    /// <summary>
    /// Same daily reset as CompareToday, applied to slot 1 under the HY PlayerPrefs keys.
    /// </summary>
    public void CompareHYToday()
    {
        if (PlayerPrefs.HasKey("NoHYADB"))
        {
			if (PlayerPrefs.GetInt("NoHYADB") == 0)
            {
                b_NoAds[1] = true;
            }
            else
            {
                b_NoAds[1] = false;
            }
        }

        if (!PlayerPrefs.HasKey("ADBHYTime"))
        {
            uiTimeStamp[1] = (uint)ComputeTime.GetServerTimeStamp();
            PlayerPrefs.SetString("ADBHYTime", uiTimeStamp[1].ToString());
            byUsedCount[1] = 0;
            PlayerPrefs.SetInt("ADBHYCount", 0);
        }
        else
        {
            uiTimeStamp[1] = Convert.ToUInt32(PlayerPrefs.GetString("ADBHYTime"));

            DateTime oldtiem = ComputeTime.GetNoralTime(PlayerPrefs.GetString("ADBHYTime"));

            if (uiTimeStamp[1] > (uint)ComputeTime.GetServerTimeStamp())
            {
                return;
            }

            DateTime nowTime = ComputeTime.GetNoralTime(((uint)ComputeTime.GetServerTimeStamp()).ToString());
            if (nowTime.Day != oldtiem.Day)
            {
                byUsedCount[1] = 0;
                uiTimeStamp[1] = (uint)ComputeTime.GetServerTimeStamp();
                PlayerPrefs.SetString("ADBHYTime", uiTimeStamp[1].ToString());
            }
            else
            {
                byUsedCount[1] = (byte)PlayerPrefs.GetInt("ADBHYCount");
            }

        }
    }

    /// <summary>
    /// 判断CD时间是否到了
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CheckHYTime(byte type)
    {
        // Same rules as CheckTime for slot 1. It uses the same dic_cdTime table and writes the
        // same ush_cdNeedTime and iOtherSeconds fields.
        if (!b_NoAds[1])
        {            
            if (byUsedCount[1] == 0)
            {
                ush_cdNeedTime = 0;
                iOtherSeconds = 0;
                return true;
            }
            if (byUsedCount[1] < dic_cdTime.Count)
            {
                ush_cdNeedTime = dic_cdTime[byUsedCount[1]];
            }
            else
            {
                ush_cdNeedTime = dic_cdTime[(byte)(dic_cdTime.Count - 1)];
            }
        }
        else
        {
            ush_cdNeedTime = ush_noAdsCdTime;
        }
        iOtherSeconds = (int)(ComputeTime.GetServerTimeStamp() - uiTimeStamp[1]);
        if (iOtherSeconds >= ush_cdNeedTime)
        {
            if (b_NoAds[1])
            {
                b_NoAds[1] = false;
                PlayerPrefs.SetInt("NoHYADB", 1);
            }
            return true;
        }        
        return false;
    }

    /// <summary>
    /// adb广告设置
    /// </summary>
    public void ADBHYDown()
    {
        // Counts the ad only when bIsThisAd[1] has been set, then clears it so the same ad cannot
        // count twice.
        if (!bIsThisAd[1])
        {
            return;
        }
        byUsedCount[1]++;
        PlayerPrefs.SetInt("ADBHYCount", byUsedCount[1]);
        uiTimeStamp[1] = (uint)ComputeTime.GetServerTimeStamp();
        PlayerPrefs.SetString("ADBHYTime", uiTimeStamp[1].ToString());
        bIsThisAd[1] = false;
    }

    /// <summary>
    /// 获得还剩多久时间
    /// </summary>
    /// <returns></returns>
    public int GetHYOtherSeconds()
    {
        // Relies on ush_cdNeedTime as last written by CheckHYTime or NOHYAdsSet.
        iOtherSeconds = (int)(ComputeTime.GetServerTimeStamp() - uiTimeStamp[1]);
        if (ush_cdNeedTime - iOtherSeconds > 0)
        {
            return ush_cdNeedTime - iOtherSeconds;
        }
        else
        {
            if (b_NoAds[1])
            {
                b_NoAds[1] = false;
                PlayerPrefs.SetInt("NoHYADB", 1);
            }            
        }
        return 0;
    }

    /// <summary>
    /// 领取ADB奖励
    /// </summary>
    public void NOHYAdsSet()
    {
        if (!bIsThisAd[1])
        {
            return;
        }
        // Puts slot 1 into no-ads mode with the 600-second cooldown and saves 0 under NoHYADB.
        b_NoAds[1] = true;
        PlayerPrefs.SetInt("NoHYADB", 0);
        ush_cdNeedTime = ush_noAdsCdTime;
        uiTimeStamp[1] = (uint)ComputeTime.GetServerTimeStamp();
        PlayerPrefs.SetString("ADBHYTime", uiTimeStamp[1].ToString());
        bIsThisAd[1] = false;
    }
    #endregion

    #region ADB广告

    public void NullMesCal()
    {
        bIsAdCancel = true;
    }
    #endregion

    #region 客户端跳转

    public void DelayToLogin()
    {
        // Both flags are cleared before the main UI is rebuilt.
        Commons.isDelayToLogin = false;
        bIsPRecon = false;
        UIResourceLoadMgr.GetUIPanel("GameMainCamera");
        // The coroutine runs on ManagerScript rather than on this component.
        ManagerScript.Instance.StartCoroutine(GameMain.Instance.CreateUI());
        if (Instance.byGuideStep == 3)
        {
            Instance.GuideCanvasScript.NextStep();
        }
		// The ad manager is initialised with the delayed girl id as a string.
		Singleton<AdMgr>.Instance.Init(uiDelayGirlId.ToString());
    }

    #endregion
    #endregion

    /// <summary>
    /// Returns the component assigned in Start, or null before that.
    /// </summary>
    public static Commons Instance
    {
        get
        {
            return _instance;
        }
    }

}
