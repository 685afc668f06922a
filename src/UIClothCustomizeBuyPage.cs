/*
 * A dialog for buying custom cards at 300 gems each. Refresh sets maxNum to the number of cards
 * the gems can pay for, capped at 99. The field's change handler keeps the quantity within
 * 1..maxNum and rewrites the cost prompt, or forces "0" with a top-up message when nothing is
 * affordable. The plus and minus buttons only change the text and leave clamping to that handler.
 * Confirm either opens shop tab 1 or posts the quantity, then shows a success message and hides.
 */
using UnityEngine;
using PribeZa.UI;
using UnityEngine.UI;
using LitJson;

public class UIClothCustomizeBuyPage : TTUIPage {
	
	private GetElement mGetElement;
	private InputField mInputField;
	private int maxNum; //最大购买数量
	
	public UIClothCustomizeBuyPage( ):base(UIType.Normal, UIMode.DoNothing, UICollider.None){
		uiPath="UIClothCustomizeBuyPage";
	}
	
	
	public override void Awake (GameObject go)
	{
		mGetElement = gameObject.GetComponent<GetElement> ();
		mInputField = mGetElement.getGameObject (4).GetComponent<InputField> ();
		//输入框改变事件
		mInputField.onValueChanged.AddListener ((string value) => {
			if(maxNum<=0){
				mGetElement.getText(0).text="定制卡需300钻，钻石不足，请充值钻石！";
				mGetElement.getText(0).color = new Color(0.96f,0.18f,0.18f,1);
				mInputField.text = "0";
				mGetElement.getText(1).text = "去充值";
				return;
			}
			int value0;
			// Text that cannot be parsed, or a value of 0, becomes 1. With maxNum 3, typing 5
			// becomes 3, and the prompt shows a cost of 900.
			int.TryParse(value, out value0);
			if(value0==0){
				value0 = 1;
			}
			if(value0>maxNum){
				value0 = maxNum;
			}
			mGetElement.getText(0).text="购买"+value0+"张定制卡，将花费"+value0*300+"钻";
			mGetElement.getText(0).color = new Color(0.42f,0.43f,0.43f,1);
			mInputField.text = value0+"";
			mGetElement.getText(1).text = "确认购买";
		});
		//加号
		EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick +=(GameObject eventData) => {
			// This caps at 99, but the change handler then cuts it to maxNum. With maxNum 3,
			// pressing plus at "3" gives "4", which the handler turns back to "3".
			int value = int.Parse(mInputField.text);
			value++;
			if(value>99){
				value = 99;
			}
			mInputField.text = value+"";
		};
		
		//减好
		EventTriggerListener.GetListener(mGetElement.getGameObject(1)).onPointerClick +=(GameObject eventData) => {
			int value = int.Parse(mInputField.text);
			value--;
			if(value<=0){
				value = 1;
			}
			mInputField.text = value+"";
		};


        EventTriggerListener.GetListener(mGetElement.getGameObject(2)).onPointerClick += (eventData) => {
            Hide();
        };
        


		EventTriggerListener.GetListener(mGetElement.getGameObject(3)).onPointerClick +=(GameObject eventData) => {
			// Shown when nothing is affordable; it sends the player to the shop instead of the
			// server.
			if(maxNum==0){
				ShopMain.OpenShop(null,1);
				Hide();
				return;
			}
			WWWForm parames = new WWWForm ();
			// The quantity sent is the field text, which the change handler has already clamped.
			parames.AddField("quantity", mInputField.text);
			//发往服务器
            NetLinkerManager.Http_Post_Bytes_Sign("dress_custom/cards/buy", parames, (jd) =>
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "成功购买" + mInputField.text + "张投递卡，赶快去投递喜欢的服装吧！", string.Empty, (SystemMsgHandler)null, (SystemMsgHandler)null, false);
                Hide();
            }, null, 5);
		};
	}
	
	public override void Refresh ()
	{
		// The cast applies to Gem before the division. For example, 650 gems gives 2 cards.
		maxNum = (int)GameMain.m_RoleData.Gem/300;
		if(maxNum>99){
			maxNum = 99;
		}
		// InputField raises onValueChanged only when the text actually changes. Writing "0" first
		// makes sure the following "1" reruns the handler with the new maxNum.
		mInputField.text = "0";
		mInputField.text = 1+"";
		
	}
	
}
