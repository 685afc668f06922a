/*
 * Wraps WxResourceLoader so that UI code can load panels, textures and sprites by path and receive
 * them through callbacks. Panels load in one of two ways. LoadUIPanel is a one-off load that shows
 * the loading indicator and drops repeat requests through curLoad. The preload route goes through
 * LoadUIPanelBeforehand, which registers a LoadBeforehand per name in allUIPanel, then
 * OnBeforehandLoadFinish, which stores the asset, then GetUIPanel, which shows the panel now or
 * defers until the asset arrives, and finally DestroyUIPanel. Textures are cached by asset name in
 * mTextureDir until UnloadAsset_Texture drops them, and all of this state is static and shared by
 * every caller.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//当前客户端资源库管理器
public class UIResourceLoadMgr
{
    static OnResourceLoadedParamsobject onloadedUsr = null;
    static OnResourceLoadedParamsobject onloadedRole = null;
    static OnResourceLoadedParamsobject onloadedBuild = null;

    /// <summary>
    /// Paths with a load in flight. A second LoadUIPanel for the same path returns early until
    /// OnResourceLoadFinish clears the path, and that second caller's callback is not stored
    /// anywhere.
    /// </summary>
    private static List<string> curLoad = new List<string>();
    /// <summary>
    /// Keyed by panel name, not by path. An entry exists from LoadUIPanelBeforehand until
    /// DestroyUIPanel removes it.
    /// </summary>
    private static Dictionary<string, LoadBeforehand> allUIPanel = new Dictionary<string, LoadBeforehand>();

    public static void LoadUIPanel(string path, OnResourceLoadedParamsobject onloaded = null, params object[] args)
    {
        if (curLoad.Contains(path))
            return;

        curLoad.Add(path);
        SystemMessage.Instance.ShowLoading();
        // The path goes in args[0] so the finish handler can clear curLoad. The callback goes in
        // [1], and the caller's params array goes in [2] as a single element.
        WxResourceLoader.Load(path, typeof(GameObject), OnResourceLoadFinish, new object[] { path, onloaded, args });
    }

    public static void OnResourceLoadFinish(UnityEngine.Object o, params object[] args)
    {
        // The indicator is closed before anything else, so it also closes when the callback is
        // null or the load yields null.
        SystemMessage.Instance.CloseLoading();
        string path = args[0].ToString();
        if (curLoad.Contains(path))
            curLoad.Remove(path);

        // The length checks accept shorter arrays from other callers. From LoadUIPanel, args[2] is
        // the caller's whole params array, forwarded as one argument.
        if (args.Length > 1 && args[1] != null)
        {
            OnResourceLoadedParamsobject onloaded = args[1] as OnResourceLoadedParamsobject;
            if (args.Length > 2)
                onloaded.Invoke(o, args[2]);
            else
                onloaded.Invoke(o);
        }
    }
    //=============================================================
    public static void LoadUIPanelBeforehand(string path, string name, OnResourceLoadedParamsobject onloaded = null, params object[] args)
    {
        // A name that is already registered is ignored, so a repeat preload neither reloads the
        // asset nor replaces its callback.
        if (!allUIPanel.ContainsKey(name))
        {
            allUIPanel.Add(name, new LoadBeforehand(name));
            // A single extra argument is passed unwrapped; otherwise the whole array is passed,
            // even when it is empty. For example, args {5} reaches the callback as 5, while {5, 6}
            // arrives as the array.
            if (args.Length == 1)
            {
                WxResourceLoader.LoadAsset(path, typeof(GameObject), OnBeforehandLoadFinish,
                    new object[] { name, onloaded, args[0] });
            }
            else
                WxResourceLoader.LoadAsset(path, typeof(GameObject), OnBeforehandLoadFinish,
                    new object[] { name, onloaded, args });
        }
    }

    public static void OnBeforehandLoadFinish(UnityEngine.Object o, params object[] args)
    {
        string itemName = args[0].ToString();
        // The entry must still be registered when the load completes. DestroyUIPanel removes it,
        // and the indexer throws for a missing key.
        LoadBeforehand loader = allUIPanel[itemName];
        loader.assetObject = o;

        // isLoadShow is set by GetUIPanel when the panel was requested before its asset had
        // arrived, so the deferred LoadShow runs here.
        if (loader.isLoadShow)
        {
            loader.LoadShow();
        }

        if (args.Length > 1 && args[1] != null)
        {
            OnResourceLoadedParamsobject onloaded = args[1] as OnResourceLoadedParamsobject;
            if (args.Length > 2)
                onloaded.Invoke(o, args[2]);
            else
                onloaded.Invoke(o);
        }
    }
    //=============================================================
    public static void GetUIPanel(string name, OnResourceLoadedParamsobject mOnResourceLoaded = null, params object[] args)
    {
        LoadBeforehand loader;
        // Unknown names are ignored and the callback is not invoked.
        if (allUIPanel.TryGetValue(name, out loader))
        {
            // Unity's bool conversion treats both null and destroyed objects as false, so a
            // destroyed instance takes the else branch.
            if (loader.m_uiGameObject)
            {
                if (mOnResourceLoaded != null)
                {
                    if (args != null && args.Length > 0)
                        mOnResourceLoaded.Invoke(loader.m_uiGameObject, args);
                    else
                        mOnResourceLoaded.Invoke(loader.m_uiGameObject);
                }
            }
            else
            {
                // The callback and args are stored on the loader for LoadShow to use. Empty args
                // leave any previously stored args in place.
                loader.onloaded = mOnResourceLoaded;
                if (args != null && args.Length > 0)
                    loader.args = args;

                // If the asset is already here the panel is shown now. Otherwise the flag makes
                // OnBeforehandLoadFinish call LoadShow when the asset arrives.
                if (loader.assetObject)
                    loader.LoadShow();
                else
                    loader.isLoadShow = true;
            }
        }
    }
    //=============================================================
    public static void DestroyUIPanel(string name, OnResourceLoadedParamsobject mOnResourceLoaded = null, params object[] args)
    {
        LoadBeforehand loader;
        if (allUIPanel.TryGetValue(name, out loader))
        {
            // Both references are cleared and the entry removed, so a later LoadUIPanelBeforehand
            // with the same name starts from scratch.
            loader.assetObject = null;
            if (loader.m_uiGameObject)
                UnityEngine.Object.Destroy(loader.m_uiGameObject);

            loader.m_uiGameObject = null;
            allUIPanel.Remove(name);
            //释放掉无用资源
            Resources.UnloadUnusedAssets();
        }
    }

    #region 贴图

    private static string m_PersistentAssetBundleDataPath = ABConstConfig.GetPersistentAssetBundlePath_LoadAssetbundle;

    static Dictionary<string, Texture> mTextureDir = new Dictionary<string, Texture>();
    static Dictionary<string, ResVo> mTextureResVoDir = new Dictionary<string, ResVo>();

    /// <summary>
    /// 贴图引用
    /// </summary>
    private class ResVo
    {
        public ResVo(Texture texture)
        {
            this.texture = texture;
        }

        public Texture texture;

        /// <summary>
        /// Goes up once per GetTextureRes and down once per ReduceRefeCount. Nothing here bounds it
        /// at zero or frees the texture.
        /// </summary>
        public int refeCount = 0;

        public void ReduceRefeCount()
        {
            refeCount--;
            Debug.LogWarning("-----------------resName:" + texture.name + "-----ReduceRefeCount:" + refeCount);
        }

        private void AddRefeCount()
        {
            refeCount++;
            Debug.LogWarning("-----------------resName:" + texture.name + "-----AddRefeCount:" + refeCount);
        }

        public Texture GetTextureRes()
        {
            AddRefeCount();
            return texture;
        }
    }

    public static void LoadAsset_Texture(string assetName, OptionalSingleParams onloaded = null, RawImage mRawImage = null)
    {
        // A cache hit only returns early when a RawImage is given and the cached texture is still
        // alive; otherwise a fresh load is issued.
        if (mTextureDir.ContainsKey(assetName))
        {
            Texture temp = mTextureDir[assetName];
            if (temp != null && mRawImage != null)
            {
                mRawImage.texture = temp;
                if (onloaded != null)
                {
                    onloaded.Invoke(temp);
                }
                return;
            }
        }

        WxResourceLoader.Load(assetName, typeof(Texture2D),
            (UnityEngine.Object o, OnResourceLoadedArgs args) =>
            {
                if (o != null && mRawImage != null)
                {
                    mRawImage.texture = null;
                    mRawImage.texture = (o as Texture);

                    // A texture is cached only when a RawImage was supplied and the load
                    // succeeded. If the name is already cached, the existing entry is kept.
                    if (!mTextureDir.ContainsKey(assetName))
                    {
                        mTextureDir.Add(assetName, mRawImage.texture);
                    }
                }

                // The callback runs on failure too, receiving null.
                if (onloaded != null)
                {
                    onloaded.Invoke(o);
                }
            }, null);
    }

    public static void UnloadAsset_Texture(string assetName)
    {
        // Names that are not cached are ignored. The entry is removed before the texture is
        // unloaded, so the next LoadAsset_Texture reloads it.
        if (mTextureDir.ContainsKey(assetName))
        {
            Texture temp = mTextureDir[assetName];
            mTextureDir.Remove(assetName);
            Resources.UnloadAsset(temp);
            temp = null;
        }
    }
    #endregion

    #region 精灵贴图
    public static void LoadAsset_Sprite(string assetName, OptionalSingleParams onloaded = null, Image mImage = null)
    {
        WxResourceLoader.Load(assetName, typeof(Sprite), (UnityEngine.Object o, OnResourceLoadedArgs args) =>
        {
            if (o != null && mImage != null)
            {
                mImage.sprite = (o as Sprite);
            }

            if (onloaded != null)
            {
                onloaded.Invoke(o);
            }
        }, null);
    }
    /// <summary>
    /// One load is started per name, all aimed at the same Image, so the sprite from the last load
    /// to finish is the one that stays. onloaded fires once per name, and each load carries {total
    /// count, index}, which this callback ignores.
    /// </summary>
    public static void LoadAsset_Sprite(string[] assetNames, OptionalSingleParams onloaded = null, Image mImage = null)
    {
        for (int i = 0; i < assetNames.Length; i++)
        {
            WxResourceLoader.Load(assetNames[i], typeof(Sprite), (UnityEngine.Object o, object[] args) =>
            {
                if (o != null && mImage != null)
                {
                    mImage.sprite = (o as Sprite);
                }

                if (onloaded != null)
                {
                    onloaded.Invoke(o);
                }
            }, new object[] { assetNames.Length, i });
        }
    }
    #endregion

    #region 资源加载
    /// <summary>
    /// A direct pass-through, so loading rules and caching are whatever WxResourceLoader.Load
    /// applies.
    /// </summary>
    public static void LoadAsset(string assetName, System.Type assetType, OnResourceLoaded onloaded = null, Utility.OnResourceLoadedArgs_Object args = null)
    {
        WxResourceLoader.Load(assetName, assetType, onloaded, args);
    }

    #endregion
}
