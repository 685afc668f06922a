/*
 * Button on one work mission. Clicks do nothing below guide step 70. At step 70 a click saves the
 * newbie progress value and sends a pay-work request for the mission ID; at higher steps it takes
 * the reward from the mission list. A shared WorkPanel flag blocks further clicks for 5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorkGetRwBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	// Use this for initialization
	public WorkMission WorkMissionScript;
    public Animation _animation;


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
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
        if (Commons.Instance.byGuideStep < 70)
            return;
        
        if (Commons.Instance.byGuideStep == 70)
        {
            ProtoMain.CTS_SaveNewbie clientMsg = new ProtoMain.CTS_SaveNewbie();
            clientMsg.value = 73;
            // Runs before the lock check, so it is sent on every click at step 70.
            ManagerScript.Instance.m_ClientNetwork.Send(clientMsg, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_SaveNewbie, false);
        }
        if (WorkPanel.Instance.bIsWorkBtn)
            return;
        
        else
        {
            WorkPanel.Instance.bIsWorkBtn = true;
            // ResetWorkBtn clears the shared lock after 5 seconds.
            Invoke("ResetWorkBtn", 5);
            if (Commons.Instance.byGuideStep == 70)
            {
                ProtoWork.CTS_PayWork msg = new ProtoWork.CTS_PayWork();
                msg.num = WorkMissionScript.ID;
                ManagerScript.Instance.m_ClientNetwork.Send(msg, (byte)Network_Cmd.Work, (byte)Network_Work.CTS_PayWork, false);
            }
            else
            {
                // Mission IDs start at 1, so the list index is ID - 1.
                WorkPanel.Instance.WorkMissionsScript.List_WMS[WorkMissionScript.ID - 1].GetReward();
            }
        }

    }

    void ResetWorkBtn()
    {
        WorkPanel.Instance.bIsWorkBtn = false;
    }
}
