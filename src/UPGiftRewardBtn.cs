/*
 * Clicking sends a CTS_UpdateGift request under the Main command, then hides the upgrade-gift
 * panel held by MainBtnsCtr.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProtoMain;
using ProtocolBuffer;
public class UPGiftRewardBtn : MonoBehaviour,IPointerClickHandler
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        CTS_UpdateGift proto = new CTS_UpdateGift();

        ManagerScript.Instance.m_ClientNetwork.Send(proto, (byte)Network_Cmd.Main, (byte)Network_Main.CTS_UpdateGift, false);

        // The panel is hidden right after the send, without waiting for a server reply.
        MainBtnsCtr.Instance.UPGiftPanelScript.gameObject.SetActive(false);

    }
}
