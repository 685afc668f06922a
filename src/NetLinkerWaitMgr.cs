/*
 * Keeps the loading notice page visible while any key is open, counting open keys in a list that
 * may hold duplicates. Each timed OpenWaitUI adds the key, shows UILoadingNotice and starts a
 * ClockTools timer named after the key. EndWaitUI removes one occurrence, hides the page when the
 * list empties and cancels the key's timer. If a timer fires first, OvertimeWaitUI releases the
 * key and runs the Overtime callback stored for it.
 */
using System;
using System.Collections.Generic;
using PribeZa.UI;

public class NetLinkerWaitMgr
{
    private bool bStartLoad = false;
    /// <summary>
    /// HttpManager opens every request under the default key, so two concurrent requests leave two
    /// occurrences, and the notice stays up until both end.
    /// </summary>
    private List<string> WaitObject = new List<string>();
    /// <summary>
    /// Stores one callback per key; a later open of the same key with a non-null callback replaces
    /// it, and entries stay after they fire.
    /// </summary>
    private Dictionary<string, DELE_VOID> OverWait = new Dictionary<string, DELE_VOID>();
    private static NetLinkerWaitMgr _instance = null;
    public static NetLinkerWaitMgr instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NetLinkerWaitMgr();
            }
            return _instance;
        }
    }

    public void OpenWaitUI(string Key, float fTime, DELE_VOID Overtime, byte type)
    {
        if (Overtime != null)
        {
            OverWait[Key] = Overtime;
        }
        WaitObject.Add(Key);
        try
        {
            TTUIPage.ShowPage<UILoadingNotice>();
        }
        catch (Exception e)
        {
            LogManager.LogWarning("---------------loding特效打开失败：" + e);
            EndWaitUI(Key);
        }
        ClockTools.Add("NetLinkerWaitMgr.OvertimeWaitUI_" + Key, OvertimeWaitUI, fTime, -1, 0, 1, Key);

    }

    public void OpenWaitUI(string Key)
    {
        OpenWaitUI(Key, 1f, null, 0);
    }
    public void OpenWaitUI(string Key, float fTime)
    {
        OpenWaitUI(Key, fTime, null, 0);
    }
    /// <summary>
    /// Adds the key without any timer, so only an explicit EndWaitUI with this key releases it.
    /// </summary>
    public void OpenWaitUIUnlimited(string Key)
    {
        WaitObject.Add(Key);
        try
        {
            TTUIPage.ShowPage<UILoadingNotice>(true);
        }
        catch (Exception e)
        {
            LogManager.LogWarning("---------------loding特效打开失败：" + e);
            EndWaitUI(Key);
        }
    }
    public void OpenWaitUI(string Key, float fTime, DELE_VOID Overtime)
    {
        OpenWaitUI(Key, fTime, Overtime, 0);
    }

    /// <summary>
    /// key值传acquiescent为总的开始
    /// </summary>
    public void OpenWaitUI(float fTime = 1.0f, DELE_VOID Overtime = null)
    {
        OpenWaitUI("acquiescent", fTime, Overtime);
    }

    /// <summary>
    /// key值传acquiescent为总的关闭
    /// </summary>
    public void EndWaitUI(string Key = "acquiescent")
    {
        // List.Remove drops only the first occurrence and does nothing for a key that is not open.
        WaitObject.Remove(Key);
        if (WaitObject.Count <= 0)
        {
            bStartLoad = false;
            try
            {
                TTUIPage.GetPage<UILoadingNotice>().Hide();
            }
            catch (Exception e)
            {
                LogManager.LogWarning("---------------loding特效关闭失败：" + e);
            }
        }

        // Cancels this key's timeout once no occurrence of the key is left open.
        if (!WaitObject.Contains(Key))
        {
            ClockTools.Remove("NetLinkerWaitMgr.OvertimeWaitUI_" + Key);
        }
    }
    private void OvertimeWaitUI(object ob)
    {
        string key = (string)ob;
        EndWaitUI(key);
        if (OverWait.ContainsKey(key))
        {
            if (OverWait[key] != null)
            {
                OverWait[key]();
            }
        }
    }
}
