/*
 * Popup that converts wins into points. Awake fetches point/rules once and builds one entry per
 * rule: the template item serves as the first entry, and clones parented to mContent serve as the
 * rest. Each entry posts its points and wins to point/converts. Refresh reads the win count from
 * data. RefreshUI then enables only the affordable rules and shows the count against a threshold
 * of 10.
 */
using UnityEngine;
using UnityEngine.UI;
using PribeZa.UI;
using UnityEngine.Events;
using LitJson;

public class UIMoraGameRedeemPage : TTUIPage
{
	private GetElement mGetElement;
	private RectTransform mContent;
	private JsonData mServData;

	private int winNum;

	//初始化窗口
	public UIMoraGameRedeemPage () : base(UIType.PopUp, UIMode.DoNothing, UICollider.Normal){
		uiPath = "UIMoraGameRedeem";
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
		//获取积分兑换规则

		NetLinkerManager.Http_Get_Bytes_Sign ("point/rules",(jd)=>{
			if (gameObject == null) {
				return;
			}
			mServData = jd["data"];
			GameObject _baseItem = mGetElement.getGameObject(0);

			if(mServData.IsArray){
				//找到对应节点设置信息

				for (int i = 0; i < mServData.Count; i++) {

					JsonData mJsonData = mServData[i];

					GameObject _item = null;
					// RefreshUI reads child i of mContent for rule i, so the template must be that
					// content's first child.
					if(i==0){
						_item = _baseItem;
					}else{
						_item = GameObject.Instantiate(_baseItem);
						_item.transform.SetParent(mContent,false);
					}
					
					string mpoints = mJsonData["points"].ToString();
					string mwins = mJsonData["wins"].ToString();
					GetElement _getElement = _item.GetComponent<GetElement>();
					_getElement.getButton(0).onClick.AddListener(()=>{
						//点击兑换

						WWWForm _param = new WWWForm();
						_param.AddField("points",mpoints);
						_param.AddField("wins",mwins);

						NetLinkerManager.Http_Post_Bytes_Sign("point/converts",_param,(jd2)=>{
							// On success winNum is reduced locally instead of being fetched again.
							// For example, 12 wins and a 5-win rule leave 7.
							winNum-=int.Parse(mJsonData["wins"].ToString());
							RefreshUI();
						},delegate(string obj) {
						},5);
					});
					
					_getElement.getText(0).text = string.Format("兑换 {0} 胜\n{1}积分",mwins,mpoints);
				}

				Refresh();
			}
		},delegate(string obj) {

		},5);
				
	}
	//数据填充
	public override void Refresh ()
	{
		if(mServData == null){
			return ;
		}
		// data must format as an integer, such as the win string UIMoraGameMainPage passes.
		// Otherwise int.Parse throws.
		winNum = int.Parse(data.ToString());
		RefreshUI ();
	}

	//设置每个兑换按钮状态
	private void RefreshUI(){
		//检测每个按钮和值比较
		if(mServData.IsArray){

			for (int i = 0; i < mServData.Count; i++) {
				int mwins = int.Parse(mServData[i]["wins"].ToString());

				GameObject _obj = mContent.GetChild(i).gameObject ;

				GetElement _getElement = _obj.GetComponent<GetElement>();
				//设置能否交换

				if(winNum>=mwins){
					_getElement.getImage(0).material = null;
					_getElement.getButton(0).interactable = true;
					_getElement.getText(0).GetComponent<Outline>().enabled = true;
				}else{
					_getElement.getImage(0).material = Resources.Load("DefaultGray") as Material;
					_getElement.getButton(0).interactable = false;
					_getElement.getText(0).GetComponent<Outline>().enabled = false;
				}
			}
		}

		//刷新体力和胜场

		if(winNum>=10){
			mGetElement.getText(0).text = "1";
			mGetElement.getText(1).text = (winNum-10).ToString();
		}else{
			mGetElement.getText(0).text = "0";
			mGetElement.getText(1).text = winNum.ToString();
		}
	}
}
