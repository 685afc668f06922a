/*
 * Hosts the date-place selection screen as a shared instance. It fades itself in or out, resets
 * the two place layers after a fade, and forwards mouse presses to DragClick. It also holds state
 * that PhonePlace writes when an invite is sent: the place id, action text, payout and a
 * five-second send guard. It parses the flat condition strings used to lock places and shows the
 * not-enough-gems message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PhonePlaceMainPanel : MonoBehaviour, InterFReturn
{
    /// <summary>
    /// 0 selects date mode. That mode sets the date prompt, lets PhonePlace book a date and shows
    /// the main UI after fading out. Other values only change the prompt.
    /// </summary>
    public static byte WitchOption;
    private static PhonePlaceMainPanel _instance;
    public CanvasGroup _canvasGroup;
    public PhonePlacePanel1 PPP1;
    public PhonePlacePanel2 PPP2;
    public Text _contentText;
    /// <summary>
    /// 0 while first-layer cards are shown. PhonePlace sets it to 1 when a sub-scene opens.
    /// </summary>
    public byte byNowLayer;
    [HideInInspector]
    public byte byIsSuccess;
    public GameObject TalkClickObj;
    [HideInInspector]
    public byte byTalkStep;
    [HideInInspector]
    public int iOutPay;
    /// <summary>
    /// True for five seconds after an invite is sent, and PhonePlace ignores clicks meanwhile.
    /// </summary>
    [HideInInspector]
    public bool bIsSendMes;
    [HideInInspector]
    public byte byPlaceId;
    [HideInInspector]
    public string strAction;
    [HideInInspector]
    public bool bIsCreateObj;
    public DragClick DragClickScript;
    public PhoneTipPanel PhoneTipPanelSct;
    public MissionBuyStart MBSScript;
    public bool bYHAdd;
    private bool b_panelAlpha;
    private float f_timer;
    private byte by_ori;
    private byte by_tar;

    public bool IsAlpha
    {
        get
        {
            return this.b_panelAlpha;
        }
    }

    public static PhonePlaceMainPanel Instance
    {
        get
        {
            return PhonePlaceMainPanel._instance;
        }
    }

    private void Start()
    {
        PhonePlaceMainPanel._instance = this;
        this.byNowLayer = 0;
    }

    private void Update()
    {
        this.ComputeAlpha();
        // A press returns early, so a press and release in the same frame report only the press.
        if (Input.GetMouseButtonDown(0))
        {
            this.DragClickScript.PressRay();
            return;
        }
        if (Input.GetMouseButtonUp(0))
        {
            this.DragClickScript.UnPressRay();
        }
    }

    public void StartAlpha()
    {
        this.b_panelAlpha = true;
        this.f_timer = 0f;
        // Same direction rule as the phone panel: an alpha of exactly 1 fades out, and anything
        // else fades in.
        if (this._canvasGroup.alpha == 1f)
        {
            this.by_ori = 1;
            this.by_tar = 0;
            this.PPP1.transform.localScale = Vector3.one;
            return;
        }
        this.by_ori = 0;
        this.by_tar = 1;
        GameMain.Instance.ShowPlayerInfo();
        if (PhonePlaceMainPanel.WitchOption == 0)
        {
            this._contentText.text = "选择约会地点";
        }
        else
        {
            this._contentText.text = "选择要去的地点";
        }
        // Registers as the return handler so MainBtnsCtr can close the panel through Return.
        MainBtnsCtr.Instance.ITReturn = this;
    }

    private void ComputeAlpha()
    {
        if (this.b_panelAlpha)
        {
            // The timer is set straight to 1, so the alpha reaches its target and the end branch
            // runs on the first Update after StartAlpha.
            this.f_timer = 1f;
            this._canvasGroup.alpha = Mathf.Lerp((float)this.by_ori, (float)this.by_tar, this.f_timer);
            if (this.f_timer >= 1f)
            {
                this.b_panelAlpha = false;
                // Layer one returns to x 0. Layer two moves to x 1500 at one-tenth scale.
                this.PPP1.transform.localPosition = new Vector3(0f, this.PPP1.transform.localPosition.y, 0f);
                this.PPP2.transform.localPosition = new Vector3(1500f, this.PPP2.transform.localPosition.y, 0f);
                this.PPP2.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
                // The panel deactivates only after a fade-out. In date mode it first shows the
                // main UI unless the scroll buttons are locked.
                if (this._canvasGroup.alpha == 0f)
                {
                    if (PhonePlaceMainPanel.WitchOption == 0 && !ScrollBtns.Instance.bIsLock)
                    {
                        GameMain.Instance.ShowUI();
                    }
                    PhonePlaceMainPanel.Instance.gameObject.SetActive(false);
                }
                if (Commons.Instance.byGuideStep == 55)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
            }
        }
    }

    public void ContentText(string content)
    {
        this._contentText.text = content;
    }

    public void Return()
    {
        PhonePlaceMainPanel.Instance.gameObject.SetActive(false);
    }

    public string[] JsonAZ(string content, string type)
    {
        // Flat parser for one-level objects. Braces and quotes are stripped, then the text is
        // split on commas and colons, so {"wh":30,"ys":20} gives keys wh, ys and values 30, 20.
        // For the value branch every comma-separated piece must contain a colon. A type other than
        // key or value returns null.
        content = content.Replace("}", string.Empty);
        content = content.Replace("{", string.Empty);
        content = content.Replace("\"", string.Empty);
        string[] array = content.Split(new char[]
        {
            ','
        });
        if (type.Equals("key"))
        {
            string[] array2 = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array2[i] = array[i].Split(new char[]
                {
                    ':'
                })[0];
            }
            return array2;
        }
        if (type.Equals("value"))
        {
            string[] array3 = new string[array.Length];
            for (int j = 0; j < array.Length; j++)
            {
                array3[j] = array[j].Split(new char[]
                {
                    ':'
                })[1];
            }
            return array3;
        }
        return null;
    }

    public void ResetIsSendMess()
    {
        // Invoke clears the flag five seconds later. A second call schedules another reset without
        // cancelling the first.
        this.bIsSendMes = true;
        base.Invoke("InResetIsSendMess", 5f);
    }

    private void InResetIsSendMess()
    {
        this.bIsSendMes = false;
    }

    public void GoldNO()
    {
        base.StartCoroutine(this.IEGoldNO());
    }

    private System.Collections.IEnumerator IEGoldNO()
    {
        // Waits 0.2 s before showing the message. The confirm handler NotGold has an empty body.
        yield return new WaitForSeconds(0.2f);
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "额外约会宝石不足", "宝石不足", new SystemMsgHandler(this.NotGold), null, false);
    }

    private void NotGold()
    {
    }
}
