/*
 * Click target for a place card. Press and release swap animations. A click runs RayClick, which
 * applies the guide restriction and the scroll lock, hides any open tip and forwards to
 * PhonePlace.OnPointerClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhonePlaceBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IEventSystemHandler
{
    public Animation _animation;
    public PhonePlace PhonePlaceScript;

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

    public void Click()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.RayClick();
    }

    public void RayClick()
    {
        // During guide steps 56 and 57 only scene orders 1 and 21 respond. Those advance the guide
        // before the scroll-lock check, so the step moves on even if the lock then stops the
        // click.
        if (Commons.Instance.byGuideStep == 56 || Commons.Instance.byGuideStep == 57)
        {
            if (this.PhonePlaceScript.bySenceOrder != 1 && this.PhonePlaceScript.bySenceOrder != 21)
            {
                return;
            }
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        if (ScrollBtns.Instance.bIsLock)
        {
            return;
        }
        PhonePlaceMainPanel.Instance.PhoneTipPanelSct.NotShowTip();
        this.PhonePlaceScript.OnPointerClick();
    }
}
