/*
 * Back button of the sign-in window: it plays press and release animations. Click unregisters the
 * return handler, plays JumpIn and, when bCreateGuild is set, calls CreatePayVedioGuild once and
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SignReturn : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler{

    public Animation _animation;

    void Start()
    {
    
    }

    void Update()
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

    public void Click()
    {
        MainBtnsCtr.Instance.ITReturn = null;
        SignCanvas.Instance.JumpIn();
        if (SignCanvas.Instance.bCreateGuild)
        {
            Commons.Instance.CreatePayVedioGuild();
            SignCanvas.Instance.bCreateGuild = false;
        }
    }
}
