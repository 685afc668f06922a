using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Work screen controller on Work/WorkCanvas. It registers itself as the singleton and as the main
/// buttons' return handler, shows the daily work count and plays the jump animations, whose events
/// reach WorkAniEvent.
/// </summary>
public class WorkPanel : MonoBehaviour, InterFReturn
{
    public WorkMissions WorkMissionsScript;

    public Animation _animation;

    public Text WorkCountTxt;

    /// <summary>
    /// The return button, pointed at by the guide at step 71.
    /// </summary>
    public Transform GuideRturnTrans;

    /// <summary>
    /// Click lock shared by the card buttons while a request or dialog is pending.
    /// </summary>
    [HideInInspector]
    public bool bIsWorkBtn;

    void Start()
    {
        // Instance is only set here, so WorkPanel.Instance is null until this Start has run.
        _instance = this;
        MainBtnsCtr.Instance.ITReturn = this;
    }

    public void JumpOut()
    {
        MainBtnsCtr.Instance.ITReturn = this;
        SetWorkCount();
        GameMain.Instance.ShowPlayerInfo();
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    public void Return()
    {
        // The back button does nothing while an instant finish is animating.
        if (WorkMissionsScript.bIsImi)
            return;

        // Guide step 71 points at this button; its closing animation then ends step 72.
        if (Commons.Instance.byGuideStep == 71)
            Commons.Instance.GuideCanvasScript.NextStep();
        MainBtnsCtr.Instance.ITReturn = null;
        WorkMissionsScript.CancelWorking();
        JumpIn();
    }

    /// <summary>
    /// Shows the remaining and total works of the day, e.g. limit 3 with 1 done shows "2/3".
    /// </summary>
    public void SetWorkCount()
    {
        WorkCountTxt.text = "每天的打工次数 " + ComputeLeftTime() + "/" + (int)Commons.Instance.VipTime[Commons.by_S_VIPLv]["dg"];
    }

    /// <summary>
    /// The VIP level's daily limit "dg" minus today's work count, in byte arithmetic as WKBtn.ComTip.
    /// </summary>
    public byte ComputeLeftTime()
    {
        return (byte)((byte)Commons.Instance.VipTime[Commons.by_S_VIPLv]["dg"] - GameMain.m_RoleData.BinaryData.Work_Count);
    }

    /// <summary>
    /// After a reconnect the cards are rebuilt from Work_List, since the start times may have moved.
    /// </summary>
    public void CheckWork()
    {
        if (!gameObject.activeSelf)
            return;

        WorkMissionsScript.CancelWorking();
        WorkMissionsScript.WorkState();
    }

    private static WorkPanel _instance;
    public static WorkPanel Instance
    {
        get { return _instance; }
    }
}
