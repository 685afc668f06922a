/*
 * A confirm dialog for buying customization cards and voting them onto one outfit; each card costs
 * 300 gems. Refresh derives the affordable maximum from the player's gems and loads the outfit
 * image from the CustomizeData passed in as page data. The input field's value-changed listener is
 * the single place that clamps the count and rewrites the cost text and confirm label; the plus
 * and minus buttons only edit the field text and let that listener run. Confirm either opens the
 * shop when nothing is affordable or posts the vote, and Hide runs the opener's callback once.
 */
using LitJson;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIClothCustomizeDeliverPage : TTUIPage
{
    private GetElement mGetElement;
    private int cCards;
    private InputField mInputField;
    /// <summary>
    /// Cards the player can afford, set in Refresh as gems / 300 and capped at 99; the listener and
    /// buttons never let the count exceed it.
    /// </summary>
    private int maxNum;

    public UIClothCustomizeDeliverPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIClothCustomizeDeliverPage";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();
        mInputField = mGetElement.getGameObject(4).GetComponent<InputField>();
        // Writing mInputField.text below re-enters this listener with an already-clamped value,
        // which rewrites the same text and stops.
        mInputField.onValueChanged.AddListener((value) =>
        {
            // With nothing affordable the field is pinned to 0 and the confirm button is
            // relabelled as a recharge prompt; Confirm checks maxNum == 0 for the same case.
            if (maxNum <= 0)
            {
                mGetElement.getText(0).text = "钻石不足,请充值钻石！";
                mGetElement.getText(0).color = new Color(245 / 255.0f, 46 / 255.0f, 46 / 255.0f, 1); 
                mInputField.text = "0";
                mGetElement.getText(1).text = "去充值";
                return;
            }
            int target;
            int.TryParse(value, out target);
            // Empty or non-numeric input parses to 0 and is raised to 1, so the smallest purchase
            // is one card.
            if (target == 0)
            {
                target = 1;
            }
            if (target > maxNum)
            {
                target = maxNum;
            }
            // Example: maxNum 3 and the player types 5, so target becomes 3 and the cost shown is
            // 3 * 300 = 900.
            mGetElement.getText(0).text = "购买" + target + "张定制卡，将花费" + (target*300) + "钻";
            mGetElement.getText(0).color = new Color(107 / 255.0f, 110 / 255.0f, 108 / 255.0f, 1);
            mInputField.text = target.ToString();
            mGetElement.getText(1).text = "确认投递";
        });
        // The plus button only raises the text; the listener above then updates the cost text, and
        // the clamp here keeps it at maxNum.
        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += (eventData) =>
        {
            var target = int.Parse(mInputField.text);
            target ++;
            if (target > maxNum)
            {
                target = maxNum;
            }
            mInputField.text = target.ToString(); 
            
        };

        EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick += (eventData) =>
        {
            var target = int.Parse(mInputField.text);
            target--;
            // The minus button stops at 1, matching the listener's lower bound.
            if (target <= 0)
            {
                target = 1;
            }
            mInputField.text = target.ToString();
        };
        EventTriggerListener.GetListener(mGetElement.getGameObject(2)).onPointerClick += (eventData) =>
        {
            Hide();
        };
        EventTriggerListener.GetListener(mGetElement.getGameObject(3)).onPointerClick += (eventData) =>
        {
            // maxNum 0 means the confirm button reads as recharge, so it opens the shop instead of
            // voting.
            if (maxNum == 0)
            {
                ShopMain.OpenShop(null,1);
                Hide();
                return;
            }

            var targetData = data as CustomizeData;
            WWWForm form = new WWWForm();
            // The quantity is sent as the field's text, which the listener has already clamped to
            // 1..maxNum.
            form.AddField("quantity",mInputField.text);
            form.AddField("custom_id",targetData.custom_id);

            // The success message and Hide run only in the response callback; Hide then triggers
            // the main page's refresh through mHindCall.
            NetLinkerManager.Http_Post_Bytes_Sign("dress_custom/cards/vote", form, (LitJson.JsonData jd) =>
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "恭喜你成功投递" + mInputField.text + "张投递卡！", string.Empty);
                Hide();
            });


        };
    }

    public override void Refresh()
    {
         // Example: 1000 gems give 1000 / 300 = 3 cards; 50000 gems give 166, capped to 99.
         maxNum = (int)GameMain.m_RoleData.Gem / 300;
        if (maxNum > 99)
        {
            maxNum = 99;
        }
        // Setting 0 before 1 makes the assignment of 1 a real change, so the listener recomputes
        // the text for the new maxNum even if the field already held 1.
        mInputField.text = "0";
        mInputField.text = "1";
        var targetData = data as CustomizeData;
        UIResourceLoadMgr.LoadAsset_Texture(targetData.clothes_image_name, null, mGetElement.getRawImage(0));
    }

    public override void Hide()
    {
        base.Hide();
        // The callback is cleared after one call so a later Hide cannot fire the opener's refresh
        // again.
        if (mHindCall != null)
            mHindCall(null);
        mHindCall = null;
    }

}
