/*
 * Drives the reply-choice box of the chat screen. WantSayContent parses a JSON list of chats into
 * sut_TheChatValue and uses the saved history and TimeCount state to pick the chat index to resume
 * at and to set the buttons normal or grey. ChatContent, OpenFrame and ShowMes fill, size and
 * reveal the option slots. SendMesValue records the picked option, StartWaitTime starts the reply
 * timer, and ReciveMes posts the reply and follows the option's next link. The chat index, chosen
 * option and next id are static and shared by all instances; a chat index of -1 marks the
 * conversation as finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class MesFrame : MonoBehaviour {


    public Animation _animation;
    public Transform _GuidPointTrans;
    public SelectChatMes[] arr_SelChatMes;
    public Text _sendMesText;
    public Text _tipMesText;
    public Image _tipImg;
    public bool bIsOpened = false;
    public sbyte sbyGetScore;
    public Image _selefImg;
    /// <summary>
    /// Set to the number of chats in the last JSON passed to WantSayContent, cast to byte.
    /// </summary>
    public byte ChatCount = 0;
    public ushort ushSendDay = 0;
    public string strPath;

    private bool b_isLoopFont = false;

    private byte by_howDot = 0;
    private float f_timerDot = 0;
    /// <summary>
    /// Index of the option picked within the current chat. StartWaitTime, ReciveMes and GetScore
    /// read it.
    /// </summary>
    public static byte by_nowWitchChoose = 99;
    /// <summary>
    /// Zero-based index into sut_TheChatValue. The value -1 makes ContentOver report that nothing
    /// is left.
    /// </summary>
    private static sbyte sby_witchChat = 0;
    private static sbyte sby_sendWitchChat;
    /// <summary>
    /// Set when SendMesValue gets an option index past the current chat's options; SelectChatMes
    /// reads it to decide whether to close the frame.
    /// </summary>
    private bool b_IndexOut = false;
    private byte tempChoose;
    /// <summary>
    /// Raw next link of the chosen option, stored by StartWaitTime and read through NextID.
    /// </summary>
    private static sbyte sby_nextId = 0;

    //本地wxData存储空间
    private struct sut_ChatValue
    {
        /// <summary>
        /// Per-chat data. Every array holds one entry per option and is sized to the length of the
        /// chat's "send" list.
        /// </summary>
        public byte byNum;
        public string[] strContent;
        public string[] strRecive;
        public byte[] byType;
        public sbyte[] sbyScore;
        public float[] fTime;
        public string[] arr2_event;
        public byte[] byNext;
    }

    private sut_ChatValue[] sut_TheChatValue;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Advances the waiting-dots animation each frame. It does nothing unless MesSending has
        // set b_isLoopFont.
        ChangeFontDot();
	}

    //打开微信页面动画
    public void OpenFrame()
    {
        if (Commons.Instance.byGuideStep == 26)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        // A chat with exactly two options uses TwoMes to size the box; any other count uses
        // ThreeMes.
        if (sut_TheChatValue[sby_witchChat].strContent.Length == 2)
        {
            TwoMes();
        }
        else
        {
            ThreeMes();
        }
        _animation.Play("Open");
        bIsOpened = true;
    }

    //关闭微信页面动画
    public void CloseFrame()
    {
        _animation.Play("Close");
        bIsOpened = false;
    }

    //发送信息
    public void SendMesValue(byte witch)
    {
        // An out-of-range option leaves the text, score and choice unchanged and only raises the
        // index-out flag.
        if (witch >= sut_TheChatValue[sby_witchChat].strContent.Length)
        {
            b_IndexOut = true;
            return;
        }
        _sendMesText.text = sut_TheChatValue[sby_witchChat].strContent[witch];
        sbyGetScore = sut_TheChatValue[sby_witchChat].sbyScore[witch];
        by_nowWitchChoose = witch;        
        b_IndexOut = false;
    }

    //显示tip
    public void ShowTip()
    {
        if (GameMain.m_GirlBinaryData.Girl1_wxlist.Count > 0)
        {
            // The tip is hidden while a reply is awaited or while the newest history entry's
            // choose value exceeds 99. With no history, the tip is always shown.
            if (TimeCount.Instance.IsWaitRecive || GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].choose > 99)
            {
                _tipImg.enabled = false;
            }
            else
            {
                _tipImg.enabled = true;
            }
        }
        else
        {
            _tipImg.enabled = true;
        }
    }

    //关闭tip
    public void NotShowTip()
    {
        _tipImg.enabled = false;
    }

    public void WantSayContent(LitJson.JsonData theContent)
    {
        

        // Reached when the girl's day equals the current day. It returns before the old chat data
        // is cleared, so earlier data stays in place.
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == Commons.ByNowGirlDay)
        {           
            NotShowTip();
            MicroChatTwoPanel.Instance.SetButtonGrey();
            return;
        }

        // From here the chat array is rebuilt at the JSON's size. Its entries are filled only by
        // the loop below, so the early returns leave them unfilled.
        sut_TheChatValue = null;
        int iWordVal = 0;
        LitJson.JsonData jd_Value = theContent;

        ChatCount = (byte)jd_Value.Count;      

        sut_TheChatValue = new sut_ChatValue[jd_Value.Count];

        // Resume logic runs only when no timer is counting and no reply is awaited. While a timer
        // counts, only the index is restored from progress.
        if (!TimeCount.Instance.bStartCompute && !TimeCount.Instance.IsWaitRecive)
        {
            if (GameMain.m_GirlBinaryData.Girl1_wxlist.Count > 0)
            {
                int iWxDay = GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].day;

                if (iWxDay == GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day)
                {
                    if (GameMain.m_GirlBinaryData.Girl_Progress > -1 && jd_Value.Count != 0)
                    {
                        // Progress is one-based. For example, Girl_Progress 3 resumes at chat
                        // index 2, and progress 0 gives -1, which ends the conversation.
                        sby_witchChat = (sbyte)(GameMain.m_GirlBinaryData.Girl_Progress - 1);
                        ShowTip();
                        MicroChatTwoPanel.Instance.SetButtonNormal();
                    }
                    else
                    {
                        NotShowTip();
                        MicroChatTwoPanel.Instance.SetButtonGrey();
                        return;
                    }
                }
                else
                {
                    // The newest history entry is from another day, so the conversation starts
                    // over at chat 0, or ends at -1 when the JSON is empty.
                    if (ChatCount == 0)
                    {
                        NotShowTip();
                        MicroChatTwoPanel.Instance.SetButtonGrey();
                        sby_witchChat = -1;
                    }
                    else
                    {
                        sby_witchChat = 0;
                        ShowTip();
                        MicroChatTwoPanel.Instance.SetButtonNormal();
                    }
                }
            }
            else
            {
                // With no history, sby_witchChat is not set here; ClickBar's earlier ChatNewWx
                // call has already reset it to 0.
                if (GameMain.m_GirlBinaryData.Girl_Progress != -1 && jd_Value.Count != 0)
                {
                    ShowTip();
                    MicroChatTwoPanel.Instance.SetButtonNormal();                   
                }
                else
                {
                    NotShowTip();
                    MicroChatTwoPanel.Instance.SetButtonGrey();
                    return;
                }
            }
        }
        else if(TimeCount.Instance.bStartCompute)
        {
            sby_witchChat = (sbyte)(GameMain.m_GirlBinaryData.Girl_Progress - 1);
        }

        for (int i = 0; i < jd_Value.Count; i++)
        {
            LitJson.JsonData tempData = jd_Value[i];

            // The "send" count sets the option count. The "recv", "type", "score", "time",
            // "collect" and "next" lists must each hold at least that many items.
            iWordVal = tempData["send"].Count;
           
            sut_TheChatValue[i].strContent = new string[iWordVal];
            sut_TheChatValue[i].strRecive = new string[iWordVal];
            sut_TheChatValue[i].byType = new byte[iWordVal];
            sut_TheChatValue[i].sbyScore = new sbyte[iWordVal];
            sut_TheChatValue[i].fTime = new float[iWordVal];
            sut_TheChatValue[i].arr2_event = new string[iWordVal];
            sut_TheChatValue[i].byNext = new byte[iWordVal];

            

            sut_TheChatValue[i].byNum = (byte)(int)tempData["num"];

            for (int j = 0; j < iWordVal; j++)
            {
                sut_TheChatValue[i].strContent[j] = tempData["send"][j].ToString();
                sut_TheChatValue[i].strRecive[j] = tempData["recv"][j].ToString();
                sut_TheChatValue[i].byType[j] = (byte)(int)tempData["type"][j];
                sut_TheChatValue[i].sbyScore[j] = (sbyte)(int)tempData["score"][j];
                // The time is read as an int, so fractional values in the JSON cannot reach the
                // wait timer.
                sut_TheChatValue[i].fTime[j] = (int)tempData["time"][j];
                sut_TheChatValue[i].arr2_event[j] = tempData["collect"][j].ToString();
                // The cast to byte wraps negatives. For example, a JSON next of -1 is stored as
                // 255, which ReciveMes turns back into -1.
                sut_TheChatValue[i].byNext[j] = (byte)(int)tempData["next"][j];
            }
        }
    }

    //微信内容显示
    public void ChatContent()
    {
        // When the newest history entry is from an earlier day than the girl's current day, the
        // options are taken from chat 0.
        if (GameMain.m_GirlBinaryData.Girl1_wxlist.Count > 0 && GameMain.m_GirlBinaryData.Girl1_wxlist[GameMain.m_GirlBinaryData.Girl1_wxlist.Count - 1].day < GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day)
        {
            sby_witchChat = 0;
        }

        for (int i = 0; i < arr_SelChatMes.Length; i++)
        {
            if (i < sut_TheChatValue[sby_witchChat].strContent.Length)
            {
                // Labels are numbered from one. For example, slot 0 showing option "Hi" reads
                // "1.Hi"; slots beyond the option count are blanked.
                arr_SelChatMes[i].SetMesText((i + 1) + "." + sut_TheChatValue[sby_witchChat].strContent[i]);
            }
            else
            {
                arr_SelChatMes[i].SetMesText(string.Empty);
            }
        }
    }

    public void ChatNewWx()
    {
        if (GameMain.m_GirlBinaryData.Girl1_wxlist.Count == 0)
        {
            sby_witchChat = 0;
        }
    }

    //开始等待
    public void StartWaitTime()
    {
        // Both the wait time and the next link come from the option chosen in SendMesValue, so
        // that call must come first.
        TimeCount.Instance.StartWaitTime(sut_TheChatValue[sby_witchChat].fTime[by_nowWitchChoose]);
        sby_nextId = (sbyte)sut_TheChatValue[sby_witchChat].byNext[by_nowWitchChoose];
    }
    //收到回复
    public void ReciveMes()
    {
        b_isLoopFont = false;

        // The reply bubble is added only when the panel is active and not initializing; the index
        // still advances either way.
        if (MicroChatTwoPanel.Instance.bIsWXInit == false && MicroChatTwoPanel.Instance.gameObject.activeSelf)
        {
            WXDragPanel.Instance.CreateNewMessage(1, sut_TheChatValue[sby_witchChat].byType[by_nowWitchChoose], WXDragPanel.Instance.GetWomanHead, sut_TheChatValue[sby_witchChat].strRecive[by_nowWitchChoose], sut_TheChatValue[sby_witchChat].strRecive[by_nowWitchChoose], 0, Commons.Instance.strGirleName);
        }

        // The next link is one-based. For example, next 3 moves to chat 2, next 0 stays at chat 0,
        // and a stored 255 casts to -1, which greys the buttons and ends the conversation.
        sby_witchChat = (sbyte)sut_TheChatValue[sby_witchChat].byNext[by_nowWitchChoose];
        if (sby_witchChat > 0)
        {
            sby_witchChat -= 1;
        }
        else if (sby_witchChat == -1)
        {
            MicroChatTwoPanel.Instance.SetButtonGrey();
        }

        if (!ContentOver())
        {
            ShowTip();
        }
        _sendMesText.text = string.Empty;
        _tipMesText.text = string.Empty;
        WXDragPanel.Instance.bIsSendMes = false;
    }
    //等待回复
    public void MesSending()
    {
        // Resetting the timer makes the first dot change come a full second after this call.
        b_isLoopFont = true;
        f_timerDot = 0;
        _sendMesText.text = "等待对方回复";
        _tipMesText.text = "(花费1颗宝石立即回复)";
        MicroChatTwoPanel.Instance.SendRecivBtnScript.ChangeState(2);
    }

    public void SetMesGemTip()
    {
        _sendMesText.text = "等待对方回复";
        _tipMesText.text = "<color=#E36280FF>(您的宝石不足哦～)</color>";
        Commons.Instance.NoGemTipGuild();
    }


    public bool ContentOver()
    {
        if (sut_TheChatValue == null)
        {
            return true;
        }
        if (sby_witchChat == -1)
        {
            return true;
        }
        return false;
    }

    public void SetNowWitch(byte witchChat)
    {
        by_nowWitchChoose = witchChat;
    }

    //打开对话显示函数
    public void ShowMes()
    {
        for (int i = 0; i < arr_SelChatMes.Length; i++)
        {
            if (i < sut_TheChatValue[sby_witchChat].strContent.Length)
            {
                arr_SelChatMes[i].gameObject.SetActive(true);
            }
            else
            {
                arr_SelChatMes[i].gameObject.SetActive(false);
            }
        }

        if (Commons.Instance.byGuideStep == 27)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }

    //关闭对话显示函数
    public void CloseMes()
    {
        for (int i = 0; i < arr_SelChatMes.Length; i++)
        {
            arr_SelChatMes[i].gameObject.SetActive(false);
        }
    }

    public int GetScore()
    {
        // The score is read from the current chat index, so it names the picked option only until
        // ReciveMes moves to the next chat.
        sbyte score = sut_TheChatValue[sby_witchChat].sbyScore[by_nowWitchChoose];
        return score;
    }

    //切换...字符循环 微信等待回复处
    void ChangeFontDot()
    {
        if (b_isLoopFont)
        {
            f_timerDot += Time.deltaTime;
            if (f_timerDot >= 1)
            {
                string temp = string.Empty;
                // The counter cycles 0, 1, 2, 3 and back to 0, one step per second, adding zero to
                // three marks to the waiting text.
                if (by_howDot == 3)
                {
                    by_howDot = 0;
                }
                else
                {
                    ++by_howDot;
                }

                switch (by_howDot)
                {
                    case 0:
                        temp = string.Empty;
                        break;
                    case 1:
                        temp = "。";
                        break;
                    case 2:
                        temp = "。。 ";
                        break;
                    case 3:
                        temp = "。。。";
                        break;
                }
                _sendMesText.text = string.Format("{0}{1}", "正在等待回复", temp);
                f_timerDot = 0;
            }
        }
    }

    //关闭界面清除
    public void ClearText()
    {
        _sendMesText.text = string.Empty;
        _tipMesText.text = string.Empty;
    }

    /// <summary>
    /// Sizes only the option slots that have a reply.
    /// </summary>
    public void ThreeMes()
    {
        byte rank = 0;
        byte num = 0;
        for (int i = 0; i < arr_SelChatMes.Length && i < sut_TheChatValue[sby_witchChat].strContent.Length; i++)
        {
            // Each option takes one row per 26 characters plus one. For example, 60 characters
            // give 60/26+1 = 3 rows, and with two such options the box is 65 + 40*6 = 305 high.
            num = (byte)(sut_TheChatValue[sby_witchChat].strContent[i].Length / 26 + 1);
            rank += num;
            arr_SelChatMes[i].SetHeight(num);
        }
        _selefImg.rectTransform.sizeDelta = new Vector2(_selefImg.rectTransform.sizeDelta.x, 65 + 40 * rank);
    }

    public void TwoMes()
    {
        byte rank = 0;
        byte num = 0;
        // Sizes a fixed count of slots, one fewer than arr_SelChatMes holds; OpenFrame calls it
        // only when the chat has two options.
        for (int i = 0; i < arr_SelChatMes.Length - 1; i++)
        {
            num = (byte)(sut_TheChatValue[sby_witchChat].strContent[i].Length / 26 + 1);
            rank += num;
            arr_SelChatMes[i].SetHeight(num);
        }
        _selefImg.rectTransform.sizeDelta = new Vector2(_selefImg.rectTransform.sizeDelta.x, 65 + 40 * rank);
    }

    //属性
    public string GetSendMes
    {
        get { return _sendMesText.text; }
    }

    public byte GetWitchChat
    {
        get { return by_nowWitchChoose; }
    }

    public sbyte SendChat
    {
        get { return sby_sendWitchChat; }
        set { sby_sendWitchChat = value; }  
    }

    public sbyte WitchChat
    {
        get { return sby_witchChat; }
    }

    public bool IndexOut
    {
        get { return b_IndexOut; }
    }

    /// <summary>
    /// Static, so it can be read without a MesFrame reference.
    /// </summary>
    public static sbyte NextID
    {
        get { return sby_nextId; }
    }
}
