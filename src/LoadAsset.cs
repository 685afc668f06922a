/*
 * Downloads a remote file to disk as a Unity coroutine, optionally resuming from the existing
 * file's length, and for packages unpacks the result into SyncFolder under persistentDataPath.
 * DownLoadFile probes the full size, returns early if the local file already matches, then sends a
 * ranged request and copies the body in chunks. While it runs, it publishes progress in the static
 * table keyed by the loader's name. A second loader with the same name first stops the running one
 * through Stop(), which waits on the stop field until that loop ends. DownLoadPackage runs
 * DownLoadFile to completion, then reads bCanLoad and stop to choose between reporting failure and
 * unpacking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System;
using System.Threading;
using System.Threading.Tasks;
using ProtoLogin;
using ProtocolBuffer;
using ProtocolBuffer.HotUpdate;

/* 资源下载  同名资源不允许同时下载多个 */
public class LoadAsset
{
    // 全局的下载表  资源名、进度、资源标识符
    public static Dictionary<string, LoadAssetInfo> Dic_Progress = new Dictionary<string, LoadAssetInfo>();

    public string m_LoadName; // 保存资源名用来设置标识符

    /// <summary>
    /// Download state: 0 while running, 1 once Stop() requests an interrupt, 2 after a completed
    /// download, 3 after an interrupted or incomplete one.
    /// </summary>
    private byte stop;
    /// <summary>
    /// Cleared before each request and set again when a response arrives, so false after
    /// DownLoadFile means a request failed, timed out or gave an unreadable stream.
    /// </summary>
    public bool bCanLoad = true;
  

    public LoadAsset(string name)
    {
        m_LoadName = name;
    }

