/*
 * Provides the claim/acknowledge button of the open mail. A click sends a "receive" request for
 * the mail the panel is showing (by_nowId). When the reply arrives while the panel still exists,
 * the mail list resets that id. Right after sending, by_nowId is copied into by_sendId, before any
 * reply comes back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MailGetItemBtn : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
{
    public Animation _animation;
    public Text BtnText;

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
        _animation.Play("Normal");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The mail id in the path is read from the record at by_nowId at click time.
        NetLinkerManager.Http_Get_Bytes_Sign(
            "user/mails/" + MainBtnsCtr.Instance.MailBtnScript.List_Mails[MailPanel.Instance.by_nowId].id + "/receive",
            (LitJson.JsonData jd) =>
            {
                // The reset is skipped if the mail panel no longer exists when the reply arrives.
                if (MailPanel.Instance != null)
                {
                    MailPanel.Instance.MailsScript.ResetId(MailPanel.Instance.by_nowId);
                }
            },
            null,
            5
            );
        // Runs right after the request is issued, not in the reply.
        MailPanel.Instance.by_sendId = MailPanel.Instance.by_nowId;
    }

    public void Click()
    {

    }

    public void SetBtnContent(string content)
    {
        BtnText.text = content;
    }
}
