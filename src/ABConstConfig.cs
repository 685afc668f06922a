using System;
using System.IO;
using UnityEngine;

public class ABConstConfig
{

    /// <summary>
    /// 文件流写入路径(沙盒)
    /// "/SyncFolder/"
    /// </summary>
    public static string GetPersistentPath_FileStream_SyncFolder
    {
        get
        {
            // persistentDataPath carries no trailing separator, so one is added here, and the
            // subfolder also ends in "/".
            return string.Format("{0}/SyncFolder/", Application.persistentDataPath);
        }
    }

    //persistentDataPath
    public static string GetPersistentPath_FileStream
    {
        get
        {
            return string.Format("{0}/", Application.persistentDataPath);
        }
    }


    /// <summary>
    /// LoadAssetbundle.cs
    /// 加频资源（一般为二进制或AB）
    /// </summary>
    public static string GetPersistentPath_LoadAssetbundle
    {
        get
        {
            // Mobile players use the sandbox itself. Desktop players and editors use a folder
            // derived from dataPath instead.
            if (Application.isMobilePlatform)
            {
                return Application.persistentDataPath + "/";
            }
            else
            {
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    // Keeps everything up to and including the last '/'. Example: dataPath
                    // "/a/Proj/Assets" gives the prefix "/a/Proj/", and the getter returns
                    // "/a/Proj//".
                    int i = Application.dataPath.LastIndexOf('/');
                    return Application.dataPath.Substring(0, i + 1) + "/";
                }
                else
                {
                    // On other desktop platforms and editors, the folder is a PersistentDataPath
                    // subfolder inside dataPath.
                    return string.Format("{0}/PersistentDataPath/", Application.dataPath);
                }
            }
        }
    }


    /// <summary>
    /// WWW加载AB
    /// "SyncFolder/"
    /// 异步下载、加载，更新时AB到这目录
    /// </summary>
    public static string GetPersistentAssetPath_WWW_SyncFolder
    {
        get
        {
            // The base URL already ends in "/", so the subfolder is joined without a separator.
            return string.Format("{0}{1}", GetPersistentAssetPath_WWW, "SyncFolder/");
        }
    }


    //WWW加载(ios支持)
    public static string GetPersistentAssetPath_WWW
    {
        get
        {
            string str = string.Empty;
            
            str = string.Format("file:///{0}/", Application.persistentDataPath);

            return str;
        }
    }



    public static string GetStreamingAssetsPath_FileStream
    {
        get
        {
            string path = string.Empty;

            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    // On Android, streaming assets live inside the packaged archive, so even this
                    // "FileStream" variant is a jar:file URL whose "!/assets/" part addresses the
                    // archive entry.
                    path = "jar:file://" + Application.dataPath + "!/assets/";

                    break;
                case RuntimePlatform.IPhonePlayer:
                    // On iOS, streaming assets sit in the Raw folder under dataPath.
                    path = Application.dataPath + "/Raw/";

                    break;
                default:
                    // Other platforms use streamingAssetsPath with a trailing "/" added.
                    path = Application.streamingAssetsPath + "/";
                    break;
            }

            return path;
        }
    }

    public static string GetStreamingAssetsPath_FileStream_SyncFolder
    {
        get
        {
            // Depends on the base path ending in "/".
            return GetStreamingAssetsPath_FileStream + "SyncFolder/";
        }
    }


    /// <summary>
    /// WWW加载AB
    /// 通过www.text/www.bytes
    /// </summary>
    public static string GetStreamingAssetsPath_WWW
    {
        get
        {
            string path = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    // The Android URL is identical to the FileStream variant above.
                    path = "jar:file://" + Application.dataPath + "!/assets/";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    path = string.Format("file://{0}{1}", Application.streamingAssetsPath, "/");
                    break;
                default:
                    path = string.Format("file://{0}{1}", Application.streamingAssetsPath, "/");
                    break;
            }
            return path;
        }
    }


    /// <summary>
    /// 返回--->File.ReadAllBytes加载AB
    /// 磁盘资源
    /// </summary>
    public static string GetPersistentAssetBundlePath_LoadAssetbundle
    {
        get
        {
            // Result shape: persistent prefix, then the platform folder from Util, then
            // "/AllAssetBundle/".
            string abPath = GetPersistentPath_LoadAssetbundle + Util.GetRuntimePlatform() + "/AllAssetBundle/";
            return abPath;
        }
    }

    /// <summary>
    /// WWW加载AB
    /// 返回--->www.assetbundle
    /// 磁盘资源
    /// </summary>
    public static string GetPersistentAssetBundlePath_WWW
    {
        get
        {
            string abPath = GetPersistentAssetPath_WWW + Util.GetRuntimePlatform() + "/AllAssetBundle/";
            return abPath;
        }
    }

    /// <summary>
    /// File.ReadAllBytes加载AB
    /// streaming资源
    /// </summary>
    public static string GetStreamingAssetBundlePath_LoadAssetbundle
    {
        get
        {
            string abPath = GetStreamingAssetsPath_FileStream + Util.GetRuntimePlatform() + "/AllAssetBundle/";
            return abPath;
        }
    }

    /// <summary>
    /// WWW加载AB
    /// streaming资源
    /// </summary>
    public static string GetStreamingAssetBundlePath_WWW
    {
        get
        {
            string abPath = GetStreamingAssetsPath_WWW + Util.GetRuntimePlatform() + "/AllAssetBundle/";
            return abPath;
        }
    }

    /// <summary>
    /// AssetBundleLoaderMgr.Init spells this same file name as a literal, so renaming it here does
    /// not change what Init downloads.
    /// </summary>
    public static string PathMapPrefab2AbName = "MapPrefab2Ab.txt";

}
