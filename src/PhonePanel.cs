/*
 * Drives the phone screen. On start it registers itself as the shared instance, loads the current
 * girl's name, birth and xueyuan entries from BaseInfo.json, and then lets the info view read
 * them. Each frame it advances two one-second fades, one for the call overlay and one for the
 * phone panel, and both use the same timer field. Open refreshes the remaining-date counter from
 * the VIP table before playing the opening animation. PhoneCall hands control to the call button
 * and to the guide.
 */
using Mono.Data.Sqlite;
using ProtoDate;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhonePanel : MonoBehaviour
{
    private static PhonePanel _instance;
    public CanvasGroup _CanvasGroup;
    public PhoneCallPanel PhoneCallPanelScript;
    public Animation _animation;
    public CanvasGroup _callCanvasGroups;
    /// <summary>
    /// PhonePlace sets this to the scene order of the place an invite was sent for.
    /// </summary>
    public byte byWitchPlace;
    public PhoneCallBtn PhoneCallBtnScript;
    public static bool bOpenAniDown;
    public PhonePepole PhonePepoleScript;
    [HideInInspector]
    public bool bIsCreateHelp;
    [HideInInspector]
    public bool bIsMoving;
    public Text DateCountTxt;
    /// <summary>
    /// Fade state used by AlphaCallPanel and AlphaPhonePanel. f_timer is common to both, so
    /// starting one fade restarts the other's progress.
    /// </summary>
    private bool b_callAlpha;
    private float f_timer;
    private bool b_phoneAlpha;
    private byte by_ori;
    private byte by_tar;
    [HideInInspector]
    public string strGirlName;
    [HideInInspector]
    public string strBirthDay;
    [HideInInspector]
    public string strXueYuan;
    private byte by_vipTime;

    public byte GetVipTime
    {
        get
        {
            return this.by_vipTime;
        }
    }

    public static PhonePanel Instance
    {
        get
        {
            return PhonePanel._instance;
        }
    }

    private void Start()
    {
        // Instance stays null until this Start runs.
        PhonePanel._instance = this;
        this.StartCoroutine(this.GetBaseInfo());
    }

    private void Update()
    {
        this.AlphaCallPanel();
        this.AlphaPhonePanel();
    }

    public IEnumerator GetBaseInfo()
    {
        // The WWW request is awaited before parsing. The JSON root is indexed by the girl order,
        // so byGirlOrder 2 reads the third entry.
        string path = string.Format("{0}BaseInfo/BaseInfo.json", ManagerScript.Instance.AssetsPath);
        WWW Bas = null;
        Bas = new WWW(path);
        yield return Bas;
        LitJson.JsonData BasContent = LitJson.JsonMapper.ToObject(Bas.text);
        this.strGirlName = BasContent[(int)Commons.Instance.byGirlOrder]["name"].ToString();
        this.strBirthDay = BasContent[(int)Commons.Instance.byGirlOrder]["birth"].ToString();
        this.strXueYuan = BasContent[(int)Commons.Instance.byGirlOrder]["xueyuan"].ToString();
        this.PhonePepoleScript.PhoneInfoScript.SetGirlInfo();
    }

    public void StartMovePhoneHead(byte witch, Vector3 headPos)
    {
        this.PhoneCallPanelScript.gameObject.SetActive(true);
        this.StartCoroutine(this.PhoneCallPanelScript.StartMovePhoneHead(witch, headPos));
        // The call overlay is forced fully visible so that a later StartAlphaCallPanel fades from
        // 1.
        this._callCanvasGroups.alpha = 1f;
    }

    private IEnumerator OpenPanel()
    {
        yield return new WaitForSeconds(0.2f);
        this.Open();
    }

    public void Open()
    {
        this.SetDateCount();
        this._animation.Play("PhoneOpen");
    }

    public void Close()
    {
        this._animation.Play("PhoneClose");
    }

    public void StartAlphaCallPanel()
    {
        this.b_callAlpha = true;
        this.f_timer = 0f;
    }

    private void SetDateCount()
    {
        // The yh value is read from the VIP table row for the player's VIP level. For example, a
        // total of 5 with 2 dates used shows 3/5.
        this.by_vipTime = (byte)(int)Commons.Instance.VipTime[(int)Commons.by_S_VIPLv]["yh"];
        this.DateCountTxt.text = string.Concat(new object[]
        {
            "约会次数: ",
            this.ComputeLeftTime(),
            "/",
            this.by_vipTime
        });
    }

    public byte ComputeLeftTime()
    {
        // Total dates minus dates already used, cast to byte. PhonePlace treats a result of 0 or
        // less as no dates left.
        return (byte)(this.by_vipTime - GameMain.m_RoleData.BinaryData.yh_count);
    }

    private void AlphaCallPanel()
    {
        if (this.b_callAlpha)
        {
            this.f_timer += Time.deltaTime;
            this._callCanvasGroups.alpha = Mathf.Lerp(1f, 0f, this.f_timer);
            if (this.f_timer >= 1f)
            {
                // When the fade ends it hides the call panel and this whole phone panel. It then
                // resets both canvas alphas to 1 so the next open starts visible.
                this.PhoneCallPanelScript.gameObject.SetActive(false);
                this.PhoneCallPanelScript.HeadCG.alpha = 0f;
                base.gameObject.SetActive(false);
                this.b_callAlpha = false;
                this._callCanvasGroups.alpha = 1f;
                this._CanvasGroup.alpha = 1f;
            }
        }
    }

    public void StartAhlPhonePanel()
    {
        this.b_phoneAlpha = true;
        this.f_timer = 0f;
        // The direction comes from the current alpha: exactly 1 fades out, and any other value
        // fades in from 0.
        if (this._CanvasGroup.alpha == 1f)
        {
            this.by_ori = 1;
            this.by_tar = 0;
        }
        else
        {
            this.by_ori = 0;
            this.by_tar = 1;
        }
    }

    private void AlphaPhonePanel()
    {
        if (this.b_phoneAlpha)
        {
            this.f_timer += Time.deltaTime;
            this._CanvasGroup.alpha = Mathf.Lerp((float)this.by_ori, (float)this.by_tar, this.f_timer);
            if (this.f_timer >= 1f)
            {
                this.b_phoneAlpha = false;
                // When the fade ends it deactivates the place selection panel, not this one,
                // whichever way the fade ran.
                PhonePlaceMainPanel.Instance.gameObject.SetActive(false);
            }
        }
    }

    public void InActivSelef()
    {
        GameMain.Instance.ShowUI();
        base.gameObject.SetActive(false);
    }

    public void PhoneCall()
    {
        PhonePanel.bOpenAniDown = false;
        // The call button fires only when the mission panel's phone index is 0. Guide step 53
        // advances either way.
        if (MissionPanel.WitchPhone == 0)
        {
            this.PhoneCallBtnScript.Click();
        }
        if (Commons.Instance.byGuideStep == 53)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }
}
