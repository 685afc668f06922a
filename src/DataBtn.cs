/*
 * Opens the data panel and manages its red dot. RayClick marks this button, hides the main UI and
 * clears the dot. CreateData, run from HideUI_Event, then either loads the panel the first time or
 * reactivates the existing one and refreshes its tip and message content. ShowTip and HideTip
 * toggle the dot, ask FoldBtn to recheck its own dot, and keep the value 6 in
 * MainBtnsCtr.listAniBtn in step with it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;


public class DataBtn : MonoBehaviour, IPointerClickHandler
{


    public Image _tipImg;
    public CanvasGroup CanvasGroupScript;
    public UGUISpriteAnimation BtnFrameCtrScr;
    /// <summary>
    /// Set by RayClick and cleared by CreateData, so only a hide started here opens the data panel.
    /// </summary>
    bool b_thisBtn;
    GameObject DataObj;


    // Use this for initialization
    void Start()
    {
        GameMain.Instance.HideUI_Event += CreateData;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    /// <summary>
    /// 创建面板
    /// </summary>
    public void CreateData()
    {
       if (b_thisBtn)
       {
            if (DataObj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Data/DataCanvas", (o, objs) =>
                {
                    DataObj = o as GameObject;

                    DataObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    DataObj.transform.localScale = Vector3.one;
                    DataObj.transform.localPosition = Vector3.zero;
                });
            
            }
            else
            {
                // On reopen, the panel is registered again as MainBtnsCtr.ITReturn before its
                // contents are refreshed.
                DataObj.SetActive(true);

                //初始化内容
                MainBtnsCtr.Instance.ITReturn = DataCanvas.Instance;
                DataCanvas.Instance.DataDetalsScript.NewTip();
                DataCanvas.Instance.DataDetalsScript.SetMesContent();


            }
        }

        b_thisBtn = false;
       
    }

    /// <summary>
    /// 射线打开页面
    /// </summary>
    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }

        // Only MainLock gates this click; bChangeDayOut is not checked here, unlike the other
        // buttons.
        if (GameMain.Instance.MainLock)
        {        
            b_thisBtn = true;

            GameMain.Instance.HideUI();

            HideTip();
        }
    }

    /// <summary>
    /// 展示小红点
    /// </summary>
    public void ShowTip()
    {
        _tipImg.enabled = true;

        FoldBtn.Instance.CheckRed();

        // The Contains check keeps 6 from being added twice.
        if (!MainBtnsCtr.Instance.listAniBtn.Contains(6))
        {
            MainBtnsCtr.Instance.listAniBtn.Add(6);
        }
        

    }

    /// <summary>
    /// 隐藏小红点
    /// </summary>
    public void HideTip()
    {
        _tipImg.enabled = false;

        FoldBtn.Instance.CheckRed();

        if (MainBtnsCtr.Instance.listAniBtn.Contains(6))
        {
            MainBtnsCtr.Instance.listAniBtn.Remove(6);
        }
        
    }
}
