using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UPGiftCancel : MonoBehaviour,IPointerClickHandler
{
    public GameObject GiftPanelObj;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Closes the gift popup only; no claim request is sent from here.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        GiftPanelObj.SetActive(false);
    }
}
