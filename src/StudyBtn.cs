/*
 * Opens the study canvas from a main-screen button and keeps a tip marker in step with the study
 * state. RayClick checks the pay guide, lock and day-change state, then sets b_thisBtn and calls
 * HideUI. Create, subscribed to HideUI_Event, loads or reactivates the canvas only while that flag
 * is set, then clears it. ChangePanelCreate opens the canvas directly without the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StudyBtn : MonoBehaviour, IPointerClickHandler
{
    public Image _tipImg;
    public CanvasGroup CanvasGroupScript;
    public UGUISpriteAnimation BtnFrameCtrScr;
    private bool b_thisBtn = false;
    /// <summary>
    /// Loaded study canvas, kept so that later openings reactivate it instead of loading again.
    /// </summary>
    GameObject StudyObj;

    // Use this for initialization
    void Start()
    {
        // Other main-screen buttons subscribe their own handlers to the same event, so Create must
        // check b_thisBtn first.
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(this.Create);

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

    public void Create()
    {
        if (b_thisBtn)
        {
            if (StudyObj == null)
            {
                // The loaded root is parented to the main camera at unit scale and the local
                // origin.
                UIResourceLoadMgr.LoadUIPanel("Study/StudyCanvas", (o, objs) =>
                {
                    StudyObj = o as GameObject;
                    StudyObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    StudyObj.transform.localScale = Vector3.one;
                    StudyObj.transform.localPosition = Vector3.zero;
                });
            }
            else
            {
                // On reuse, the panel runs JumpOut, InitBility and the missions' WorkState in that
                // order every time it is shown again.
                StudyObj.SetActive(true);
                StudyPanel.Instance.JumpOut();

                StudyPanel.Instance.InitBility();
                StudyPanel.Instance.StudyMissionsScript.WorkState();
            }
        }
        // Cleared whether or not it was set, so a request never carries into a later HideUI_Event.
        b_thisBtn = false;
    }

    /// <summary>
    /// Same load-or-reuse steps as Create, but it neither checks nor clears b_thisBtn, so it opens
    /// the canvas whenever it is called.
    /// </summary>
    public void ChangePanelCreate()
    {
        if (StudyObj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Study/StudyCanvas", (o, objs) =>
            {
                StudyObj = o as GameObject;
                StudyObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                StudyObj.transform.localScale = Vector3.one;
                StudyObj.transform.localPosition = Vector3.zero;
            });
        }
        else
        {
            StudyObj.SetActive(true);
            StudyPanel.Instance.JumpOut();

            StudyPanel.Instance.InitBility();
            StudyPanel.Instance.StudyMissionsScript.WorkState();
        }
    }

    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
            return;
        // Proceeds only when MainLock is true and no day change is in progress.
        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            b_thisBtn = true;
            GameMain.Instance.HideUI();
        }
    }

    public void ComTip()
    {
        // Only a starttime of exactly 1 shows the tip and adds key 5 to listAniBtn. Any other
        // value hides the tip and removes the key, and the Contains checks keep at most one entry.
        if (GameMain.m_RoleData.BinaryData.StudyData.starttime == 1)
        {
            _tipImg.enabled = true;
            if (!MainBtnsCtr.Instance.listAniBtn.Contains(5))
                MainBtnsCtr.Instance.listAniBtn.Add(5);
        }
        else
        {
            _tipImg.enabled = false;
            if (MainBtnsCtr.Instance.listAniBtn.Contains(5))
                MainBtnsCtr.Instance.listAniBtn.Remove(5);
        }
    }
}
