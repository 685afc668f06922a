/*
 * Forwards pointer-down on this object to MemoryPanel's MemorHuiYisScript.SetDragTrue.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HYDrag : MonoBehaviour,IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData) 
    {
        MemoryPanel.Instance.MemorHuiYisScript.SetDragTrue();
    }
}
