using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Start button of a work card (WorkMissionBtns.StartWorkBtn). It sends the start request; the reply
/// STC_StartWork sets the start time, counts the work and refreshes the cards.
/// </summary>
public class WorkStartBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public WorkMission WorkMissionScript;

    public Animation _animation;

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
        //断线重连
        if (Commons.Instance.ReconnectScript != null)
            return;

        // One job at a time: a pending request or a started job blocks the start.
        if (WorkPanel.Instance.bIsWorkBtn || WorkPanel.Instance.WorkMissionsScript.bHasWork)
            return;

        // During the tutorial only step 65, which points at this button, may start work.
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
        {
            if (Commons.Instance.byGuideStep != 65)
                return;
            Commons.Instance.GuideCanvasScript.NextStep();
        }

        if (WorkPanel.Instance.ComputeLeftTime() == 0)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("打工", "今天的打工次数已用完", string.Empty, Cancel, null, false);
            return;
        }

        // The lock is released by the reply, or five seconds later if none arrives.
        WorkPanel.Instance.bIsWorkBtn = true;
        Invoke("ResetWorkBtn", 5.0f);

        ProtoWork.CTS_StartWork msg = new ProtoWork.CTS_StartWork();
        msg.num = WorkMissionScript.ID;
        ManagerScript.Instance.m_ClientNetwork.Send(msg, (byte)Network_Cmd.Work, (byte)Network_Work.CTS_StartWork, false);
    }

    public void Cancel()
    {
        WorkPanel.Instance.bIsWorkBtn = false;
    }

    void ResetWorkBtn()
    {
        WorkPanel.Instance.bIsWorkBtn = false;
    }
}
