/*
 * Represents one row in the mail list. It plays press and release animations, writes a shortened
 * title and a date from a mail record, and switches between read and unread styling. A click asks
 * the mail panel to show the content at by_id. If that record's read flag is 0, it also sends a
 * request to the mail's "read" path; the reply marks the record read and restyles the matching
 * row. SetMail must run before any click, because the record lookup and the row lookup both index
 * with by_id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Mail : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{
    /// <summary>
    /// Clips are played by name, so this Animation must hold clips named "Normal" and "Press".
    /// </summary>
    public Animation _animtion;
    public Image redBack, blueBack;
    public GameObject newTipObj;
    public Text title, data;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animtion.Play("Normal");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animtion.Play("Press");
    }

    public void Click()
    {

    }

    /// <summary>
    /// Index of this row's record in MainBtnsCtr's List_Mails. It is set only by SetMail.
    /// </summary>
    [HideInInspector]
    public byte by_id;

    public void OnPointerClick(PointerEventData eventData)
    {
        MailPanel.Instance.SetContent(by_id);
        // Only unread records (read == 0) trigger the request. Clicking a mail that is already
        // read just shows its content.
        if (MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_id].read == 0)
        {
            NetLinkerManager.Http_Get_Bytes_Sign(
                "user/mails/" + MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_id].id + "/read",
                (LitJson.JsonData jd) =>
                {
                    // The reply can arrive after the mail panel is gone. In that case nothing is
                    // updated and the record keeps read == 0.
                    if (MailPanel.Instance == null)
                    {
                        return;
                    }
                    MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_id].read = 1;
                    // Panel rows are stored in reverse record order. With 5 rows, by_id 0 maps to
                    // List_Mail[4] and by_id 4 maps to List_Mail[0].
                    MailPanel.Instance.MailsScript.List_Mail[MailPanel.Instance.MailsScript.List_Mail.Count - 1 - by_id].CheckedMail();

                },
                null,
                5);
        }
    }

    public void SetMail(byte id, string theTitle, uint timeStamp, sbyte read)
    {
        by_id = id;

        // Titles longer than 10 characters keep their first 10 characters plus "...", giving 13
        // characters. A title of exactly 10 characters is shown unchanged.
        char[] charString = theTitle.ToCharArray();
        title.text = string.Empty;
        if (charString.Length > 10)
        {
            for (int i = 0; i < 10; i++)
            {
                title.text += charString[i];
            }
            title.text += "...";
        }
        else
        {
            title.text = theTitle;
        }
        // The date is read from the record at by_id, so that record must already exist in
        // List_Mails when this runs.
        System.DateTime dateTime = ComputeTime.GetNoralTime(MainBtnsCtr.Instance.MailBtnScript.List_Mails[by_id].time.ToString());
        // Month and day are not zero-padded, so month 3 and day 7 print as "-3-7".
        string CurDate = string.Format("[{0}-{1}-{2}]", dateTime.Year, dateTime.Month, dateTime.Day);
        data.text = CurDate;
        // Only read == 1 shows the read style. Any other value, including negative ones, shows the
        // unread style.
        if (read == 1)
        {
            CheckedMail();
        }
        else
        {
            NotCheckedMail();
        }
    }

    /// <summary>
    /// Read style: blue background, hidden "new" marker, and blue text. It is public because the
    /// read-request reply calls it on the matching row.
    /// </summary>
    public void CheckedMail()
    {
        redBack.gameObject.SetActive(false);
        blueBack.gameObject.SetActive(true);
        newTipObj.SetActive(false);
        title.color = new Color(0.1725f, 0.4500f, 0.6235f);
        data.color = new Color(0.1725f, 0.4500f, 0.6235f);
    }

    void NotCheckedMail()
    {
        redBack.gameObject.SetActive(true);
        blueBack.gameObject.SetActive(false);
        newTipObj.SetActive(true);
        title.color = new Color(0.7999f, 0.3176f, 0.4980f);
        data.color = new Color(0.7999f, 0.3176f, 0.4980f);
    }
}
