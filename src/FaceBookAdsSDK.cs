/*
 * Drives a native Android plugin that loads and plays Facebook rewarded video. Awake stores the
 * singleton, gets the plugin by passing it this object's name and starts loading the high tier. No
 * C# code calls the string handlers below; the plugin reaches them through that object name. A
 * load error steps down from high to middle to low. A completed view reports to AdMgr.CallFun and
 * reloads high, and Show restarts loading when nothing played and no load is running.
 */
using AudienceNetwork;
using System;
using UnityEngine;

public class FaceBookAdsSDK : MonoBehaviour
{
    public static event Action<string> onFaceBookAdsSDKDidFinishEvent;
    public static event Action<string> onFaceBookAdsSDKDidErrorEvent;

    public static string className = "com.nornero.belle.FaceBookAdsPluginClass";
    public AndroidJavaObject _plugin = null;
    static FaceBookAdsSDK m_instance = null;
    /// <summary>
    /// True from Load until a load succeeds or the low tier fails; Show checks it so it does not
    /// start a second load.
    /// </summary>
    bool isLoading = false;
    /// <summary>
    /// 当前请求的广告索引
    /// </summary>
    LoadAdsIndex mCurLoadIndex = LoadAdsIndex.UnKnow;

    float startTime = 0;
    AdsSeat mAdsSeat = AdsSeat.unKnow;

    bool isTimeOver = false;
    public static FaceBookAdsSDK Instance
    {
        get { return FaceBookAdsSDK.m_instance; }
        set { m_instance = value; }
    }
    RewardedVideoAd rewardedVideoAd;
    private bool isLoaded;
    private string adUnitId_android_high = "YOUR_FB_PLACEMENT_ID_ANDROID_HIGH";
    private string adUnitId_android_middle = "YOUR_FB_PLACEMENT_ID_ANDROID_MIDDLE";
    private string adUnitId_android_low = "YOUR_FB_PLACEMENT_ID_ANDROID_LOW";
    private string adUnitId_ios_high = "YOUR_FB_PLACEMENT_ID_IOS";
    private string adUnitId_ios_middle = "YOUR_FB_PLACEMENT_ID_IOS";
    private string adUnitId_ios_low = "YOUR_FB_PLACEMENT_ID_IOS";

    void OnDestroy()
    {
        FaceBookAdsSDK.m_instance = null;
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
        Debug.Log("RewardedVideoAdTest was destroyed!");
    }

    void Awake()
    {
        // Assigned before Load because Load calls Init instead of the plugin while m_instance is
        // null.
        FaceBookAdsSDK.m_instance = this;
        _plugin = new AndroidJavaClass(FaceBookAdsSDK.className).CallStatic<AndroidJavaObject>("GetInstance", gameObject.name);
        Load(LoadAdsIndex.Hight);
    }

    void onFaceBookAdsSDKLoaded(string args)
    {
        //正在加载设置为fault
        isLoaded = true;
        isLoading = false;
    }

    void onFaceBookAdsSDKDidCompleted(string msg)
    {
        Utility.Singleton<AdMgr>.Instance.CallFun();
        Load(LoadAdsIndex.Hight);

    }
    /// <summary>
    /// Each failure retries one tier lower. After the low tier fails, loading stops until Show or a
    /// completed view starts again from high.
    /// </summary>
    void onFaceBookAdsSDKDidError(string msg)
    {
        //广告播放失败会触发

        switch (mCurLoadIndex)
        {
            case LoadAdsIndex.UnKnow:
                break;
            case LoadAdsIndex.Hight:
                Load(LoadAdsIndex.Middle);
                break;
            case LoadAdsIndex.Middle:
                Load(LoadAdsIndex.Low);
                break;
            case LoadAdsIndex.Low:
                isLoading = false;
                break;
            default:
                break;
        }
    }

    #region 静态调用

    /// <summary>
    /// 广告初始化
    /// </summary>
    public static void Init()
    {
        // AddComponent runs Awake at once, which assigns m_instance and starts loading;
        // DontDestroyOnLoad keeps the object across scene loads.
        if (m_instance)
            return;

        try
        {
            GameObject go = new GameObject("FaceBookAdsSDK");
            m_instance = go.AddComponent<FaceBookAdsSDK>();
            DontDestroyOnLoad(go);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the FaceBookAdsSDK on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    string GetAdUnitId(LoadAdsIndex mindex)
    {
        string adUnitId_android = "unexpected_platform";
        switch (mindex)
        {
            // UnKnow uses the high-tier id.
            case LoadAdsIndex.UnKnow:
                adUnitId_android = adUnitId_android_high;
                break;
            case LoadAdsIndex.Hight:
                adUnitId_android = adUnitId_android_high;
                break;
            case LoadAdsIndex.Middle:
                adUnitId_android = adUnitId_android_middle;
                break;
            case LoadAdsIndex.Low:
                adUnitId_android = adUnitId_android_low;
                break;
            default:
                break;
        }

        return adUnitId_android;
    }
    /// <summary>
    /// 加载
    /// </summary>
    public void Load(LoadAdsIndex mindex)
    {
        isLoading = true;

        string adUnitId = GetAdUnitId(mindex);


        LogManager.Log("--------------------FaceBook正在加载:" + mindex);
        mCurLoadIndex = mindex;
        // With no instance the plugin call is skipped, and the new instance's Awake loads the high
        // tier instead of mindex.
        if (m_instance)
        {
            _plugin.Call("Load", adUnitId);
        }
        else
        {
            Init();
        }
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public bool Show()
    {
        bool isshow = _plugin.Call<bool>("Show");
        // If a load is already running when Show fails, that load is left to finish rather than
        // restarted.
        if (!isshow && !isLoading)
        {
            Load(LoadAdsIndex.Hight);
        }
        return isshow;
    }
    #endregion
}
