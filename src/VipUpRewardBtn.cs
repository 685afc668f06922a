/*
 * Claim button on the VIP upgrade panel: pointer down and up play clips, and Click sends a VIP
 * gift request carrying the current level over the shop channel, then destroys the whole panel.
 * OnPointerClick does nothing, so Click must be called by other code.
 */
using UnityEngine;
using UnityEngine.EventSystems;//点击事件需要引用的命名空间

public class VipUpRewardBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

    //VIP升级界面--领取
    public Animation _animation;

	void Start () {
    }
	
	void Update () {
	}

    //按下
    public void OnPointerDown(PointerEventData eventData)
    {
        this._animation.Play("Press");
    }

    //弹起
    public void OnPointerUp(PointerEventData eventData)
    {
        this._animation.Play("Normal");
    }

    //点击
    public void OnPointerClick(PointerEventData eventData)
    {

    }

    //普通按钮用脚本点击
    public void Click()
    {
        ProtoShop.CTS_VipGift temp = new ProtoShop.CTS_VipGift();
        temp.vip = (byte)Commons.by_S_VIPLv;
        ManagerScript.Instance.m_ClientNetwork.Send(temp, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_VipGift, false);
        Destroy(VipUpCanvas.Instance.gameObject);
    }

}
