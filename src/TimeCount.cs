/*
 * Runs two countdowns in Update, one for chat replies and one for friend-circle replies. When a
 * countdown ends, it updates whichever panel is open and zeroes a PlayerPrefs key named with the
 * girl id. Starting a countdown stores its duration in that key so GetReciveTime can restore it
 * later. The Recv…Immediately methods and ReConnectChcek push the elapsed time up to the target,
 * so the reply fires on the next frame. The static Instance is set in Start.
 */
using UnityEngine;
using System;
//微信接收回复计时器
public class TimeCount : MonoBehaviour
{
    public bool bStartCompute;
    public bool bIsMicroChatSend;
    bool b_IsCountRecTime;
    float f_waitTime;
    float f_waitTimer;
    //朋友圈的计时器
    public bool bPYStartCompute;
    public ushort ushWitchOrder;
    bool b_PYIsRecvTime;
    float f_waitPYTime;
    float f_waitPYTimer;
    static TimeCount _instance;
	// Use this for initialization
	void Start () {
        _instance = this;

	}
	
	// Update is called once per frame
	void Update () {
        ComputeReciveTime();
        ComputePYRecvTime();
	}

    public void GetReciveTime()
    {
        // The key includes GirlId, so each girl keeps her own saved chat countdown.
        string recivekey = string.Format("ReciveTime{0}", GameMain.m_GirlBinaryData.GirlId);
        if (PlayerPrefs.GetInt(recivekey)>0)
        {
            b_IsCountRecTime = true;
            // The stored value is the full duration, not the time remaining. f_waitTimer is not
            // reset here, so on a fresh component the whole wait counts again from 0.
            f_waitTime = PlayerPrefs.GetInt(recivekey);
            bStartCompute = true;
        }


        //倒计时消息
        string pykey = string.Format("RecivePY{0}", GameMain.m_GirlBinaryData.GirlId);
        if (PlayerPrefs.GetInt(pykey) > 0)
        {
            bPYStartCompute = true;
            b_PYIsRecvTime = true;
            // With the target at 0 and the elapsed time already at the stored value, the next
            // ComputePYRecvTime call completes the restored countdown at once.
            f_waitPYTime = 0;
            f_waitPYTimer = PlayerPrefs.GetInt(pykey);
            ushWitchOrder = (ushort)PlayerPrefs.GetInt("RecivePYOrder" + GameMain.m_GirlBinaryData.GirlId);
        }
    }

    //计算微信接收时间
    void ComputeReciveTime()
    {
        if (b_IsCountRecTime)
        {
            f_waitTimer+=Time.deltaTime;
            if (f_waitTimer >= f_waitTime)
            {
                b_IsCountRecTime = false;
                // If the chat panel is closed, the reply is not shown now, but the countdown still
                // ends and its saved key is cleared.
                if (MicroChatTwoPanel.Instance != null)
                {
                    MicroChatTwoPanel.Instance.MesFrameScript.ReciveMes();
                    MicroChatTwoPanel.Instance.SendRecivBtnScript.ChangeState(1);
                }
                else
                {
                }
                TimeCount.Instance.bIsMicroChatSend = false;
                //选项置99
                MesFrame.by_nowWitchChoose = 99;

                // Zeroing the key stops GetReciveTime from restarting this countdown after a
                // reload.
                PlayerPrefs.SetInt("ReciveTime" + GameMain.m_GirlBinaryData.GirlId, 0);
                bStartCompute = false;
                StartCoroutine(Commons.Instance.ChangeWXDown());

            }
        }
    }

    //开始计时
    public void StartWaitTime(float waitTime)
    {
        // The duration is stored as an int, so 12.7 seconds is saved as 12; the running countdown
        // still uses the full float.
        f_waitTime = waitTime;
        f_waitTimer = 0; b_IsCountRecTime = true;
        PlayerPrefs.SetInt("ReciveTime" + GameMain.m_GirlBinaryData.GirlId, (int)waitTime);
    }

    /// <summary>
    /// 发送选择之后立即接收
    /// </summary>
    public void RecvImmediately()
    {
        // Setting elapsed time equal to the target makes the next Update's check pass, since any
        // added deltaTime keeps it at or above the target.
        f_waitTimer = f_waitTime;
        if (MicroChatTwoPanel.Instance != null)
            MicroChatTwoPanel.Instance.SendRecivBtnScript.ChangeState(1);
    }

    public void SendAddWXdata()
    {
        //增加游戏进度
        GameMain.m_GirlBinaryData.Girl_Progress = (sbyte)(MicroChatTwoPanel.Instance.MesFrameScript.WitchChat + 1);
        ProtoLogin.WX_Data wxdata = new ProtoLogin.WX_Data();
        wxdata.chat = GameMain.m_GirlBinaryData.Girl_Progress;
        // The choice is saved offset by 100; AddNewWXdata later overwrites it with the raw choice.
        wxdata.choose = (byte)(MesFrame.by_nowWitchChoose+100);
        wxdata.day=MicroChatTwoPanel.Instance.MesFrameScript.ushSendDay;
        wxdata.path= MicroChatTwoPanel.Instance.MesFrameScript.strPath;
        wxdata.timestamp = (uint)ComputeTime.GetTimeStamp();
        GameMain.m_GirlBinaryData.Girl1_wxlist.Add(wxdata);
    }

