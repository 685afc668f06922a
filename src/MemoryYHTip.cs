/*
 * Passes a click to the linked MemoryYueHui's ShowTip, as MemoryYHNoTip does for RayClick; the
 * down and up handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryYHTIp : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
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
        MemoryYueHuiScript.ShowTip();
    }
    
}
