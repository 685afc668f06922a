/*
 * Static entry points that forward every load to the WxResourceDownLoad singleton. Only the first
 * Load overload checks SceneChangeDebug.LoadAssetBundles to choose between the
 * persistent-data-path bundle loader and LoadFromResourceAsyn; the other methods call the
 * LoadFromResourceAsyn variants directly.
 */
using System;
using UnityEngine;

/// <summary>
/// 资源加载对外提供的API
/// </summary>
public class WxResourceLoader
{
    /// <summary>
    /// 加载AssetBundle中的资源  Resources.Load 来 加载 assetbundle  &  resources 中 的资源
    /// </summary>
    /// <param name="assetName">文件名 不含后缀</param>
    /// <param name="assetType">资源类型</param>
    /// <param name="onloaded">加载成功后的回调(注意：如果同时加载多个资源，逻辑比较复杂，则在回调中做第二次加载资源的逻辑。)</param>
    /// <param name="args">回调中的参数(便于外部调用时需要把对象传入回调函数中直接进行赋值操作)</param>
    public static void Load(string assetName, Type assetType, OnResourceLoaded onloaded = null, OnResourceLoadedArgs args = null)
    {
        // When set, routes to the persistent-data-path bundle loader; otherwise to
        // LoadFromResourceAsyn.
        if (SceneChangeDebug.LoadAssetBundles)
        {
            WxResourceDownLoad.GetInstance().LoadAssetBundle_PersistentDataPath(assetName, assetType, onloaded, args);
        }
        else
        {
            WxResourceDownLoad.GetInstance().LoadFromResourceAsyn(assetName, assetType, onloaded, args);
        }
    }

    /// <summary>
    /// Unlike the overload above, this ignores the bundle flag and hands args as a params array to
    /// the callback.
    /// </summary>
    public static void Load(string assetName, Type assetType, OnResourceLoadedParamsobject onloaded = null, params object[] args)
    {
        WxResourceDownLoad.GetInstance().LoadFromResourceAsyn(assetName, assetType, onloaded, args);
    }

    public static void LoadAsset(string assetName, Type assetType, OnResourceLoadedParamsobject onloaded = null, params object[] args)
    {
        WxResourceDownLoad.GetInstance().LoadFromResourceAsynAsset(assetName, assetType, onloaded, args);
    }

    public static void TTUIAsyncLoad(string assetName, Action<UnityEngine.Object> onloaded)
    {
        // Asset type is fixed to GameObject here.
        WxResourceDownLoad.GetInstance().LoadFromResourceAsynTTUI(assetName, typeof(GameObject), onloaded);
    }
}
