/*
 * Sets up the app-wide client. On Start it fixes the frame rate, landscape-only autorotation and
 * screen sleep, builds the network client, registers command handlers, caches the Android activity
 * and starts a repeating server time request. When the connection is lost it shows a prompt whose
 * button calls ReLogin_Quick. ReLogin_Quick reconnects, and on success ReLoginServer starts
 * receiving and logs in again with the uid and ticket stored in PlayerPrefs. Device queries go
 * through the cached activity object. The static Instance is assigned in Start, so it is null
 * until Start has run.
 */
using System;
using UnityEngine;
using ProtocolBuffer;
using ProtoLogin;

/// <summary>
/// 程序中最重要的管理器，生存期从程序一运行到程序结束
/// </summary>
public class ManagerScript : MonoBehaviour
{
    /// <summary>
    /// 游戏所在区域
    /// </summary>
    public string area;
    public PlayMovie m_PlayMovie;
    public PlayVoice m_PlayVoice;
    public MovieChat m_MovieChat;

    [HideInInspector]
    public string AssetsPath;//Cos资源路径
    [HideInInspector]
    public AssetBundle IconAsset;
    [HideInInspector]
    public ClientNetwork m_ClientNetwork;

    private AndroidJavaObject _JaveObject;

    [HideInInspector]
    public string m_Mac = null; //mac地址

    /// <summary>
    /// On first read it asks the activity's getChannelCode and caches the result in cHANNEL.
    /// Setting the property to null makes the next read query Java again.
    /// </summary>
    public static string CHANNEL
    {
        get
        {
            if (cHANNEL == null)
            {
                var player = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = player.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
                CHANNEL = jo.Call<string>("getChannelCode");
                Debug.Log("-------------当前渠道号：" + CHANNEL);
            }

            return cHANNEL;
        }
        set { cHANNEL = value; }
    }

    private static ManagerScript s_Instance;

	void Start()
    {
        Application.targetFrameRate = 45;
        s_Instance = this;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // AssetsPath ends with a slash, so callers can append file names directly.
        AssetsPath = string.Format("file:///{0}/SyncFolder/", Application.persistentDataPath);
        m_ClientNetwork = new ClientNetwork(16385, 16385);
        // Both handlers are attached once, here. ReLogin_Quick reuses this same client object, so
        // the handlers stay attached across reconnects.
        m_ClientNetwork.NetworkError += (NetWorkError);
        m_ClientNetwork.LostConnectFun += (LostConnectFunc);
        Handler.RegisterCmdMain();
        var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = player.GetStatic<AndroidJavaObject>("currentActivity");
        // GetMacAddress returns nothing itself. m_Mac is filled only by CallBackMacAddress, so it
        // stays null until that runs.
        GetMacAddress();
        // The job is registered under the key ServerTimeTick so OnDestroy can remove it by that
        // same key.
        ClockTools.Add("ServerTimeTick", o => ServerTime.RequestServerTime(null), 60, -1);
    }

    void OnDestroy()
    {
        ClockTools.Remove("ServerTimeTick");
    }

    /// <summary>
    /// 网络错误
    /// </summary>
    /// <param name="msg"></param>
    void NetWorkError(string msg)
    {
        Debug.Log("NetError:" + msg);
    }

    /// <summary>
    /// 断开连接被调用
    /// </summary>
    void LostConnectFunc()
    {
        // No prompt appears while a LoginMain exists in the scene. Otherwise the word canvas is
        // hidden and the confirm button, renamed to 重连, triggers ReLogin_Quick.
        if (FindObjectOfType<LoginMain>() == null)
        {
            if (WordCanvas.Instance != null)
            {
                WordCanvas.Instance.gameObject.SetActive(false);
            }
            SystemMessage.Instance.Set_SureButtonName("重连");
            SystemMessage.Instance.SetMessage("提示", "与服务器断开连接请重新登录", string.Empty, ReLogin_Quick, null, false);
        }
    }

    /// <summary>
    /// 心跳程序
    /// </summary>
    void Heartbeat()
    {
        // Sends an empty heartbeat message on the login command with the
        // Network_Login.CTS_Heartbeat sub-command.
        CTS_Heartbeat ctshb = new CTS_Heartbeat();
        m_ClientNetwork.Send(ctshb, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_Heartbeat, false);
    }

    /// <summary>
    /// 重连服务器
    /// </summary>
    public void ReLogin_Quick()
    {
        try
        {
            // Shows the reconnect canvas and sets ServerRes.AlowType to 2 before connecting. The
            // result of the connect attempt arrives as the message passed to ReLoginServer.
            Commons.Instance.CreateRecCanvas();
            ServerRes.Instance.AlowType = 2;
            m_ClientNetwork.Connect(CurrentBundleVersion.serverip, CurrentBundleVersion.serverport, ReLoginServer);
         }
        catch (Exception ex)
        {
            // The exception is logged and not rethrown.
            Debug.Log(string.Format("连接异常:{0}", ex));
        }
    }

