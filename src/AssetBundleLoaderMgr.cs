/*
 * Keeps a singleton that resolves prefab names to asset-bundle names and loads assets out of
 * bundles. Init fetches MapPrefab2Ab.txt from streaming assets as WWW text, parses the JSON into
 * mDicPrefab2Ab, and then runs the queued callbacks. LoadAssetBundle_PersistentDataPath and
 * LoadFromMemAb look an asset up through that map and mMemAB, both of which only Init creates, so
 * Init must run first. A separate chain loads by file path: LoadAssetBundle asks
 * LoadDependenceAssets, which loads the manifest, then every dependency, then the target bundle.
 * Each step goes through LoadResReturnLoadFromFileAsync.
 */
using System.Collections.Generic;
using System.Linq;
using JsonConfig;
using UnityEngine;
using Utility;
using System;

public class AssetBundleLoaderMgr : Singleton<AssetBundleLoaderMgr>
{

    /// <summary>
    /// Maps a prefab name to its bean, which holds the bundle name and the prefab name. When the
    /// list contains duplicate names, the first entry is kept.
    /// </summary>
    public Dictionary<string, MapPrefab2AbBean> mDicPrefab2Ab;

    /// <summary>
    /// Maps a bundle name to a loaded AssetBundle. The lookups here only read it.
    /// </summary>
    private Dictionary<string, AssetBundle> mMemAB;

    public Dictionary<string, Queue<ABLoadedBean>> mDicLoadingAb;

    /// <summary>
    /// These field initializers read ABConstConfig once, when the singleton is constructed, and do
    /// not recompute afterwards.
    /// </summary>
    public string m_PersistentDataPath = ABConstConfig.GetPersistentPath_LoadAssetbundle;
    public string m_StreamingAssetsPath = ABConstConfig.GetStreamingAssetsPath_FileStream;

    //PersistentAssetBundlePath ,存放在Assetbundle里  
    private string m_PersistentAssetBundleDataPath = ABConstConfig.GetPersistentAssetBundlePath_LoadAssetbundle;

    //StreamingAssetbundleDataPath
    private string m_StreamingAssetBundleDataPath = ABConstConfig.GetStreamingAssetBundlePath_LoadAssetbundle;



    /// <summary>
    /// Appended to bundle names to form file names, and stripped again to recover asset names.
    /// </summary>
    private string assetTail = ".unity3d";

    /// <summary>
    /// Non-null only while the list download is pending, so it doubles as the "still loading" flag.
    /// </summary>
    private List<DELE_VOID> mInitWaiting;

    /// <summary>
    /// Runs only when LoadAssetBundles is on and the map is not yet built; otherwise callFun runs
    /// at once, or after the list if it is still loading. callFun is called only after a non-empty
    /// list has been parsed, so a null result or empty text leaves it uncalled.
    /// </summary>
    public void Init(DELE_VOID callFun = null)
    {
        // True only when bundle loading is enabled and no map has been built yet.
        bool flag = (SceneChangeDebug.LoadAssetBundles && mDicPrefab2Ab == null);
        if (flag == false)
        {                    
            if (mInitWaiting != null)
            {
                if (callFun != null) mInitWaiting.Add(callFun);
                return;
            }
            if (callFun != null) callFun();
            return;
        }


        // The map exists before the download finishes. A repeated Init therefore returns early and
        // queues its callback until the list has been parsed.
        mDicPrefab2Ab = new Dictionary<string, MapPrefab2AbBean>();
        mMemAB = new Dictionary<string, AssetBundle>();
        mInitWaiting = new List<DELE_VOID>();

        WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ABConstConfig.GetStreamingAssetsPath_WWW + Util.GetRuntimePlatform() + "/AllAssetBundle/MapPrefab2Ab.txt", (www)=>
        {
            // The list is swapped out and the field set to null before any callback runs. An Init
            // called from inside a callback therefore runs its callFun at once instead of landing
            // in a list nobody reads.
            List<DELE_VOID> waiting = mInitWaiting;
            mInitWaiting = null;
            // The field is already cleared at this point. On a null or empty result, queued
            // callbacks are dropped, and because the map is now non-null, later Init calls run
            // their callbacks at once against an empty map.
            if (www != null)
            {
                string text = www.text;

                if (!string.IsNullOrEmpty(text))
                {
                    List<MapPrefab2AbBean> mapPrefab2AbList = JsonConfig.ConfigFile.JsonDeserialize<List<MapPrefab2AbBean>>(text);
                    // The ContainsKey check below skips repeated prefab names, so the first
                    // occurrence wins.
                    mDicPrefab2Ab.Clear();
                    for (int i = 0; i < mapPrefab2AbList.Count; i++)
                    {
                        MapPrefab2AbBean mapBean = mapPrefab2AbList[i];

                        if (mDicPrefab2Ab.ContainsKey(mapPrefab2AbList[i].prefabName) == false)
                        {
                            mDicPrefab2Ab.Add(mapPrefab2AbList[i].prefabName, mapBean);
                        }
                    }
                    UnityEngine.Debug.LogWarning("初始化资源列表完成:count=" + mDicPrefab2Ab.Count);
                    if (callFun != null) callFun();
                    if (waiting != null)
                    {
                        for (int i = 0; i < waiting.Count; i++) waiting[i]();
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("init mapPrefab2Ab failed! mapPrefab2Ab.txt missing!");
                }
            }
        });
    }       
    
