/*
 * Button over a locked task: press and release swap animations, and a click opens the tip naming
 * the day this task unlocks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionLockBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    public Mission MissionScript;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerDown(PointerEventData dataEvent)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData dataEvent)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData dataEvent)
    {
        // ShowTip uses this id to look up the unlock day in the task table.
        MissionPanel.Instance.ShowTip(MissionScript.ID);
    }

    public void Click()
    {
    }
}
