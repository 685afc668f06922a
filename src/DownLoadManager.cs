/*
 * Downloads video, voice and picture resources as packed .o files, checks them against MD5 mapping
 * tables and unpacks them into SyncFolder under the persistent data path. Init must run first to
 * load the expected MD5 map and the local map of what was last unpacked. DownLoad registers one
 * DownLoadDataVo per name and uses CheckIsDownLoad to choose one of three paths: fetch on a worker
 * thread, reuse a cached .o, or report success at once. Completion returns to the main thread,
 * verifies the MD5, moves the file into place and runs Decompress, which fires callbacks and
 * events and records the new MD5.
 */
using System.Text;
using PribeZa.UI;
using ProtocolBuffer.HotUpdate;
using System.IO;
using System.Threading;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Utility;
using LitJson;
using System.Security.Cryptography;

public class DownLoadManager : MonoSingletion<DownLoadManager>
{
    /// <summary>
    /// Resources being handled, keyed by resName. An entry exists from DownLoad until an immediate
    /// success, Decompress, the failure path or StopAllDownLoad removes it. A second request for a
    /// name already present reuses its entry and starts no new download.
    /// </summary>
    private Dictionary<string, DownLoadDataVo> m_DownLoadDataVoDir = new Dictionary<string, DownLoadDataVo>();

    private List<string> voiceCheckList = new List<string>();

    #region ResMD5 Load

    /// <summary>
    /// Expected MD5 per resource name, filled by Init from the mapping files. A name missing here
    /// makes CheckIsDownLoad return false and skips the MD5 check in DownLoadSucces.
    /// </summary>
    Dictionary<string, string> m_ResMD5MapDir = new Dictionary<string, string>();

    /// <summary>
    /// MD5 of each .o file last unpacked with isWrite, keyed by file name without extension.
    /// SaveFileInfo persists it to LocalResMD5Map.json and Init reloads it.
    /// </summary>
    Dictionary<string, string> m_LocalResMD5MapDir = new Dictionary<string, string>();
    #endregion

    public DownLoadManager() { }

    /// <summary>
    /// StopAllDownLoad replaces the table through this setter; a plain assignment drops the tracked
    /// entries without closing their downloads.
    /// </summary>
    public Dictionary<string, DownLoadDataVo> DownLoadDataVoDir
    {
        get { return m_DownLoadDataVoDir; }
        set { m_DownLoadDataVoDir = value; }
    }

    /// <summary>
    /// 获取下载数据信息
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public DownLoadDataVo GetDownLoadDataVo(string resName)
    {
        // Returns null for a name that is not tracked, which includes names that have already
        // finished or failed.
        if (m_DownLoadDataVoDir.ContainsKey(resName))
        {
            return m_DownLoadDataVoDir[resName];
        }
        return null;
    }

