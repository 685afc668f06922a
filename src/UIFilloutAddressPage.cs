/*
 * Collects a delivery address from five input fields and submits it. Each field is trimmed and
 * must be non-empty; the first empty one stops the submit with a message. When the page data is an
 * order, the fields are prefilled and the form is posted to that order's address endpoint as an
 * edit. Otherwise it is posted to "user/convert" as a new redemption. The record button is enabled
 * from the buy and convert counts on UIPeripheryPage. Hide refreshes that page and clears the
 * fields.
 */
using System;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIFilloutAddressPage : TTUIPage {
    GetElement mGetElement;
    public UIFilloutAddressPage()
             : base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UIFilloutAddressPage";
    }

    public override void Awake(GameObject go) {
        mGetElement = gameObject.GetComponent<GetElement>();
        // Clicking this object closes the page without submitting.
        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += ((o) => {
            Hide();
        });
        //兑换按钮
        mGetElement.getButton(0).onClick.AddListener((() => {
            // Input field indices 0 to 4 hold name, country, postcode, address and phone;
            // RapidDress and Hide use the same order.
            string mWillReallyname = mGetElement.getRectTransform(0).GetComponent<InputField>().text.Trim();
            string mWillReallycountry = mGetElement.getRectTransform(1).GetComponent<InputField>().text.Trim();
            string mWillReallypostcode = mGetElement.getRectTransform(2).GetComponent<InputField>().text.Trim();
            string mWillReallyaddress = mGetElement.getRectTransform(3).GetComponent<InputField>().text.Trim();
            string mWillReallyphone = mGetElement.getRectTransform(4).GetComponent<InputField>().text.Trim();
            // Trimming first means a field of only spaces counts as empty, so no request is sent.
            if (string.IsNullOrEmpty(mWillReallyname)) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "名称不能为空，请重新输入！", string.Empty, null, null);
                return;
            }
            if (string.IsNullOrEmpty(mWillReallycountry)) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "国家不能为空，请重新输入！", string.Empty, null, null);
                return;
            }
            if (string.IsNullOrEmpty(mWillReallypostcode)) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "邮编不能为空，请重新输入！", string.Empty, null, null);
                return;
            }
            if (string.IsNullOrEmpty(mWillReallyaddress)) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "地址不能为空，请重新输入！", string.Empty, null, null);
                return;
            }
            if (string.IsNullOrEmpty(mWillReallyphone)) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "电话不能为空，请重新输入！", string.Empty, null, null);
                return;
            }
            // Both branches post this same form; only the endpoint differs.
            WWWForm mForm = new WWWForm();
            mForm.AddField("real_name", mWillReallyname);
            mForm.AddField("address", mWillReallyaddress);
            mForm.AddField("phone", mWillReallyphone);
            mForm.AddField("postcode", mWillReallypostcode);
            mForm.AddField("country", mWillReallycountry);
            // Non-null data selects edit mode, and it must be an OrderVo because its convert_id
            // goes into the URL.
            if (data != null) {
                OrderVo mOrderVo = data as OrderVo;
                // This branch builds a full URL from webGameServerIp, whereas the redemption
                // branch passes a relative path to the signed helper.
                string mURLPath = CurrentBundleVersion.webGameServerIp + ("user/" + mOrderVo.convert_id + "/address") +"";
                // On success, a dialog is shown whose confirm action closes the page. No failure
                // callback is given.
                NetLinkerManager.Http_Post_JsonData(mURLPath, mForm, true, jd => {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "修改地址信息成功！", string.Empty, () => { Hide(); }, null);
                }, null);
            } else {
                NetLinkerManager.Http_Post_Bytes_Sign("user/convert",mForm, (jd) => {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "兑换成功，请联系客服确认购买信息！", string.Empty, () => { Hide(); }, null);
                }, null);
            }
        }));
        //兑换记录
        mGetElement.getButton(1).onClick.AddListener((() => {
            ShowPage<UIOrderListPage>("1");
        }));
    }

    public override void Refresh() {
        // The button label changes with the mode: edit when an order is passed, redemption
        // otherwise.
        if (data != null) {
            OrderVo mOrderVo = data as OrderVo;
            RapidDress(mOrderVo);
            mGetElement.getText(1).text = "确认修改";
        } else {
            mGetElement.getText(1).text = "确认兑换";
        }
        // The record button is enabled only when buy_times is above zero and differs from
        // convert_times. Buy 3 and convert 1 enables it; buy 3 and convert 3, or buy 0, disables
        // and greys it.
        if (GetPage<UIPeripheryPage>().buy_times > 0 && GetPage<UIPeripheryPage>().buy_times != GetPage<UIPeripheryPage>().convert_times) {
            mGetElement.getButton(1).interactable = true;
            mGetElement.getButton(1).GetComponent<SetGray>().SetGrayBy(false);
        } else {
            mGetElement.getButton(1).interactable = false;
            mGetElement.getButton(1).GetComponent<SetGray>().SetGrayBy(true);
        }
    }

    /// <summary>
    /// Copies the order's saved address into the inputs, in the same index order that the submit
    /// reads them.
    /// </summary>
    public void RapidDress(OrderVo mOrderVo) {
        mGetElement.getRectTransform(0).GetComponent<InputField>().text = mOrderVo.real_name;
        mGetElement.getRectTransform(1).GetComponent<InputField>().text = mOrderVo.country;
        mGetElement.getRectTransform(2).GetComponent<InputField>().text = mOrderVo.postcode;
        mGetElement.getRectTransform(3).GetComponent<InputField>().text = mOrderVo.address;
        mGetElement.getRectTransform(4).GetComponent<InputField>().text = mOrderVo.phone;
    }
    public override void Hide() {
        base.Hide();
        // The periphery page is refreshed and the inputs are cleared, so the next open starts
        // empty unless Refresh prefills them for an edit.
        GetPage<UIPeripheryPage>().Refresh();
        mGetElement.getRectTransform(0).GetComponent<InputField>().text = string.Empty;
        mGetElement.getRectTransform(1).GetComponent<InputField>().text = string.Empty;
        mGetElement.getRectTransform(2).GetComponent<InputField>().text = string.Empty;
        mGetElement.getRectTransform(3).GetComponent<InputField>().text = string.Empty;
        mGetElement.getRectTransform(4).GetComponent<InputField>().text = string.Empty;
    }
}
