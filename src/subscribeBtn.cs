/*
 * Opens the subscription shop on click, showing UISubscriptionPage only from the GetServData
 * callback so that the page appears after the server data has arrived.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using PribeZa.UI;

public class subscribeBtn : MonoBehaviour
    , IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)//停靠在按钮时，执行按下的操作--实际动作为点击按钮
    {
        //点击页面右下方的商城按钮
        //进入订阅商城界面
        // 获取买断信息则必须先获取买断商品列表
        UISubscriptionPage.GetServData(() => 
        {
            //当买断商品列表获取到后获取玩家买断信息
            PribeZa.UI.TTUIPage.ShowPage<UISubscriptionPage>();
        });
    }
}
