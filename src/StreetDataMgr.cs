/*
 * Holds street and phone-system data in one singleton: two config tables loaded from JSON files,
 * per-NPC clothes and girl records merged from server replies, and per-NPC phone message state.
 * InitData reads RoleDressAttr.json and then StoryEvent.json in sequence, and calls back only
 * after the story table has loaded. The Get lookups log an error and return null while a table is
 * empty. The update methods insert or overwrite entries by id rather than rebuilding the
 * dictionaries, so older entries stay until Clear. PhoneTriggerEvents fetches the server's phone
 * state, stores it here and then broadcasts it through EventManager.
 */
using UnityEngine;
using System;
using Utility;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 街区数据管理
/// </summary>
public class StreetDataMgr : Singleton<StreetDataMgr>
{
    /// <summary>
    /// 街区中的女性NPC衣服数据
    /// </summary>
    private Dictionary<int, int> mClothesDir = new Dictionary<int, int>();

    /// <summary>
    /// 存储当前街区女性NPC数据
    /// </summary>
    private Dictionary<int, StreetGirlInfo> mNpcGirlInfoDir = new Dictionary<int, StreetGirlInfo>();
    /// <summary>
    /// 角色着装配置数据
    /// </summary>
    private Dictionary<string, RoleDressAttr> mRoleDressAttrDir = new Dictionary<string, RoleDressAttr>();
    /// <summary>
    /// 事件配置表
    /// </summary>
    private Dictionary<string, StoryEvent> mStoryEventDir = new Dictionary<string, StoryEvent>();
    /// <summary>
    /// 手机系统中NPC信息数据
    /// </summary>
    private Dictionary<int, PhoneNpcRoleVo> m_PhoneNpcRoleVoDir = new Dictionary<int, PhoneNpcRoleVo>();
    /// <summary>
    /// 手机系统部分数据
    /// </summary>
    private PhoneDataVo mPhoneDataVo = new PhoneDataVo();

    /// <summary>
    /// 清楚缓存数据
    /// </summary>
    public void Clear()
    {
        // The dictionaries are emptied in place, so any caller holding one of them sees it empty
        // too; MPhoneDataVo is not touched, and missed_call keeps its last value until the next
        // state update.
        MRoleDressAttrDir.Clear();
        MStoryEventDir.Clear();
        PhoneNpcRoleVoDir.Clear();
        MClothesDir.Clear();
        // With both config tables empty again, the next InitData call reads both files instead of
        // returning early.
        mNpcGirlInfoDir.Clear();
    }

    /// <summary>
    /// 角色着装配置数据
    /// </summary>
    public Dictionary<string, RoleDressAttr> MRoleDressAttrDir
    {
        // The setter swaps the whole dictionary, which is how InitData installs a freshly parsed
        // table.
        get { return mRoleDressAttrDir; }
        set { mRoleDressAttrDir = value; }
    }
    /// <summary>
    /// 事件配置表
    /// </summary>
    public Dictionary<string, StoryEvent> MStoryEventDir
    {
        // Replaced wholesale by InitData once StoryEvent.json parses.
        get { return mStoryEventDir; }
        set { mStoryEventDir = value; }
    }
    /// <summary>
    /// 手机系统中NPC信息数据
    /// </summary>
    public Dictionary<int, PhoneNpcRoleVo> PhoneNpcRoleVoDir
    {
        // Filled lazily by the two phone update methods; records are created on first sight of an
        // npc_id.
        get { return m_PhoneNpcRoleVoDir; }
        set { m_PhoneNpcRoleVoDir = value; }
    }
    /// <summary>
    /// 手机系统部分数据
    /// </summary>
    public PhoneDataVo MPhoneDataVo
    {
        // Holds missed_call, which UpDataPhoneNpcRoleVoDirMessageState overwrites on each state
        // reply.
        get { return mPhoneDataVo; }
        set { mPhoneDataVo = value; }
    }
    /// <summary>
    /// 街区中的女性NPC衣服数据
    /// </summary>
    public Dictionary<int, int> MClothesDir
    {
        // Its Count doubles as the "street data fetched" test in UIRoleInfo.OnEnable.
        get { return mClothesDir; }
        set { mClothesDir = value; }
    }
    /// <summary>
    /// 存储当前街区女性NPC数据
    /// </summary>
    public Dictionary<int, StreetGirlInfo> MNpcGirlInfoDir
    {
        // Keyed by each record's girlid.
        get { return mNpcGirlInfoDir; }
        set { mNpcGirlInfoDir = value; }
    }

