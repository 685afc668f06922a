/*
 * Opens the memory panel from the main screen through the shared hide-UI event. OnClick only marks
 * this button and calls GameMain.HideUI; CreateWork, subscribed to HideUI_Event in Start, opens
 * the panel if the mark is set and always clears it, so only the clicked button reacts when every
 * button receives the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemoryBtn : MonoBehaviour
{
    /// <summary>
    /// 提示Img
    /// </summary>
    public Image _tipImg;
    private bool b_thisBtn;
    private GameObject WorkObj;

    void Start()
    {
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(CreateWork);
    }
    void Update()
    {

    }

    public void OnClick()
    {
        if (GameMain.Instance.MainLock)
        {
            // Clicks are ignored while a payment guide object exists.
            if(Commons.Instance.PayGuilde != null ) {
                return;
            }
            b_thisBtn = true;
            GameMain.Instance.HideUI();
            HideTip();
        }
    }

    public void CreateWork()
    {
        if (b_thisBtn)
        {
            OpenUI();
        }
        b_thisBtn = false;
    }

    public void OpenUI()
    {
        // The first open loads the prefab asynchronously and parents it under the main camera;
        // later opens reuse it and reset the panel through MemoryPanel.Instance.
        if (WorkObj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Memory/MemoryCanvas",
                (o, objs) =>
                {
                    WorkObj = o as GameObject;
                    WorkObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    WorkObj.transform.localScale = Vector3.one;
                    WorkObj.transform.localPosition = Vector3.zero;
                });
        }
        else
        {
            WorkObj.SetActive(true);
            MainBtnsCtr.Instance.ITReturn = MemoryPanel.Instance;
            MemoryPanel.Instance.MemoryMainScript.Compare();
            MemoryPanel.Instance.JumpOut();
        }
    }

    /// <summary>
    /// 显示Tip
    /// </summary>
    public void ShowTip()
    {
        _tipImg.enabled = true;
    }
    /// <summary>
    /// 关闭Tip
    /// </summary>
    public void HideTip()
    {
        _tipImg.enabled = false;
    }
}
