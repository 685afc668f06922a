/*
 * A limited offer in the shop's time grid. SetTimeButton shows its banner sprite and the sold-out
 * overlay. OnClick reads payid, name and price from the item's JSON and passes them to
 * Commons.Play unless the offer is sold out. Six payids map to Shop_List slots 0 to 5, and a slot
 * value other than 1 blocks the purchase with a message; any other payid goes straight to
 * purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class TimeItemButton : MonoBehaviour
{
    [HideInInspector]
    public byte item_index;
    public Image Admob;
    public GameObject OverBack;
    public JsonData mJsonData;
    public int mPageIndex;

    public void SetTimeButton(string ui, bool over)
    {
        OverBack.SetActive(over);
        ShopMain SM = FindObjectOfType<ShopMain>();

        UIResourceLoadMgr.LoadAsset_Sprite(ui, (o) => {
            Admob.overrideSprite = o as Sprite;
        });
    }

    public void OnClick()
    {
        JsonData js = (JsonData)mJsonData;
        string payid = (string)js["payid"];
        string name = (string)js["name"];
        // The price is converted with ToString, so a numeric JSON value works as well as a string.
        string price = js["price"].ToString();

        // Each listed payid is checked against one fixed Shop_List slot, from 0 for the first to 5
        // for the last.
        if (payid == "com.caldalio.belle.1006")
        {
            if (GameMain.m_RoleData.Shop_List[0] != 1)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "该商品已售罄!");
                return;
            }
        }
        else if (payid == "com.caldalio.belle.1007")
        {
            if (GameMain.m_RoleData.Shop_List[1] != 1)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "该商品已售罄周末刷新!");
                return;
            }
        }
        else if (payid == "com.caldalio.belle.1008")
        {
            if (GameMain.m_RoleData.Shop_List[2] != 1)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "该商品已售罄!");
                return;
            }
        }
        else if (payid == "com.caldalio.belle.1009")
        {
            if (GameMain.m_RoleData.Shop_List[3] != 1)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "该商品已售罄!");
                return;
            }
        }
        else if (payid == "com.caldalio.belle.1011")
        {
            if (GameMain.m_RoleData.Shop_List[4] != 1)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "该商品已售罄明日刷新!");
                return;
            }
        }
        else if (payid == "com.caldalio.belle.1014")
        {
            if (GameMain.m_RoleData.Shop_List[5] != 1)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "该商品已售罄!");
                return;
            }
        }


        // Reached for payids that have no slot and for limited ones whose slot still holds 1.
        Commons.Play(payid, name, price);
    }
}
