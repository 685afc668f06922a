/*
 * Pressing on this element enables gallery dragging through SetDragTrue.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class XZDrag : MonoBehaviour, IPointerDownHandler
{

    public void OnPointerDown(PointerEventData eventData)
    {
        MemoryPanel.Instance.MemoryXieZhensScript.SetDragTrue();
    }
}