    /// <summary>
    /// 开始下载故事剧情
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="resMd5Name"></param>
    /// <param name="mDownLoadTypeEm"></param>
    /// <param name="isShowDownLoad"></param>
    /// <param name="mSuccessCallFun"></param>
    /// <param name="mFaileCallFun"></param>
    public void DownLoad(string resName, string resMd5Name, DownLoadTypeEm mDownLoadTypeEm, bool isShowDownLoad = false, DELE_Download_VOID_STRING mSuccessCallFun = null, DELE_Download_VOID_STRING mFaileCallFun = null)
    {
        // Builds the remote URL and cache paths from resMd5Name, while tracking, callbacks and the
        // panel use resName. An unlisted type leaves the URL empty.
        string tempURL = string.Empty;

        switch (mDownLoadTypeEm)
        {
            case DownLoadTypeEm.Video:
                tempURL = DownVideoCacheUrl(resMd5Name);
                break;
            case DownLoadTypeEm.Voice:
                tempURL = DownVoiceCacheUrl(resMd5Name);
                break;
            case DownLoadTypeEm.Picture:
                tempURL = DownPictureCacheUrl(resMd5Name);
                break;
            default:
                break;
        }
        DownLoadDataVo mDownLoadDataVo;
        // A request for a name already in flight only merges its callbacks and the panel flag into
        // the existing entry.
        if (m_DownLoadDataVoDir.ContainsKey(resName))
        {
            mDownLoadDataVo = m_DownLoadDataVoDir[resName];
            if (mSuccessCallFun != null)
            {
                // Removing before adding means a handler passed again is held only once, so it
                // runs once when the download ends.
                mDownLoadDataVo.mSuccessCallFun -= mSuccessCallFun;
                mDownLoadDataVo.mSuccessCallFun += mSuccessCallFun;
            }
            if (mFaileCallFun != null)
            {
                mDownLoadDataVo.mFaileCallFun -= mFaileCallFun;
                mDownLoadDataVo.mFaileCallFun += mFaileCallFun;
            }
            mDownLoadDataVo.isShowDownLoad = isShowDownLoad;
        }
        else
        {
            mDownLoadDataVo = new DownLoadDataVo();
            mDownLoadDataVo.resName = resName;
            mDownLoadDataVo.mSuccessCallFun = mSuccessCallFun;
            mDownLoadDataVo.mFaileCallFun = mFaileCallFun;
            mDownLoadDataVo.isShowDownLoad = isShowDownLoad;

            // The downloader reports through DownLoadSucces and DownLoadFaile, which forward to
            // the main thread before they touch the table or the files.
            HttpDownloadFile mHttpDownloadFile = new HttpDownloadFile(tempURL, LocalTempCacheUrl(resMd5Name), resName, DownLoadSucces, DownLoadFaile);
            mDownLoadDataVo.m_HttpDownloadFile = mHttpDownloadFile;
            // Registered before the checks below so that Decompress and the completion callbacks
            // can find the entry by resName.
            m_DownLoadDataVoDir.Add(resName, mDownLoadDataVo);

            #region 检测资源是否需要下载

            //判断资源是否是最新的,如果本地资源与映射报的MD5不一致，返回true，说明需要重新下载
            if (!CheckIsDownLoad(resMd5Name))
            {
                //先判断资源是否已经下载过（解压但未成功的），但不是最新的
                string tempPath = LocalCacheUrl(resMd5Name);
                // CheckIsDownLoad returned false, so either the name is absent from the expected
                // map or the local MD5 matches. In that case a .o already at the persistent root
                // is unpacked again rather than fetched.
                if (File.Exists(tempPath))
                {
                    //解压覆盖资源，不重新下载
                    StartCoroutine(Decompress(mDownLoadDataVo.resName));

                    // Returning here skips the panel code at the end, so isShowDownLoad has no
                    // effect on this path.
                    return;
                }

                // With no cached .o, the file is fetched anyway; StartAsyDownLoad runs on a new
                // thread.
                Thread mThread = new Thread(mDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad);
                mThread.Start();
            }
            else
            {
                // A true result means the local MD5 is missing or stale (any stale .o was already
                // deleted), so a fresh copy is fetched.
                Thread mThread = new Thread(mDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad);
                mThread.Start();
            }

            #endregion

        }

        // Reached both for merged requests and for new entries whose download thread has started.
        if(isShowDownLoad)
        { 
            //显示开始下载面板
            TTUIPage.ShowPage<UIDownLoadPage>(resName);
        }
    }

