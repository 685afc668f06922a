/*
 * Plays press and release animations on this button and, on click, finishes a study mission
 * immediately by one of three routes chosen from role data and subscription state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using ProtoStudy;
using ProtocolBuffer;

public class StudyImmiBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler 
{
	public StudyMission StudyMissionScript;
	public Animation _animation;

	void Start () {}

	// Update is called once per frame
	void Update ()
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
        // When starttime equals 1, the mission's GetImmiditly(0) runs, but only while the study
        // panel's bIsImi flag is unset.
        if (GameMain.m_RoleData.BinaryData.StudyData.starttime == 1)
        {
            if (!StudyPanel.Instance.StudyMissionsScript.bIsImi)
            {
                StudyMissionScript.GetImmiditly(0);
            }
        }
        else
        {
            // Otherwise subscribers send a CTS_FilishStudy request carrying type 2 and this
            // mission's ID, while non-subscribers fall back to the mission's own Immiditly.
            if (UISubscriptionPage.IsSubscribe())
            {
                CTS_FilishStudy cts = new CTS_FilishStudy();
                cts.type = 2;
                cts.num = StudyMissionScript.ID;
                ManagerScript.Instance.m_ClientNetwork.Send(cts, (byte)Network_Cmd.Study, (byte)Network_Study.CTS_FilishStudy, false);
            }
            else
            {
                StudyMissionScript.Immiditly();
            }
        }
    }
}
