/*
 * Requests a voice resource through DownLoadManager and runs a callback when the download
 * completes. Check stores the name and the callback in fields that the coroutine reads later, so a
 * later Check replaces both. An empty name logs an error and runs the callback at once. The
 * callback is cleared after it runs, so each one fires at most once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音资源检测器
/// </summary>
public class VoiceCheck : MonoSingletion<VoiceCheck>
{
    private string curResName;
    private DELE_VOID mCallFun;

    /// <summary>
    /// 获取声音资源路径
    /// </summary>
    /// <param name="resName">声音资源相对路径</param>
    public void Check(string resName, DELE_VOID callFun)
    {
        curResName = resName;
        mCallFun = callFun;
        if (string.IsNullOrEmpty(resName))
        {
            LogManager.LogError("-------------------检测声音资源名空------------------");
            if (mCallFun != null)
            {
                mCallFun();
                mCallFun = null;
            }
            return;
        }
        StartCoroutine(GoDate());
    }


    /// <summary>
    /// 开始更新
    /// </summary>
    IEnumerator GoDate()
    {
        //声音
        DownLoadManager.Instance.DownLoad(curResName, DownLoadTypeEm.Voice, true, (o) =>
        {
            //完成回调
            if (mCallFun != null)
            {
                mCallFun();
                mCallFun = null;
            }
        });
        yield return null;
    }
}
