/*
 * Return button on the VIP panel: Click calls VipPanel.JumpIn, and the pointer handlers only play
 * the Press and Normal animations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VipReturn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// No click interface is implemented, so this runs only when called directly.
    /// </summary>
    public void Click()
    {
        VipPanel.Instance.JumpIn();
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
