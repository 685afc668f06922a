/*
 * Drives the main screen's feature buttons: which ones are visible for the current day, which one
 * shakes now and then to draw attention, and panels opened directly by a pending request. Start
 * registers the singleton, runs the ShowBtns coroutine and seeds the random generator. Update then
 * calls ComputeTip every frame, which picks among byte ids that the individual buttons add to
 * listAniBtn while their tip dot is on. HideUI and ShowUI toggle the surrounding buttons and the
 * shaking together. CreatePartical spawns the reveal effect, and its latest instance is kept in bs
 * for PlayP and DestroyBs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PribeZa.UI;
using Utility;

public class MainBtnsCtr : MonoBehaviour
{
    /// <summary>
    /// Inspector references to each button's script; ShowBtns, ComputeTip and PuaseAning
    /// dereference most of them directly, so every slot must be assigned in the scene.
    /// </summary>
    public WXBtn WXBtnScript;
    public PhoneBtn PhoneBtnScript;
    public MIBtn MIBtnScript;
    public WKBtn WKBtnScript;
    public StudyBtn STBtnScript;
    public DataBtn DataBtnScript;
    public PYBtn PYBtnScript;
    public MemoryBtn MemoryBtnScript;
    public BagButton BagBtnScript;
    public MailBtn MailBtnScript;
    public VipBtn VipBtnScript;
    public ShopButton ShopButton;
    public UpGiftBtn UpGiftBtnScript;
    public ChangeGirlBtn ChangeGirlBtnScript;
    public SingBtn SignBtnScript;
    public CardsBtn CardsBtnScript;
    public StreetBtn StreetBtnScript;
    public SettingBtn SettingBtnScript;
    public subscribeBtn m_subscribeBtn;
    public Transform CalendarTrans;
    public Transform SPETrans;
    public GameObject m_Day6BtnContObj;

    [HideInInspector]
    public byte byTipShakeTimes;
    /// <summary>
    /// Gate for ComputeTip: its timer only advances while this is true. It is cleared when a shake
    /// starts and set again by the animation's FinishCall, by ShowUI and in Start; HideUI clears
    /// it.
    /// </summary>
    [HideInInspector]
    public bool bIsComputeTip;
    /// <summary>
    /// Read by PYBtn.RayClick, which ignores clicks while this is true.
    /// </summary>
    [HideInInspector]
    public bool bChangeDayOut;
    /// <summary>
    /// Set by MemoryBtn when it reopens an existing memory panel.
    /// </summary>
    [HideInInspector]
    public InterFReturn ITReturn;
    [HideInInspector]
    public bool bIsGuildChange;
    [HideInInspector]
    public bool bIsSpEvent;
    [HideInInspector]
    public UPGiftPanel UPGiftPanelScript;

    private float[] arr_f_oriPosX;

    [HideInInspector]
    public bool bSpOpen;

    void Start()
    {
        // Must be assigned before ShowBtns runs, because on day 3 it calls PYBtn.ComTip, which
        // reaches listAniBtn through Instance.
        _instance = this;

        // Creates the guide canvas only when the guide is unfinished and no canvas is referenced
        // yet.
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount && Commons.Instance.GuideCanvasScript == null)
        {
            Commons.Instance.CreateGuide();
        }

        // With a zero delay, everything up to the first yield runs inside this call, so on days 0
        // and 1 the whole layout is done before GetDay below.
        StartCoroutine(ShowBtns(0));
        MIBtnScript.GetDay();

        // Seeded from the clock; casting the tick count to int keeps only its low 32 bits as the
        // seed.
        rand = new System.Random((int)System.DateTime.Now.Ticks);
        bIsComputeTip = true;

        // Shown at most once per device: the AddQQ key is written right after, and only when the
        // current girl is on day 8.
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 8 && !PlayerPrefs.HasKey("AddQQ"))
        {
            Commons.Instance.CreateAddQQGuild();
            PlayerPrefs.SetInt("AddQQ", 1);
        }
        
        // Plays the upgrade-gift animation only when the server flag and the stored Update
        // preference are both 1; a missing Update key reads as 0.
        if (GameMain.m_RoleData.Update_Gift == 1 && PlayerPrefs.GetInt("Update") == 1)
        {
            UpGiftBtnScript.StartPlayAni();
        }
    }

    void Update()
    {
        ComputeTip();
    }

    /// <summary>
    /// Sets button visibility by the first girl's Day, unlocking features step by step from day 0
    /// to 6; for any other Day the switch changes nothing and only the street section below runs.
    /// delay is only waited on before a reveal particle, mostly at the guide step that introduces
    /// that button, where the button is first made transparent.
    /// </summary>
    public IEnumerator ShowBtns(float delay)
    {

        switch (GameMain.m_GirlInfo[0].Day)
        {
            case 0:
                MIBtnScript.gameObject.SetActive(true);
                WXBtnScript.gameObject.SetActive(false);
                PhoneBtnScript.gameObject.SetActive(false);
                WKBtnScript.gameObject.SetActive(false);
                STBtnScript.gameObject.SetActive(false);
                DataBtnScript.gameObject.SetActive(false);
                PYBtnScript.gameObject.SetActive(false);
                ShopButton.gameObject.SetActive(false);
                ChangeGirlBtnScript.gameObject.SetActive(false);
                CardsBtnScript.gameObject.SetActive(false);
                StreetBtnScript.gameObject.SetActive(false);
                m_subscribeBtn.gameObject.SetActive(false);
                BagBtnScript.gameObject.SetActive(false);
                break;
            case 1:

                MIBtnScript.gameObject.SetActive(true);
                WXBtnScript.gameObject.SetActive(false);
                PhoneBtnScript.gameObject.SetActive(false);
                WKBtnScript.gameObject.SetActive(false);
                STBtnScript.gameObject.SetActive(false);
                DataBtnScript.gameObject.SetActive(false);
                PYBtnScript.gameObject.SetActive(false);
                ShopButton.gameObject.SetActive(false);
                ChangeGirlBtnScript.gameObject.SetActive(false);
                CardsBtnScript.gameObject.SetActive(false);
                StreetBtnScript.gameObject.SetActive(false);
                m_subscribeBtn.gameObject.SetActive(false);
                BagBtnScript.gameObject.SetActive(false);
                break;
            case 2:

                // At guide step 22 the WX button is activated fully transparent and gets a
                // particle after the delay; at any other step it simply shows at full opacity.
                if (Commons.Instance.byGuideStep == 22)
                {
                    WXBtnScript.CanvasGroupScript.alpha = 0;
                }
                else
                {
                    WXBtnScript.CanvasGroupScript.alpha = 1;
                }

                WXBtnScript.gameObject.SetActive(true);
                PhoneBtnScript.gameObject.SetActive(false);
                WKBtnScript.gameObject.SetActive(false);
                STBtnScript.gameObject.SetActive(false);
                DataBtnScript.gameObject.SetActive(false);
                PYBtnScript.gameObject.SetActive(false);
                ShopButton.gameObject.SetActive(false);
                ChangeGirlBtnScript.gameObject.SetActive(false);
                CardsBtnScript.gameObject.SetActive(false);
                StreetBtnScript.gameObject.SetActive(false);
                m_subscribeBtn.gameObject.SetActive(false);
                BagBtnScript.gameObject.SetActive(false);

                if (Commons.Instance.byGuideStep == 22)
                {
                    yield return new WaitForSeconds(delay);
                    CreatePartical(WXBtnScript.transform);
                }

                break;
            case 3:

                if (Commons.Instance.byGuideStep == 36)
                {
                    PYBtnScript.CanvasGroupScript.alpha = 0;
                }
                else
                {
                    PYBtnScript.CanvasGroupScript.alpha = 1;
                }

                PYBtnScript.gameObject.SetActive(true);
                // Refreshes the tip dot now that the button is active, which may register PY in
                // listAniBtn for ComputeTip.
                PYBtnScript.ComTip();
                PhoneBtnScript.gameObject.SetActive(false);
                WKBtnScript.gameObject.SetActive(false);
                STBtnScript.gameObject.SetActive(false);
                DataBtnScript.gameObject.SetActive(false);
                ShopButton.gameObject.SetActive(false);
                ChangeGirlBtnScript.gameObject.SetActive(false);
                CardsBtnScript.gameObject.SetActive(false);
                StreetBtnScript.gameObject.SetActive(false);
                m_subscribeBtn.gameObject.SetActive(false);
                BagBtnScript.gameObject.SetActive(false);

                // Unlike the other days, this wait and particle happen whatever the guide step, so
                // every run on day 3 spawns the effect.
                yield return new WaitForSeconds(delay);
                CreatePartical(PYBtnScript.transform);

                break;
            case 4:

                if (Commons.Instance.byGuideStep == 50)
                {
                    PhoneBtnScript.CanvasGroupScript.alpha = 0;
                }
                else
                {
                    PhoneBtnScript.CanvasGroupScript.alpha = 1;
                }

                PhoneBtnScript.gameObject.SetActive(true);
                WKBtnScript.gameObject.SetActive(false);
                STBtnScript.gameObject.SetActive(false);
                DataBtnScript.gameObject.SetActive(false);
                ShopButton.gameObject.SetActive(false);
                ChangeGirlBtnScript.gameObject.SetActive(false);
                CardsBtnScript.gameObject.SetActive(false);
                StreetBtnScript.gameObject.SetActive(false);
                m_subscribeBtn.gameObject.SetActive(false);
                BagBtnScript.gameObject.SetActive(false);

                if (Commons.Instance.byGuideStep == 50)
                {
                    yield return new WaitForSeconds(delay);
                    CreatePartical(PhoneBtnScript.transform);
                }

                break;
            case 5:

                // Guide steps 61 and 62 both count as the WK introduction, for the transparency
                // here and for the particle below.
                if (Commons.Instance.byGuideStep == 61 || Commons.Instance.byGuideStep == 62)
                {
                    WKBtnScript.CanvasGroupScript.alpha = 0;
                }
                else
                {
                    WKBtnScript.CanvasGroupScript.alpha = 1;
                }

                WKBtnScript.gameObject.SetActive(true);
                ShopButton.gameObject.SetActive(true);
                STBtnScript.gameObject.SetActive(false);
                DataBtnScript.gameObject.SetActive(false);
                CardsBtnScript.gameObject.SetActive(false);
                StreetBtnScript.gameObject.SetActive(false);
                m_subscribeBtn.gameObject.SetActive(false);
                // From day 5 the shop and bag buttons are shown without any guide condition.
                BagBtnScript.gameObject.SetActive(true);

                // The change-girl button needs guide step 210 or later, the same threshold ShowUI
                // uses.
                if (Commons.Instance.byGuideStep >= 210)
                {
                    ChangeGirlBtnScript.gameObject.SetActive(true);
                }
                else
                {
                    ChangeGirlBtnScript.gameObject.SetActive(false);
                }

                if (Commons.Instance.byGuideStep == 61 || Commons.Instance.byGuideStep == 62)
                {
                    yield return new WaitForSeconds(delay);
                    CreatePartical(WKBtnScript.transform);
                }
                break;
            case 6:

                // Step 87 introduces the study and data buttons together, so both start
                // transparent and each gets a particle; since CreatePartical overwrites bs, only
                // the data button's effect stays reachable through PlayP and DestroyBs.
                if (Commons.Instance.byGuideStep == 87)
                {
                    STBtnScript.CanvasGroupScript.alpha = 0;
                    DataBtnScript.CanvasGroupScript.alpha = 0;
                }
                else
                {
                    STBtnScript.CanvasGroupScript.alpha = 1;
                    DataBtnScript.CanvasGroupScript.alpha = 1;
                }

                STBtnScript.gameObject.SetActive(true);
                DataBtnScript.gameObject.SetActive(true);
                ChangeGirlBtnScript.gameObject.SetActive(true);
                m_subscribeBtn.gameObject.SetActive(true);

                // Dispatched every time the day 6 layout runs, with an empty argument array.
                Singleton<EventManager>.Instance.DispatchEvent(EventID.OpenActivity, new object[0]);
                
                if (Commons.Instance.byGuideStep == 87)
                {
                    yield return new WaitForSeconds(delay);
                    CreatePartical(STBtnScript.transform);
                    CreatePartical(DataBtnScript.transform);
                }
                break;
        }

        // The street and cards buttons depend on every girl's progress, not only the first, and
        // stay hidden until activity user data is initialised.
        if (ActivityMainCtr.isUserDataInit)
        {
            bool IsPlayedStreetFunctionOpen = false;
            bool entered_10 = false;

            // Scans all girls: any Day above 9 opens the street feature and ends the scan; a Day
            // of 6 to 9 only marks it as upcoming. Example: Days {7, 3} give entered_10 true and
            // no open flag, so the street button shows with its label; Days {4, 12} stop at the
            // second girl with the feature open.
            for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
            {
                if (GameMain.m_GirlInfo[i].Day > 9)
                {
                    IsPlayedStreetFunctionOpen = true;
                    break;
                }
                else if (GameMain.m_GirlInfo[i].Day > 5)
                {
                    entered_10 = true;
                }
            }

            if (!IsPlayedStreetFunctionOpen)
            {
                if (entered_10)
                {
                    // Upcoming state: the button is shown with both child objects on and a fixed
                    // label on its first text.
                    StreetBtnScript.gameObject.SetActive(true);
                    GetElement ge = StreetBtnScript.GetComponent<GetElement>();
                    ge.getGameObject(0).SetActive(true);
                    ge.getGameObject(1).SetActive(true);
                    ge.getText(0).text = "第十章开放";
                }
                else
                {
                    CardsBtnScript.gameObject.SetActive(false);
                    StreetBtnScript.gameObject.SetActive(false);
                }
            }
            else
            {
                // Whether this per-uid key exists decides between showing the opening notice and
                // showing the street button directly.
                bool entered_street = PlayerPrefs.HasKey(string.Format("streetFunctionGuide{0}", GameMain.m_uid));
                bool isPlaying = MonoSingletion<GuideManager>.Instance.IsGuide("is_new");
                // The notice waits while the new-player guide runs; when the notice page hides,
                // its callback turns off the button's second child and plays the reveal animation
                // on it.
                if (IsPlayedStreetFunctionOpen && !entered_street && !isPlaying)
                {
                    TTUIPage.ShowPage<UIGuideFunctionOpenNotice>(GuideTypeEnum.streetOpen);
                    TTUIPage.GetPage<UIGuideFunctionOpenNotice>().mHindCall = (o) =>
                    {
                        GetElement ge = this.StreetBtnScript.GetComponent<GetElement>();
                        ge.getGameObject(1).SetActive(false);
                        StartCoroutine(AnimOpenFunction(this.StreetBtnScript.transform));
                    };
                }
                // During the new-player guide the cards button is shown and the street button gets
                // child 0 on and child 1 off, the same state the notice callback leaves.
                if (MonoSingletion<GuideManager>.Instance.IsGuide("is_new"))
                {
                    CardsBtnScript.gameObject.SetActive(true);
                    GetElement ge = StreetBtnScript.GetComponent<GetElement>();
                    ge.getGameObject(0).SetActive(true);
                    ge.getGameObject(1).SetActive(false);
                }
                else
                {
                    if (entered_street)
                    {
                        GetElement ge = StreetBtnScript.GetComponent<GetElement>();
                        ge.getGameObject(0).SetActive(true);
                        ge.getGameObject(1).SetActive(false);
                    }
                    else
                    {
                        // Stays hidden until the notice callback activates it through
                        // AnimOpenFunction.
                        StreetBtnScript.gameObject.SetActive(false);
                    }
                    Instance.CardsBtnScript.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            CardsBtnScript.gameObject.SetActive(false);
            StreetBtnScript.gameObject.SetActive(false);
        }
        // Ends the coroutine one frame later; on paths without an earlier yield all work above has
        // already run synchronously.
        yield return null;
    }

    /// <summary>
    /// Reveals a button: it is activated with its direct child named Cont hidden, and half a second
    /// later the particle spawns and Cont reappears. The target must have a direct child called
    /// Cont, or Find returns null and the call throws.
    /// </summary>
    public IEnumerator AnimOpenFunction(Transform mtargtTram)
    {
        mtargtTram.gameObject.SetActive(true);
        mtargtTram.Find("Cont").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        CreatePartical(mtargtTram);
        mtargtTram.Find("Cont").gameObject.SetActive(true);

    }


    /// <summary>
    /// 判断按钮是否显示Tip点
    /// </summary>
    public void ComTip()
    {
        // Refreshes the tip dots of five buttons; PY, data and bag keep their own tip state and
        // are not refreshed here.
        WXBtnScript.ComTip();
        MIBtnScript.ComTip();
        WKBtnScript.ComTip();
        PhoneBtnScript.ComTip();
        STBtnScript.ComTip();
    }

    /// <summary>
    /// 直接打开对应Panel
    /// </summary>
    public void ChangePanel()
    {
        // byChangePanel holds a pending EnumChange value; the matching button opens its panel
        // directly, without the usual click and hide-UI path. An unmatched value opens nothing.
        switch (Commons.Instance.byChangePanel)
        {
            case (byte)EnumChange.WXChange:
                WXBtnScript.ChangePanelCreate();
                break;
            case (byte)EnumChange.PYChange:
                PYBtnScript.ChangePanelCreate();
                break;
            case (byte)EnumChange.MIChange:
                MIBtnScript.ChangePanelCreat();
                break;
            case (byte)EnumChange.PhoneChange:
                PhoneBtnScript.ChangePanelCreate();
                break;
            case (byte)EnumChange.STChange:
                STBtnScript.ChangePanelCreate();
                break;
            case (byte)EnumChange.WKChange:
                WKBtnScript.ChangePanelCreate();
                break;
            case (byte)EnumChange.NewsChange:
                // The calendar button is reached through its transform rather than a typed field.
                CalendarTrans.GetComponent<CalendarBtn>().ChangePanelCreate();
                break;
            case (byte)EnumChange.VipChange:
                VipBtnScript.ChangePanelCreate();
                break;
        }
        // Cleared even when nothing matched, so a request is consumed at most once.
        Commons.Instance.byChangePanel = 0;
    }

	/// <summary>
    /// 结算抖动Tip
    /// </summary>
    private void ComputeTip()
    {
        // Shakes one random button every 2 seconds while enabled and at least one tip is on; an
        // empty listAniBtn skips everything, the timer included.
        if (bIsComputeTip && listAniBtn.Count != 0)
        {
            f_tipTimer += Time.deltaTime;

            if (f_tipTimer >= 2)
            {
                // Two steps: first a random index into listAniBtn, then the byte id stored there.
                // Example: listAniBtn {1, 4} and Next returns 1, so by_witchTip becomes 4 and the
                // WK button shakes.
                by_witchTip = (byte)rand.Next(0, listAniBtn.Count);
                by_witchTip = listAniBtn[by_witchTip];

                UGUISpriteAnimation mUGUISpriteAnim = null;
                // Ids 0 to 7 map to the eight buttons below, so the EnumMainBtn values the buttons
                // add must match these cases. For an id with no case no animation starts, and
                // bIsComputeTip stays false until ShowUI or another writer sets it again.
                switch (by_witchTip)
                {
                    case 0:
                        mUGUISpriteAnim = WXBtnScript.BtnFrameCtrScr;
                        break;
                    case 1:
                        mUGUISpriteAnim = PYBtnScript.BtnFrameCtrScr;
                        break;
                    case 2:
                        mUGUISpriteAnim = MIBtnScript.BtnFrameCtrScr;
                        break;
                    case 3:
                        mUGUISpriteAnim = PhoneBtnScript.BtnFrameCtrScr;
                        break;
                    case 4:
                        mUGUISpriteAnim = WKBtnScript.BtnFrameCtrScr;
                        break;
                    case 5:
                        mUGUISpriteAnim = STBtnScript.BtnFrameCtrScr;
                        break;
                    case 6:
                        mUGUISpriteAnim = DataBtnScript.BtnFrameCtrScr;
                        break;
                    case 7:
                        mUGUISpriteAnim = BagBtnScript._btnFrameCtsScript;
                        break;
                }
                if (mUGUISpriteAnim)
                {
                    // Plays once; its FinishCall turns shaking back on, so the next 2-second count
                    // starts only after this animation ends.
                    mUGUISpriteAnim.Loop = false;
                    mUGUISpriteAnim.FinishCall = () => { bIsComputeTip = true; };
                    mUGUISpriteAnim.StartAni();
                }
                // Stays off until the animation finishes, which also holds the timer still in the
                // meantime.
                bIsComputeTip = false;
                f_tipTimer = 0;
            }
        }
    }

    /// <summary>
    /// 停止特定Ico动画
    /// </summary>
    public void PuaseAning()
    {
        // Pauses the same eight frame animations that ComputeTip can start.
        WXBtnScript.BtnFrameCtrScr.PuaseAning();
        MIBtnScript.BtnFrameCtrScr.PuaseAning();
        PhoneBtnScript.BtnFrameCtrScr.PuaseAning();
        WKBtnScript.BtnFrameCtrScr.PuaseAning();
        PYBtnScript.BtnFrameCtrScr.PuaseAning();
        STBtnScript.BtnFrameCtrScr.PuaseAning();
        DataBtnScript.BtnFrameCtrScr.PuaseAning();

        BagBtnScript._btnFrameCtsScript.PuaseAning();
    }

    /// <summary>
    /// 创建按钮粒子
    /// </summary>
    public void CreatePartical(Transform target)
    {
        // Loads the prefab from Resources and instantiates a new copy on every call.
        GameObject mG = Instantiate(Resources.Load("Particle/bottonshow")) as GameObject;
        // Placed as a sibling of the button at the button's local position, so the effect sits
        // over it in the same layout space.
        mG.transform.parent = target.parent;
        mG.transform.localPosition = target.localPosition;
        mG.transform.localScale = Vector3.one;
        // Overwrites bs, so only the most recent particle can be replayed or destroyed.
        bs = mG.GetComponent<ButtonShow>();
        bs.btnIF = target.gameObject.GetComponent<BtnUse>();
        bs.Play();
        MainAudioSources.Instance.PlayEffectSound(eButtons.moviechoice);
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void PlayP()
    {
        bs.Play();
    }
    /// <summary>
    /// 删除
    /// </summary>
    public void DestroyBs()
    {
        // bs is not cleared here; Unity's overloaded null comparison treats a destroyed object as
        // null, so later calls skip it.
        if(bs != null)
        {
            Object.Destroy(bs.gameObject);
        }
    }

    /// <summary>
    /// 隐藏所有按钮和TP点
    /// </summary>
    public void HideUI()
    {
        // Stops tip shaking and hides the surrounding buttons; the day-based feature buttons are
        // left as they are.
        bIsComputeTip = false;
        SettingBtnScript.gameObject.SetActive(false);
        MailBtnScript.gameObject.SetActive(false);
        ChangeGirlBtnScript.gameObject.SetActive(false);
        m_subscribeBtn.gameObject.SetActive(false);
        SPETrans.gameObject.SetActive(false);
        m_Day6BtnContObj.SetActive(false);
        DestroyBs();
    }
    /// <summary>
    /// 显示对应UI
    /// </summary>
    public void ShowUI()
    {
        bIsComputeTip = true;
        SettingBtnScript.gameObject.SetActive(true);
        MailBtnScript.gameObject.SetActive(true);
        m_Day6BtnContObj.SetActive(true);
        // Conditional items are only switched on; when a condition fails the object keeps the
        // hidden state HideUI left it in.
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Activity == 0)
        {
            SPETrans.gameObject.SetActive(true);
        }
        if (Commons.Instance.byGuideStep >= 210)
        {
            ChangeGirlBtnScript.gameObject.SetActive(true);
        }
        if (GameMain.Instance.IsDay6())
        {
            m_subscribeBtn.gameObject.SetActive(true);
        }
    }

    #region --获取实例

    private static MainBtnsCtr _instance;

    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static MainBtnsCtr Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// Byte ids of buttons whose tip dot is on; buttons add and remove their own id without
    /// duplicates, and ComputeTip picks from this list.
    /// </summary>
    public List<byte> listAniBtn = new List<byte>();

    /// <summary>
    /// The particle from the latest CreatePartical call.
    /// </summary>
    [HideInInspector]
    public ButtonShow bs;

    /// <summary>
    /// 随机器
    /// </summary>
    private System.Random rand;
    /// <summary>
    /// 计时器
    /// </summary>
    private float f_tipTimer;
    /// <summary>
    /// 使哪个按钮Tip动起来
    /// </summary>
    private byte by_witchTip;
    /// <summary>
    /// Static flag; PYBtn.RayClick ignores clicks during the guide while it is true.
    /// </summary>
    [HideInInspector]
    public static bool bHasPlayVido = false;
}
