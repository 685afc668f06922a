/*
 * Handles the perfect-study button. With enough gems, it marks the study as type 1, sends a
 * start-study request with the current mission's ID and logs the gem purchase. Otherwise it shows
 * the gem shortage tip, unless the guide takes over. Press and release play the button animations.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StudyPerfectLearn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Click()
    {
        // When NoGemTipGuild returns true, the method leaves early and the cost dialog stays open.
        if (GameMain.m_RoleData.Gem < StudyPanel.Instance._nowStudyMission.shPerfectGem)
        {
            if (Commons.Instance.NoGemTipGuild())
                return;
            StudyPanel.Instance.TheStudyScript.IsTip(true, "宝石不足");
        }
        else
        {
            StudyPanel.Instance.byStudyType = 1;
            ProtoStudy.CTS_StartStudy send_ctshp = new ProtoStudy.CTS_StartStudy();
            send_ctshp.type = StudyPanel.Instance.byStudyType;
            send_ctshp.num = StudyPanel.Instance._nowStudyMission.ID;
            ManagerScript.Instance.m_ClientNetwork.Send(send_ctshp, (byte)Network_Cmd.Study,
                (byte)Network_Study.CTS_StartStudy);
            // The amount logged is the gem cost that TheStudy.PayStudy stored when the dialog
            // opened.
            TalkingDataCtr.Instance.PurchaseUse("完美学习", 1, 
                StudyPanel.Instance.StudyMissionsScript.iImmAddMissPay);
        }
        StudyPanel.Instance.TheStudyScript.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击按钮时开始动画
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    /// <summary>
    /// 释放时开始动画
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
