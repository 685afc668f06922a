/*
 * Mission button on the study screen. A click either reopens a study that is already running or
 * opens the TheStudy cost dialog for this mission. Before opening the dialog, it checks the click
 * lock, the mission state and the guide step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class StudySSBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public StudyMission StudyMissionScript;

    public Animation _animation;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {

    }


    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    public void RayClick()
    {
        // A start time above 1 outside dead time means a study is running, so its working state is
        // shown instead of a new dialog. Any other nonzero start time just blocks the click.
        if (!StudyPanel.Instance.StudyMissionsScript.bIsDeadTime)
        {
            if (GameMain.m_RoleData.BinaryData.StudyData.starttime > 1)
            {
                StudyPanel.Instance.bClickStudyBtn = false;
                StudyMissionScript.WorkState();
                return;
            }
        }
        if (GameMain.m_RoleData.BinaryData.StudyData.starttime != 0)
        {
            return;
        }

        //判断如果正在学习，阻止点击
        if (StudyPanel.Instance.bClickStudyBtn ||
            StudyMissionScript.byStudyState == 3)
            return;
        //针对引导中学习项目的设置
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
        {
            // While the guide is running, only mission 1 at step 91 gets through, and it moves the
            // guide on. Every other mission click is dropped.
            if (StudyMissionScript.ID == 1 && Commons.Instance.byGuideStep == 91)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            else
            {
                return;
            }
        }

        StudyPanel.Instance._nowStudyMission = StudyMissionScript;
        StudyPanel.Instance.bClickStudyBtn = true;

        // The lock clears itself after five seconds. Invoke finds ResetWorkBtn by name, so
        // renaming that method breaks this.
        Invoke("ResetWorkBtn", 5f);
        StudyPanel.Instance.TheStudyScript.gameObject.SetActive(true);
        StudyPanel.Instance.TheStudyScript.PayStudy(StudyMissionScript.shPerfectGem.ToString(), StudyMissionScript.needTimeText.text,
            StudyMissionScript.rewardText.text);
        StudyPanel.Instance.TheStudyScript.IsTip(false,string.Empty);
    }

    /// <summary>
    /// 重置学习按钮
    /// </summary>
    private void ResetWorkBtn()
    {
        StudyPanel.Instance.bClickStudyBtn = false;
    }

}
