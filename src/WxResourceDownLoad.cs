/*
 * Resolves asset names to AssetBundles and loads them in coroutines on a shared MonoBehaviour
 * instance, alongside helpers for Resources.LoadAsync, AssetBundle files and WWW reads. Init has
 * to finish first: in bundle mode it creates the caches and reads the prefab-to-bundle mapping
 * file into mDicPrefab2Ab. LoadAssetBundle_PersistentDataPath then sends each request down one of
 * three routes. It reads from a bundle kept in mMemAB, opens the bundle file, or queues behind an
 * open already in progress in mDicLoadingAb. File paths prefer the persistent directory and fall
 * back to StreamingAssets. Results come back through callbacks, and GameObjects are returned as
 * new instances, not the loaded prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using JsonConfig;
using LitJson;
using UnityEngine;
using Utility;

public class WxResourceDownLoad : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so GetInstance returns null before any instance has woken; if several
    /// instances exist, the last to wake wins.
    /// </summary>
    public static WxResourceDownLoad gWxResourceDownload;
    /// <summary>
    /// Prefab name mapped to its bundle entry. It stays null until Init runs in bundle mode.
    /// </summary>
    public Dictionary<string, MapPrefab2AbBean> mDicPrefab2Ab;
    /// <summary>
    /// Bundles kept open after a load whose first request was not a GameObject, so later requests
    /// can read from them without reopening the file.
    /// </summary>
    private Dictionary<string, AssetBundle> mMemAB;
    /// <summary>
    /// Requests waiting on a bundle that is being opened. A key exists only while that open and its
    /// queue drain are in progress.
    /// </summary>
    public Dictionary<string, Queue<ABLoadedBean>> mDicLoadingAb;

    // 资源 存放 + 加载路径  
    public string m_PersistentDataPath;
    public string m_StreamingAssetsPath;
    private string m_PersistentAssetBundleDataPath;
    private string m_StreamingAssetBundleDataPath;

    /// <summary>
    /// Appended to every bundle name to form its file name.
    /// </summary>
    private string assetTail = ".unity3d";

    public void Awake()
    {
        gWxResourceDownload = GetComponent<WxResourceDownLoad>();
        m_PersistentDataPath = ABConstConfig.GetPersistentPath_LoadAssetbundle;
        m_StreamingAssetsPath = ABConstConfig.GetStreamingAssetsPath_FileStream;
        m_PersistentAssetBundleDataPath = ABConstConfig.GetPersistentAssetBundlePath_LoadAssetbundle;
        m_StreamingAssetBundleDataPath = ABConstConfig.GetStreamingAssetBundlePath_LoadAssetbundle;
    }

    public static WxResourceDownLoad GetInstance()
    {
        return gWxResourceDownload;
    }

    /// <summary>
    /// 初始化资源列表，加载预制体与AssetBundle的映射文件（优先Persistent下的文件，否则使用streamingasset中的文件）
    /// </summary>
    public void Init(DELE_VOID callFun = null)
    {
        // The mapping is read only once and only in bundle mode; in every other case callFun runs
        // immediately. If the read fails or the text is empty, callFun is never called.
        if (SceneChangeDebug.LoadAssetBundles && mDicPrefab2Ab == null)
        {
            mDicPrefab2Ab = new Dictionary<string, MapPrefab2AbBean>();
            mMemAB = new Dictionary<string, AssetBundle>();
            mDicLoadingAb = new Dictionary<string, Queue<ABLoadedBean>>();
            GetInstance().LoadFromDataPath_WWW(BuildMapPrefab2AbLocalCacheUrl(ABConstConfig.PathMapPrefab2AbName),
                delegate(WWW www)
                {
                    if (www != null)
                    {
                        string content = www.text;
                        if (!string.IsNullOrEmpty(content))
                        {
                            List<MapPrefab2AbBean> l = ConfigFile.JsonDeserialize<List<MapPrefab2AbBean>>(content);
                            // For duplicate prefab names, the first entry is kept and each later
                            // one is logged as an error.
                            mDicPrefab2Ab.Clear();
                            for (int i = 0; i < l.Count; i++)
                            {
                                MapPrefab2AbBean map = l[i];
                                if (!mDicPrefab2Ab.ContainsKey(l[i].prefabName))
                                {
                                    mDicPrefab2Ab.Add(l[i].prefabName, map);
                                }
                                else
                                {
                                    LogManager.LogError("---------------------出现重名：" + l[i].prefabName);
                                }
                            }

                            LogManager.Log("初始化资源列表完成:count=" + mDicPrefab2Ab.Count);

                            if (callFun != null)
                            {
                                callFun.Invoke();
                            }
                        }
                        else
                        {
                            LogManager.LogWarning("init mapPrefab2Ab failed! mapPrefab2Ab.txt missing!");
                        }
                    }
                });
        }
        else
        {
            if (callFun != null)
            {
                callFun.Invoke();
            }
        }
    }

    public void LoadAssetBundle_PersistentDataPath(string assetName, Type resType, OnResourceLoaded onloaded = null,
        OnResourceLoadedArgs args = null)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        MapPrefab2AbBean map;
        // Assets missing from the mapping complete at once with a null result.
        if (mDicPrefab2Ab.TryGetValue(assetName, out map))
        {
            string abName = map.abName;
            LogManager.Log("----------------------正在加载：" + assetName + "---------------" + abName);
            if (mMemAB.ContainsKey(abName))
            {
                StartCoroutine(LoadFromMemAb(assetName, resType, abName, onloaded, args));
            }
            else
            {
                Queue<ABLoadedBean> loadBeans;
                // StartCoroutine runs LoadAssetsFromCache synchronously up to its first yield,
                // which registers the queue for abName. A second request in the same frame
                // therefore queues here rather than opening the file again.
                if (!mDicLoadingAb.TryGetValue(abName, out loadBeans))
                {
                    StartCoroutine(LoadAssetsFromCache(assetName, resType, abName, onloaded, args));
                }
                else
                {
                    // Queued requests are served by the coroutine that opened the bundle, in order
                    // of arrival.
                    loadBeans.Enqueue(ABLoadedBean.GetAbLoadedBean(onloaded, args, assetName, resType));
                }
            }
        }
        else
        {
            LogManager.LogWarning("mDicPrefab2Ab not have asset!" + assetName);
            if (onloaded != null)
            {
                onloaded.Invoke(null, args);
            }
        }
    }

    private IEnumerator LoadFromMemAb(string assetName, Type assetType, string abType,
        OnResourceLoaded onloaded = null, OnResourceLoadedArgs args = null)
    {
        MapPrefab2AbBean map;
        if (!mDicPrefab2Ab.TryGetValue(assetName, out map))
        {
            LogManager.LogWarning("mDicPrefab2Ab not have asset!" + assetName);
            StopCoroutine("LoadFromMemAb");
        }

        AssetBundle ab;
        if (!mMemAB.TryGetValue(abType, out ab))
        {
            LogManager.LogWarning("mMemAB中没有AssetBundle:" + abType + ",AssetName: " + assetName);
            StopCoroutine("LoadFromMemAb");
        }

        // A GameObject is handed back as an instance named after the mapped prefab, and any other
        // type as the asset itself. If the asset fails to load, only a warning is logged and
        // onloaded is not called.
        UnityEngine.Object ret = null;
        AssetBundleRequest abr = ab.LoadAssetAsync(assetName, assetType);
        yield return abr;
        UnityEngine.Object o = abr.asset;
        if (o == null)
        {
            LogManager.LogWarning("memAb加载Asset失败:" + assetName + ",assetBundle:" + abType);
        }
        else
        {
            LogManager.Log("memAb加载Asset成功:" + assetName + ",assetBundle:" + abType);
            o.name = map.prefabName;
            ret = o;
            if (assetType == typeof (GameObject))
            {
                ret = GameObject.Instantiate(o as GameObject) as GameObject;
                if (ret != null)
                {
                    ret.name = map.prefabName;
                }
            }

            if (onloaded != null)
            {
                onloaded.Invoke(ret, args);
            }
        }
    }

    private IEnumerator LoadAssetsFromCache(string assetName, Type assetType, string abType,
        OnResourceLoaded onloaded = null, OnResourceLoadedArgs args = null)
    {
        Queue<ABLoadedBean> waitLoadAsset;
        // The first request is queued before the first yield, so requests that arrive while the
        // file is opening join the same queue.
        if (!mDicLoadingAb.TryGetValue(abType, out waitLoadAsset))
        {
            Queue<ABLoadedBean> newWaitLoadAsset = new Queue<ABLoadedBean>();
            newWaitLoadAsset.Enqueue(ABLoadedBean.GetAbLoadedBean(onloaded, args, assetName, assetType));
            mDicLoadingAb.Add(abType, newWaitLoadAsset);
            string strPath = BuildABLocalCacheUrl(abType);
            LogManager.Log("-----------------资源加载完整路径：" + strPath);

            // strPath is the persistent copy when that file exists, and the StreamingAssets copy
            // otherwise.
            AssetBundleCreateRequest abcr = AssetBundle.LoadFromFileAsync(strPath);
            yield return abcr;
            if (abcr.assetBundle == null)
            {
                // When the bundle fails to open, the queue is dropped and every queued callback
                // receives null.
                mDicLoadingAb.Remove(abType);
                while (newWaitLoadAsset.Count > 0)
                {
                    ABLoadedBean failedBean = newWaitLoadAsset.Dequeue();
                    if (failedBean.mOnLoaded != null)
                    {
                        failedBean.mOnLoaded.Invoke(null, failedBean.mOnLoadedArgs);
                    }
                }
                LogManager.LogWarning("加载出错,地址:" + strPath);
            }
            else
            {
                AssetBundle ab = abcr.assetBundle;
                if (ab != null)
                {
                    if (mDicLoadingAb.TryGetValue(abType, out waitLoadAsset))
                    {
                        // Each asset loads with a yield in between, and the loop rechecks Count,
                        // so requests added during the drain are served too.
                        while (waitLoadAsset.Count > 0)
                        {
                            ABLoadedBean waitAbLoaded = waitLoadAsset.Dequeue();
                            string tmpAssetName = waitAbLoaded.mAssetName;
                            UnityEngine.Object ret = null;
                            // A request with an empty asset name is given null.
                            if (!string.IsNullOrEmpty(tmpAssetName))
                            {
                                AssetBundleRequest abr = ab.LoadAssetAsync(tmpAssetName, waitAbLoaded.mAssetType);
                                yield return abr;
                                UnityEngine.Object o = abr.asset;
                                if (o != null)
                                {
                                    o.name = tmpAssetName;
                                    // GameObjects come back as instances named after the requested
                                    // asset name; other types come back as the loaded asset.
                                    if (waitAbLoaded.mAssetType == typeof (GameObject))
                                    {
                                        ret = GameObject.Instantiate(o as GameObject) as GameObject;
                                        ret.name = tmpAssetName;
                                    }
                                    else
                                    {
                                        ret = o;
                                    }
                                    o = null;
                                }
                            }

                            // The callback runs even when the asset was not found, with ret null.
                            if (waitAbLoaded.mOnLoaded != null)
                            {
                                LogManager.Log("---------------------tmpAssetName:" + tmpAssetName);
                                waitAbLoaded.mOnLoaded.Invoke(ret, waitAbLoaded.mOnLoadedArgs);
                            }
                        }
                    }

                    LogManager.Log("---------------------AssetBundle加载完成：" + abType);
                    // The type of the request that opened the bundle decides whether it is kept.
                    // For example, if the first request is a Sprite, the bundle goes into mMemAB
                    // and later requests use LoadFromMemAb. If it is a GameObject, the bundle is
                    // unloaded with false, which keeps the instances already made, and the next
                    // request reopens the file.
                    if (assetType != typeof (GameObject))
                    {
                        if (!mMemAB.ContainsKey(abType))
                        {
                            mMemAB.Add(abType, ab);
                        }
                    }
                    else
                    {
                        //加载为游戏对象的立即释放
                        ab.Unload(false);
                        ab = null;
                    }
                    // Removed only after the keep-or-unload decision, so the next request either
                    // finds the bundle in mMemAB or opens it afresh.
                    mDicLoadingAb.Remove(abType);
                }
            }
        }
        else
        {
            LogManager.LogWarning("映射文件中没有资源：" + abType);
        }
    }

    /// <summary>
    /// 创建 本地  assetfile 文件路径 
    /// </summary>
    /// <param name="abName"> 资源文件名称  </param>
    public string BuildABLocalCacheUrl(string abName)
    {
        // Reuses the shared ObjectManager.strb buffer, which is cleared before each use; the
        // string returned by ToString does not depend on later reuse. For example, abName "ui"
        // gives the persistent directory plus "ui.unity3d" when that file exists, and the
        // streaming directory plus the same name otherwise.
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(ABConstConfig.GetPersistentAssetBundlePath_LoadAssetbundle);
        ObjectManager.strb.Append(abName);
        ObjectManager.strb.Append(assetTail);
        if (File.Exists(ObjectManager.strb.ToString()))
        {
            ObjectManager.strb.Length = 0;
            ObjectManager.strb.Append(m_PersistentAssetBundleDataPath);
        }
        else
        {
            ObjectManager.strb.Length = 0;
            ObjectManager.strb.Append(m_StreamingAssetBundleDataPath);
        }
        ObjectManager.strb.Append(abName);
        ObjectManager.strb.Append(assetTail);
        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// 创建 本地  assetfile 文件路径 
    /// </summary>
    /// <param name="fileName"> 资源文件名称  </param>
    public string BuildMapPrefab2AbLocalCacheUrl(string fileName)
    {
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(ABConstConfig.GetPersistentAssetBundlePath_LoadAssetbundle);
        ObjectManager.strb.Append(fileName);
        if (File.Exists(ObjectManager.strb.ToString()))
        {
            ObjectManager.strb.Length = 0;
            ObjectManager.strb.Append(ABConstConfig.GetPersistentAssetBundlePath_WWW);
        }
        else
        {
            ObjectManager.strb.Length = 0;
            ObjectManager.strb.Append(ABConstConfig.GetStreamingAssetBundlePath_WWW);
        }
        ObjectManager.strb.Append(fileName);
        return ObjectManager.strb.ToString();
    }

    public void LoadFromResourceAsyn(string assetName, Type assetType, OnResourceLoadedParamsobject onloaded = null,
        object[] args = null)
    {
        // An empty name returns without starting a coroutine and without calling onloaded.
        if (!string.IsNullOrEmpty(assetName))
        {
            StartCoroutine(FunLoadFromResourceAsyn(assetName, assetType, onloaded, args));
        }
    }

    private IEnumerator FunLoadFromResourceAsyn(string assetName, Type assetType,
        OnResourceLoadedParamsobject onloaded = null, object[] args = null)
    {
        ResourceRequest rr = Resources.LoadAsync(assetName, assetType);
        yield return rr;
        if (onloaded != null)
        {
            UnityEngine.Object temp = rr.asset;
            UnityEngine.Object ret = null;
            if (temp != null)
            {
                // GameObjects are instantiated and the copy is returned; other types are returned
                // as loaded. A missing asset logs an error and yields null.
                if (assetType == typeof (GameObject))
                {
                    ret = GameObject.Instantiate(temp) as GameObject;
                }
                else
                {
                    ret = temp;
                }
            }
            else
            {
                Debug.LogError("Resources中没有找到资源:" + assetName);
            }

            temp = null;

            if (onloaded != null)
            {
                onloaded.Invoke(ret, args);
            }
        }
    }

    public void LoadFromResourceAsyn(string assetName, Type assetType, OnResourceLoaded onloaded = null,
        OnResourceLoadedArgs args = null)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            StartCoroutine(FunLoadFromResourceAsyn(assetName, assetType, onloaded, args));
        }
    }

    private IEnumerator FunLoadFromResourceAsyn(string assetName, Type assetType, OnResourceLoaded onloaded = null,
        OnResourceLoadedArgs args = null)
    {
        ResourceRequest rr = Resources.LoadAsync(assetName, assetType);
        yield return rr;
        if (onloaded != null)
        {
            UnityEngine.Object temp = rr.asset;
            UnityEngine.Object ret = null;
            if (temp != null)
            {
                // Same rules as the object[] overload above, for the OnResourceLoaded and
                // OnResourceLoadedArgs signature.
                if (assetType == typeof (GameObject))
                {
                    ret = GameObject.Instantiate(temp) as GameObject;
                }
                else
                {
                    ret = temp;
                }
            }
            else
            {
                Debug.LogError("Resources中没有找到资源:" + assetName);
            }

            if (onloaded != null)
            {
                onloaded.Invoke(ret, args);
            }
        }
    }

    public void LoadFromResourceAsynAsset(string assetName, Type assetType, OnResourceLoadedParamsobject onloaded = null,
        object[] args = null)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            StartCoroutine(FunLoadFromResourceAsynAsset(assetName, assetType, onloaded, args));
        }
    }

    private IEnumerator FunLoadFromResourceAsynAsset(string assetName, Type assetType,
        OnResourceLoadedParamsobject onloaded = null, object[] args = null)
    {
        ResourceRequest rr = Resources.LoadAsync(assetName, assetType);
        // Listeners receive the ResourceRequest before it completes.
        Singleton<EventManager>.Instance.DispatchEvent(EventID.Loading, new object[] { rr });
        yield return rr;
        if (onloaded != null)
        {
            UnityEngine.Object temp = rr.asset;
            UnityEngine.Object ret = null;
            if (temp == null)
            {
                Debug.LogError("Resources中没有找到资源:" + assetName);
            }

            // The raw asset is returned without instantiation, even for GameObjects, and is null
            // when it is missing.
            ret = temp;

            if (onloaded != null)
            {
                onloaded.Invoke(ret, args);
            }
        }
    }

    public void LoadFromResourceAsynTTUI(string assetName, Type assetType, Action<UnityEngine.Object> onloaded)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            StartCoroutine(FunLoadFromResourceAsynTTUI(assetName, assetType, onloaded));
        }
    }

    private IEnumerator FunLoadFromResourceAsynTTUI(string assetName, Type assetType,
        Action<UnityEngine.Object> onloaded)
    {
        ResourceRequest rr = Resources.LoadAsync(assetName, assetType);
        yield return rr;
        if (onloaded != null)
        {
            UnityEngine.Object temp = rr.asset;
            UnityEngine.Object ret = null;
            if (temp == null)
            {
                Debug.LogError("Resources中没有找到资源:" + assetName);
            }

            // Like the asset variant above, the raw asset is returned and no instance is created.
            ret = temp;

            if (onloaded != null)
            {
                onloaded.Invoke(ret);
            }
        }
    }

    /// <summary>
    /// 加载assetbundle
    /// </summary>
    public void LoadAssetBundleAsync(string assetPath, Action<AssetBundle> callback)
    {
        StartCoroutine(LoadAssetBundleAsyncCoroutine(assetPath, callback));
    }

    private IEnumerator LoadAssetBundleAsyncCoroutine(string assetPath, Action<AssetBundle> callback)
    {
        AssetBundleCreateRequest abcr = AssetBundle.LoadFromFileAsync(assetPath);
        yield return abcr;
        // The callback gets null when the file cannot be opened. It is invoked without a null
        // check, so it must not be null.
        callback(abcr.assetBundle);
    }

    public void LoadFromDataPath_WWW(string assetPath, Action<WWW> callback)
    {
        StartCoroutine(LoadFromDataPath_WWW_Coroutine(assetPath, callback));
    }

    private IEnumerator LoadFromDataPath_WWW_Coroutine(string assetPath, Action<WWW> callbac)
    {
        WWW www = null;
        www = new WWW(assetPath);
        yield return www;
        // The callback runs only when there is no error; on error, only a warning is logged.
        if (string.IsNullOrEmpty(www.error))
        {
            if (callbac != null)
            {
                callbac(www);
            }
        }
        else
        {
            Debug.LogWarning(string.Format("---------------------------资源加载失败-----------:{0}-------:{1}", assetPath,
                www.error));
        }
        www.Dispose();
    }
}