    /// <summary>
    /// 加载assetBundle
    /// 1.Update.cs中CheckFileState()更新ab（更新时为异步WWW加载）
    /// 2.update完后，SceneChangeMgr.cs 切换场景中，syncMgr对象
    /// </summary>
    public void LoadAssetBundle_PersistentDataPath(string assetName, Type resType, OnResourceLoaded onloaded = null, OnResourceLoadedArgs args = null)
    {
        // An empty name returns without calling onloaded at all.
        if (string.IsNullOrEmpty(assetName)) return;
        {//mDicPrefab2Ab
            MapPrefab2AbBean mapBean;
            // Needs Init to have built the map. A mapped asset whose bundle is not in mMemAB gets
            // onloaded with null.
            if (mDicPrefab2Ab.TryGetValue(assetName, out mapBean))
            {
                // Despite the variable's name, this holds the bundle name taken from the bean.
                string scenName = mapBean.abName;

                {
                    if (mMemAB.ContainsKey(scenName))
                    {
                        UnityEngine.Debug.LogWarning("从memAb加载:"+ scenName);
                        // LoadFromMemAb repeats the map lookup. For GameObject requests it returns
                        // a new instance, not the bundle asset.
                        UnityEngine.Object obj = LoadFromMemAb(assetName, resType);
                        if (onloaded != null) onloaded(obj, args);
                    }
                    else
                    {
                        if (onloaded != null) onloaded(null, args);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogWarning("mDicPrefab2Ab not have asset!" + assetName);
                if (onloaded != null) onloaded(null, args);
            }
        }
    }


    public UnityEngine.Object LoadFromMemAb(string assetName, Type assetType)
    {
        MapPrefab2AbBean mapBean;
        // Unmapped names give null with no log.
        if (!mDicPrefab2Ab.TryGetValue(assetName, out mapBean))
        {
            return null;
        }

        string scenName = mapBean.abName;

        AssetBundle assetBundle;
        if (!mMemAB.TryGetValue(scenName, out assetBundle))
        {
            UnityEngine.Debug.LogWarning("mMemAB中没有AssetBundle:" + scenName + ",AssetName: " + assetName);
            return null;
        }

        UnityEngine.Object res = null;
        // Returns null when the bundle lacks the asset.
        var obj = assetBundle.LoadAsset(assetName, assetType);
        if(obj == null)
        {
            UnityEngine.Debug.LogWarning("memAb加载Asset失败:" + assetName+",assetBundle:"+ scenName);
            return obj;
        }
        UnityEngine.Debug.LogWarning("memAb加载Asset成功:" + assetName + ",assetBundle:" + scenName);


        // Renames the asset object held by the bundle. The clone is renamed again below because
        // Instantiate adds "(Clone)" to the name.
        obj.name = mapBean.prefabName;
        res = obj;
        // Only an exact GameObject request instantiates. Any other type returns the shared asset
        // itself.
        if (assetType == typeof(UnityEngine.GameObject))
        {
            var go = UnityEngine.GameObject.Instantiate(obj);
            res = go;
            if (go != null)
            {
                go.name = mapBean.prefabName;
            }
        }

        return res;
    }

    public string BuildABLocalCacheUrl(string abName)
    {
        // Reuses a shared builder from ObjectManager, resetting it first. The result is copied out
        // by ToString before any other caller can reuse the builder.
        ObjectManager.strb.Length = 0;

        // Example: with the flag on, abName "ui" gives the streaming bundle folder plus
        // "ui.unity3d". Otherwise the persistent bundle folder is used.
        if (SceneChangeDebug.FoceStreamingResouceLoad)
        {
            ObjectManager.strb.Append(m_StreamingAssetBundleDataPath);
        }
        else
        {
            ObjectManager.strb.Append(m_PersistentAssetBundleDataPath);
        }
        ObjectManager.strb.Append(abName);
        ObjectManager.strb.Append(this.assetTail);
        return ObjectManager.strb.ToString();
    }

    //加载到StreamingAssets下就可以以www的方式直接访问（会识别下面的所有目录与文件）
    //而其他（Resources目录等）可被unity知识产权加密（无法读取）
    public void LoadAssetBundle(string name, Type resType, Action<UnityEngine.Object> callback)
    {
        // The manifest is queried with the suffixed name. Example: "hero" becomes "hero.unity3d".
        name += this.assetTail;

        Action<List<AssetBundle>> action = delegate(List<AssetBundle> depenceAssetBundles)
        {

            // Uses this class's GetRuntimePlatform with no AllAssetBundle folder. Example on
            // Android: the streaming prefix plus "Android/hero.unity3d".
            string realName = m_StreamingAssetsPath + GetRuntimePlatform() + "/" + name;

            LoadResReturnLoadFromFileAsync(realName, delegate(AssetBundle asBundle)
            {

                // Strips the folder and suffix from the path to get the asset name, so
                // ".../Android/hero.unity3d" yields "hero".
                int index = realName.LastIndexOf("/");
                string assetName = realName.Substring(index + 1);
                assetName = assetName.Replace(this.assetTail, string.Empty);
                AssetBundle assetBundle = asBundle;
                UnityEngine.Object originAsset = assetBundle.LoadAsset(assetName, resType);
                if (resType == typeof(GameObject))//对Unity Asset的实例化返回值
                {
                    originAsset = GameObject.Instantiate(originAsset) as GameObject;
                    // After instantiating, Unload(false) frees the bundle but keeps the instance.
                    // For other types the bundle stays loaded.
                    assetBundle.Unload(false);
                }
                callback(originAsset);
            }
            );
        };
        LoadDependenceAssets(name, action);
    }

    //加载依赖
    //name:要加载的目标对象
    private void LoadDependenceAssets(string targetAssetName, Action<List<AssetBundle>> action)
    {
        UnityEngine.Debug.Log("要加载的目标资源:" + targetAssetName);

        Action<AssetBundleManifest> abManifestAction = delegate(AssetBundleManifest manifest)
        {

            List<AssetBundle> depenceAssetBundles = new List<AssetBundle>();

            // Gets the names of all dependencies of the target bundle as the manifest records
            // them.
            string[] dependences = manifest.GetAllDependencies(targetAssetName);
            UnityEngine.Debug.Log("依赖文件个数：" + dependences.Length);

            int totalCount = dependences.Length;
            int finishedCount = 0; //依赖加载完成数

            // With no dependencies, the target load starts immediately.
            if (totalCount == 0)
            {
                action(depenceAssetBundles);
                return;
            }

            for (int i = 0; i < totalCount; i++)
            {


                //依赖文件名称
                string dependenceAssetName = dependences[i];

                // The variable is declared inside the loop body, so each callback captures its own
                // path.
                dependenceAssetName = m_StreamingAssetsPath + GetRuntimePlatform() + "/" + dependenceAssetName;

                LoadResReturnLoadFromFileAsync(dependenceAssetName,
                    delegate(AssetBundle asBundle)
                    {

                        int index = dependenceAssetName.LastIndexOf("/");
                        string assetName = dependenceAssetName.Substring(index + 1);
                        assetName = assetName.Replace(this.assetTail, string.Empty);
                        AssetBundle assetBundle = asBundle;
                        depenceAssetBundles.Add(assetBundle);

                        // Completions are counted in whatever order they arrive. action runs once,
                        // when the last dependency reports back.
                        finishedCount++;

                        //所有依赖资源加载完成   加载目标资源
                        if (finishedCount == totalCount)
                        {
                            action(depenceAssetBundles);
                        }
                    }
                );
            }
        };

        LoadAssetBundleManifest(abManifestAction);
    }

    //加载AssetBundleManifest
    private void LoadAssetBundleManifest(Action<AssetBundleManifest> action)
    {
        //文件名
        string platformName = GetRuntimePlatform();
        //全路径
        string fileFullPath = m_StreamingAssetsPath + platformName + "/" + platformName;

        LoadResReturnLoadFromFileAsync(fileFullPath, delegate(AssetBundle asBundle)
        {

            AssetBundle assetBundle = asBundle;
            UnityEngine.Object originManifest = assetBundle.LoadAsset("AssetBundleManifest");
            // Unload(false) keeps the loaded manifest object usable after the bundle is released.
            assetBundle.Unload(false);
            AssetBundleManifest tempManifest = originManifest as AssetBundleManifest;
            action(tempManifest);
        }
        );
    }

    /// <summary>
    /// 硬盘读，并返回 AssetBundle
    /// </summary>
    /// <param name="pathName">资源路径</param>
    /// <param name="callback">回调函数</param>
    //IPhone真机平台只支持这种方式
    public void LoadResReturnLoadFromFileAsync(string pathName, Action<AssetBundle> callback)
    {
        UnityEngine.Debug.Log("加载：" + pathName);

        // The load is handed to WxResourceDownLoad. When and how the callback fires depends on
        // that class.
        WxResourceDownLoad.GetInstance().LoadAssetBundleAsync(pathName, callback);
        return;
    }


    //得到运行平台
    private string GetRuntimePlatform()
    {
        // Platforms not listed below, such as Linux, fall back to "Android". Example: OSXPlayer
        // gives "OSX".
        string platformName = "Android";

        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {

            platformName = "Windows";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {

            platformName = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

            platformName = "IOS";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            platformName = "OSX";
        }

        return platformName;
    }

}
