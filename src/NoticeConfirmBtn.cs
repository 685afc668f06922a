/*
 * Confirm button for a notice. Pointer down and up play the Press and Normal clips, and a pointer
 * click destroys FahterObj at once, with no scale animation. Click is left empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NoticeConfirmBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public GameObject FahterObj;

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

    public void OnPointerClick(PointerEventData eventData)
    {
        GameObject.Destroy(FahterObj);
    }

    public void Click()
    {
      
    }
}
