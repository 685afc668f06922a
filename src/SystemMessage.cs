/*
 * Drives a modal message box with a title, two text lines and up to three buttons, and forwards
 * show/hide calls to a loading bar. The SetMessage overloads all funnel into the eight-argument
 * form. That form shows the box, stores one callback per button and positions the buttons. Each
 * click handler hides the box, runs its stored callback and clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using ProtoMain;
using DG.Tweening;
using Utility;
using LitJson;


public class SystemMessage : MonoBehaviour
{
    private static SystemMessage s_Instance = null;
    public static SystemMessage Instance
    {
        get { return s_Instance; }
    }

    public GameObject SystemMessageObj;
    public Text TitleObj;
    public Text Text1;
    public Text Text2;
    public GameObject SureButtonObj;
    public GameObject CancelButtonObj;
    public GameObject CloseButtonObj;

    public Text SureButtonName;
    public Text CancelButtonName;

    /// <summary>
    /// Each callback may be null, in which case its button only hides the box.
    /// </summary>
    public SystemMsgHandler m_OkEvent;
    public SystemMsgHandler m_NoEvent;
    public SystemMsgHandler m_XEvent;
    /// <summary>
    /// Local positions: the OK button is centred when it is alone, and the two buttons sit side by
    /// side when cancel is shown.
    /// </summary>
    private Vector3 OkButtonOnlyPos = new Vector3(0, -110, 0);
    private Vector3 OkButtonPos = new Vector3(144, -110, 0);
    private Vector3 CancelButtonPos = new Vector3(-142, -110, 0);

    public LoadBar m_LoadBar;
    private void Start()
    {
        s_Instance = this;
    }

    public void Set_SureButtonName(string name)
    {
        SureButtonName.text = name;
    }

    public void Set_CancleButtonName(string name)
    {
        CancelButtonName.text = name;
    }

    /// <summary>
    /// The defaults give a box with only an OK button and no close button.
    /// </summary>
    public void SetMessage(string Title, string text1, string text2 = "", SystemMsgHandler OkEvent = null, SystemMsgHandler NoEvent = null)
    {
        SetMessage(Title, text1, text2, OkEvent, NoEvent, false);
    }

    public void SetMessage(string Title, string text1, string text2, SystemMsgHandler OkEvent, SystemMsgHandler NoEvent, bool bCancelButton)
    {
        SetMessage(Title, text1, text2, OkEvent, NoEvent, null, bCancelButton, false);
    }

    public void SetMessage(string Title, string text1, string text2, SystemMsgHandler OkEvent, SystemMsgHandler NoEvent, SystemMsgHandler XEvent, bool bCancelButton, bool bXButton)
    {
        SystemMessageObj.SetActive(true);
        TitleObj.text = Title;
        Text1.text = text1;
        Text2.text = text2;
        m_OkEvent = OkEvent;
        m_NoEvent = NoEvent;
        m_XEvent = XEvent;
        if (!bCancelButton)
        {
            SureButtonObj.transform.localPosition = OkButtonOnlyPos;
            CancelButtonObj.SetActive(false);
        }
        else
        {
            SureButtonObj.transform.localPosition = OkButtonPos;
            CancelButtonObj.transform.localPosition = CancelButtonPos;
            CancelButtonObj.SetActive(true);
        }

        if (bXButton)
        {
            CloseButtonObj.SetActive(true);
        }
        else
        {
            CloseButtonObj.SetActive(false);
        }
    }

    public void OnClick_SureButton()
    {
        SystemMessageObj.SetActive(false);
        if (m_OkEvent != null)
        {
            // The field is cleared before the call, so a callback that opens a new message with
            // its own OK handler keeps that handler.
            SystemMsgHandler m_tmpHandler = this.m_OkEvent;
            this.m_OkEvent = null;
            m_tmpHandler();
        }
    }

    public void OnClick_CancelButton()
    {
        // While this flag is set, cancel clicks are ignored and the box stays open; only the close
        // button clears the flag.
        if(Commons.Instance.bIsAdCancel)
        {
            return;
        }
        SystemMessageObj.SetActive(false);
        if (m_NoEvent != null)
        {
            // This runs before the field is cleared, the reverse of the OK button's order.
            m_NoEvent();
            m_NoEvent = null;
        }
    }

    public void OnClick_CloseButton()
    {
        // Clears the flag that blocks the cancel button, before hiding the box.
        Commons.Instance.bIsAdCancel = false;
        SystemMessageObj.SetActive(false);
        if (m_XEvent != null)
        {
            m_XEvent();
            m_XEvent = null;
        }
    }

    /// <summary>
    /// 展示loading动画
    /// </summary>
    public void ShowLoading(DELE_VOID mDELE_VOID = null)
    {
        // Unity's object truth test: with no LoadBar assigned, both loading calls do nothing.
        if (m_LoadBar)
        {
            m_LoadBar.StartLoading(mDELE_VOID);
        }
    }
    /// <summary>
    /// 关闭Loading
    /// </summary>
    public void CloseLoading()
    {
        if (m_LoadBar)
        {
            m_LoadBar.StopLoading();
        }
    }
}
