/*
 * Checks whether the current girl's affection (GameMain.Girl_Feeling) has reached max_exp, the
 * day's limit read from role_grow_up, and then offers the move to the next stage. CheckChangeDay
 * polls on a timer and returns early while any blocking condition holds. Once all of them clear,
 * it shows a message whose confirm button calls RequestChangeDay, which plays the day-change movie
 * and moves the guide on. LoadJson reads the day's chat JSON, sets Girl_Progress to -1 when it is
 * empty (which CheckChangeDay requires), and refreshes max_exp once day 0 is over.
 */
using UnityEngine;
using System.Collections;
using Mono.Data.Sqlite;
using LitJson;
using System.Data;

public class ChangeDay : MonoBehaviour
{

    /// <summary>
    /// Stays 0 until a day above 0 is read; CheckChangeDay never compares against it on day 0
    /// because it returns for that day.
    /// </summary>
    private int max_exp;
    void Start()
    {
        // The first check runs after 2 seconds, then every 5; OnDestroy cancels it by the same
        // method name.
        InvokeRepeating("CheckChangeDay", 2, 5);
        LoadTheJson();
        // On day 0 there is no grow-up row to read; LoadJson reads max_exp once day 0 ends.
        if (GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day == 0)
        {
            return;
        }
        SqliteDataReader sr = SqLiteConnector.Instance.ExecuteQuery("select exp,exp2 from role_grow_up where level = " + GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day);
        sr.Read();
        // The column depends on the girl: index 0 reads exp, the others read exp plus GirlId -
        // 1000, e.g. GirlId 1002 reads exp2.
        if (GameMain.m_GirlBinaryData.GirlId - 1001 == 0)
        {
            max_exp = sr.GetInt32(sr.GetOrdinal("exp"));
        }
        else
        {
            max_exp = sr.GetInt32(sr.GetOrdinal("exp" + (GameMain.m_GirlBinaryData.GirlId - 1000)));
        }
    }

    /// <summary>
    /// Reads max_exp for the current day each time the object is enabled, and through LoadTheJson
    /// after each stage change (MainHandler.STC_ChangeDay).
    /// </summary>
    private void OnEnable()
    {
        if (GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day == 0)
        {
            return;
        }
        SqliteDataReader sr = SqLiteConnector.Instance.ExecuteQuery("select exp,exp2 from role_grow_up where level = " + GameMain.m_GirlInfo[GameMain.m_GirlBinaryData.GirlId - 1001].Day);
        sr.Read();
        if (GameMain.m_GirlBinaryData.GirlId - 1001 == 0)
        {
            max_exp = sr.GetInt32(sr.GetOrdinal("exp"));
        }
        else
        {
            max_exp = sr.GetInt32(sr.GetOrdinal("exp" + (GameMain.m_GirlBinaryData.GirlId - 1000)));
        }
    }

    void OnDestroy()
    {
        CancelInvoke("CheckChangeDay");
    }
    void CheckChangeDay()
    {
        if (GameMain.Instance.MainLock == false)
        {
            return;
        }
        // 如果还不是换日时间
        if (GameMain.Girl_Feeling < max_exp)
        {
            return;
        }
        // 如果姑娘节点问题，下一阶段没有解锁
        if (GameMain.m_GirlBinaryData.Girl_Progress != -1)
        {
            // -1 is what LoadJson writes when the day's chat JSON is empty; any other value blocks
            // the prompt.
            return;
        }
        // Day 0 and the last available day (ByNowGirlDay) never get a prompt; this lookup indexes
        // by byGirlOrder instead of GirlId - 1001.
        if (GameMain.m_GirlInfo[(int)Commons.Instance.byGirlOrder].Day == 0 || GameMain.m_GirlInfo[(int)Commons.Instance.byGirlOrder].Day == Commons.ByNowGirlDay)
            return;
        if (PribeZa.UI.TTUIPage.CheckIsShowing<UIStreetMainPage>())
        {
            return;
        }


        // Step 48 only advances the guide; the prompt comes on a later poll if the conditions
        // still hold.
        if (Commons.Instance.byGuideStep == 48)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
            return;
        }
        else if (SystemMessage.Instance.SystemMessageObj.activeSelf)
        {
            return;
        }
        else if (Commons.Instance.VipUpCanvasScript != null)//VIP面板未被销毁
        {
            return;
        }
        else if (Commons.Instance.byGuideStep == 49)
        {
            return;
        }
        else if (MainBtnsCtr.bHasPlayVido)
        {
            return;
        }
        else if (ManagerScript.Instance.m_MovieChat.gameObject.activeSelf)
        {
            return;
        }
        else if (Commons.bIsDownLoad)
        {
            return;
        }

        // While this is true, GameMain.CloseMain and the WK and WX buttons ignore input;
        // RequestChangeDay clears it.
        MainBtnsCtr.Instance.bChangeDayOut = true;

        SystemMessage.Instance.Set_SureButtonName("进入下一阶段");
        SystemMessage.Instance.SetMessage("恭喜进入下一阶段", "会发生什么事情呢?", string.Empty, RequestChangeDay, null);
        if (Commons.Instance.byGuideStep == 19)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }
    public void RequestChangeDay()
    {

        // 播放换日视频
        SystemChangeDay.Instance.PlayChangeDay();
        // bHasPlayVido makes the buttons' RayClick return while the guide is below step 210.
        if (Commons.Instance.byGuideStep < 210)
        {
            MainBtnsCtr.bHasPlayVido = true;
        }

        MainBtnsCtr.Instance.bChangeDayOut = false;
        // Advances the guide except on steps 36, 50, 61 and 87, or once the step has reached
        // shGuideCount.
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount && Commons.Instance.byGuideStep != 36 && Commons.Instance.byGuideStep != 50 && Commons.Instance.byGuideStep != 61 && Commons.Instance.byGuideStep != 87)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        TalkingDataCtr.Instance.GirlDay();
        MainBtnsCtr.Instance.PYBtnScript.ShowTip();
    }
    #region 下一阶段

    public void LoadTheJson()
    {
        StartCoroutine(LoadJson(GameMain.m_GirlBinaryData.Girl_Path));
    }
    IEnumerator LoadJson(string path)
    {

        while (ManagerScript.Instance == null)
        {
            yield return null;
        }

        // On the last day there is no next stage, so neither max_exp nor the chat file is loaded.
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == Commons.ByNowGirlDay)
        {
            yield break;
        }
        // Polls each frame until the day leaves 0.
        while (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 0)
        {
            yield return null;
        }
        // The day's affection limit, which Start skips on day 0, is read for the real day.
        OnEnable();

        string listName = string.Empty;
        // E.g. GirlId 1001, day 3 and path chat give wx_1001_3_chat, loaded from AssetsPath +
        // textfiles_wx/wx_1001_3_chat.json.
        listName = string.Format("wx_{0}_{1}_{2}", GameMain.m_GirlBinaryData.GirlId, GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day, path);
        string Path = string.Format(@"{0}{1}{2}{3}", ManagerScript.Instance.AssetsPath, "textfiles_wx/", listName, ".json");
        WWW WXChat = new WWW(Path);
        yield return WXChat;
        JsonData jsonMesContents = JsonMapper.ToObject(WXChat.text);
        // A non-empty list leaves Girl_Progress as it was.
        if (jsonMesContents.Count == 0)//如果json内容为空
        {
            GameMain.m_GirlBinaryData.Girl_Progress = -1;//节点进度置为-1
        }
        WXChat.Dispose();
    }
    #endregion
}
