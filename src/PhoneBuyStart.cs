/*
 * Button that confirms buying an extra date. Clicking it calls UseAddDate on the mission panel's
 * place script and hides the main panel's purchase panel. Press and release swap the Press and
 * Normal animations.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhoneBuyStart : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public Animation _animation;
    public MissionBuyStart MBSScript;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.MBSScript.PPScript.UseAddDate();
        PhonePlaceMainPanel.Instance.MBSScript.gameObject.SetActive(false);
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
}
