/*
 * Drives the study screen. Start registers the panel as the static instance and as the main
 * buttons' return handler, draws four ability bars from the role's binary data, and starts the
 * study guide the first time. Each frame, mouse presses and releases are forwarded to the
 * drag-click script. JumpOut reloads the VIP study limit and refreshes the count text before the
 * panel animates. The button and mission scripts read and write shared fields through Instance,
 * such as the current mission, the click lock and the study type.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StudyPanel : MonoBehaviour, InterFReturn
{
    public DragClick DragClickScript;
    public StudyMissions StudyMissionsScript;
    public TheStudy TheStudyScript;
    public StudyBilityPoints StudyBilityPointsScript;

    public Animation _animation;

    /// <summary>
    /// Set by the study button when a mission is chosen. The perfect-study button reads its gem
    /// cost and ID from here.
    /// </summary>
    [HideInInspector]
    public StudyMission _nowStudyMission;
    public StudyRewardPanel StudyRewardPanel;

    public BigScale WHBigScaleScript;
    public BigScale YSBigScaleScript;
    public BigScale TNBigScaleScript;
    public BigScale RZBigScaleScript;

    /// <summary>
    /// Click lock. It is set when a mission's cost dialog opens and cleared after five seconds or
    /// when a running study is reopened. While it is true, further mission clicks are ignored.
    /// </summary>
    [HideInInspector]
    public bool bClickStudyBtn;

    public Transform ReturnBtnTrans;

    public Transform LearnValueBtnTrans;

    public StudyReturn _studyReturn;

    public Text StudyCountTxt;

    /// <summary>
    /// 0 for normal study and 1 once a perfect study is sent. Only type 0 adds to the daily count.
    /// </summary>
    [HideInInspector]
    public byte byStudyType = 0;

    void Start()
    {
        // Other scripts reach this panel through Instance, so they get null until this Start has
        // run.
        _instance = this;
        MainBtnsCtr.Instance.ITReturn = this;
        // About 1/999, so an ability value of 999 fills a bar almost exactly to 1.
        f_perBility = 0.001001001f;

        InitBility();
        // The guide starts only when the StudyNew key has never been saved and byGirlOrder is not
        // above zero.
        if (!PlayerPrefs.HasKey("StudyNew"))
        {
            if (Commons.Instance.byGirlOrder > 0) return;
            Commons.Instance.CreateGuide();
            Commons.Instance.GuideCanvasScript.StudyEvent0();
        }
    }

    void Update()
    {
        // Because of the else, only one edge of the left button is forwarded per frame: the press
        // or the release.
        if (Input.GetMouseButtonDown(0))
        {
            DragClickScript.PressRay();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            DragClickScript.UnPressRay();
        }
    }

    public void JumpOut()
    {
        // Reloads the VIP limit first, so the count text is current when the panel animates out.
        GetStudyCount();
        GameMain.Instance.ShowPlayerInfo();
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    //初始化各项能力
    public void InitBility()
    {
        // Each bar is the value times f_perBility, with a floor of 0.2. A value of 500 gives about
        // 0.50, while 100 would give 0.10 and is raised to 0.2, as is anything under about 200.
        StudyBilityPointsScript.arr_rateImg[0].fillAmount = f_perBility *
                                                            GameMain.m_RoleData.BinaryData.wh_value;
        if (StudyBilityPointsScript.arr_rateImg[0].fillAmount < 0.2f)
        {
            StudyBilityPointsScript.arr_rateImg[0].fillAmount = 0.2f;
        }
        StudyBilityPointsScript.arr_rateImg[1].fillAmount = f_perBility *
                                                            GameMain.m_RoleData.BinaryData.ys_value;
        if (StudyBilityPointsScript.arr_rateImg[1].fillAmount < 0.2f)
        {
            StudyBilityPointsScript.arr_rateImg[1].fillAmount = 0.2f;
        }
        StudyBilityPointsScript.arr_rateImg[2].fillAmount = f_perBility *
                                                            GameMain.m_RoleData.BinaryData.tn_value;
        if (StudyBilityPointsScript.arr_rateImg[2].fillAmount < 0.2f)
        {
            StudyBilityPointsScript.arr_rateImg[2].fillAmount = 0.2f;
        }
        StudyBilityPointsScript.arr_rateImg[3].fillAmount = f_perBility *
                                                            GameMain.m_RoleData.BinaryData.rz_value;
        if (StudyBilityPointsScript.arr_rateImg[3].fillAmount < 0.2f)
        {
            StudyBilityPointsScript.arr_rateImg[3].fillAmount = 0.2f;
        }
        // The labels stop at 999, the value that fills a bar, so 1500 shows as 999.
        if (GameMain.m_RoleData.BinaryData.wh_value <= 999)
        {
            StudyBilityPointsScript.arr_value[0].text =
                GameMain.m_RoleData.BinaryData.wh_value.ToString();
        }
        else
        {
            StudyBilityPointsScript.arr_value[0].text = (999).ToString();
        }
        if (GameMain.m_RoleData.BinaryData.ys_value <= 999)
        {
            StudyBilityPointsScript.arr_value[1].text =
                GameMain.m_RoleData.BinaryData.ys_value.ToString();
        }
        else
        {
            StudyBilityPointsScript.arr_value[1].text = (999).ToString();
        }
        if (GameMain.m_RoleData.BinaryData.tn_value <= 999)
        {
            StudyBilityPointsScript.arr_value[2].text =
                GameMain.m_RoleData.BinaryData.tn_value.ToString();
        }
        else
        {
            StudyBilityPointsScript.arr_value[2].text = (999).ToString();
        }
        if (GameMain.m_RoleData.BinaryData.rz_value <= 999)
        {
            StudyBilityPointsScript.arr_value[3].text =
                GameMain.m_RoleData.BinaryData.rz_value.ToString();
        }
        else
        {
            StudyBilityPointsScript.arr_value[3].text = (999).ToString();
        }
        StudyBilityPointsScript.gameObject.SetActive(true);
    }

    public void Return()
    {
        // A return from the main buttons goes through the return button's Click, so its bIsImi
        // check applies here too.
        _studyReturn.Click();
    }

    #region 界面提示——学习界面

    public void GoldNO()
    {
        // The message box appears after a 0.2-second delay, not at once.
        StartCoroutine(IEGoldNO());
    }

    IEnumerator IEGoldNO()
    {
        yield return new WaitForSeconds(0.2f);
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "学习金币不足", "金币不足", NotGold);
    }

    void NotGold()
    {

    }

    #endregion

    #region 学习次数

    void GetStudyCount()
    {
        // Reads the xx entry of the VIP table at the current VIP level. Because of the cast
        // through sbyte, the entry comes out unchanged only if it lies between -128 and 127.
        sh_VipNStudyCount = (sbyte)(int)Commons.Instance.VipTime[Commons.by_S_VIPLv]["xx"];

        RefreshCountTxt();
    }

    public void StudyCountAdd()
    {
        // Only normal study (type 0) counts against the daily limit. Perfect study sets type 1 and
        // is not counted.
        if (byStudyType == 0)
        {
            GameMain.m_RoleData.StudyCount++;
            RefreshCountTxt();
        }
    }

    public void RefreshCountTxt()
    {
        // Shows remaining over limit, e.g. a limit of 5 with 2 used reads 3/5.
        StudyCountTxt.text = "每天的普通学习次数 " + VipNSutdyCount + "/" + sh_VipNStudyCount;
    }
   

    public short VipNSutdyCount
    {
        get
        {
            // Limit minus today's count, with no lower bound, so a count above the limit gives a
            // negative number.
            return (short)(sh_VipNStudyCount - GameMain.m_RoleData.StudyCount);
        }
    }

    #endregion

    public float PerBility
    {
        get { return f_perBility; }
    }

    private float f_perBility;
    private short sh_VipNStudyCount;

    private static StudyPanel _instance;
    public static StudyPanel Instance
    {
        get { return _instance; }
    }
}
