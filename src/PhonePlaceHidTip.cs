/*
 * Any click on this object hides the place tip panel if it is showing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhonePlaceHidTip : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PhonePlaceMainPanel.Instance.PhoneTipPanelSct.NotShowTip();
    }
}