    public void AddNewWXdata()
    {
        // Rewrites the most recently appended entry, so SendAddWXdata must run first; on an empty
        // list the index is -1 and the access throws.
        GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].choose = MesFrame.by_nowWitchChoose;
        GameMain.m_GirlBinaryData.Girl_Progress =MesFrame.NextID;
    }

    public void ChatSend()
    {
        WXDragPanel.Instance.bIsSendMes= true;
        TimeCount.Instance.bIsMicroChatSend = true;
        // Invoke finds RereChatSend by name, so renaming that method silently stops the 45-second
        // reset.
        Invoke("RereChatSend", 45);
    }
    /// <summary>
    /// Clears both send flags 45 seconds after ChatSend, even if ComputeReciveTime has already
    /// cleared bIsMicroChatSend.
    /// </summary>
    void RereChatSend()
    {
        Instance.bIsMicroChatSend = false;
        WXDragPanel.Instance.bIsSendMes = false;
    }

    #region   属性
    /// <summary>
    /// 接收计时器状态
    /// </summary>
    public bool IsWaitRecive
    {
        get { return b_IsCountRecTime; }
    }
    public static TimeCount Instance
    {
        get { return _instance; }
    }
    #endregion

    //朋友圈倒计时
    void ComputePYRecvTime() {
        if (b_PYIsRecvTime)
        {
            f_waitPYTimer += Time.deltaTime;
            if (f_waitPYTimer >= f_waitPYTime)
            {
                if (FriendCircle.Instance != null)
                {
                    if (FriendCircle.Instance.FriendMessagesScript != null)
                    {
                        // An order inside the message list marks that message's reply as received;
                        // an order beyond it only stops the waiting dots. Both paths re-enable the
                        // send control.
                        if (ushWitchOrder<FriendCircle.Instance.FriendMessagesScript.List_FriendMes.Count)
                        {
                            FriendCircle.Instance.bHasClickSend = false;
                            if (FriendCircle.Instance.FriendMessagesScript.List_FriendMes.Count != 0)
                            {
                                FriendCircle.Instance.FriendMessagesScript.List_FriendMes[ushWitchOrder].FriendLveWordScript.SetRecv();
                            }
                            FriendCircle.Instance.PYesndMes.ChangeState(1);
                        }
                        else {
                            FriendCircle.Instance.bHasClickSend = false;
                            FriendCircle.Instance.PYMesFrameScript.StopDot();

                            FriendCircle.Instance.PYesndMes.ChangeState(1);

                        }
                    }
                    // ComBtn is called only while the friend-circle object is active.
                    if (FriendCircle.Instance.gameObject.activeSelf)
                    {
                        FriendCircle.Instance.ComBtn();
                    }
                    
                }


                // Reset and key clearing happen even when FriendCircle is absent, so a countdown
                // that ends while the panel is closed is not restored later.
                f_waitPYTimer = 0;
                b_PYIsRecvTime = false;
                bPYStartCompute = false;

                PlayerPrefs.SetInt("RecivePY" + GameMain.m_GirlBinaryData.GirlId, 0);

            }
        }
    }

    //开始计时
    public void StartComputePY()
    {
        // Both the message order and its wait time come from the currently selected message, and
        // both are saved so GetReciveTime can restore them.
        ushWitchOrder = FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.MesOrder;

        b_PYIsRecvTime = true;
        f_waitPYTime = FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Time;
        f_waitPYTimer = 0;

        PlayerPrefs.SetInt("RecivePY" + GameMain.m_GirlBinaryData.GirlId, (int)f_waitPYTime);
        PlayerPrefs.SetInt("RecivePYOrder" + GameMain.m_GirlBinaryData.GirlId, (int)ushWitchOrder);
    }

    /// <summary>
    /// 发朋友圈检查
    /// </summary>
    public void CheckPYHasSend()
    {
        if (FriendCircle.Instance != null)
        {
            // A new countdown starts only when GetLootPoint is true and none is running, so
            // repeated sends don't restart the timer.
            if (FriendCircle.Instance.PYMesFrameScript.GetLootPoint == true)
            {
                if (b_PYIsRecvTime == false)
                {
                    StartComputePY();
                    FriendCircle.Instance.bHasClickSend = false;
                }
            }
        }
        // bHasClickSend is cleared whenever FriendCircle exists, whether or not a countdown
        // started.
        if (FriendCircle.Instance != null){
            FriendCircle.Instance.bHasClickSend = false;
        }

    }

    /// <summary>
    /// 发送选择之后立即接收
    /// </summary>
    public void RecvPYImmediately()
    {
        f_waitPYTimer = f_waitPYTime;
        if (FriendCircle.Instance != null)
            FriendCircle.Instance.PYesndMes.ChangeState(1);
    }

    public bool PyIsRecving {
        get { return b_PYIsRecvTime; }
    }

    /// <summary>
    /// CheckPYHasSend runs first, so a countdown it starts is also fast-forwarded by
    /// RecvPYImmediately.
    /// </summary>
    public void ReConnectChcek()
    {
        CheckPYHasSend();
        if(b_IsCountRecTime)
        {
            RecvImmediately();
        }
        if(b_PYIsRecvTime)
        {
            RecvPYImmediately();
        }
        // The work check runs last, after both countdowns are fast-forwarded, and only if the work
        // panel exists.
        if (WorkPanel.Instance != null)
        {
            WorkPanel.Instance.CheckWork();
        }
    }

}
