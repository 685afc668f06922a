/*
 * Button that plays the Normal clip on press and the Press clip on release, and destroys FatherObj
 * when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetUnlockEffectCBTN : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{
    public Animation _animation;
    public GameObject FatherObj;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Destroying FatherObj also removes every child under it.
        Destroy(FatherObj);
    }

    public void Click()
    {

    }
}