    /// <summary>
    /// 加载配置数据文件
    /// </summary>
    /// <param name="callFun"></param>
    public void LoadConfig(string resPath, OptionalSingleParams callFun)
    {
        // resPath is a bare name: "StoryEvent" becomes JsonConfigData/StoryEvent.json under
        // ManagerScript.Instance.AssetsPath.
        resPath = "JsonConfigData/" + resPath + ".json";
        WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ManagerScript.Instance.AssetsPath + resPath, (www) =>
        {
            // If the load yields no WWW, nothing is logged and callFun is never called.
            if (www != null)
            {
                string json = www.text;
                if (!string.IsNullOrEmpty(json))
                {
                    if (callFun != null)
                    {
                        // The raw JSON text is handed over unparsed, so the caller chooses the
                        // target type.
                        callFun(json);
                    }
                }
                else
                {
                    Debug.LogWarning("---------------------RoleDressAttr.json missing!");
                }
            }
        });
    }

    /// <summary>
    /// 加载配置数据文件
    /// </summary>
    /// <param name="callFun"></param>
    public void InitData(DELE_VOID callFun = null)
    {
        // Both tables filled means an earlier load worked, so the callback runs at once and no
        // file is read; if only one is filled, both files are read again.
        if (MRoleDressAttrDir.Count > 0 && MStoryEventDir.Count > 0)
        {
            if (callFun != null)
            {
                callFun();
            }
            return;
        }

        // The second file is requested inside the first file's callback, so the reads run one
        // after another and never overlap.
        WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ManagerScript.Instance.AssetsPath + "JsonConfigData/RoleDressAttr.json", (www) =>
        {
            if (www != null)
            {
                string json = www.text;
                if (!string.IsNullOrEmpty(json))
                {
                    // JSON object keys become the string ids used by GetRoleDressAttrByRoleID; the
                    // parsed dictionary replaces the old one.
                    MRoleDressAttrDir = JsonMapper.ToObject<Dictionary<string, RoleDressAttr>>(json);
                }
                else
                {
                    Debug.LogWarning("---------------------RoleDressAttr.json missing!");
                }
            }

            // This request runs even when the first read returned nothing or empty text, so the
            // story table can load while the dress table stays empty.
            WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ManagerScript.Instance.AssetsPath + "JsonConfigData/StoryEvent.json", (wwwStoryEvent) =>
            {
                if (wwwStoryEvent != null)
                {
                    string jsonStoryEvent = wwwStoryEvent.text;
                    if (!string.IsNullOrEmpty(jsonStoryEvent))
                    {
                        MStoryEventDir = JsonMapper.ToObject<Dictionary<string, StoryEvent>>(jsonStoryEvent);
                        // This is the only call of callFun on the loading path: if StoryEvent.json
                        // comes back null or empty, the caller is never notified.
                        if (callFun != null)
                        {
                            callFun();
                        }
                    }
                    else
                    {
                        Debug.LogWarning("---------------------StoryEvent.json missing!");
                    }
                }
            });

            
        });
    }
    /// <summary>
    /// 通过ID获取配置数据
    /// </summary>
    /// <param name="rid"></param>
    /// <returns></returns>
    public RoleDressAttr GetRoleDressAttrByRoleID(int rid)
    {
        // Ids are keyed as decimal strings, so 42 looks up "42".
        return GetRoleDressAttrByRoleID(rid.ToString());
    }
    /// <summary>
    /// 通过ID获取配置数据
    /// </summary>
    /// <param name="rid"></param>
    /// <returns></returns>
    public RoleDressAttr GetRoleDressAttrByRoleID(string rid)
    {
        // An empty table is reported as not loaded, which logs a different message from an id that
        // is simply absent.
        if (MRoleDressAttrDir.Count <= 0)
        {
            LogManager.LogError(new object[] { "------------街区配置数据未加载成功----------------" });
            return null;
        }

        RoleDressAttr mRoleDressAttr = null;
        if (MRoleDressAttrDir.TryGetValue(rid, out mRoleDressAttr))
        {
            return mRoleDressAttr;
        }

        LogManager.LogError(new object[] { "------------RoleDressAttr中未找到Id:" + rid });
        return null;
    }

    /// <summary>
    /// 通过eid获取事件配置数据
    /// </summary>
    /// <param name="eid"></param>
    /// <returns></returns>
    public StoryEvent GetStoryEventByEventID(string eid)
    {
        // Same two-step check as the dress lookup: empty table first, then missing key.
        if (MStoryEventDir.Count <= 0)
        {
            LogManager.LogError(new object[] { "------------街区配置数据未加载成功----------------" });
            return null;
        }

        StoryEvent mStoryEvent = null;
        if (MStoryEventDir.TryGetValue(eid, out mStoryEvent))
        {
            return mStoryEvent;
        }

        LogManager.LogError(new object[] { "------------街区事件表中未找到Id:" + eid });
        return null;
    }

    /// <summary>
    /// 更新街区数据
    /// </summary>
    public void UpDataStreetData(JsonData mJsonData)
    {
        // mJsonData is read as a "clothes" array of objects with id and clothes_id, and an "npc"
        // array handled below.
        JsonData mClothesJsonData = mJsonData["clothes"];
        // Entries are upserted: a repeated id, in this reply or an earlier one, keeps the latest
        // clothes_id, and ids absent from the reply are left as they were.
        for (int i = 0; i != mClothesJsonData.Count; ++i)
        {
            JsonData mObj = mClothesJsonData[i];
            int id = (int)mObj["id"];
            int clothesid = (int)mObj["clothes_id"];
            if (MClothesDir.ContainsKey(id))
            {
                MClothesDir[id] = clothesid;
            }
            else
            {
                MClothesDir.Add(id, clothesid);
            }
        }

        mClothesJsonData = mJsonData["npc"];
        for (int i = 0; i != mClothesJsonData.Count; ++i)
        {
            JsonData mObj = mClothesJsonData[i];
            // Each npc entry is written back to JSON text and parsed as StreetGirlInfo, so the
            // reply's field names must match that class; its girlid becomes the key.
            StreetGirlInfo mData = JsonMapper.ToObject<StreetGirlInfo>(JsonMapper.ToJson(mObj));
            int id = mData.girlid;
            if (MNpcGirlInfoDir.ContainsKey(id))
            {
                MNpcGirlInfoDir[id] = mData;
            }
            else
            {
                MNpcGirlInfoDir.Add(id, mData);
            }
        }
    }

    /// <summary>
    /// 通过女性ID获取街区中女性NPC数据
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public StreetGirlInfo GetStreetGirlInfoByID(int nID)
    {
        // Returns null, not a default record, for an id that no street reply has supplied.
        if (MNpcGirlInfoDir.ContainsKey(nID))
        {
            return MNpcGirlInfoDir[nID];
        }
        return null;
    }

    /// <summary>
    /// 根据ID获取街区女性Npc衣服ID
    /// </summary>
    /// <param name="rid"></param>
    /// <returns></returns>
    public int GetClothesIdByRoleID(int rid)
    {
        // -1 means no clothes recorded. A failed TryGetValue leaves 0 in clothesId, so resetting
        // it is what makes -1 the result for a missing id.
        int clothesId = -1;

        if (!MClothesDir.TryGetValue(rid, out clothesId))
        {
            clothesId = -1;
        }

        return clothesId;
    }
    /// <summary>
    /// 根据ID获取街区女性Npc衣服ID
    /// </summary>
    /// <param name="rid"></param>
    /// <returns></returns>
    public int GetClothesIdByRoleID(string rid)
    {

        // int.Parse throws on a null or non-numeric string instead of returning -1.
        return GetClothesIdByRoleID(int.Parse(rid));
    }

    /// <summary>
    /// 更新手机系统中NPC新消息提示状态
    /// </summary>
    public void UpDataPhoneNpcRoleVoDirMessageState(JsonData servData)
    {
        // Each message entry gives npc_id and state, read through ToString and int.Parse; state 1
        // sets isNewMessage and any other value clears it.
        JsonData mMessagesJd = servData["messages"];
        for (int i = 0; i < mMessagesJd.Count; i++)
        {
            int npc_id = int.Parse(mMessagesJd[i]["npc_id"].ToString());
            int state = int.Parse(mMessagesJd[i]["state"].ToString());
            // An unknown npc id gets a new record, so a later lookup or IsPhoneNewMessage sees its
            // flag.
            if (PhoneNpcRoleVoDir.ContainsKey(npc_id))
            {
                PhoneNpcRoleVoDir[npc_id].isNewMessage = state == 1;
            }
            else
            {
                PhoneNpcRoleVo mPhoneNpcRoleVo = new PhoneNpcRoleVo();
                mPhoneNpcRoleVo.isNewMessage = state == 1;
                mPhoneNpcRoleVo.npc_id = npc_id;
                PhoneNpcRoleVoDir.Add(npc_id, mPhoneNpcRoleVo);
            }
        }
        // missed_call sits beside messages in servData, not inside each message; IsMissedCall
        // treats only 1 as a missed call.
        MPhoneDataVo.missed_call = int.Parse(servData["missed_call"].ToString());
    }

    /// <summary>
    /// 更新手机系统中NPC信息数据
    /// </summary>
    public void UpDataPhoneNpcRoleVoDirMessages(List<PhoneChatVo> mPhoneChatVoList)
    {
        // Every existing chat list is emptied first, so the incoming list fully replaces them: an
        // NPC missing from it ends with no messages but keeps its record and isNewMessage flag.
        foreach (var item in PhoneNpcRoleVoDir)
        {
            item.Value.mPhoneChatVoList.Clear();
        }
        for (int i = 0; i < mPhoneChatVoList.Count; i++)
        {
            PhoneChatVo mPhoneChatVo = mPhoneChatVoList[i];
            if (PhoneNpcRoleVoDir.ContainsKey(mPhoneChatVo.npc_id))
            {
                PhoneNpcRoleVoDir[mPhoneChatVo.npc_id].mPhoneChatVoList.Add(mPhoneChatVo);
            }
            else
            {
                // Records created here start with isNewMessage false; setting the flag is left to
                // UpDataPhoneNpcRoleVoDirMessageState.
                PhoneNpcRoleVo mPhoneNpcRoleVo = new PhoneNpcRoleVo();
                mPhoneNpcRoleVo.isNewMessage = false;
                mPhoneNpcRoleVo.npc_id = mPhoneChatVo.npc_id;
                mPhoneNpcRoleVo.mPhoneChatVoList.Add(mPhoneChatVo);
                PhoneNpcRoleVoDir.Add(mPhoneChatVo.npc_id, mPhoneNpcRoleVo);
            }
        }
    }

    /// <summary>
    /// 获取手机系统中女性NPC消息数据
    /// </summary>
    /// <param name="npc_id"></param>
    /// <returns></returns>
    public List<PhoneChatVo> GetPhoneChatVoListByNpcId(int npc_id)
    {
        if (PhoneNpcRoleVoDir.ContainsKey(npc_id))
        {
            // Returns the list held by the record itself, so the next
            // UpDataPhoneNpcRoleVoDirMessages empties what the caller holds.
            return PhoneNpcRoleVoDir[npc_id].mPhoneChatVoList;
        }
        return null;
    }

    /// <summary>
    /// 获取手机系统中女性NPC数据
    /// </summary>
    /// <param name="npc_id"></param>
    /// <returns></returns>
    public PhoneNpcRoleVo GetPhoneNpcRoleVoByNpcId(int npc_id)
    {
        if (PhoneNpcRoleVoDir.ContainsKey(npc_id))
        {
            return PhoneNpcRoleVoDir[npc_id];
        }
        return null;
    }

    /// <summary>
    /// 手机女性NPC是否有消息
    /// </summary>
    /// <returns></returns>
    public bool IsPhoneNewMessage()
    {
        // True as soon as any record has isNewMessage set; false when the dictionary is empty.
        foreach (var item in PhoneNpcRoleVoDir)
        {
            if (item.Value.isNewMessage)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 手机女性NPC是否有未接来电
    /// </summary>
    /// <returns></returns>
    public bool IsMissedCall()
    {
        // Any value other than 1, including the default of a fresh PhoneDataVo, counts as no
        // missed call.
        if (MPhoneDataVo.missed_call == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 手机系统触发手机推送停事件
    /// </summary>
    public void PhoneTriggerEvents()
    {
        // Requests mobile/trigger_events. On success the reply's data part first updates message
        // state here and is then broadcast as PhoneNewEvent, so listeners such as UIRoleInfo read
        // flags that are already updated.
        NetLinkerManager.Http_Get_Bytes_Sign("mobile/trigger_events", delegate(JsonData jd)
        {
            Singleton<StreetDataMgr>.Instance.UpDataPhoneNpcRoleVoDirMessageState(jd["data"]);
            Singleton<EventManager>.Instance.DispatchEvent(EventID.PhoneNewEvent, new object[] { jd["data"] });
        }, null, 5);
    }
}
