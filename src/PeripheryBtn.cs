/*
 * Opens the periphery page on click, but only from the callback passed to
 * UISubscriptionPage.GetServData.
 */
using PribeZa.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PeripheryBtn : MonoBehaviour, IPointerClickHandler
{
    
    public void OnPointerClick(PointerEventData eventData)
    {
        UISubscriptionPage.GetServData(() =>
        {
            TTUIPage.ShowPage<UIPeripheryPage>();
        });
    }
    
    
    
    private static DELE_VOID vp;
   
}
