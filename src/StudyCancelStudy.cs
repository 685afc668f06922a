/*
 * Cancels a study selection: Click clears StudyPanel's click lock and hides the study view.
 * Pointer down and up play the "Press" and "Normal" clips on the assigned Animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StudyCancelStudy : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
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
        StudyPanel.Instance.bClickStudyBtn = false;
        StudyPanel.Instance.TheStudyScript.gameObject.SetActive(false);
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
