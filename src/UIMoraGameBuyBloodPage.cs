/*
 * Popup that trades gems for life values. Each child GetElement is one offer: text 0 holds the
 * label and text 1 the gem price. Clicking an offer posts both values to life_values/converts and
 * then re-runs Refresh. Refresh compares the player's Gem count with each price to enable the
 * offer or gray it out. The close button fires mHindCall once and clears it before hiding.
 */
using UnityEngine;
using UnityEngine.UI;
using PribeZa.UI;
using UnityEngine.Events;
using LitJson;

public class UIMoraGameBuyBloodPage : TTUIPage
{
	private GetElement mGetElement;
	private RectTransform mContent;
	private JsonData mServData;

	private int winNum;

	//初始化窗口
	public UIMoraGameBuyBloodPage () : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal){
		uiPath = "UIMoraGameBuyBlood";
	} 
	public override void Awake(GameObject go){
		mGetElement = gameObject.GetComponent<GetElement> ();
		mContent = mGetElement.getRectTransform (0);
		mGetElement.getButton (0).onClick.AddListener (delegate() {
			if(mHindCall != null){
				mHindCall(null);
			}
			mHindCall = null;
			Hide();
		});
		//----------------------------------------
		for (int j = 0; j < mGetElement.getGetElementLength(); j++) {
			GetElement _getItem = mGetElement.getGetElement(j);

			_getItem.getButton(0).onClick.AddListener (()=>{
				string gemStr = _getItem.getText(0).text;
				// Only the last character of the label is sent as the life amount, so each label
				// must end in that single digit. For example, a label ending in 5 sends 5.
				string bloodstr = gemStr.Substring(gemStr.Length-1);

				string gem = _getItem.getText(1).text;

				WWWForm _param = new WWWForm();
				_param.AddField("life_values",bloodstr);
				_param.AddField("diamonds",gem);
				// Failures are ignored. On success, Refresh reads GameMain.m_RoleData.Gem as it
				// stands at that moment.
				NetLinkerManager.Http_Post_Bytes_Sign("life_values/converts",_param,(jsonData)=>{
					Refresh();
				},delegate(string obj) {
				},5);

			});



		}
		
	}
	//数据填充
	public override void Refresh ()
	{
		uint gem = GameMain.m_RoleData.Gem;
		for (int j = 0; j < mGetElement.getGetElementLength(); j++) {
			GetElement _getItem = mGetElement.getGetElement(j);
			// Every price text must parse as an unsigned integer, or Refresh throws.
			uint _gem = uint.Parse(_getItem.getText(1).text);
			if( gem>= _gem){
				_getItem.getImage(0).material = null;
				_getItem.getButton(0).interactable = true;
				_getItem.getText(1).GetComponent<Outline>().enabled = true;
			}else{
				_getItem.getImage(0).material = Resources.Load("DefaultGray") as Material;
				_getItem.getButton(0).interactable = false;
				_getItem.getText(1).GetComponent<Outline>().enabled = false;
			}
		}
	}

	public override void Hide ()
	{
		base.Hide ();
	}


}
