/*
 * Handles the friend-circle button: click gating, opening the friend-circle panel and its
 * persistent tip dot. A pointer click goes through RayClick, which applies guide and event checks,
 * then marks the button and calls GameMain.HideUI; the HideUI_Event subscription calls OpenPanel,
 * which loads or reuses the panel only for the marked button. ChangePanelCreate opens it directly
 * for MainBtnsCtr.ChangePanel. The tip state lives in the PYTIP preference and is mirrored into
 * MainBtnsCtr.listAniBtn so the button can be picked for shaking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PYBtn : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// 提示Img
    /// </summary>
    public Image _tipImg;

    public CanvasGroup CanvasGroupScript;

    public UGUISpriteAnimation BtnFrameCtrScr;

    private bool b_thisBtn;
    private GameObject Obj;
    void Start()
    {
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(CreateFriendCircle);
        ComTip();
    }
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    public void CreateFriendCircle()
    {
        OpenPanel();
    }

    private void OpenPanel()
    {
        if (b_thisBtn)
        {
            if (Obj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("FriendCircle/FriendCircleCanvas",
                       (o, objs) =>
                       {
                           Obj = o as GameObject;
                           Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                           Obj.transform.localScale = Vector3.one;
                           Obj.transform.localPosition = Vector3.zero;
                       });
            }
            else
            {
                Obj.SetActive(true);
                // The message list is initialised only when empty, so reopening keeps messages
                // already loaded.
                if (FriendCircle.Instance.FriendMessagesScript.List_FriendMes.Count == 0)
                {
                    FriendCircle.Instance.FriendMessagesScript.TheInit();
                }
            }
        }
        b_thisBtn = false;
    }


    /// <summary>
    /// Unlike OpenPanel, this needs no click mark and also calls FriendCircle.Open when reusing the
    /// panel.
    /// </summary>
    public void ChangePanelCreate()
    {
        if (Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("FriendCircle/FriendCircleCanvas",
                       (o, objs) =>
                       {
                           Obj = o as GameObject;
                           Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                           Obj.transform.localScale = Vector3.one;
                           Obj.transform.localPosition = Vector3.zero;
                       });
        }
        else
        {
            Obj.SetActive(true);
            FriendCircle.Instance.Open();
            if (FriendCircle.Instance.FriendMessagesScript.List_FriendMes.Count == 0)
            {
                FriendCircle.Instance.FriendMessagesScript.TheInit();
            }
        }
    }

    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }

        // Before guide step 210 clicks are blocked while the guide's back mask is showing or the
        // video flag is set; from 210 on they are blocked while the special event button has
        // created its object.
        if (Commons.Instance.byGuideStep < 210)
        {
            if (Commons.Instance.GuideCanvasScript != null)
            {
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

        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            // While the guide is unfinished only some steps let the click through: at CJP39 the
            // guide advances first, CJP48, CJP61 and CJP87 pass unchanged, and any other step
            // ignores the click.
            if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
            {
                if (Commons.Instance.byGuideStep == (byte)EnumGuide.CJP39)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                else if (Commons.Instance.byGuideStep != (byte)EnumGuide.CJP48
                    && Commons.Instance.byGuideStep != (byte)EnumGuide.CJP61
                    && Commons.Instance.byGuideStep != (byte)EnumGuide.CJP87)
                {
                    return;
                }
            }
            b_thisBtn = true;
            GameMain.Instance.HideUI();
            CloseTip();
        }
    }

    /// <summary>
    /// 显示Tip点
    /// </summary>
    public void ComTip()
    {
        // The key is first written when the current girl reaches day 3, which turns the tip on;
        // after that the stored value decides, and CloseTip sets it to 0. With no key, GetInt
        // returns 0 and the tip stays off.
        if (!PlayerPrefs.HasKey("PYTIP"))
        {
            if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= 3)
            {
                PlayerPrefs.SetInt("PYTIP", 1);
            }
        }

        if (PlayerPrefs.GetInt("PYTIP") == 1)
        {
            _tipImg.enabled = true;

            if (!MainBtnsCtr.Instance.listAniBtn.Contains((byte)EnumMainBtn.PY))
            {
                MainBtnsCtr.Instance.listAniBtn.Add((byte)EnumMainBtn.PY);
            }
        }
        else
        {
            if (MainBtnsCtr.Instance.listAniBtn.Contains((byte)EnumMainBtn.PY))
            {
                MainBtnsCtr.Instance.listAniBtn.Remove((byte)EnumMainBtn.PY);
            }
            _tipImg.enabled = false;
        }
    }
    /// <summary>
    /// 打开Tip点
    /// </summary>
    public void ShowTip()
    {
        // Acts only once the key exists, so it cannot turn the tip on before ComTip has created
        // it.
        if (PlayerPrefs.HasKey("PYTIP"))
        {
            PlayerPrefs.SetInt("PYTIP", 1);
            _tipImg.enabled = true;

            if (!MainBtnsCtr.Instance.listAniBtn.Contains((byte)EnumMainBtn.PY))
            {
                MainBtnsCtr.Instance.listAniBtn.Add((byte)EnumMainBtn.PY);
            }
        }
    }
    /// <summary>
    /// 关闭Tip点
    /// </summary>
    public void CloseTip()
    {
        PlayerPrefs.SetInt("PYTIP", 0);
        _tipImg.enabled = false;

        if (MainBtnsCtr.Instance.listAniBtn.Contains((byte)EnumMainBtn.PY))
        {
            MainBtnsCtr.Instance.listAniBtn.Remove((byte)EnumMainBtn.PY);
        }
    }
}
