/*
 * Runs a work mission's instant-finish button: pointer down and up play the "Press" and "Normal"
 * animations, and a click runs RayClick. RayClick sets WorkPanel.Instance.bIsWorkBtn as a lock
 * that ResetWorkBtn clears five seconds later. It then finishes the mission by one of three paths.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;


public class WorkImmiBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {

	public WorkMission WorkMissionScript;

    public Animation _animation;

    void Start() {
        
    }

    void Update() {
        
    }

    public void Click() {
        
    }

    public void OnPointerDown(PointerEventData eventData) {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData) {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData) {
        RayClick();
    }

    public void RayClick() {
		// Clicks are ignored while the lock or the missions script's bIsImi flag is set.
		if (WorkPanel.Instance.bIsWorkBtn || WorkPanel.Instance.WorkMissionsScript.bIsImi)
			return;

        // At guide step 66 the guide advances before the normal handling continues.
        if (Commons.Instance.byGuideStep == 66)
        {
            WorkPanel.Instance.bIsWorkBtn = true;
            Commons.Instance.GuideCanvasScript.NextStep();
        }

        WorkPanel.Instance.bIsWorkBtn = true;
        // Invoke finds the method by its name string, so renaming ResetWorkBtn leaves the lock
        // set.
        Invoke("ResetWorkBtn", 5.0f);

        for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
        {
            // The first work entry with this mission's ID and starttime 1 ends the click via
            // GetImmiditly(0).
            if (WorkMissionScript.ID == GameMain.m_RoleData.BinaryData.Work_List[i].worknum && GameMain.m_RoleData.BinaryData.Work_List[i].starttime == 1)
            {
                WorkMissionScript.GetImmiditly(0);
                return;
            }
        }

        // Subscribers send a finish-work request of type 2; everyone else goes through Immiditly.
        if (UISubscriptionPage.IsSubscribe())
        {
            ProtoWork.CTS_FilishWork Field = new ProtoWork.CTS_FilishWork();
            Field.type = 2;
            Field.num = WorkMissionScript.ID;

            ManagerScript.Instance.m_ClientNetwork.Send(Field, (byte)Network_Cmd.Work, (byte)Network_Work.CTS_FilishWork, false);
        }
        else
        {
            WorkMissionScript.Immiditly();
        }
    }

    void ResetWorkBtn()
    {
        WorkPanel.Instance.bIsWorkBtn = false;
    }
}
