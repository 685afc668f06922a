/*
 * A pressable cancel button: press and release swap the Press and Normal animations, and a
 * completed click deactivates FatherObj, hiding whatever object is assigned to it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionBuyCancel : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public GameObject FatherObj;
    public Animation _animation;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the assigned object is hidden; no price, id or network state is touched.
        FatherObj.SetActive(false);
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
    }
}
