/*
 * Clicking this element hides the memory tip panel; the pointer down and up handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryYHShowNTip : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{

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
        MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
    }
}
