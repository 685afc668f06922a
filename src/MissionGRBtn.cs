/*
 * Click handler for a task's get button: during the guide it may advance the guide or swallow the
 * click, then either sends CTS_GetTask for this task or re-runs the task's WorkState, chosen by
 * starttime.
 */
using ProtoTask;
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionGRBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Mission MissionScript;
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
        // While the guide runs: step 16 advances it; below 16 the click passes only when starttime
        // is 1, first jumping the guide to 16; above 16 nothing changes.
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
        {
            if (Commons.Instance.byGuideStep == 16)
                Commons.Instance.GuideCanvasScript.NextStep();
            else if (Commons.Instance.byGuideStep < 16)
            {
                if (GameMain.m_GirlBinaryData.TaskData.starttime == 1)
                {
                    Commons.Instance.byGuideStep = 16;
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                else
                    return;
            }
        }

        // starttime of 1 asks the server for this task by ID; any other value only refreshes the
        // Mission's state.
        if (GameMain.m_GirlBinaryData.TaskData.starttime == 1)
        {
            CTS_GetTask cTS_GetTask = new CTS_GetTask();
            cTS_GetTask.num = MissionScript.ID;
            ManagerScript.Instance.m_ClientNetwork.Send(cTS_GetTask, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_GetTask, false);
        }
        else
            MissionScript.WorkState();
    }
}