    /// <summary>
    /// 开始下载视频内容，视频是不进行加密的，所以在下载到本地缓存文件夹后直接将文件移动到同步文件夹对应的视频播放目录下
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="mDownLoadTypeEm"></param>
    /// <param name="isShowDownLoad"></param>
    /// <param name="mSuccessCallFun"></param>
    /// <param name="mFaileCallFun"></param>
    public void DownLoad(string resName, DownLoadTypeEm mDownLoadTypeEm, bool isShowDownLoad = false, DELE_Download_VOID_STRING mSuccessCallFun = null, DELE_Download_VOID_STRING mFaileCallFun = null)
    {
        // Follows the same flow as the overload above, but resName names the remote file, both
        // caches and the entry. A resource that is already up to date can also succeed without any
        // file work.
        string tempURL = string.Empty;

        switch (mDownLoadTypeEm)
        {
            case DownLoadTypeEm.Video:
                tempURL = DownVideoCacheUrl(resName);
                break;
            case DownLoadTypeEm.Voice:
                tempURL = DownVoiceCacheUrl(resName);
                break;
            case DownLoadTypeEm.Picture:
                tempURL = DownPictureCacheUrl(resName);
                break;
            default:
                break;
        }
        DownLoadDataVo mDownLoadDataVo;
        if (m_DownLoadDataVoDir.ContainsKey(resName))
        {
            mDownLoadDataVo = m_DownLoadDataVoDir[resName];
            if (mSuccessCallFun != null)
            {
                mDownLoadDataVo.mSuccessCallFun -= mSuccessCallFun;
                mDownLoadDataVo.mSuccessCallFun += mSuccessCallFun;
            }
            if (mFaileCallFun != null)
            {
                mDownLoadDataVo.mFaileCallFun -= mFaileCallFun;
                mDownLoadDataVo.mFaileCallFun += mFaileCallFun;
            }
            mDownLoadDataVo.isShowDownLoad = isShowDownLoad;
        }
        else
        {
            mDownLoadDataVo = new DownLoadDataVo();
            mDownLoadDataVo.resName = resName;
            mDownLoadDataVo.mSuccessCallFun = mSuccessCallFun;
            mDownLoadDataVo.mFaileCallFun = mFaileCallFun;
            mDownLoadDataVo.isShowDownLoad = isShowDownLoad;

            HttpDownloadFile mHttpDownloadFile = new HttpDownloadFile(tempURL, LocalTempCacheUrl(resName), resName, DownLoadSucces, DownLoadFaile);
            mDownLoadDataVo.m_HttpDownloadFile = mHttpDownloadFile;
            m_DownLoadDataVoDir.Add(resName, mDownLoadDataVo);

            #region 检测资源是否需要下载

            //判断资源是否是最新的
            if (!CheckIsDownLoad(resName))
            {
                //如果是视频资源
                if (mDownLoadTypeEm == DownLoadTypeEm.Video)
                {
                    //判断视频是否已经存在本地，intro视频视为已存在
                    if (!CheckLocalResExist(resName, DownLoadTypeEm.Video))
                    {
                        //先判断资源是否已经下载过（解压但未成功的），但不是最新的
                        string tempPath = LocalCacheUrl(resName);
                        // The video matches by MD5 but no .mp4 is present, so the cached .o is
                        // unpacked if it exists; otherwise the file is downloaded.
                        if (File.Exists(tempPath))
                        {
                            //解压覆盖资源，不重新下载
                            StartCoroutine(Decompress(mDownLoadDataVo.resName));
                            return;
                        }

                        Thread mThread = new Thread(mDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad);
                        mThread.Start();
                    }
                    else
                    {
                        //如果视频文件已经存在，直接成功返回
                        if (mDownLoadDataVo.mSuccessCallFun != null)
                        {
                            mDownLoadDataVo.mSuccessCallFun(resName);
                        }
                        // Success here means the .mp4 is already in the Movie folder or the name
                        // is intro. Removing the entry right after the callback lets a later
                        // request start fresh.
                        m_DownLoadDataVoDir.Remove(resName);//从下载队列中移除
                        mDownLoadDataVo = null;//移除下载对象

                        //广播一个资源下载成功的消息
                        EventManager.Instance.DispatchEvent(EventID.DownloadSuccess, resName);
                        return;
                    }
                }
                else
                {
                    // Non-video resources that match by MD5, or that are missing from the expected
                    // map, are reported as downloaded without looking at the disk.
                    if (mDownLoadDataVo.mSuccessCallFun != null)
                    {
                        mDownLoadDataVo.mSuccessCallFun(resName);
                    }
                    m_DownLoadDataVoDir.Remove(resName);//从下载队列中移除
                    mDownLoadDataVo = null;//移除下载对象

                    //广播一个资源下载成功的消息
                    EventManager.Instance.DispatchEvent(EventID.DownloadSuccess, resName);
                    return;
                }

            }
            else
            {
                // The local MD5 is missing or stale, so a fresh copy is downloaded.
                Thread mThread = new Thread(mDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad);
                mThread.Start();
            }
            
            #endregion


            // This branch shows the panel only for a new entry whose download thread was started;
            // a merged request never opens it from this overload.
            if (isShowDownLoad)
            {
                //显示开始下载面板
                TTUIPage.ShowPage<UIDownLoadPage>(resName);
            }

        }
    }

