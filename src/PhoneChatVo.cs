/*
 * Plain data objects for the phone feature, filled from server data: a missed-call count, message
 * registrations, and per-NPC chat histories whose newest message and send time can be read back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhoneDataVo
{
    public int missed_call;
}

/// <summary>
/// Phone message registration vo.
/// </summary>
public class PhoneMessageRegistrationVo
{
    public int id;
    public int npc_id;
    public string site;
    public string call_type;
    public string created_at;
}

public class PhoneNpcRoleVo
{
    public int npc_id;
    public bool isNewMessage;
    public List<PhoneChatVo> mPhoneChatVoList = new List<PhoneChatVo>();
    /// <summary>
    /// Returns the newest message, which is the list's last entry, or null when the list is null or
    /// empty.
    /// </summary>
    public PhoneChatVo GetLastPhoneChatVo()
    {
        if (mPhoneChatVoList == null || mPhoneChatVoList.Count <= 0) return null;
        return mPhoneChatVoList[mPhoneChatVoList.Count - 1];
    }
}

public class PhoneChatVo
{
    public int npc_id;
    public string content;
    public int message_type;
    public double send_at;
    public string mv_name;
    public string mv_image_name;
    public string image_name;
    public string text;

    public string GetChatTime()
    {
        return Util.StampToTime(send_at).ToString("MM月dd日 HH:mm");
    }
}
