/*
 * Click handler for a task's immediate-finish button, choosing one of three outcomes from
 * starttime and subscription status; press and release swap animations.
 */
using ProtoTask;
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionImBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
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
        // With starttime 1, GetImmiditly(0) runs only while Missions.bIsImi is clear, so clicks
        // are ignored until MissionsBtns.SetBtn(2) clears it.
        if (GameMain.m_GirlBinaryData.TaskData.starttime == 1)
        {
            if (!MissionPanel.Instance.MissionsScript.bIsImi)
            {
                MissionScript.GetImmiditly(0);
            }
        }
        else
        {
            // Otherwise subscribers send CTS_FilishTask with type 2 directly, and everyone else
            // goes through the Mission's own Immiditly flow.
            if (UISubscriptionPage.IsSubscribe())
            {
                CTS_FilishTask cTS_FilishTask = new CTS_FilishTask();
                cTS_FilishTask.type = 2;
                cTS_FilishTask.num = MissionScript.ID;
                ManagerScript.Instance.m_ClientNetwork.Send(cTS_FilishTask, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_FilishTask, false);
            }
            else
            {
                MissionScript.Immiditly();
            }
        }
    }
}
