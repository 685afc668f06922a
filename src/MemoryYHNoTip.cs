/*
 * Passes a click on this element to the linked MemoryYueHui's RayClick; the pointer down and up
 * handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryYHNoTip : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public MemoryYueHui MemoryYueHuiScript;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryYueHuiScript.RayClick();
    }
}
