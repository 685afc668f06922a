/*
 * Two coroutines, run through the MonoBehaviour given to the constructor, keep downloaded assets
 * current. Init runs once per app version: it downloads a package, unpacks it into
 * persistentDataPath, waits for the unpack to finish and records the version. CheckVersion
 * compares a local md5 file with the remote one. On a mismatch it compares the two file lists
 * entry by entry and posts the numbers of new or changed files. Both coroutines exit early on a
 * download error.
 */
using UnityEngine;
using System.Collections;
using ProtocolBuffer.HotUpdate;
using System.Collections.Generic;
using System;
using LitJson;

public class HotUpdate : IDisposable
{
    public static string Channle = "ch_normal";
    /// <summary>
    /// VersionUrl is built from Channle when each instance is constructed.
    /// </summary>
    private string VersionUrl = "http://192.168.1.251:420/" + Channle + "/";
    private string VersionPack = "http://192.168.1.251:8081/";
    private MonoBehaviour MonoObj;
    public HotUpdate(MonoBehaviour obj)
    {
        MonoObj = obj;
    }

    public IEnumerator Init(Loading LoadObj)
    {
        string HotUpdateValue = PlayerPrefs.GetString("HotUpdate");
        // A stored version equal to the app version skips the update; on first run nothing is
        // stored, so the update runs.
        if(HotUpdateValue == Application.version)
        {
            yield break;
        }
        else
        {
            LoadObj.gameObject.SetActive(true);
            {
                string downlaod = CurrentBundleVersion.download + "/myasset/android/" + ManagerScript.Instance.area + "/asset.o";
                ManagerScript.Instance.www_donw = new WWW(downlaod);
                yield return ManagerScript.Instance.www_donw;
                if (ManagerScript.Instance.www_donw.error != null)
                {
                    // Exits before the version is saved, so the next launch tries again.
                    yield break;
                }
                else
                {
                    LoadObj.gameObject.SetActive(true);
                    FileBufferFunc BufferFunc = new FileBufferFunc();
                    BufferFunc.UnPackage(ManagerScript.Instance.www_donw.bytes,Application.persistentDataPath);
                    // Polls each frame until the unpacker clears its busy flag.
                    while(BufferFunc.bDoThread)
                    {
                        yield return null;
                    }
                }
            }
            ManagerScript.Instance.www_donw.Dispose();
            // The version is saved only after a finished unpack, which marks this app version as
            // done.
            PlayerPrefs.SetString("HotUpdate", Application.version);
        }
    }

    public IEnumerator CheckVersion(Loading LoadObj)
    {
        WWW game_version = new WWW("file://"+ Application.persistentDataPath + "/version.md5");
        yield return game_version;
        if(game_version.error != null)
        {          
            // Without a local md5 file, no version check happens.
            yield break;
        }
		//远端
        WWW now_version = new WWW(VersionUrl + "assets/version.md5");
        yield return now_version;
        if(now_version.error != null)
        {
            yield break;
        }
        // The two md5 files are compared as whole text; any difference triggers the per-file
        // comparison.
        if(game_version.text != now_version.text)//有资源需要更新
        {
            LoadAsset m_LoadAsset = new LoadAsset("version");
            yield return MonoObj.StartCoroutine(m_LoadAsset.DownLoadFile(VersionUrl + "assets/version", Application.persistentDataPath + "/version_now", false, 102400));
            FileVersionFunc VersionFunc = new FileVersionFunc();
            FileVersionList version_list_now = VersionFunc.UnPackage(Application.persistentDataPath + "/version_now");
            FileVersionList version_list = VersionFunc.UnPackage(Application.persistentDataPath + "/version");
            Dictionary<string, string> version_dic = new Dictionary<string, string>();
            for(int i = 0;i<version_list.AllFile.Count;i++)
            {
                // Keys are file paths from the old list; a repeated path makes Add throw.
                version_dic.Add(version_list.AllFile[i].path, version_list.AllFile[i].md5);
            }
            List<int> PathNum = new List<int>();
            // For example, old {a:1, b:2} and new {a:1, b:3, c:4} collect the numbers of b
            // (changed md5) and c (new path).
            for (int i = 0; i < version_list_now.AllFile.Count; i++)
            {
                if(version_dic.ContainsKey(version_list_now.AllFile[i].path))
                {
                    if(version_dic[version_list_now.AllFile[i].path] != version_list_now.AllFile[i].md5)
                    {
                        PathNum.Add((int)version_list_now.AllFile[i].num);
                    }
                }
                else
                {
                    PathNum.Add((int)version_list_now.AllFile[i].num);
                }
            }
            // Joins the numbers with commas, so [3, 7, 9] becomes "3,7,9".
            string data = string.Empty;
            for(int i = 0;i<PathNum.Count;i++)
            {
                data += PathNum[i];
                if (i < PathNum.Count - 1)
                {
                    data += ",";
                }
            }
            // RequestHttp.data is shared static state, so it is cleared before this request's
            // fields are added.
            RequestHttp.data.Clear();
            RequestHttp.data.Add("ch", "ch_normal");
            RequestHttp.data.Add("data", data);
            // The response goes to DownLoadInfo, which reads url and name from its JSON.
            yield return MonoObj.StartCoroutine(RequestHttp.Post(VersionPack, DownLoadInfo));
            LoadObj.gameObject.SetActive(true);
        }
        game_version.Dispose();
        now_version.Dispose();
    }

    private void DownLoadInfo(string Info)
    {
        JsonData json = JsonMapper.ToObject(Info);
        string url = (string)json["url"];
        string filename = (string)json["name"];
    }
    public void Dispose()
    {

    }
}