    /// <summary>
    /// 资源下载成功回调
    /// </summary>
    private void DownLoadSucces(string resName)
    {

        // 需要执行在主线程中的代码 
        MainThread.RunOnMainThread(() =>
        {

            // An entry that is already gone, for example after StopAllDownLoad cleared the table,
            // is only logged.
            if (m_DownLoadDataVoDir.ContainsKey(resName))
            {
                DownLoadDataVo mDownLoadDataVo = m_DownLoadDataVoDir[resName];

                string tempFileName = mDownLoadDataVo.m_HttpDownloadFile.GetDownFileName();

                string tempPath = LocalTempCacheUrl(tempFileName);//临时资源路径
                string localPath = LocalCacheUrl(tempFileName);//正式资源路径

                //校验下载资源的MD5是否与版本资源映射文件一致
                string tempExpectedMD5;
                // The lookup uses the downloaded file name, and the check runs only when that name
                // is in the expected map. GetMD5WithFilePath returns uppercase hex, so the
                // comparison ignores case. On a mismatch the temp file is deleted and the shared
                // failure path runs.
                if (m_ResMD5MapDir.TryGetValue(tempFileName, out tempExpectedMD5)
                    && !string.Equals(GetMD5WithFilePath(tempPath), tempExpectedMD5, StringComparison.OrdinalIgnoreCase))
                {
                    LogManager.LogError("------------------下载资源MD5与版本资源映射文件不一致：" + tempFileName);
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }
                    HandleDownLoadFaile(resName);
                    return;
                }

                // File.Move throws if the target already exists, so the old .o is deleted first.
                // The copy under TempResV<version> then becomes the .o at the persistent root.
                if (File.Exists(localPath))
                {
                    File.Delete(localPath);//如果存在老版本资源，则删除
                }
                File.Move(tempPath, localPath);//拷贝路径

                LogManager.Log("---------开始解压：" + tempFileName);
                // Passing isWrite as true makes Decompress store this file's MD5 in the local map
                // after unpacking.
                StartCoroutine(Decompress(resName, true));
            }
            else
            {
                LogManager.LogError("------------------下载出错,m_DownLoadDataVoDir中不包含：" + resName);
            }
        });

    }

    /// <summary>
    /// 解压文件
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public IEnumerator Decompress(string resName, bool isWrite = false)
    {
        // A wait indicator stays open for the whole unpack and is closed only after the callbacks
        // and the event.
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("DecompressWaitEffectClock");
        // The indexer throws for a missing key, so the entry must still be tracked when the
        // coroutine starts.
        DownLoadDataVo mDownLoadDataVo = m_DownLoadDataVoDir[resName];
        string localSaveAssetsPath = string.Empty;

        // Unpacks the .o at the persistent root, which is either the file DownLoadSucces just
        // moved there or the cached copy found by DownLoad.
        string localoFilePath = LocalCacheUrl(mDownLoadDataVo.m_HttpDownloadFile.GetDownFileName());
        FileBufferFunc BufferFunc = new FileBufferFunc();
        localSaveAssetsPath = string.Format("{0}/SyncFolder/", Application.persistentDataPath);
        // 解压缩到指定路径
        BufferFunc.UnPackage(localoFilePath, localSaveAssetsPath);

        // The coroutine checks the bDoThread flag of UnPackage once per frame until it clears.
        while (BufferFunc.bDoThread)
        {
            yield return null;
        }

        LogManager.Log("---------解压完成：" + resName);

        // Steps run in this order: caller callback, entry removal, then the DownloadSuccess
        // broadcast with the name.
        if (mDownLoadDataVo.mSuccessCallFun != null)
        {
            mDownLoadDataVo.mSuccessCallFun(resName);
        }
        m_DownLoadDataVoDir.Remove(resName);//从下载队列中移除
        //广播一个资源下载成功的消息
        EventManager.Instance.DispatchEvent(EventID.DownloadSuccess, resName);

        if (isWrite)
        {

            // Runs after the entry is removed and relies only on the path captured above.
            SaveFileInfo(localoFilePath);

        }

        mDownLoadDataVo = null;//移除下载对象

        NetLinkerWaitMgr.instance.EndWaitUI("DecompressWaitEffectClock");
    }

    private void SaveFileInfo(string path)
    {
        // The key is the file name without its last extension: a path ending in abc.o gives abc,
        // the same name CheckIsDownLoad looks up.
        string tempFileName = Path.GetFileName(path);
        tempFileName = tempFileName.Remove(tempFileName.LastIndexOf("."));


        // The hash is taken from the packed .o file, not from the unpacked content.
        string tempMD5 = GetMD5WithFilePath(path);
        if (m_LocalResMD5MapDir.ContainsKey(tempFileName))
        {
            m_LocalResMD5MapDir[tempFileName] = tempMD5;
        }
        else
        {
            m_LocalResMD5MapDir.Add(tempFileName, tempMD5);
        }

        // Each call rewrites the whole map, so the JSON file matches memory; the folder is created
        // on the first write.
        string tempJson = JsonMapper.ToJson(m_LocalResMD5MapDir);
        string tempMapJsonPath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/LocalResMD5Map.json";
        string tempKeyDorectionName = Path.GetDirectoryName(tempMapJsonPath);
        if (!Directory.Exists(tempKeyDorectionName))
        {
            Directory.CreateDirectory(tempKeyDorectionName);
        }
        File.WriteAllText(tempMapJsonPath, tempJson, Encoding.UTF8);

        LogManager.Log("----------写入成功：" + tempFileName);
    }

    #region MD5
    /// <summary>
    /// 根据文件路径计算文件MD5
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <returns></returns>
    public static string GetMD5WithFilePath(string filePath)
    {
        // FileMode.Open throws when the file does not exist, so callers must pass an existing
        // path. The 16 hash bytes become 32 uppercase hex characters: BitConverter yields a form
        // like AB-01-..., and removing the dashes gives AB01....
        using (FileStream mFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            byte[] retVal = md5.ComputeHash(mFileStream);
            mFileStream.Close();

            string md5Str = BitConverter.ToString(retVal);
            md5Str = md5Str.Replace("-", string.Empty);
            return md5Str;
        }
    }
    #endregion


    /// <summary>
    /// 资源下载失败回调
    /// </summary>
    private void DownLoadFaile(ErrorStruct mErrorStruct)
    {

        // 需要执行在主线程中的代码 
        MainThread.RunOnMainThread(() =>
        {
            // m_resName is used as the key into the table.
            HandleDownLoadFaile(mErrorStruct.m_resName);
        });

    }

    private void HandleDownLoadFaile(string resName)
    {
        // Shared by download errors and MD5 mismatches. It shows a message box, broadcasts
        // DownloadFaile without a name, then runs the caller's failure callback.
        SystemMessage.Instance.Set_SureButtonName("确定");//设置按钮
        SystemMessage.Instance.SetMessage("提示", "资源下载失败！");
        EventManager.Instance.DispatchEvent(EventID.DownloadFaile);//广播事件
        // The indexer requires the entry to still be tracked.
        DownLoadDataVo mDownLoadDataVo = m_DownLoadDataVoDir[resName];
        if (mDownLoadDataVo.mFaileCallFun != null)
        {
            mDownLoadDataVo.mFaileCallFun(resName);
        }
        m_DownLoadDataVoDir.Remove(resName);//从下载队列中移除
        mDownLoadDataVo = null;//移除下载对象

        // Hides the download panel if one exists, whichever resource it is showing.
        UIDownLoadPage mDownLoadTip = PribeZa.UI.TTUIPage.GetPage<UIDownLoadPage>();
        if (mDownLoadTip != null)
        {
            mDownLoadTip.Hide();
        }
    }

    /// <summary>
    /// When the manager is destroyed, every tracked download is closed and the table is cleared.
    /// </summary>
    void OnDestroy()
    {
        //移除下载线程
        StopAllDownLoad();

    }

    /// <summary>
    /// 停止下载
    /// </summary>
    public void StopAllDownLoad()
    {
        //移除下载线程
        using (Dictionary<string, DownLoadDataVo>.Enumerator enumerator = m_DownLoadDataVoDir.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                // Every entry holds a downloader, including entries that are waiting on unpacking,
                // so each one is closed.
                enumerator.Current.Value.m_HttpDownloadFile.Close();
            }
        }
        // Assigns a new table instead of clearing the old one; a DownLoadSucces that arrives later
        // finds no entry and only logs.
        DownLoadDataVoDir = new Dictionary<string, DownLoadDataVo>();//重置临时记录下载信息的数组

        //移除监听
        EventManager.Instance.RemoveEventListener(EventID.DownloadSuccess);
    }


    /// <summary>
    /// 本地资源文件保存路径
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public string LocalCacheUrl(string resName)
    {
        // Builds the path in the shared ObjectManager.strb after clearing it. ToString returns a
        // new string, so later reuse of the builder leaves the result unchanged. Example: abc
        // gives <persistentDataPath>/abc.o.
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(Application.persistentDataPath);
        ObjectManager.strb.Append("/");
        ObjectManager.strb.Append(resName);
        ObjectManager.strb.Append(".o");

        return ObjectManager.strb.ToString();
    }

    public string LocalTempCacheUrl(string resName)
    {
        // Temp downloads go to a separate folder for each bundle version; for version 3 and abc
        // the path is <persistentDataPath>/TempResV3/abc.o.
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(Application.persistentDataPath);
        ObjectManager.strb.Append("/TempResV");
        ObjectManager.strb.Append(CurrentBundleVersion.version);
        ObjectManager.strb.Append("/");
        ObjectManager.strb.Append(resName);
        ObjectManager.strb.Append(".o");

        return ObjectManager.strb.ToString();
    }


    /// <summary>
    /// 下载的视频资源URL
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public string DownVideoCacheUrl(string resName)
    {
        // A remote URL is the download root plus a folder for the type and <name>.o; for abc this
        // is <download>/mymovie/abc.o.
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(string.Format("{0}/mymovie/{1}.o", CurrentBundleVersion.download, resName));

        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// 下载的图片资源URL
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public string DownPictureCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        // Pictures use the myphoto folder under the same download root.
        ObjectManager.strb.Append(string.Format("{0}/myphoto/{1}.o", CurrentBundleVersion.download, resName));

        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// 下载的语音资源URL
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public string DownVoiceCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        // Voice files come from their own fixed folder under the download root.
        ObjectManager.strb.Append(string.Format("{0}/voice_v1.1.7.0/{1}.o", CurrentBundleVersion.download, resName));

        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// 检测本地是否存在指定类型的文件
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="mDownLoadTypeEm"></param>
    /// <returns></returns>
    public bool CheckLocalResExist(string resName, DownLoadTypeEm mDownLoadTypeEm)
    {
        string tempFillPath = string.Empty;
        bool isExist = false;
        switch (mDownLoadTypeEm)
        {
            case DownLoadTypeEm.Video:
                // The name intro counts as present without any disk check.
                if (resName == "intro")
                {
                   return true;     
                }
                // A video counts as present when its unpacked .mp4 exists in
                // SyncFolder/Memory/Resource/Movie.
                tempFillPath = string.Format("{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4", Application.persistentDataPath, resName);
                isExist = File.Exists(tempFillPath);
                break;
            case DownLoadTypeEm.Voice:
                // Voice always reports absent.
                break;
            case DownLoadTypeEm.Picture:
                // A picture counts as present when its unpacked .jpg exists in the XieZhen folder.
                tempFillPath = string.Format("{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg", Application.persistentDataPath, resName);
                isExist = File.Exists(tempFillPath);
                break;
            default:
                break;
        }

        return isExist;
    }

    /// <summary>
    /// 比较资源是否最新
    /// resName 为资源名字，localFilePath为本地资源路径
    /// </summary>
    public bool CheckResIsNew(string resName, string localFilePath)
    {
        string tempRemoteResMD5;
        // The local file is hashed first, so a missing file throws before the map is checked. The
        // match is case-sensitive against the uppercase hash, and a name missing from the map is
        // never reported as new.
        string tempCurrentResMD5 = GetMD5WithFilePath(localFilePath);//计算本地资源的MD5，与下载包资源的MD5比较

        if (m_ResMD5MapDir.TryGetValue(resName, out tempRemoteResMD5) && tempCurrentResMD5.Equals(tempRemoteResMD5))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 比较资源是否最新，本地存储--资源MD5文件
    /// </summary>
    /// <returns></returns>
    private bool CheckIsDownLoad(string resName)
    {
        // Returns true when a fetch is needed: the name is in the expected map and the local map
        // lacks it or holds a different MD5, and in that case the old .o is deleted. Returns false
        // when the name is unknown or the two MD5 strings are equal (case-sensitive).
        string tempResMD5 = string.Empty;

        //比较下载的资源MD5是否与本地的资源MD5一致 根据配置表，获取资源MD5
        if (!m_ResMD5MapDir.TryGetValue(resName, out tempResMD5))
        {
            LogManager.Log("-------------版本资源映射文件中不存在此资源:" + resName);
            //版本资源映射文件中不存在此资源
            return false;
        }

        //根据本地存储MD5文件，判断资源文件是否存在
        string tempLocalResMD5;
        if (m_LocalResMD5MapDir.TryGetValue(resName, out tempLocalResMD5))
        {
            if (tempLocalResMD5.Equals(tempResMD5))//说明资源是最新的，已经下载过
            {
                LogManager.Log("----------本地资源文件与版本资源文件MD5一致,不下载------resMD5：" + tempResMD5 + "---------localResMD5:" + tempLocalResMD5 + "-----resName:" + resName);
                return false;
            }
            else//说明资源不是最新的，需要重新下载
            {
                LogManager.Log("----------本地资源文件与版本资源文件MD5不一致,开始下载------resMD5：" + tempResMD5 + "---------localResMD5:" + tempLocalResMD5 + "-----resName:" + resName);
                //删除资源
                string tempPath = LocalCacheUrl(resName);
                LogManager.Log("-------准备删除文件：" + tempPath);

                // A file that is already missing is only logged, and the result is still true.
                if (File.Exists(LocalCacheUrl(resName)))
                {
                    File.Delete(tempPath);
                    LogManager.Log("------删除文件成功：" + tempPath);
                }
                else
                {
                    LogManager.Log("------删除文件失败,本地不存在此文件：" + tempPath);
                }

                return true;
            }
        }
        else
        {
            LogManager.Log("----------本地资源文件不包含此文件MD5,开始下载------：" + resName);

            return true;
        }

    }

    // 加载 映射文件 【加密视频映射文件  不加密视频映射文件  加密写真映射文件 不加密语音映射文件
    //  本地资源映射文件 （下载后需要老师覆盖去上一次资源，旧资源加密编码不同，md5不一样】
    public void Init(DELE_VOID mCallFun = null)
    {
        //进入特定位置 检测映射文件是否存在
        {
            // 加密视频映射文件
            string tempFilePath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/EncryptionVideoMD5Map.json";
            // The encrypted video map is assigned, which replaces the expected map; if its file is
            // missing, the previous contents stay.
            if (File.Exists(tempFilePath))
            {
                string tempResJson = File.ReadAllText(tempFilePath);
                m_ResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(tempResJson);
            }
            else
            {
                LogManager.LogError("-------加密视频映射文件本地不存在--------");
            }

            //不加密视频映射文件
            tempFilePath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/NoEncryptionVideoMD5Map.json";
            if (File.Exists(tempFilePath))
            {
                string tempResJson = File.ReadAllText(tempFilePath);
                Dictionary<string, string> tempResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(tempResJson);
                using (var enumerator = tempResMD5MapDir.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        // Each later map is merged in, and on a duplicate key the value loaded
                        // first wins while the new one is only logged. The load order therefore
                        // decides precedence.
                        if (!m_ResMD5MapDir.ContainsKey(enumerator.Current.Key))
                        {
                            m_ResMD5MapDir.Add(enumerator.Current.Key, enumerator.Current.Value);
                        }
                        else
                        {
                            LogManager.Log("---NoEncryptionVideoMD5Map----资源映射出现重名文件：" + enumerator.Current.Key);
                        }
                    }
                }
            }
            else
            {
                LogManager.LogError("-------不加密视频映射文件本地不存在--------");
            }

            //加密写真映射文件
            tempFilePath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/EncryptionXIEZHENMD5Map.json";
            if (File.Exists(tempFilePath))
            {
                string tempResJson = File.ReadAllText(tempFilePath);
                Dictionary<string, string> tempResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(tempResJson);
                using (var enumerator = tempResMD5MapDir.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (!m_ResMD5MapDir.ContainsKey(enumerator.Current.Key))
                        {
                            m_ResMD5MapDir.Add(enumerator.Current.Key, enumerator.Current.Value);
                        }
                        else
                        {
                            LogManager.Log("---EncryptionXIEZHENMD5Map----资源映射出现重名文件：" + enumerator.Current.Key);
                        }
                    }
                }
            }
            else
            {
                LogManager.LogError("-------加密写真映射文件本地不存在--------");
            }

            //不加密声音映射文件
            tempFilePath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/NoEncryptionVoiceMD5Map.json";
            if (File.Exists(tempFilePath))
            {
                string tempResJson = File.ReadAllText(tempFilePath);
                Dictionary<string, string> tempResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(tempResJson);
                using (var enumerator = tempResMD5MapDir.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (!m_ResMD5MapDir.ContainsKey(enumerator.Current.Key))
                        {
                            m_ResMD5MapDir.Add(enumerator.Current.Key, enumerator.Current.Value);
                        }
                        else
                        {
                            LogManager.Log("---NoEncryptionVoiceMD5Map----资源映射出现重名文件：" + enumerator.Current.Key);
                        }
                    }
                }
            }
            else
            {
                LogManager.LogError("-------不加密声音映射文件本地不存在--------");
            }

            //本地资源映射文件
            tempFilePath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/LocalResMD5Map.json";
            if (File.Exists(tempFilePath))
            {
                // Read or parse errors are swallowed, so the previous local map stays, as it also
                // does when the file is missing.
                try
                {
                    string tempResJson = File.ReadAllText(tempFilePath);
                    m_LocalResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(tempResJson);
                }
                catch
                {

                }
            }
        }

        //如果外部的回调不为空，则 执行它
        mCallFun?.Invoke();

        // The callback and this log run even when some mapping files were missing; those are
        // logged only as errors.
        LogManager.Log("----------------资源映射文件加载成功----------------");
    }



}
