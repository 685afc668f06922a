/*
 * Runs the start-up sequence before login. It initializes GCloud, checks for a newer app build,
 * runs Dolphin update sessions for the program and then for resources, preloads UI panels, and
 * finally hands control to the login panel. On the "tw" channel the build check is a web request
 * that can send the player to a store page; other channels run a program-only Dolphin session
 * instead. A running session is driven from Update while isUpdating is true. Dolphin callbacks set
 * exitUpdate, after which Update stops the service and resets the flags, and that releases the
 * coroutines waiting on isUpdating.
 */
using GCloud.Dolphin;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LoginMain : MonoBehaviour, DolphinCallBackInterface
{
    public Loading LoaingObj;
    public LoginPanel mLoginPanel;

    public Text Tips;
    DolphinFactory factory;
    DolphinMgrInterface mgr;
    AppUpdateInfo appData;
    /// <summary>
    /// isUpdating is true only between StartUpdateService and ResetParam; Update and the waiting
    /// coroutines both read it. exitUpdate is raised by callbacks and acted on in the next Update.
    /// </summary>
    bool isUpdating = false;
    bool exitUpdate = false;
    /// <summary>
    /// proPercent is added to progress each time a preloaded panel finishes; progress is clamped to
    /// 1 there.
    /// </summary>
    float proPercent;
    /// <summary>
    /// Shared by the panel preload steps and by the non-download animation in OnUpdateProgressInfo,
    /// which resets it whenever the tip message changes.
    /// </summary>
    float progress;

    void Start()
    {
        MainAudioSources.Instance.OpenBackMusic();
        GCloud.InitializeInfo initInfo = new GCloud.InitializeInfo(0L, "YOUR_GCLOUD_APP_KEY");
        GCloud.IGCloud.Instance.Initialize(initInfo);
        StartCoroutine(UpDateCheck());
        MainThread.Install();
    }
    /// <summary>
    /// Resource-only Dolphin pass. It yields one frame at a time until ResetParam clears
    /// isUpdating, which happens after a callback sets exitUpdate and Update stops the service, and
    /// then continues into game init.
    /// </summary>
    IEnumerator ResourceUpdateCheck()
    {
        this.DoStartUpdate(UpdateInitType.UpdateInitType_OnlySource);
        while (isUpdating)
        {
            yield return null;
        }
        GameMainInit();
    }
    /// <summary>
    /// Expects obj as "sourceRoot|targetRoot" and mirrors every file under sourceRoot +
    /// "SyncFolder" into targetRoot. Unity UI and PlayerPrefs calls are posted through
    /// MainThread.RunOnMainThread, while file I/O and logging run directly. GameMainInto is queued
    /// both on completion and when the source folder is absent.
    /// </summary>
    void CopyResourcesFromStreamingAssetsToPersistentDataPath(object obj)
    {
        string[] str = obj.ToString().Split('|');
        string scrdir = str[0] + "SyncFolder";
        if (!Directory.Exists(scrdir))
        {
            Debug.LogError("---------StreamingAssets目录下不存在文件夹：" + scrdir);
            MainThread.RunOnMainThread(GameMainInto);
            return;
        }
        DirectoryInfo FatherDirec = new DirectoryInfo(scrdir);
        FileInfo[] files = FatherDirec.GetFiles("*.*", SearchOption.AllDirectories);

        MainThread.RunOnMainThread(() =>
        {
            Tips.text = "正在第一次解包资源，此过程不消耗数据流量";
            LoaingObj.SetLoading(string.Empty, 0);
        });

        float allCount = files.Length;
        for (int i = 0; i < files.Length; i++)
        {
            FileInfo file = files[i];
            string fullName = file.FullName;
            // The relative part is taken from the first "SyncFolder" in the full path. For
            // example, source "/sa/SyncFolder/a/b.bin" with target root "/pd/" gives
            // "/pd/SyncFolder/a/b.bin".
            string tagrtFilePath = str[1] + fullName.Substring(fullName.IndexOf("SyncFolder"));
            LogManager.Log("---------------------tagrtFilePath:" + tagrtFilePath);
            string dicpath = Path.GetDirectoryName(tagrtFilePath);
            if (!Directory.Exists(dicpath))
            {
                Directory.CreateDirectory(dicpath);
            }
            LogManager.Log("---------------------mfilePath:" + fullName);
            // Existing target files are kept, so a repeated run copies only files that are
            // missing.
            if (!File.Exists(tagrtFilePath))
                File.Copy(fullName, tagrtFilePath);
            // The index is copied into a local so each queued lambda reports its own step.
            // allCount is a float, so with 4 files the posts are 0.25, 0.5, 0.75 and 1 rather than
            // integer zeros.
            int index = i;
            MainThread.RunOnMainThread(() =>
            {
                LoaingObj.SetLoading(string.Empty, (index + 1) / allCount);
            });
        }
        MainThread.RunOnMainThread(() =>
        {
            // The success flag is written only after the loop has copied every file.
            PlayerPrefs.SetString("FirstCopyResources", "Success");
        });
        LogManager.Log("------拷贝完成-------");
        MainThread.RunOnMainThread(GameMainInto);
    }
    void GameMainInit()
    {
        GameMainInto();
    }
    /// <summary>
    /// Expects the "tips" TextAsset to hold a JSON array of strings. Random.Range's int overload
    /// excludes the upper bound, so index falls in 0..Count-1.
    /// </summary>
    void GameMainInto()
    {
        SqLiteConnector.Instance.Connector("heartshore.db");
        string curVersion = CurrentBundleVersion.version;
        TextAsset TipsText = Resources.Load("tips") as TextAsset;
        JsonData tipsJson = JsonMapper.ToObject(TipsText.text);
        int index = UnityEngine.Random.Range(0, tipsJson.Count);
        this.Tips.text = (string)tipsJson[index];
        UIPanelBeforehand();
    }

    /// <summary>
    /// On "tw", the server's "Version" is compared with the local version. A higher server version,
    /// or an equal version with a higher BundleVersionCode, shows a store redirect that quits the
    /// app. Otherwise the resource check follows. Request or server errors show a dialog whose
    /// button restarts this coroutine.
    /// </summary>
    IEnumerator UpDateCheck()
    {
        if (ManagerScript.CHANNEL.Equals("tw"))
        {
            LoaingObj.gameObject.SetActive(true);
            LoaingObj.SetLoading("正在检测版本", 1f);
            string url = CurrentBundleVersion.webGameServerIp + "current_version_Android" + "";
            Debug.Log("-----------------------UpDateCheck URL:"+ url);
            WWW wwwData = new WWW(url);
            yield return wwwData;
            if (wwwData.error != null)
            {
                LogManager.LogError(new object[] { wwwData.error });
                SystemMessage.Instance.Set_SureButtonName("重试");
                SystemMessage.Instance.SetMessage("提示", "游戏更新版本检测失败，请重试！Error:" + wwwData.error, string.Empty, new SystemMsgHandler(() => { StartCoroutine(UpDateCheck()); }),null,false);
            }
            else
            {
                LogManager.Log(wwwData.text);
                JsonData data = JsonMapper.ToObject(wwwData.text);

                // A non-zero "code" means the server rejected the check, and it is treated like a
                // network error.
                int codeData = int.Parse(data["code"].ToString());
                if (codeData != 0)
                {

                    SystemMessage.Instance.Set_SureButtonName("重试");
                    SystemMessage.Instance.SetMessage("提示", "游戏更新版本检测失败，请重试！Error:" + wwwData.text, string.Empty, new SystemMsgHandler(() => { StartCoroutine(UpDateCheck()); }), null, false);

                }
                else
                {
                    // data is reassigned to the inner object, so the dialog lambdas below read
                    // "updateAddress" from it.
                    data = data["data"];
                    string newVersion = data["Version"].ToString().Trim();
                    // For example, server "1.2.10" against local "1.2.9" gives 1, so the redirect
                    // dialog is shown.
                    int versionCompare = CompareVersion(newVersion, CurrentBundleVersion.version);
                    if (versionCompare > 0)
                    {
                        SystemMessage.Instance.Set_SureButtonName("立即前往更新");
                        SystemMessage.Instance.SetMessage("版本更新", "游戏版本已更新:" + newVersion + "\n立即更新后领取大礼包，请前往谷歌商店更新。", string.Empty, new SystemMsgHandler(() =>
                        {
                            Application.OpenURL(data["updateAddress"].ToString());
                            Application.Quit();

                        }), null, false);
                    }
                    else if (versionCompare == 0)
                    {

                        // With equal version strings, only the integer build code decides. Server
                        // 12 against local 11 still forces the store update.
                        int bundleCode = int.Parse(data["BundleVersionCode"].ToString());
                        int currentbundleCode = CurrentBundleVersion.bundle;
                        if (bundleCode > currentbundleCode)
                        {
                            SystemMessage.Instance.Set_SureButtonName("立即前往更新");
                            SystemMessage.Instance.SetMessage("版本更新", "游戏版本已更新:" + newVersion + "\n立即更新，请前往谷歌商店更新。", string.Empty, new SystemMsgHandler(() =>
                            {
                                Application.OpenURL(data["updateAddress"].ToString());
                                Application.Quit();
                            }), null, false);
                        }
                        else
                        {
                            StartCoroutine(ResourceUpdateCheck());
                        }
                    }
                    else
                    {
                        StartCoroutine(ResourceUpdateCheck());
                    }
                }
            
            }
        }
        else
        {
            // Non-"tw" channels get a program-only Dolphin pass first, then the resource pass.
            this.DoStartUpdate(UpdateInitType.UpdateInitType_OnlyProgram);
            while (isUpdating)
            {
                yield return null;
            }
            StartCoroutine(ResourceUpdateCheck());
        }
    }

    private void LoginMainInto()
    {
        Commons.Instance.CreateNotice();
        LoaingObj.gameObject.SetActive(false);
        mLoginPanel.MainInTo();
    }

    /// <summary>
    /// Starts a chained preload of GirlsCanvas, then Canvas, then GameMainCamera. Only the first
    /// load is started here; the queue travels in args so each completion can start the next.
    /// </summary>
    void UIPanelBeforehand()
    {
        LoaingObj.gameObject.SetActive(true);
        Queue<LoadBeforehandVo> loadBeforehandVos = new Queue<LoadBeforehandVo>();
        loadBeforehandVos.Enqueue(new LoadBeforehandVo("Main/Canvas", "Canvas"));
        loadBeforehandVos.Enqueue(new LoadBeforehandVo("Main/GameMainCamera", "GameMainCamera"));
        UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas", "GirlsCanvas(Clone)", LoadBeforehandFinish, new object[] { loadBeforehandVos });
    }
    /// <summary>
    /// Called once per finished panel. When the queue is empty it initializes WxResourceDownLoad,
    /// then DownLoadManager, and only then enters the login screen.
    /// </summary>
    void LoadBeforehandFinish(UnityEngine.Object o, params object[] args)
    {
        this.progress += proPercent;
        if (this.progress > 1)
        {
            this.progress = 1;
        }
        Queue<LoadBeforehandVo> loadBeforehandVos = args[0] as Queue<LoadBeforehandVo>;
        if (loadBeforehandVos.Count <= 0)
        {
            WxResourceDownLoad.GetInstance().Init(() =>
            {
                MonoSingletion<DownLoadManager>.Instance.Init(LoginMainInto);
            });

        }
        else
        {
            LoadBeforehandVo vo = loadBeforehandVos.Dequeue();
            UIResourceLoadMgr.LoadUIPanelBeforehand(vo.path, vo.name, LoadBeforehandFinish, new object[] { loadBeforehandVos });
        }
    }

    /// <summary>
    /// The stop check runs after the drive in the same frame. ResetParam nulls mgr, so later frames
    /// do nothing until a new session starts.
    /// </summary>
    private void Update()
    {
        if (this.isUpdating && mgr != null)
        {
            mgr.DriveUpdateService();
        }
        if (this.exitUpdate && this.isUpdating && mgr != null)
        {
            mgr.StopUpdateService();
            ResetParam();
        }
    }

    /// <summary>
    /// ResetParam first drops any previous manager and flags. isUpdating is set only after
    /// StartUpdateService, so the waiting coroutines start polling on a live session.
    /// </summary>
    private void DoStartUpdate(UpdateInitType UpdateType)
    {
        this.ResetParam();

        this.factory = new DolphinFactory();
        this.appData = new AppUpdateInfo();

        this.mgr = this.factory.CreateDolphinMgr(this, this.appData);

        UpdateInitInfo updateInitInfo = new UpdateInitInfo();
        updateInitInfo.updateInitType = UpdateType;
        // Test mode points the session at the pre-download host; otherwise the regular download
        // host is used.
        if (SceneChangeDebug.m_instance.isTestMode)
            updateInitInfo.gameUpdateUrl = "pre-download.2.YOUR_GCLOUD_APP_ID.gcloudcs.com";
        else
            updateInitInfo.gameUpdateUrl = "download.1.YOUR_GCLOUD_APP_ID.gcloudcs.com";
        updateInitInfo.updateChannelId = CurrentBundleVersion.ChannelId;
        updateInitInfo.grayUpdate = false;
        // The manager must be initialized with this info before StartUpdateService is called.
        this.mgr.InitUpdateMgr(updateInitInfo, false, StringInitType.Chinese);

        this.mgr.StartUpdateService();
        this.isUpdating = true;
    }

    /// <summary>
    /// Passes the APK path and the current Android activity to a Java helper's installAPK. Returns
    /// true only when that call returns 0.
    /// </summary>
    private bool InstallApk(string path)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (null == jc)
        {
            return false;
        }

        AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (null == obj)
        {
            return false;
        }

        AndroidJavaObject mgrObj = new AndroidJavaObject("com.tencent.gcloud.dolphin.CuIIPSMobile");
        if (null == mgrObj)
        {
            return false;
        }

        int ret = mgrObj.Call<int>("installAPK", path, obj);
        if (0 != ret)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Compares dot-separated versions segment by segment as numbers. Missing or non-numeric
    /// segments count as 0. For example, "1.10" vs "1.9" gives 1, "1.2" vs "1.2.0" gives 0, and
    /// "1.a" vs "1.0" gives 0. The result is -1, 0 or 1.
    /// </summary>
    private static int CompareVersion(string a, string b)
    {
        string[] pa = a.Split('.');
        string[] pb = b.Split('.');
        int n = Math.Max(pa.Length, pb.Length);
        for (int i = 0; i < n; i++)
        {
            long va = 0, vb = 0;
            if (i < pa.Length) long.TryParse(pa[i].Trim(), out va);
            if (i < pb.Length) long.TryParse(pb[i].Trim(), out vb);
            if (va != vb) return va.CompareTo(vb);
        }
        return 0;
    }

    /// <summary>
    /// Does not stop the service itself; Update calls StopUpdateService before this.
    /// </summary>
    private void ResetParam()
    {
        this.isUpdating = false;
        this.exitUpdate = false;
        this.mgr = null;
        this.factory = null;
    }

    /// <summary>
    /// If already newest, the session is ended. A program update waits for the player to confirm a
    /// dialog before Continue. Other update types continue at once.
    /// </summary>
    public void OnNoticeNewVersionInfo(NewVersionInfo info)
    {
        if (info.isCurrentNewest)
        {
            this.exitUpdate = true;
        }
        else
        {
            if (info.updateType == UpdateType.UpdateType_Program)
            {
                SystemMessage.Instance.Set_SureButtonName("立即更新");
                SystemMessage.Instance.SetMessage("版本更新", "游戏版本已更新:" + info.versionStr + "\n立即更新后领取大礼包", string.Empty, new SystemMsgHandler(ContinueUpdate));
            }
            else
            {
                this.mgr.Continue();
            }
        }
    }

    /// <summary>
    /// mgr may already be null if the dialog is confirmed after the session has been reset, hence
    /// the check.
    /// </summary>
    private void ContinueUpdate()
    {
        if (this.mgr != null)
        {
            this.mgr.Continue();
        }
    }

    /// <summary>
    /// A new message that the current tip text does not contain restarts the pseudo-progress. While
    /// downloading, the bar shows nowSize/totalSize, for example 30/120 = 0.25. The float cast
    /// avoids uint integer division, and a totalSize of 0 is skipped. When not downloading,
    /// progress grows by Time.deltaTime per callback, clamped to 1.
    /// </summary>
    public void OnUpdateProgressInfo(string msg, uint nowSize, uint totalSize, bool isDownloading)
    {
        if (!this.Tips.text.Contains(msg))
        {
            this.progress = 0;
        }
        this.LoaingObj.gameObject.SetActive(true);
        this.Tips.text = msg;
        if (isDownloading)
        {
            if (totalSize > 0)
            {
                float barPercent = (float)nowSize / totalSize;
                LoaingObj.SetLoading(string.Empty, barPercent);
                if (LoaingObj.load_yellow.fillAmount == 1f)
                {
                    LoaingObj.load_yellow.fillAmount = 0;
                }
            }
        }
        else
        {
            LoaingObj.SetLoading("正在检测:", this.progress);
            progress += 1 * Time.deltaTime;
            if (progress > 1)
            {
                progress = 1;
            }
        }
    }

    /// <summary>
    /// Only error messages are shown. The retry button calls ContinueUpdate on the same manager.
    /// </summary>
    public void OnUpdateMessageBoxInfo(string msg, MessageBoxType msgBoxType, bool isError, uint errorCode)
    {
        if (isError)
        {
            SystemMessage.Instance.Set_SureButtonName("重试");
            SystemMessage.Instance.SetMessage("更新错误", "更新出现错误请检查网络并重试", string.Empty, new SystemMsgHandler(ContinueUpdate));
        }
    }

    /// <summary>
    /// The "Update" preference is recorded before install begins, and exitUpdate ends the session
    /// on the next frame.
    /// </summary>
    public void OnNoticeInstallApk(string apkPath)
    {
        PlayerPrefs.SetInt("Update", 1);

        this.exitUpdate = true;
        InstallApk(apkPath);
        Tips.text = "下载成功开始安装";
    }

    public void OnNoticeUpdateSuccess()
    {
        this.exitUpdate = true;
        Tips.text = string.Empty;
    }

    /// <summary>
    /// Required by the callback interface; first extraction needs no action here.
    /// </summary>
    public void OnNoticeFirstExtractSuccess()
    {
    }

    /// <summary>
    /// Stores the new resource version string under the "HotUpdate" preference.
    /// </summary>
    public void OnNoticeChangeSourceVersion(string newVersionStr)
    {
        PlayerPrefs.SetString("HotUpdate", newVersionStr);
        Tips.text = string.Empty;
    } 

   
}
