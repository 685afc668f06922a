/*
 * Shop button on the VIP panel: pointer down and up play the Press and Normal animations, and a
 * full click calls VipPanel.GoToShop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VipGoShop : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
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

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    /// <summary>
    /// This fires only when press and release land on this object.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        VipPanel.Instance.GoToShop();
    }

    public void Click() {
        
    }
}
