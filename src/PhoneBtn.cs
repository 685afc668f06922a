/*
 * Opens the phone canvas from a main-screen button and keeps a tip marker on the button in step
 * with a remaining count. A click goes through RayClick, which filters by guide, lock and event
 * state, then records the request in b_thisBtn and calls GameMain's HideUI. CreatePhoneCircle is
 * subscribed to HideUI_Event in Start; it opens the panel only while that flag is set, and it
 * clears the flag every time. The canvas is loaded once, kept in Obj and parented to the main
 * camera, and later openings reactivate it and call PhonePanel's Open. ChangePanelCreate and
 * MissionPhone take the same load-or-reuse path without the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PhoneBtn : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Cached instance of the loaded phone canvas. It is null until the loader callback runs; after
    /// that, openings reuse it instead of loading again.
    /// </summary>
    GameObject Obj = null;
    /// <summary>
    /// Set by RayClick just before HideUI, so this button's HideUI_Event handler can tell its own
    /// request apart from one raised by another button.
    /// </summary>
    bool b_thisBtn;

    public Image _tipImg;
    public CanvasGroup CanvasGroupScript;
    public UGUISpriteAnimation BtnFrameCtrScr;

    // Use this for initialization
    void Start()
    {
        // Other main-screen buttons subscribe to the same event, so the handler must check
        // b_thisBtn before acting.
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(this.CreatePhoneCircle);

        ComTip();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    public void CreatePhoneCircle()
    {
        OpenPanel();
    }

    void OpenPanel()
    {
        if (b_thisBtn)
        {
            MissionPanel.WitchPhone = (byte)1;
            PhonePanel.bOpenAniDown = true;
            if (Obj == null)
            {
                // The loaded root is parented to the main camera and reset to unit scale at the
                // local origin, so the canvas sits in front of that camera.
                UIResourceLoadMgr.LoadUIPanel("Phone/PhoneCanvas", (o, objs) =>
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
                PhonePanel.Instance.Open();
            }
        }
        // Cleared even when it was not set, so a request never carries over into a later
        // HideUI_Event.
        b_thisBtn = false;
    }

    /// <summary>
    /// Same load-or-reuse steps as OpenPanel, but it neither checks nor clears b_thisBtn, so it
    /// opens the canvas whenever it is called.
    /// </summary>
    public void ChangePanelCreate()
    {
        MissionPanel.WitchPhone = (byte)1;
        PhonePanel.bOpenAniDown = true;
        if (Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Phone/PhoneCanvas", (o, objs) =>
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
            PhonePanel.Instance.Open();
        }
    }

    /// <summary>
    /// Same as ChangePanelCreate, except that it leaves MissionPanel.WitchPhone unchanged.
    /// </summary>
    public void MissionPhone()
    {
        PhonePanel.bOpenAniDown = true;
        if (Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Phone/PhoneCanvas", (o, objs) =>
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
            PhonePanel.Instance.Open();
        }
    }

    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
            return;
        // Below guide step 210, clicks are refused while the guide mask is showing or a video is
        // playing. From step 210 on, they are refused while the special-event guide is active
        // instead.
        if (Commons.Instance.byGuideStep < 210)
        {
            if (Commons.Instance.GuideCanvasScript != null)
            {
                if (Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.activeSelf || MainBtnsCtr.bHasPlayVido)
                    return;
            }
        }
        else
        {
            if (SpEventButton.Instance.bHasCreateSpG)
                return;
        }
        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            // While the guide is still running, only steps 52, 61 and 87 may open the phone. Step
            // 52 also advances the guide, and steps 61 and 87 are refused while a video plays. Any
            // other step returns, so step 40 with shGuideCount 100 does nothing.
            if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
            {
                if (Commons.Instance.byGuideStep == 52)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                else if (Commons.Instance.byGuideStep == 61 || Commons.Instance.byGuideStep == 87)
                {
                    if (MainBtnsCtr.bHasPlayVido)
                        return;
                }
                else
                    return;
            }
            b_thisBtn = true;
            PhonePlaceMainPanel.WitchOption = (byte)0;
            GameMain.Instance.HideUI();
        }
    }

    public void ComTip()
    {
        byte by_time = 0;
        if (PhonePanel.Instance == null)
        {
            for (int i = 0; i < Commons.Instance.VipTime.Count; i++)
            {
                // Sets by_time to the "yh" value of the entry at index by_S_VIPLv minus yh_count,
                // cast to byte so it wraps modulo 256. With "yh" 5 and yh_count 2 it is 3. If
                // VipTime is empty, the loop does not run and by_time stays 0.
                by_time = (byte)((byte)(int)Commons.Instance.VipTime[Commons.by_S_VIPLv]["yh"] - GameMain.m_RoleData.BinaryData.yh_count);
            }
        }
        else
        {
            by_time = PhonePanel.Instance.ComputeLeftTime();
        }
        // Any positive count shows the tip and adds key 3 to listAniBtn. Zero hides the tip and
        // removes the key, and the Contains checks keep at most one entry.
        if (by_time > 0)
        {
            if (!MainBtnsCtr.Instance.listAniBtn.Contains(3))
                MainBtnsCtr.Instance.listAniBtn.Add(3);
            _tipImg.enabled = true;
        }
        else
        {
            if (MainBtnsCtr.Instance.listAniBtn.Contains(3))
                MainBtnsCtr.Instance.listAniBtn.Remove(3);
            _tipImg.enabled = false;
        }
    }
}
