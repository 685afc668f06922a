/*
 * Confirm button for a study reward. Click plays the reward effect of StudyPanel._nowStudyMission
 * at this button's position, clears the click lock, applies the pending ability rewards through
 * StudyBilityPoints.SetValue, and hides the reward panel. Pointer down and up play the Press and
 * Normal clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// 观看格罗克视频 确定按钮
/// </summary>
public class StudyGROKBtn : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{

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
        // _nowStudyMission is assigned by StudyGetRewardBtn.RayClick before it sends the claim
        // request, so that must happen before this runs.
        StudyPanel.Instance._nowStudyMission.GetRewardEffect(transform);
        StudyPanel.Instance.bClickStudyBtn = false;
        StudyPanel.Instance.StudyBilityPointsScript.SetValue();
        StudyPanel.Instance.StudyRewardPanel.gameObject.SetActive(false);
    }
    #region 按下与松开事件 触发动画
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    #endregion

}
