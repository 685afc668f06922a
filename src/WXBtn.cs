/*
 * Chat button of the main screen, built like the work button. RayClick passes guide and lock
 * checks, sets b_thisBtn and hides the main UI. CreateMicroChat, attached to
 * GameMain.HideUI_Event, then loads the chat canvas the first time, or reactivates it and calls
 * JustOpen. ComTip shows the tip and lists TALK_BUTTON in MainBtnsCtr.listAniBtn while
 * Girl_Progress is not -1 and the girl is not on the last day.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;

public class WXBtn : MonoBehaviour, IPointerClickHandler
{
    public Image _tipImg;//未读信息的提示
    /// <summary>
    /// 这个按钮是否被点击
    /// </summary>
    bool b_thisBtn = false;
    /// <summary>
    /// 微信区域对象
    /// </summary>
    GameObject MicroChatObj = null;
    public CanvasGroup CanvasGroupScript;//UI显示控制器
    public UGUISpriteAnimation BtnFrameCtrScr;
    private void Start()
    {
        GameMain.Instance.HideUI_Event += CreateMicroChat;
        ComTip();
    }

    private void Update()
    {

    }
    public void OnPointerClick(PointerEventData eventData)//停靠在按钮时，执行按下的操作--实际动作为点击按钮
    {
        RayClick();

    }

    public void CreateMicroChat()
    {
        OpenMicroChat();
    }
    void OpenMicroChat()//打开微信聊天界面

    {
        if (b_thisBtn)
        {
            if (MicroChatObj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("MicroChat/MicorChatTwoCanvas", delegate(UnityEngine.Object obj, object[] param)
                {
                    MicroChatObj = obj as GameObject;
                    MicroChatObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    MicroChatObj.transform.localScale = Vector3.one;
                    MicroChatObj.transform.localPosition = Vector3.zero;
                }, new object[0]);
            }
            else
            {
                MicroChatObj.SetActive(true);
                MicroChatTwoPanel.Instance.JustOpen();
            }
        }
        b_thisBtn = false;
    }
    public void ChangePanelCreate()
    {
        if (Commons.Instance.byChangePanel == 0)
            return;

        if (MicroChatObj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("MicroChat/MicorChatTwoCanvas", delegate(UnityEngine.Object obj, object[] param)
            {
                MicroChatObj = obj as GameObject;
                MicroChatObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                MicroChatObj.transform.localScale = Vector3.one;
                MicroChatObj.transform.localPosition = Vector3.zero;
            }, new object[0]);


        }
        else
        {
            MicroChatObj.SetActive(true);
            MicroChatTwoPanel.Instance.JustOpen();
        }
    }
    public void ShowTip()
    {
        _tipImg.enabled = true;
    }
    public void HideTip()
    {
        _tipImg.enabled = false;
    }

    public void RayClick()
    {
        if (Commons.Instance.byGuideStep < 210)
        {
            // On guide step 36, the first girl's day 3 keeps the button closed.
            if (Commons.Instance.byGuideStep == 36 && GameMain.m_GirlInfo[0].Day == 3)//到指定步骤36时，不执行下一步骤
            {
                return;
            }
            if (Commons.Instance.GuideCanvasScript != null)
            {
                // Blocked while the guide mask is shown or once RequestChangeDay has set
                // bHasPlayVido.
                if (Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.activeSelf || MainBtnsCtr.bHasPlayVido)
                {
                    return;
                }
            }
        }
        else
        {
            if (SpEventButton.Instance.bHasCreateSpG)
            {
                return;
            }
        }
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }
        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            // During the guide, only step 24 (which advances it) and steps 36, 48 and 61 let the
            // chat open.
            if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
            {
                if (Commons.Instance.byGuideStep == 24)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                else if (Commons.Instance.byGuideStep == 36 || Commons.Instance.byGuideStep == 48 || Commons.Instance.byGuideStep == 61)
                {
                }
                else
                {
                    return;
                }
            }
            b_thisBtn = true;
            // HideUI clears MainLock, so further clicks are ignored until the main UI is shown
            // again.
            GameMain.Instance.HideUI();//隐藏UI
        }

    }


    public void ComTip()
    {

        // On the last available day no pending chat is flagged.
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == Commons.ByNowGirlDay)
        {
            if (MainBtnsCtr.Instance.listAniBtn.Contains((byte)SystemKey.TALK_BUTTON))
            {
                MainBtnsCtr.Instance.listAniBtn.Remove((byte)SystemKey.TALK_BUTTON);
            }
            HideTip();
            return;
        }

        // ChangeDay.LoadJson writes -1 when the day's chat file is empty; any other value counts
        // as pending chat.
        if (GameMain.m_GirlBinaryData.Girl_Progress != -1)
        {
            if (!MainBtnsCtr.Instance.listAniBtn.Contains((byte)SystemKey.TALK_BUTTON))
            {
                MainBtnsCtr.Instance.listAniBtn.Add ((byte)SystemKey.TALK_BUTTON);
            }
            ShowTip();


        }

        else
        {
            if (MainBtnsCtr.Instance.listAniBtn.Contains((byte)SystemKey.TALK_BUTTON))
            {
                MainBtnsCtr.Instance.listAniBtn.Remove((byte)SystemKey.TALK_BUTTON);
            }
            HideTip();

        }

    }
}