    public void ReLoginServer(string msg)
    {
        // Any message other than the exact text success counts as a failure and goes to the
        // reconnect script's ConnectFailed.
        if (msg == "success") //连接服务器成功
        {
            if (WordCanvas.Instance != null)
            {
                WordCanvas.Instance.gameObject.SetActive(true);
            }
            // The receive coroutine starts before the login is sent so the reply can be read. Mode
            // 1 with empty channel fields forms the quick relogin, and a missing uid or ticket key
            // in PlayerPrefs reads as 0.
            StartCoroutine(m_ClientNetwork.Recv());
            CTS_Login ctslogin = new CTS_Login();
            ctslogin.mode = 1;
            ctslogin.channel = string.Empty;
            ctslogin.channel_uid = string.Empty;
            ctslogin.uid = (uint)PlayerPrefs.GetInt("uid");
            ctslogin.ticket = (uint)PlayerPrefs.GetInt("ticket");
            ctslogin.version = CurrentBundleVersion.bundle;
            ctslogin.password = string.Empty;
            m_ClientNetwork.Send(ctslogin, (byte)Network_Cmd.Login, (byte)Network_Login.CTS_Login_Request, false);
            Commons.Instance.ReconnectScript.ConnectSuccess();
            // After reconnecting, this also issues a signed HTTP GET to mails/props/send.
            NetLinkerManager.Http_Get_Bytes_Sign("mails/props/send", null, null, 5);
        }
        else
        {
            Commons.Instance.ReconnectScript.ConnectFailed();
        }
    }

    /// <summary>
    /// 程序退出确认
    /// </summary>
    void Update()
    {
        // Escape, which is also the Android back key in Unity, opens a quit confirmation.
        // Confirming calls QuitGame, and cancelling shows the word canvas again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (WordCanvas.Instance != null)
            {
                WordCanvas.Instance.gameObject.SetActive(false);
            }
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.Set_CancleButtonName("取消");
            SystemMessage.Instance.SetMessage("提示", "是否退出游戏？", string.Empty, QuitGame, CancelQuit, true);
        }
    }

    void QuitGame()
    {
        Application.Quit();
    }

    void CancelQuit()
    {
        if (WordCanvas.Instance != null)
        {
            WordCanvas.Instance.gameObject.SetActive(true);
        }
    }

    void OnApplicationQuit()
    {
        // Closes the network client when the application quits.
        m_ClientNetwork.DisConnect();
    }

    public static ManagerScript Instance
    {

        get { return s_Instance; }
    }

    //获取mac地址
    public void GetMacAddress()
    {
        _JaveObject.Call("getMacAddress");
    }

    public bool isWebchatAvaliable()
    {
        bool install = _JaveObject.Call<bool>("isWebchatAvaliable");
        return install;
    }

    public bool isAlipaygphoneAvaliable()
    {
        bool install = _JaveObject.Call<bool>("isAlipaygphoneAvaliable");
        return install;
    }

    /// <summary>
    /// If the MAC received is empty, m_Mac falls back to the device unique identifier followed by
    /// the stored account integer, which is 0 when no account key exists.
    /// </summary>
    private void CallBackMacAddress(string mac)
    {
        m_Mac = mac;
        if (m_Mac == string.Empty)
        {
            m_Mac = SystemInfo.deviceUniqueIdentifier + PlayerPrefs.GetInt("account").ToString();
        }

    }

    /// <summary>
    /// Each device query re-fetches the activity if the cached object is missing, calls the Java
    /// method of the same name and logs the value before returning it.
    /// </summary>
    public int GetWifiSignalStrength()
    {
        int strength = 0;
        if (_JaveObject == null)
        {
            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _JaveObject = player.GetStatic<AndroidJavaObject>("currentActivity");
        }

        strength = _JaveObject.Call<int>("GetWifiSignalStrength");


        Debug.LogWarning("----------GetWifiSignalStrength--------:" + strength);
        return strength;
    }
    public int MonitorBatteryState()
    {
        int battery = 0;
        if (_JaveObject == null)
        {
            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _JaveObject = player.GetStatic<AndroidJavaObject>("currentActivity");
        }

        battery = _JaveObject.Call<int>("MonitorBatteryState");

        Debug.LogWarning("----------MonitorBatteryState--------:" + battery);
        return battery;
    }

    public int GetTeleSignalStrength()
    {
        int strength = 0;
        if (_JaveObject == null)
        {
            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _JaveObject = player.GetStatic<AndroidJavaObject>("currentActivity");
        }

        strength = _JaveObject.Call<int>("GetTeleSignalStrength");


        Debug.LogWarning("----------GetTeleSignalStrength--------:" + strength);
        return strength;
    }
    public WWW www_donw;
    static OptionalSingleParams wv;

    private static string cHANNEL = null;
}
