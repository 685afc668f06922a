/*
 * Builds and maintains the mail rows in the panel's vertical layout. Rows are created from the
 * last mail to the first, so row j shows mail Count-1-j. ResetMails reuses the existing rows after
 * a refetch, adding one when fewer than 20 exist, and ResetId removes one row and its data. Each
 * change resizes the content to 111 units of height per row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mails : MonoBehaviour {

    public GameObject RewardBtn;
    //邮箱集合
    public VerticalLayoutGroup _VLG;

    public RectTransform _rectTF;
    ////邮件集装箱
    public List<Mail> List_Mail = new List<Mail>();

    // Use this for initialization
    void Start () {

        _rectTF = _VLG.GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 创建
    /// </summary>
    public void CreateItems()
    {
        GameObject MailOne = Resources.Load("Mail/Mail") as GameObject;

        // Reverse loop: with 3 mails, rows 0, 1 and 2 get ids 2, 1 and 0, and each row keeps its
        // mail index as by_id.
        for (int i = MainBtnsCtr.Instance.MailBtnScript.List_Mails.Count - 1; i >= 0;i--) {

            Mail _mail = null;

            GameObject obj= GameObject.Instantiate(MailOne) as GameObject;

            obj.transform.SetParent(_VLG.transform);

            obj.transform.localScale = Vector3.one;

            obj.transform.localPosition = Vector3.zero;

            _mail = obj.GetComponent<Mail>();

            _mail.SetMail((byte)i, MainBtnsCtr.Instance.MailBtnScript.List_Mails[i].title, MainBtnsCtr.Instance.MailBtnScript.List_Mails[i].time, MainBtnsCtr.Instance.MailBtnScript.List_Mails[i].read);

            List_Mail.Add(_mail);
        }

        // Height is 111 per row; for example, 5 rows give 555.
        _VLG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, List_Mail.Count * 111);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void ResetMails()
    {
        // Any open mail detail is cleared before the rows are rebound to the new data.
        MailPanel.Instance.ClearContent();

        MailPanel.Instance.MailsScript.RewardBtn.SetActive(false);

        GameObject MailOne = Resources.Load("Mail/Mail") as GameObject;
        byte by_cheak = 0;

        // At most one row is added per call, and none once 20 rows exist.
        if (List_Mail.Count < 20)
        {
            //邮箱没有快满,创建新邮箱
            Mail _mail = null;

            GameObject obj = GameObject.Instantiate(MailOne) as GameObject;

            obj.transform.SetParent(_VLG.transform);

            obj.transform.localScale = Vector3.one;

            obj.transform.localPosition = Vector3.zero;

            _mail = obj.GetComponent<Mail>();

            List_Mail.Add(_mail);

            _VLG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, List_Mail.Count * 111);
        }

        for (int i = List_Mail.Count - 1; i >= 0; i--)
        {
            // Same reverse mapping as CreateItems: row i shows mail Count-1-i, so with 4 rows, row
            // 3 shows mail 0.
            by_cheak = (byte)(List_Mail.Count - 1 - i);

            List_Mail[i].SetMail((byte)by_cheak,
              MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_cheak].title, MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_cheak].time,
              MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_cheak].read);
        }


        //设置邮箱红点
        MailPanel.Instance.MailCount();

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// 重置Id
    /// </summary>
    public void ResetId(byte nowId)
    {
        // When by_sendId matches the mail on display, the detail view and reward button are
        // cleared first.
        if (MailPanel.Instance.CompareId())
        {
            //请除选取展示
            MailPanel.Instance.ClearContent();

            MailPanel.Instance.MailsScript.RewardBtn.SetActive(false);
        }
       

        // The row for mail nowId is at index Count-1-nowId, computed before the mail is removed
        // from the data; with 5 mails, mail 1 is row 3.
        Destroy(List_Mail[MainBtnsCtr.Instance.MailBtnScript.List_Mails.Count-1 - nowId].gameObject);
        //重置GameObj
        List_Mail.RemoveAt((MainBtnsCtr.Instance.MailBtnScript.List_Mails.Count - 1 - nowId));

        //重置lua数据
        MainBtnsCtr.Instance.MailBtnScript.List_Mails.RemoveAt(nowId);

        // Rows before the removed one showed mails with higher indexes, so their by_id drops by
        // one to match the shortened list. With 5 mails and mail 1 removed, rows 0 to 2 go from
        // ids 4, 3 and 2 to 3, 2 and 1.
        for (int i = (MainBtnsCtr.Instance.MailBtnScript.List_Mails.Count - 1 - nowId); i >= 0; i--)
        {
            List_Mail[i].by_id -= 1;
        }

        //邮箱红点
        MailPanel.Instance.MailCount();

        // Like the other resizes, each row is taken as 111 units tall.
        _VLG.GetComponent<RectTransform>().sizeDelta = new Vector2(0, List_Mail.Count * 111);

    }

}
