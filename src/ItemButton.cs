/*
 * Shows one shop item and buys it on click. SetItemButton fills the name, description and price
 * texts and loads the icon asynchronously. The numeric iPrice, strUnit and the two indexes are set
 * separately, and they drive OnClick. OnClick picks a path by price unit: cash items go through
 * Commons.Play with a pay id read from the shop JSON. Gold and gem items are checked against the
 * role's balance and then sent to the server as a buy request.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour
{
    /// <summary>
    /// 物品图标
    /// </summary>
    public Image Icon;
    /// <summary>
    /// 物品名称
    /// </summary>
    public Text Name;
    /// <summary>
    /// 物品描述
    /// </summary>
    public Text Explain;
    /// <summary>
    /// 物品价格
    /// </summary>
    public Text Price;
    /// <summary>
    /// 价格单位（金币、宝石、现金）
    /// </summary>
    public string strUnit;

    /// <summary>
    /// 商品价格
    /// </summary>
    [HideInInspector]
    public double iPrice;

    /// <summary>
    /// Index of the shop page in ShopMain.json. OnClick treats the last index as the page that
    /// non-members cannot buy from.
    /// </summary>
    [HideInInspector]
    public byte menu_index;
    /// <summary>
    /// Index of the item within that page's items array. The buy request carries both indexes but
    /// not the price.
    /// </summary>
    [HideInInspector]
    public byte item_index;

    public void SetItemButton(string ui, string name, string explain, string price)
    {
        Name.text = name;
        Explain.text = explain;
        Price.text = price;

        // The sprite arrives in a callback, so the Icon check skips the assignment if the Image
        // was destroyed in the meantime.
        UIResourceLoadMgr.LoadAsset_Sprite(ui, new OptionalSingleParams((o) => {
            if (Icon)
                Icon.overrideSprite = o as Sprite;
        }), null);
    }

    public void OnClick()
    {
        ShopMain scriptShopMain = FindObjectOfType<ShopMain>();

        // Step 79 of the guide waits for this click, so the guide advances before the purchase is
        // handled.
        if (Commons.Instance.byGuideStep == 79)
            Commons.Instance.GuideCanvasScript.NextStep();

        // 非会员 && 点击最后一页 && 点击商品自动购买
        if (menu_index == scriptShopMain.json.Count - 1 && GameMain.m_RoleData.BinaryData.Money == 0)
        {
            MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);

            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "非会员无法购买");
        }
        else
        {
            // A strUnit that matches none of the three units falls through, and the click does
            // nothing more.
            if (strUnit == "现金")
            {
                // Pay id and price come from the same JSON the page was built from, e.g.
                // json[2]["items"][0] for page 2, item 0.
                JsonData value = scriptShopMain.json[menu_index]["items"][item_index];
                string id_str = (string)value["payid"];
                string money = value["price"].ToString();

                Commons.Play(id_str, Name.text, money.ToString());
            }
            else if (strUnit == "金币")
            {
                // A price equal to the balance is allowed: iPrice 100 with 100 gold proceeds,
                // while 101 shows the message and stops.
                if (iPrice > GameMain.m_RoleData.Gold)
                {
                    MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "金币不足", string.Empty, NoGold);
                    return;
                }

                ProtoShop.CTS_ShopBuy proto = new ProtoShop.CTS_ShopBuy();
                proto.menu_index = menu_index;
                proto.item_index = item_index;
                ManagerScript.Instance.m_ClientNetwork.Send(proto, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_ShopBuy);

                MainAudioSources.Instance.PlayEffectSound(eButtons.buy);
            }
            else if (strUnit == "宝石")
            {
                if (iPrice > GameMain.m_RoleData.Gem)
                {
                    MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "宝石不足", string.Empty);
                    return;
                }

                TalkingDataCtr.Instance.OnPurchase(Name.text, 1, iPrice);
                ProtoShop.CTS_ShopBuy proto = new ProtoShop.CTS_ShopBuy();
                proto.menu_index = menu_index;
                proto.item_index = item_index;
                ManagerScript.Instance.m_ClientNetwork.Send(proto, (byte)Network_Cmd.Shop, (byte)Network_Shop.CTS_ShopBuy);

                MainAudioSources.Instance.PlayEffectSound(eButtons.buy);
            }
        }
    }

    void NoGold()
    {
        Commons.Instance.NoGoldTipGuild();
    }
}
