/*
 * Claim button on a VIP page: pointer down and up play Press and Normal, and a click asks the
 * server for the current page's VIP gift.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProtoShop;

public class VipGetRewardBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Animation _animation;

    public VipContent VipContentScript;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (VipPanel.Instance.bIsWaitGift)
        {
            return;
        }
        // The flag is set before sending, so more clicks send nothing while it stays true.
        VipPanel.Instance.bIsWaitGift = true;
        CTS_VipGift prot = new CTS_VipGift();
        // byLevel is a zero-based page index and the gift level is one-based, so page 5 requests
        // vip 6.
        prot.vip = (byte)(VipPanel.Instance.byLevel+1);
        ManagerScript.Instance.m_ClientNetwork.Send(prot, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_VipGift, false);
    }

    public void Click() {

      
    }
}
