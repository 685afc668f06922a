/*
 * Popup that shows the rules for one feature. Whoever opens it passes a RuleTypeEm value as data.
 * Refresh picks the matching title and rich-text body. Hide resets the extra image that only the
 * clothes-customization rules show. The close button is wired once in Awake.
 */
using PribeZa.UI;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class UIMoraGameRuleNotice : TTUIPage
{
    GetElement mGetElement;

    public UIMoraGameRuleNotice() : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal)
    {
        uiPath = "UIMoraGameRule";
    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();

        mGetElement.getButton(0).onClick.AddListener(delegate () { Hide(); });
    }


    public override void Refresh()
    {
        // Data arrives boxed and is cast to int before the enum, so the opener must pass a
        // RuleTypeEm or an int. A value with no case leaves the previous title and body on screen.
        switch ((RuleTypeEm)((int)data))
        {
            case RuleTypeEm.MoraGame:
                mGetElement.getText(0).text = "游戏中心规则";
                // The color tags are Unity rich-text markup, so they render only while the body
                // Text has rich text enabled.
                string ruletext = @"1.这里的石头剪刀布是双拳石头剪刀布哦~每一局<color=#fc54a1>先选择两个</color>，然后和妹子进行比对，会有<color=#fc54a1>5秒钟的时候各自收回一个~</color>
2.胜利会计入累计胜场，输掉会扣除生命值，平局当然是重新来过啦~
3.每天初始生命值为5，输掉会扣除生命值，当生命值为0的时候就需要补充生命值。
4.每天只能累计胜利20次，每天2点重置通关进度以及生命值。
5.<color=#fc54a1>持有胜场</color>每天凌晨<color=#fc54a1>2点</color>会<color=#fc54a1>重置为0</color>，所以<color=#fc54a1>尽快兑换</color>掉哦~忘记兑换的玩家系统会帮玩家兑换能兑换的最高奖励~";
                mGetElement.getText(1).text = ruletext;
                break;
            case RuleTypeEm.CultureCenter:
                mGetElement.getText(0).text = "点赞规则";
                string ruletext2 = @"1.每日可以通过金币或者钻石点赞来给女孩积攒人气，同时也会获得点赞对应女孩的衣服碎片一个
2.月底凌晨2点结算女孩人气排名，人气最高的女孩将会被参考从而制作新的服装
3.每日凌晨2点会更新榜单，钻石点赞和金币点赞每天都只能使用一次，记得每天给喜欢的女孩点赞哦~";
                mGetElement.getText(1).text = ruletext2;
                break;
            case RuleTypeEm.StreetMain:
                mGetElement.getText(0).text = "街区规则";
                string ruletext3 = @"1.玩家可以在街区系统遇上不同的事，从而获得和各位小姐姐的亲密值~
2.每半个小时会随机刷新3个事件，VIP8玩家每半个小时会随机刷新5个事件！。
3.因为街区的时间和现实的时间是同步的~所以不同的时候会发生不同的事哦，快尽情体验吧~
4.在服装店里可以给喜欢的妹子换衣服，记得去看看有没有喜欢的衣服哦";
                mGetElement.getText(1).text = ruletext3;
                break;
            case RuleTypeEm.ClothCustomize:
                mGetElement.getText(0).text = "服装定制规则";
                string ruletext4 = @"1.现在女孩们的衣服可以定制啦！玩家们通过投递定制卡的方式来投票，每月结算出贡献最高的100名玩家。
2.获得支持率最高的服装将会作为限定服装发放给贡献最高的100名玩家。
3.（高能！！！）另外，贡献前五的玩家还会获赠夏美大礼包一份！内有夏美限量写真集、夏美高能视频U盘一份以及生写卡一张！";
                mGetElement.getText(1).text = ruletext4;
                // Only this rule type loads a texture into raw image 0. Object 0 is shown when the
                // load callback runs, not at once.
                UIResourceLoadMgr.LoadAsset_Texture("fuzhuangdingzhi_duihuan", new OptionalSingleParams((o) => { mGetElement.getGameObject(0).SetActive(true); }), mGetElement.getRawImage(0));
                break;
            case RuleTypeEm.ClothShop:
                mGetElement.getText(0).text = "服装店规则";
                // Cleared explicitly so that body text from an earlier rule type does not stay.
                mGetElement.getText(1).text = string.Empty;
                break;
            case RuleTypeEm.Periphery:
                mGetElement.getText(0).text = "兑换流程";
                string moraRuleString2 = @"1.每当在周边兑换界面进入商店或者直接进入商店购买一次98.99美元钻石礼包后，会增加一次兑换周边礼包的次数。
2.回到周边兑换界面，在有剩余兑换次数时可以通过填写地址来兑换周边礼包。
3.在“我的订单”里能看到订单的状态，当未发货状态时，可以更换收货地址。
4.兑换的宝宝们请尽快联系客服哦~官方群号：123456789  联系群内客服。
5.或者可以通过设置-反馈信息里给客服发送邮件来取得联系。
6.仅港澳台和中国大陆包邮哦~~
7.填写地址后3-7个工作日内发货";
                mGetElement.getText(1).text = moraRuleString2;
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Undoes the customization image state so reopening the popup for another rule type does
        // not show it, because Refresh never hides it itself.
        mGetElement.getRectTransform(0).localScale = Vector3.zero;
        mGetElement.getGameObject(0).SetActive(false);
    }
}
