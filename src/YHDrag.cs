/*
 * Any pointer press on this object switches the picture list into dragging.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class YHDrag : MonoBehaviour, IPointerDownHandler
{
    public  void OnPointerDown(PointerEventData eventData)
    {

        MemoryPanel.Instance.MemoryYueHuisScript.SetDragTrue();

    }
}