    /// <summary>
    /// maxread_byte is both the buffer size and the most bytes asked of each read. The table entry
    /// for m_LoadName exists only while this runs and is removed on every exit path.
    /// </summary>
    public IEnumerator DownLoadFile(string url, string savepath, bool bcontinue = false, int maxread_byte = 1024 * 100)
    {
        // 如果文件名存在 并且有这个文件名的数据  关闭这个先
        if (Dic_Progress.ContainsKey(m_LoadName) && Dic_Progress[m_LoadName].asset != null)
        {
            LogManager.Log("-----先关闭下载：" + m_LoadName);

            // Yielding the other loader's Stop() runs it as a nested coroutine, so this resumes
            // only after that download has left its loop and removed its entry.
            yield return Dic_Progress[m_LoadName].asset.Stop();
        }

        LogManager.Log("-----开始下载：" + m_LoadName);

        LoadAssetInfo Info = new LoadAssetInfo();

        Info.asset = this; // 获取当前的数据
        Info.progress = 0;

        if (Dic_Progress.ContainsKey(m_LoadName))
        {
            Dic_Progress[m_LoadName] = Info;
        }
        else
        {
            Dic_Progress.Add(m_LoadName, Info); // 如果没有就添加
        }

        System.Net.ServicePointManager.DefaultConnectionLimit = 200; // 最大连接




        Dic_Progress[m_LoadName].progress = 0; //进度初始化为0
        // ------------------------------------------
        // 创建保存路径
        FileInfo _fileinfo = new FileInfo(savepath);
        DirectoryInfo _dirinfo = _fileinfo.Directory;

        if (!_dirinfo.Exists)
        {
            _dirinfo.Create();
        }

    //--------------------------------------

        long lStartPos = 0; // 从头开始下

  // 保存路径不存在或不继续下载，重新下载

  System.IO.FileStream fs;
  // Without resume, or with no file yet, FileMode.Create creates or truncates the file and
  // lStartPos stays 0.
  if (!bcontinue|| !File.Exists(savepath))
        {
            fs = new System.IO.FileStream(savepath, FileMode.Create, FileAccess.Write);// 重建文件
        }
        else
        {
            fs = System.IO.File.OpenWrite(savepath);
            lStartPos = fs.Length;
            // OpenWrite leaves the position at 0, so seeking lStartPos from the current position
            // lands at the end and new bytes are appended.
            fs.Seek(lStartPos, SeekOrigin.Current); //移动文件流中的当前指针
        }
    #region 检查本地文件大小
    // This first request is used only to read the whole resource's ContentLength for comparison
    // with the bytes already on disk.
    System.Net.HttpWebRequest Request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
        Request.KeepAlive = false;
        Request.Timeout = 10000;

       System.Net.WebResponse Response = null;
        bCanLoad = false;
        // 异步请求，等待时不卡主线程；Timeout 只管同步请求，所以超时后自己中断
        Task<System.Net.WebResponse> ResponseTask = Request.GetResponseAsync();
        float fStartTime = Time.realtimeSinceStartup;
        while (!ResponseTask.IsCompleted)
        {
            // Each frame compares elapsed real time with 10000 / 1000f = 10 s; Abort then faults
            // the task, so reading Result below throws into the catch.
            if (Time.realtimeSinceStartup - fStartTime > Request.Timeout / 1000f)
                Request.Abort();
            yield return null;
        }
        try
        {
            // 获取网络资源响应信息
            Response = ResponseTask.Result;
            bCanLoad = true;
        }
        catch
        {
            bCanLoad = false;
            fs.Close();
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
       
  long FileLength = Response.ContentLength; // 获取文件长度


  // The local file already holds as many bytes as the server reports, e.g. 1000 of 1000, so it
  // ends as completed (stop = 2) without downloading.
  if (FileLength == lStartPos)
        {
            bCanLoad = true;
            Dic_Progress[m_LoadName].progress = 1.0f; // 到100%
            // One frame passes so readers of the table can see 1.0 before the entry is removed.
            yield return null;  // 返回进度使用帧刷新

            Response.Close();
            Request.Abort();
            fs.Close();
            Dic_Progress[m_LoadName].asset = null;
            Dic_Progress.Remove(m_LoadName); // 移除数据信息

            stop = 2;
            yield break;// 跳出  不往下执行
        }

        Response.Close();
        Request.Abort();

        #endregion
              

        // Only bytes from lStartPos on are requested, so this response's ContentLength is the
        // remaining size, not the whole file.
        Request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
        Request.KeepAlive = false;
        Request.Timeout = 10000;

        if (lStartPos > 0)
        {
            Request.AddRange((int)lStartPos);// 某个位置之后的数据
        }

        Response = null;
        ResponseTask = Request.GetResponseAsync();
        fStartTime = Time.realtimeSinceStartup;
        while (!ResponseTask.IsCompleted)
        {
            if (Time.realtimeSinceStartup - fStartTime > Request.Timeout / 1000f)
                Request.Abort();
            yield return null;
        }
        try
        {
            Response = ResponseTask.Result; // 获取网络资源响应信息
            bCanLoad = true;
        }
        catch
        { 
            bCanLoad = false;
            fs.Close();
            Dic_Progress.Remove(m_LoadName);
            yield break; 
        }

        if (bCanLoad == false)
        {          
            fs.Close();
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
           
    
       long countLength = Response.ContentLength;
        System.IO.Stream rs = Response.GetResponseStream();// 返回一个包含Internet资源的流


        if (!rs.CanRead)
        {
            bCanLoad = false;
            fs.Close();
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
        // 流读到字节数组中
        byte[] nbytes = new byte[maxread_byte];
    
        int nReadSize = 0;
        // The first chunk is read before the loop; a read returning 0 marks the end of the body.
        Task<int> ReadTask = rs.ReadAsync(nbytes, 0, maxread_byte); // 异步读，等待时不卡主线程
        while (!ReadTask.IsCompleted)
            yield return null;
        nReadSize = ReadTask.Result;
      
        // Stop() sets stop to 1, ending the loop between chunks; the partial file stays on disk
        // for a later resume.
        while (nReadSize > 0 && stop == 0)
        {
                fs.Write(nbytes, 0, nReadSize); // 从开始写过去
                ReadTask = rs.ReadAsync(nbytes, 0, maxread_byte);
                while (!ReadTask.IsCompleted)
                    yield return null;
                nReadSize = ReadTask.Result;
                // Example: 400 bytes already on disk and a ranged length of 600; after 300 more
                // bytes are written this gives 700 / 1000 = 0.7, rounded to two decimals.
                Dic_Progress[m_LoadName].progress = (float)Math.Round((double)fs.Length / (double)(countLength + lStartPos),2 ); // 获取当前进度  已下载量除以总量
   
                yield return null;  // 返回进度使用帧刷新

        }

        Response.Close();
        rs.Close();
        fs.Close();
        Request.Abort();

        // A requested stop, or any rounded progress short of 1, ends as interrupted (3); otherwise
        // the download ends as completed (2).
        if (Dic_Progress[m_LoadName].progress != 1)
        {
            stop = 1; 
        }

        Dic_Progress[m_LoadName].asset = null;
        Dic_Progress.Remove(m_LoadName); // 移除数据信息

        if (stop == 1)
        {
            stop = 3; // 中断
        }
        else
        {
            stop = 2;
        }
    }

    /// <summary>
    /// 下载资源包并解压
    /// </summary>
    public IEnumerator DownLoadPackage(string url,string filename,int readsize = 0)
    {
        // Saved as persistentDataPath/filename.o, resuming any partial file left by an earlier
        // attempt.
        string LoadPath = Application.persistentDataPath + "/" + filename + ".o";

        LogManager.Log("-----开始下载：" + LoadPath);
        if (readsize != 0)
        {
            yield return ManagerScript.Instance.StartCoroutine(DownLoadFile(url, LoadPath, true, readsize)); // 在当前游戏对象中开启协程
        }
        else
        {
            yield return ManagerScript.Instance.StartCoroutine(DownLoadFile(url, LoadPath, true, 1024 * 100)); // 在当前游戏对象中开启协程
        }
        

        // A failed request or an interrupted download skips unpacking, leaving the partial .o file
        // for the next attempt.
        if (bCanLoad == false||stop == 3)
        {          
            ServerRes.Instance.AlowType = 2; // 允许下载  但没响应
            LogManager.Log("-----下载失败：" + LoadPath);
            yield break;
        }
       

        FileBufferFunc BufferFunc = new FileBufferFunc();

        string AssetsPath = string.Empty;
  
        AssetsPath = string.Format("{0}/SyncFolder/", Application.persistentDataPath);

        BufferFunc.UnPackage(LoadPath, AssetsPath);  // 解压到 AssetsPath 文件夹
     
        while (BufferFunc.bDoThread)
            yield return null;

        ServerRes.Instance.AlowType = 0;
        GC.Collect();

        LogManager.Log("-----下载成功：" + LoadPath);
    }

    /// <summary>
    /// Requests an interrupt and waits until the download loop moves stop away from 1, which it
    /// does by setting 3 when it finishes.
    /// </summary>
    public IEnumerator Stop()
    {
        stop = 1;
         
        while (stop == 1)
        {
            yield return null;
        }
    }
}
