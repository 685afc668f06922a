/*
 * Handles the study button of one mission. A click reserves the mission when no study has started;
 * once one has, it records the mission and sends a claim request to the server. A shared lock on
 * StudyPanel blocks further clicks until something clears it or five seconds pass. Pointer down
 * and up play the Press and Normal clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 预约格罗克物理课 确定按钮
/// </summary>
public class StudyGetRewardBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public StudyMission StudyMissionScript;

    public Animation _animation;
	// Use this for initialization
	void Start () 
    {
	
	}
	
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
        // Clicks are ignored until the guide has reached step 97.
        if (Commons.Instance.byGuideStep < 97)
        {
            return;            
        }
        if (StudyPanel.Instance.bClickStudyBtn)
        {
            return;
        }
        // The lock is set before any work, so repeated clicks are dropped while it holds; SetBtn
        // state 2, the cancel button and the reward confirm button can also clear it sooner.
        StudyPanel.Instance.bClickStudyBtn = true;
        // Invoke finds the method by its name string, so renaming ResetWorkBtn stops the timed
        // unlock without a compile error.
        Invoke("ResetWorkBtn", 5f);
        // A starttime of 0 means no study is running, so the click reserves this mission instead
        // of claiming a reward.
        if (GameMain.m_RoleData.BinaryData.StudyData.starttime == 0)  //预约学习 
        {
            StudyMissionScript.WorkState();//学习任务未开始，改变其状态            
            StudyPanel.Instance.StudyMissionsScript.NormalBtn();//其他任务未开始的按钮变灰
        }
        else//领取奖励
        {
            // Stored so the reward confirm button can later play this mission's reward effect.
            StudyPanel.Instance._nowStudyMission = StudyMissionScript;
            ProtoStudy.CTS_GetStudy CSmsg = new ProtoStudy.CTS_GetStudy();
            // The server identifies the claimed mission by this ID.
            CSmsg.num = StudyMissionScript.ID;
            ManagerScript.Instance.m_ClientNetwork.Send(CSmsg, (byte)Network_Cmd.Study, (byte)Network_Study.CTS_GetStudy, false);
        }
        
    }

    void ResetWorkBtn()
    {
        StudyPanel.Instance.bClickStudyBtn = false;
    }
}
