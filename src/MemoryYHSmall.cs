/*
 * Clicking this element runs the YueHui gallery's StartBack close animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryYHSmall : MonoBehaviour, IPointerClickHandler
{

    void Start()
    {
    }
    
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryPanel.Instance.MemoryYueHuisScript.StartBack();
    }
}
