/*
 * Fetches the mail list, opens the mail panel and shows an unread-count badge. OnClick, when no
 * pay guide, phone pulse or special event blocks it, requests user/mails and replaces List_Mails
 * with the parsed data. It then refreshes an open panel, updates the badge and hides the main UI.
 * CreateMail, run from HideUI_Event, loads the panel when it is not loaded yet.
 */
using LitJson;
using ProtoMail;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 邮箱
/// </summary>

public class MailBtn : MonoBehaviour{

    public Image _tipImg;

    public Text _mailCountText;




    bool b_thisBtn;
    GameObject Obj;

    //邮件数据集合
    public List<Mail_Data> List_Mails = new List<Mail_Data>();



    // Use this for initialization
    void Start()
    {

        GameMain.Instance.HideUI_Event += CreateMail;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }

        // Before guide step 210, only the phone pulse blocks the click; from step 210, only an
        // existing special event does.
        if (Commons.Instance.byGuideStep < 210)
        {
            if (MainBtnsCtr.bHasPlayVido == true)
            {
                return;
            }
        }
        else if ( SpEventButton.Instance.bHasCreateSpG)
        {
            return;
        }

        //发送通讯
        NetLinkerManager.Http_Get_Bytes_Sign("user/mails", (jd) =>
        {
            JsonData jsdata = jd["data"];
            MainBtnsCtr.Instance.MailBtnScript.List_Mails.Clear();
            MainBtnsCtr.Instance.MailBtnScript.List_Mails= JsonMapper.ToObject<List<Mail_Data>>(JsonMapper.ToJson(jsdata));

            if (MailPanel.Instance != null)
            {
                MailPanel.Instance.MailsScript.ResetMails();
            }

            MainBtnsCtr.Instance.MailBtnScript.MailCount(0);
            // The mark is set inside the response callback, so the panel opens only after the mail
            // data has arrived.
            b_thisBtn = true;
            GameMain.Instance.HideUI();

        }, null,5);

    }


    public void CreateMail()
    {
        if (b_thisBtn)
        {
            if (Obj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Mail/MailCanvas", (o, objs) =>
                 {
                      Obj = o as GameObject;
                      Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                      Obj.transform.localScale = Vector3.one;
                      Obj.transform.localPosition = Vector3.zero;
                  });
                
            }
        }

        b_thisBtn = false;
    }


    #region 邮箱红点

    /// <summary>
    /// With count 0, the badge counts the mails whose read flag is 0; a nonzero count is shown as
    /// given. For example, three unread mails out of five show 3, and no unread mails hide the
    /// badge.
    /// </summary>
    public void MailCount(int count = 0)
    {
        int mCount = count;

        if (mCount == 0)
        {
            for (int i = 0; i < List_Mails.Count; i++)
            {
                if (List_Mails[i].read == 0)
                {
                    mCount++;
                }
            }
        }


        if (mCount == 0)
        {
            _tipImg.gameObject.SetActive(false);
        }
        else
        {
            _tipImg.gameObject.SetActive(true);
            _mailCountText.text = mCount.ToString();
        }
    }


    #endregion
}
