/*
 * Makes sure a movie, photo or voice resource exists locally before use, either by asking the
 * server for it or by downloading it directly. While a download runs it shows the shared DownLoad
 * panel. The check coroutines share AlowType as a wait flag: they set it to 1 when a fetch starts
 * and then yield each frame until it holds another value, which nothing in these coroutines sets
 * once the wait has begun. With one flag, overlapping checks share the same wait. The instance is
 * available only after Start.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.IO;

public class ServerRes : MonoBehaviour {
    private static ServerRes s_Instance = null;
    
    public byte AlowType; //允许处理的类型 0.第一次 1.加载服务器 2.已经加载

    /// <summary>
    /// 当前类的实例
    /// </summary>
    public static ServerRes Instance
    {
      get { return s_Instance; }
    }

    //当前UIPanel下的，但是不是UIPanel本身的相机，如果找到了，那么就要设置成本相机
    public Camera m_SystemCamera;
    
    // Use this for initialization
    void Start () {
        s_Instance = this;
    }

    //下载资源的包
    public IEnumerator CheckMovieRes(string name)
    {
        // Reset to 0 so that the wait below is skipped when the file already exists.
        AlowType = 0;

        //首页的动画除外
        if (name == "intro")
        {
            yield break;
        }

        // Movies live under persistentDataPath: name "a_b" maps to
        // .../SyncFolder/Memory/Resource/Movie/a_b.mp4.
        string FilePath = string.Format("{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4", Application.persistentDataPath, name);
        FileInfo _fileinfo = new FileInfo(FilePath);
        if (!_fileinfo.Exists)
        {
            //发送资源给服务器
            ProtoMain.CTS_DownLoadPath _RoleDownLoadPath = new ProtoMain.CTS_DownLoadPath();
            string[] SplitName = name.Split('_');
            _RoleDownLoadPath.type = (byte)1;
            // Only the first two underscore-separated parts are sent, so "a_b_c" becomes "a_b"; a
            // name with no underscore makes SplitName[1] throw.
            _RoleDownLoadPath.name = SplitName[0] + "_" + SplitName[1];
            ManagerScript.Instance.m_ClientNetwork.Send(_RoleDownLoadPath, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath, false);
            AlowType = 1;
        }

        while (AlowType == 1)
            yield return null;
    }

    //没有服务器
    public IEnumerator CheckMovieResNoServer(string resName, DELE_VOID mCallFun = null)
    {
        AlowType = 0;
        if (resName == "intro")
        {
            yield break;
        }

        string FilePath = string.Format("{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4", Application.persistentDataPath, resName);

        FileInfo _fileinfo = new FileInfo(FilePath);
        if (!_fileinfo.Exists)
        {
            DownLoadPath(resName, 1);
            AlowType = 1;
        }

        while (AlowType == 1)
            yield return null;

        // After the wait the callback runs unless AlowType is 2. It also runs when the file
        // already existed, because AlowType then stays 0. The "intro" exit above returns before
        // this point, so it never gets the callback.
        if (AlowType == 2)
        {
            //存在资源，不干什么
        }

        else if (mCallFun != null)
        {
            mCallFun();
        }
    }
        
    //有资源统计，把没有的资源统计出来
    public void DownLoadPath(string resName, int type)
    {
        string DownLoadPath = string.Empty;
        // Types 1 and 3 fetch from the movie folder and type 2 from the photo folder; any other
        // type leaves the path empty.
        if (type == 1 || type == 3)
        {
            DownLoadPath = string.Format("{0}/mymovie/{1}.o", CurrentBundleVersion.download, resName);
        }
        else if (type == 2)
        {
            DownLoadPath = string.Format("{0}/myphoto/{1}.o", CurrentBundleVersion.download, resName);
        }

        if (type != 3)
        {
            // The progress entry is added only when missing, because Dictionary.Add throws on a
            // duplicate key; repeat calls for the same name reuse the existing entry.
            if (!LoadAsset.Dic_Progress.ContainsKey(resName))
            {
                LoadAssetInfo _LoadAssetInfo = new LoadAssetInfo();
                _LoadAssetInfo.asset = null;
                _LoadAssetInfo.progress = 0f;
                LoadAsset.Dic_Progress.Add(resName, _LoadAssetInfo);
            }

            // For types 1 and 2 the download starts only once the panel has loaded, inside this
            // callback, and the panel is told which file to track.
            UIResourceLoadMgr.LoadUIPanel("Commons/DownLoad", delegate(UnityEngine.Object o, object[] objs)
            {
                LoadAsset tempLoadAsset = new LoadAsset(resName);

                // Started on ManagerScript rather than on this component, so the coroutine is
                // bound to ManagerScript's lifetime.
                ManagerScript.Instance.StartCoroutine(tempLoadAsset.DownLoadPackage(DownLoadPath, resName, 0));

                GameObject _DownLoad = o as GameObject;
                _DownLoad.name = "DownLoad";
                _DownLoad.transform.SetParent(GameMain.Instance.transform);
                _DownLoad.GetComponent<Canvas>().worldCamera = Instance.m_SystemCamera;
                _DownLoad.GetComponentInChildren<DownLoad>().filename = resName;
                _DownLoad.GetComponentInChildren<DownLoad>().bDownLoad = true;

            });
        }
        else
        {
            if (!LoadAsset.Dic_Progress.ContainsKey(resName))
            {
                LoadAssetInfo _LoadAssetInfo = new LoadAssetInfo();
                _LoadAssetInfo.asset = null;
                _LoadAssetInfo.progress = 0f;
                LoadAsset.Dic_Progress.Add(resName, _LoadAssetInfo);
            }

            // Type 3 downloads without any panel and passes 10240 as the third argument instead of
            // 0.
            LoadAsset tempLoadAsset = new LoadAsset(resName);

            //全部下载
            ManagerScript.Instance.StartCoroutine(tempLoadAsset.DownLoadPackage(DownLoadPath, resName, 10240));
        }

    }

    //下载资源的包
    public IEnumerator CheckXiezhenRes(string name)
    {
        // Photos are checked as .jpg files under XieZhen, and the full name is sent to the server
        // with type 2.
        string FilePath = string.Format("{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg", Application.persistentDataPath, name);
        FileInfo _fileinfo = new FileInfo(FilePath);
        if (!_fileinfo.Exists)
        {
            //发送资源给服务器
            ProtoMain.CTS_DownLoadPath _RoleDownLoadPath = new ProtoMain.CTS_DownLoadPath();
            _RoleDownLoadPath.type = (byte)2;
            _RoleDownLoadPath.name = name;
            ManagerScript.Instance.m_ClientNetwork.Send(_RoleDownLoadPath, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_DownLoadPath, false);
            AlowType = 1;
        }
        while (AlowType == 1)
            yield return null;
    }

    //下载资源的包
    public IEnumerator CheckVoiceRes(string name)
    {
        // Loads the list of downloadable voice names from voice.json. The file must be a JSON
        // array of strings, and each is compared exactly against name.
        string path = string.Format("{0}VoiceChat/DateVoice/voice.json", ManagerScript.Instance.AssetsPath);
        WWW www_voice = new WWW(path);

        yield return www_voice;

        string json_voice = www_voice.text;
        JsonData jvoice = JsonMapper.ToObject(json_voice);
        www_voice.Dispose();

        bool bVoiceRes = false;
        for (int i = 0; i < jvoice.Count; i++)
        {
            if ((string)jvoice[i] == name)
            {
                bVoiceRes = true;
                break;
            }
        }

        // A name missing from the list is marked 2, and the coroutine ends without downloading.
        if (!bVoiceRes)
        {
            AlowType = 2;
            yield break;
        }

        string DownLoadPath = string.Format("{0}/myvoice/{1}.o", CurrentBundleVersion.download, name);
        // Unlike DownLoadPath, the download coroutine starts right away, before the panel has
        // finished loading.
        AlowType = 1;

        if (!LoadAsset.Dic_Progress.ContainsKey(name))
        {
            LoadAssetInfo _LoadAssetInfo = new LoadAssetInfo();
            _LoadAssetInfo.asset = null;
            _LoadAssetInfo.progress = 0f;
            LoadAsset.Dic_Progress.Add(name, _LoadAssetInfo);
        }

        LoadAsset tempLoadAsset = new LoadAsset(name);

        ManagerScript.Instance.StartCoroutine(tempLoadAsset.DownLoadPackage(DownLoadPath, name, 0));

        UIResourceLoadMgr.LoadUIPanel("Commons/DownLoad", delegate(UnityEngine.Object o, object[] objs)
        {
            GameObject _DownLoad = o as GameObject;
            _DownLoad.name = "DownLoad";
            _DownLoad.transform.SetParent(GameMain.Instance.transform);
            _DownLoad.GetComponent<Canvas>().worldCamera = Instance.m_SystemCamera;
            _DownLoad.GetComponentInChildren<DownLoad>().filename = name;
            _DownLoad.GetComponentInChildren<DownLoad>().bDownLoad = true;

        });

        while (AlowType == 1)
            yield return null;
    }
}
