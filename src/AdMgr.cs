/*
 * Picks which ad network plays a rewarded ad and routes the result. Init registers the Facebook
 * and Unity wrappers, downloads a JSON weighting table in a coroutine and subscribes to the
 * cooldown event. ShowAd rate-limits requests and draws the next network from a queue that repeats
 * each entry by its weight. If that network cannot play, GetAds tries the others, and NoAdShow
 * runs when none can. A network that finishes an ad calls CallFun, which fires the reward event
 * once and then the cooldown event.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

public class AdMgr : Singleton<AdMgr>
{
    /// <summary>
    /// Only ids registered here can be shown, and GetAds tries fallbacks in this dictionary's
    /// enumeration order.
    /// </summary>
    Dictionary<AdsID, AdBase> allAds = new Dictionary<AdsID, AdBase>();

    /// <summary>
    /// Stays empty until DownAd finishes, so an early ShowAd gets the Facebook fallback.
    /// </summary>
    List<AdsData> allAdsData = new List<AdsData>();
    private bool isInit = false;
    string downPath = string.Empty;

    Queue<AdsData> showAds = new Queue<AdsData>();


    Queue<AdBase> getAds = new Queue<AdBase>();
    public void Init(string uid)
    {
        if (isInit)
        {
            return;
        }
        // Set before registering because adding the same key to allAds a second time would throw.
        isInit = true;

        allAds.Add(AdsID.faceBook, new FaceBookAds(uid, AdsID.faceBook));
        allAds.Add(AdsID.unity, new UnityAds(uid, AdsID.unity));

        downPath = CurrentBundleVersion.download + "/myfiles/TaiWanAds.json";
        ManagerScript.Instance.StartCoroutine(DownAd());

        // Removing before adding keeps TimeCD subscribed only once.
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.AdTimeCD, TimeCD);
        Singleton<EventManager>.Instance.AddEventListener(EventID.AdTimeCD, TimeCD);

    }

    /// <summary>
    /// 下载广告配置表配置，根据读取到的json进行执行
    /// </summary>
    /// <returns></returns>
    public IEnumerator DownAd()
    {
        WWW ad = new WWW(downPath);
        yield return ad;
        if (ad.error == null)
        {
            Debug.Log("下载广告配置数据成功！");
            InitAdsData(ad.text);
        }
        else
        {
            Debug.Log("下载广告配置数据失败！");
            // Without the table each registered network gets weight 1, so each plays once per
            // queue cycle.
            foreach (KeyValuePair<AdsID, AdBase> item in allAds)
            {
                allAdsData.Add(new AdsData(1, item.Key));
            }
        }
    }

    public void TestAds(string uid)
    {
        // Reads the table from the "ads" resource instead of downloading it, and appends to any
        // entries already in allAdsData.
        UnityEngine.Object jsonFile = GameObject.Instantiate(Resources.Load("ads"));
        TextAsset text = jsonFile as TextAsset;
        InitAdsData(text.text);
    }

    /// <summary>
    /// 解析广告配置表配置
    /// </summary>
    /// <returns></returns>
    private void InitAdsData(string datas)
    {
        // Expects an "ads" array whose items hold integer "adsID" and "weighing"; ids that are not
        // AdsID values or are not in allAds are dropped.
        JsonData jd = JsonMapper.ToObject(datas);
        JsonData adbanner = jd["ads"];
        for (int i = 0; i < adbanner.Count; i++)
        {
            if (Enum.IsDefined(typeof(AdsID), (int)adbanner[i]["adsID"]))
            {
                AdsID idtype = (AdsID)((int)adbanner[i]["adsID"]);
                if (allAds.ContainsKey(idtype))
                {
                    allAdsData.Add(new AdsData((int)adbanner[i]["weighing"], idtype));
                }

            }
        }

        //排序
        allAdsData.Sort((x, y) => { return y.weighing.CompareTo(x.weighing); });
    }
    public void TestInit(string uid = null)
    {
        uid = Util.GetGUID + UnityEngine.Random.Range(0, 1000);
    }

    public void ShowAdByAdsID(AdsID adsid, AdsSeat mAdsSeat = AdsSeat.unKnow)
    {
        getAds = null;
        if (allAds.ContainsKey(adsid))
        {
            allAds[adsid].Show(mAdsSeat);
        }
        else
        {
            GetAds(adsid, AdsSeat.unKnow);
        }

    }

    float lastrealtimeSinceStartup = -1;
    public void ShowAd(AdsSeat mAdsSeat = AdsSeat.unKnow)
    {
        // The first call records the time and goes on. A later call within 10 seconds of the last
        // accepted one returns without moving the mark: if a call is accepted at 5s, a call at 12s
        // is ignored and one at 16s is accepted.
        if (lastrealtimeSinceStartup == -1)
        {
            lastrealtimeSinceStartup = Time.realtimeSinceStartup;
        }
        else if (Time.realtimeSinceStartup - lastrealtimeSinceStartup <= 10)
        {
            return;
        }
        else
        {
            lastrealtimeSinceStartup = Time.realtimeSinceStartup;
        }

        // An empty queue is refilled from allAdsData, each entry as many times as its weighing. If
        // it is still empty it falls back to Facebook with weight 1, so Dequeue never runs on an
        // empty queue.
        if (showAds.Count <= 0)
        {
            // For example, unity with weight 3 and faceBook with weight 1 give unity, unity,
            // unity, faceBook, one entry per accepted call.
            foreach (AdsData item in allAdsData)
            {
                for (int i = 0; i < item.weighing; i++)
                {
                    showAds.Enqueue(item);
                }
            }
        }
        if (showAds.Count <= 0)
        {
            showAds.Enqueue(new AdsData(1, AdsID.faceBook));
        }

        // The entry is used up even if its network fails to show, so the next call moves on.
        AdsData tempData = showAds.Dequeue();

        if (allAds.ContainsKey(tempData.adsid))
        {
            AdBase tBaseAd = allAds[tempData.adsid];
            LogManager.Log("-------正在播放-------：" + tempData.adsid);
            if (!tBaseAd.Show(mAdsSeat))
            {
                GetAds(tempData.adsid, mAdsSeat);
            }
            else
            {
                return;
            }

        }
        else
        {
            GetAds(tempData.adsid, mAdsSeat);
        }

    }

    /// <summary>
    /// Runs when no registered network could show. Dropping the AdShow listeners stops a pending
    /// reward from firing later, and the player is told no ad is available.
    /// </summary>
    void NoAdShow()
    {
        Commons.Instance.NOAdsSet();
        Commons.Instance.NOHYAdsSet();

        //标记删除观看广告事件回调
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.AdShow);

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "没有可播放的广告", string.Empty, null, () => { return; }, false);
    }

    public void GetAds(AdsID mAdsID, AdsSeat mAdsSeat = AdsSeat.unKnow)
    {
        // Skips mAdsID because it has just failed or is not registered; the first other Show that
        // returns true ends the search.
        foreach (var item in allAds)
        {
            if (item.Key == mAdsID)
            {
                continue;
            }
            else if (item.Value.Show(mAdsSeat))
            {
                //已经播出广告
                LogManager.Log("-----------------当前广告没有播放成功需要找到一个可以播的广告  播放成功adsId:" + item.Key);
                return;
            }
        }

        //进行失败
        NoAdShow();
    }

    /// <summary>
    /// Dispatching AdShow before removing its listeners lets the current listeners get the reward
    /// exactly once. The AdTimeCD dispatch then reaches TimeCD.
    /// </summary>
    public void CallFun()
    {
        //调用对应广告回调
        Singleton<EventManager>.Instance.DispatchEvent(EventID.AdShow);

        //标记删除观看广告事件回调
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.AdShow);

        //调用回调函数
        Singleton<EventManager>.Instance.DispatchEvent(EventID.AdTimeCD);
    }

    void TimeCD(params object[] obj)
    {
        //进行刷新开始计时，小于时间范围的广告会跳过重新进行播放
        Commons.Instance.ADBDown();
        Commons.Instance.ADBHYDown();
    }
}
