/*
 * Return button on the study screen. A click plays the panel's JumpIn animation unless the
 * missions script's bIsImi flag is set. Every release calls CancelWorking and then restores the
 * normal look.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StudyReturn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //动画组件
    public Animation _animation;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Click()
    {
        if (StudyPanel.Instance.StudyMissionsScript.bIsImi)
            return;

        StudyPanel.Instance.JumpIn();
    }

    /// <summary>
    /// 按钮按下
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    /// <summary>
    /// 按钮松开
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        StudyPanel.Instance.StudyMissionsScript.CancelWorking();
        _animation.Play("Normal");
    }
}
