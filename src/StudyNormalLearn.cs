/*
 * This is a button that starts an ordinary study of type 0 for the mission currently selected in
 * StudyPanel. It plays the Press and Normal animations on pointer down and up.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
public class StudyNormalLearn : MonoBehaviour ,IPointerDownHandler, IPointerUpHandler {
    public Animation _animation;
    void Start()
    {

    }

	void Update () 
    {
	
	}

    /// <summary>
    /// Ignored while a session is running (nonzero starttime) or when no ordinary study is left.
    /// </summary>
    public void Click()
    {
        if (GameMain.m_RoleData.BinaryData.StudyData.starttime != 0)
        {
            return;
        }
        if (StudyPanel.Instance.VipNSutdyCount <= 0)
            return;

        // For example, 500 gold against a pay of 800 takes this branch. The panel's GoldNO runs
        // only when NoGoldTipGuild returns false.
        if (GameMain.m_RoleData.Gold < Convert.ToInt32(StudyPanel.Instance._nowStudyMission.uiPay))
        {
            if (!Commons.Instance.NoGoldTipGuild())
            {
                StudyPanel.Instance.GoldNO();
            }
        }
        else
        {
            //开始学习
            StudyPanel.Instance.byStudyType = 0;
            // The request sends study type 0 and the selected mission's ID.
            ProtoStudy.CTS_StartStudy temp = new ProtoStudy.CTS_StartStudy();
            temp.type = 0;
            temp.num = StudyPanel.Instance._nowStudyMission.ID;
            ManagerScript.Instance.m_ClientNetwork.Send(temp, (byte)Network_Cmd.Study, (byte)Network_Study.CTS_StartStudy, false);
        }
        // Both the gold and no-gold branches reach this, but the two early returns leave the
        // object active.
        StudyPanel.Instance.TheStudyScript.gameObject.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
