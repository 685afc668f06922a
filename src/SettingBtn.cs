/*
 * Opens the settings canvas from a main-screen button and shows a marker only for visitor logins.
 * RayClick or OpenBinDing sets b_thisBtn and calls GameMain's HideUI. CreateWork, subscribed to
 * HideUI_Event, loads or reactivates the canvas only while that flag is set, then clears it.
 * OpenBinDingTips separately loads a binding-tips canvas for visitor logins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class SettingBtn : MonoBehaviour, IPointerClickHandler {

    private bool b_thisBtn = false;
    /// <summary>
    /// Loaded settings canvas, kept so that later openings reactivate it instead of loading again.
    /// </summary>
    GameObject Obj;

    /// <summary>
    /// Static, so the value written by OpenBinDing outlives this component and can be read as
    /// SettingBtn.indexState.
    /// </summary>
    public static int indexState = 0;
    public GameObject hongdianObj;

    private static SettingBtn s_Instance;
    public static SettingBtn Instance
    {
        get { return s_Instance; }
    }

    GameObject bindingTipsCanvas = null;

    // Use this for initialization
    void Start () {
        // Instance stays null until Start has run.
        s_Instance = this;

        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(this.CreateWork);
    }
    void OnEnable()
    {
        // PlayerPrefs.GetInt returns 0 when "loginMode" was never stored, so a missing key is read
        // as LoginMode value 0.
        LoginMode mode = (LoginMode)PlayerPrefs.GetInt("loginMode");
        if (mode == LoginMode.visitor)
        {
            // The marker is toggled only if it is assigned and its state differs from the wanted
            // one.
            if (hongdianObj && !hongdianObj.activeSelf)
                hongdianObj.SetActive(true);
        }
        else
        {
            if (hongdianObj && hongdianObj.activeSelf)
                hongdianObj.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    public void OnClick()
    {
    }

    public void CreateWork()
    {
        if (b_thisBtn)
        {
            if (Obj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Setting/SettingCanvas", (o, objs) =>
                {
                    Obj = o as GameObject;
                    Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    Obj.transform.localScale = Vector3.one;
                    Obj.transform.localPosition = Vector3.zero;
                });
            }
            else
            {
                // On reuse, JumpOut and SetUnLockday run every time the canvas is shown again.
                Obj.SetActive(true);
                SettingPanel.Instance.JumpOut();
                SettingPanel.Instance.SettingHeadsScript.SetUnLockday();
            }
        }
        // Cleared in every case, so one request serves a single HideUI_Event.
        b_thisBtn = false;
    }

    public void RayClick()
    {
        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            b_thisBtn = true;
            GameMain.Instance.HideUI();
        }
    }

    /// <summary>
    /// Unlike RayClick, this path skips the MainLock and day-change checks and sets indexState to 3
    /// before hiding the main UI.
    /// </summary>
    public void OpenBinDing()
    {
        indexState = 3;
        b_thisBtn = true;
        GameMain.Instance.HideUI();
    }

    public void OpenBinDingTips()
    {
        LoginMode mode = (LoginMode)PlayerPrefs.GetInt("loginMode");
        if (mode == LoginMode.visitor)
        {

            // Loaded at most once. If bindingTipsCanvas already exists nothing happens, and
            // non-visitor logins never load it.
            if (!bindingTipsCanvas)
            {
                UIResourceLoadMgr.LoadUIPanel("Login/bindingTipsCanvas", (o, objs) =>
                {
                    bindingTipsCanvas = o as GameObject;
                    bindingTipsCanvas.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    bindingTipsCanvas.transform.localScale = Vector3.one;
                    bindingTipsCanvas.transform.localPosition = Vector3.zero;
                });
            }
        }
    }
}
