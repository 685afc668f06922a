/*
 * Lists the player's shipping orders, either as orders whose address can still be edited (type 0)
 * or as saved addresses to reuse (type 1). Refresh fetches the list from the server and fills one
 * row per order. It reuses existing child rows of a container and clones a template row when more
 * are needed. Each row stores its OrderVo so that a click can hand it to UIFilloutAddressPage.
 * Hide deactivates every row, so only the rows filled by the next Refresh become visible.
 */
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class WaybillVo
{
    public string DHL;
    public string send_at;
    public string waybill_no;
}

public class OrderVo
{
    public float convert_id;
    public string real_name;
    public string address;
    public string phone;
    public string postcode;
    public string country;
    public int is_send;
    public WaybillVo waybill;
}

public class UIOrderListPage : TTUIPage
{
    GetElement mGetElement;
    List<OrderVo> mOrderVoList;

    /// <summary>
    /// 0:orderList, 1:addressList
    /// </summary>
    int typeIndex;

    public UIOrderListPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIOrderListPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();

        mOrderVoList = new List<OrderVo>();


        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate (GameObject o)
        {

            Hide();
        };

        GetElement itemGetElement = mGetElement.getGameObject(1).GetComponent<GetElement>();
        // The template row gets its listener here. Runtime listeners are not carried over by
        // Instantiate, so each clone gets its own listener in Refresh.
        itemGetElement.getButton(0).onClick.AddListener(() => { OnClickItem(itemGetElement); });
    }

    public override void Refresh()
    {
        // Data is parsed from its string form, so both an int and a string such as "0" work.
        // Anything that does not parse as an int throws.
        typeIndex = int.Parse(data.ToString());

        if (typeIndex == 0)
        {
            mGetElement.getText(0).text = "我的订单";
        }
        else
        {
            mGetElement.getText(0).text = "我的地址";
        }

        mOrderVoList.Clear();
        NetLinkerManager.Http_Get_Bytes_Sign("user/convert/waybills", delegate (JsonData jd)
        {
            mOrderVoList = JsonMapper.ToObject<List<OrderVo>>(JsonMapper.ToJson(jd["data"]));

            RectTransform mParentTra = mGetElement.getRectTransform(0);

            for (int i = 0; i < mOrderVoList.Count; i++)
            {
                GameObject itemGameObject;
                GetElement itemGetElement;
                // Children are matched to orders by index: child i is reused if it exists,
                // otherwise the template is cloned and appended.
                if (i < mParentTra.childCount)
                {
                    itemGameObject = mParentTra.GetChild(i).gameObject;
                    itemGetElement = itemGameObject.GetComponent<GetElement>();
                }
                else
                {
                    itemGameObject = (GameObject)MonoBehaviour.Instantiate(mGetElement.getGameObject(1));
                    itemGameObject.transform.SetParent(mParentTra, false);
                    itemGetElement = itemGameObject.GetComponent<GetElement>();
                    itemGetElement.getButton(0).onClick.AddListener(() => { OnClickItem(itemGetElement); });
                }

                if (typeIndex == 0)
                {
                    itemGetElement.getText(4).text = "修改地址";
                }
                else
                {
                    itemGetElement.getText(4).text = "快速填入";
                }

                OrderVo mOrderVo = mOrderVoList[i];
                itemGetElement.setObject(mOrderVo);

                itemGetElement.getText(0).text = mOrderVo.real_name + "," + mOrderVo.country + "," + mOrderVo.postcode + ",电话" + mOrderVo.phone;
                itemGetElement.getText(1).text = mOrderVo.address;
                // Shipped orders (is_send 1) show the waybill and disable the button, so the
                // address can no longer be changed. Any other value is treated as unshipped.
                if (mOrderVo.is_send == 1)
                {
                    itemGetElement.getText(2).text = "状态：已发货";
                    itemGetElement.getButton(0).interactable = false;

                    itemGetElement.getGameObject(0).SetActive(false);
                    itemGetElement.getGameObject(1).SetActive(true);
                    itemGetElement.getText(3).text = "运单号：" + mOrderVo.waybill.waybill_no + "(" + mOrderVo.waybill.DHL + ")";
                }
                else
                {
                    itemGetElement.getText(2).text = "状态：未发货";

                    itemGetElement.getGameObject(0).SetActive(true);
                    itemGetElement.getGameObject(1).SetActive(false);

                    itemGetElement.getButton(0).interactable = true;

                    itemGetElement.getText(3).text = string.Empty;
                }

                // In address mode every row shows object 0 and stays clickable, overriding the
                // shipped state set just above, so a shipped order's address can still be reused.
                if (typeIndex == 1)
                {
                    itemGetElement.getGameObject(0).SetActive(true);
                    itemGetElement.getGameObject(1).SetActive(false);

                    itemGetElement.getButton(0).interactable = true;
                }
                itemGameObject.SetActive(true);
            }
        });
    }

    void OnClickItem(GetElement itemGetElement)
    {
        if (typeIndex == 0)
        {
            // Edit mode opens the address page with the clicked order as its data, then closes
            // this list.
            TTUIPage.ShowPage<UIFilloutAddressPage>(itemGetElement.getObject(0));
            Hide();
        }
        else
        {
            OrderVo mOrderVo = itemGetElement.getObject(0) as OrderVo;
            // Address mode opens no new page. It passes the order to the address page obtained
            // through GetPage, via RapidDress.
            TTUIPage.GetPage<UIFilloutAddressPage>().RapidDress(mOrderVo);
            Hide();
        }
    }

    public override void Hide()
    {
        base.Hide();
        RectTransform mParentTra = mGetElement.getRectTransform(0);
        int mcnf = mParentTra.childCount;
        // Deactivating every row keeps rows from an earlier, longer list hidden, because Refresh
        // only activates the first mOrderVoList.Count children.
        for (int i = 0; i < mcnf; i++)
        {
            mParentTra.GetChild(i).gameObject.SetActive(false);
        }


    }
}
