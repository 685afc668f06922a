/*
 * Button on a locked place card. Press and release play the Press and Normal animations. Click
 * forwards to PhonePlace.Tip, which puts the unlock condition on the tip panel. The pointer-click
 * handler itself does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhoneLockBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEventSystemHandler
{
    public PhonePlace PhonePlaceSct;
    public Animation _animation;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this._animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this._animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void Click()
    {
        this.PhonePlaceSct.Tip();
    }
}
