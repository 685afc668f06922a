/*
 * Shows the five-blessing activity page. Awake wires three navigation buttons once, and each
 * button hides the page after opening its target. Refresh expects data to be JSON with "stime" and
 * "etime", shows them as an MM/dd range, and lists the bag count for each of props 1400–1404.
 * Button 0 is enabled and shown in colour only when isWuFu finds at least one of each of those
 * five props; otherwise it is greyed and disabled.
 */
using UnityEngine;
using PribeZa.UI;
using LitJson;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class UIActivityFiveHappPage : TTUIPage {
	
	private GetElement mGetElement;
	
	public UIActivityFiveHappPage( ):base(UIType.Normal, UIMode.DoNothing, UICollider.None){
		uiPath="UIActivityFiveHapp";
	}
	
	public override void Awake (GameObject go)
	{
		mGetElement = gameObject.GetComponent<GetElement> ();
		
		mGetElement.getButton (0).onClick.AddListener (() => {
			MainBtnsCtr.Instance.MemoryBtnScript.OpenUI ();
			Hide();
		});
		mGetElement.getButton (1).onClick.AddListener (() => {
			ShopMain.OpenShop(null,0);
			Hide();
		});
		mGetElement.getButton (2).onClick.AddListener (() => {
			GameMain.OpenMain();
			Hide();
		});
	}
	
	public override void Refresh ()
	{
		JsonData ob = data as JsonData;
		string stime = ob["stime"].ToString();
		string etime = ob["etime"].ToString ();
		DateTime sdatetime;
		DateTime edatetime;
		// A failed parse leaves DateTime.MinValue, which shows as "01/01".
		DateTime.TryParse (stime,out sdatetime);
		DateTime.TryParse (etime,out edatetime);
		mGetElement.getText (5).text = "活动时间："+sdatetime.ToString("MM/dd")+"-"+edatetime.ToString("MM/dd");
		// PadLeft pads to two digits: a count of 3 shows as "03", while 12 is left as is.
		mGetElement.getText (0).text = "平安福 "+BagMain.GetPropDataById(1401).ToString().PadLeft(2,'0');
		mGetElement.getText (1).text = "长寿福 "+BagMain.GetPropDataById(1403).ToString().PadLeft(2,'0');
		mGetElement.getText (2).text = "敬业福 "+BagMain.GetPropDataById(1402).ToString().PadLeft(2,'0');
		mGetElement.getText (3).text = "友善福 "+BagMain.GetPropDataById(1400).ToString().PadLeft(2,'0');
		mGetElement.getText (4).text = "富贵福 "+BagMain.GetPropDataById(1404).ToString().PadLeft(2,'0');
		if (UIActivityFiveHappPage.isWuFu()) {
			// A null material restores the default look. The early return keeps the grey material
			// from being applied afterwards.
			mGetElement.getButton(0).GetComponent<Image>().material = null;
			mGetElement.getButton(0).interactable = true;
			return;
		}
		mGetElement.getButton(0).GetComponent<Image>().material = Resources.Load("DefaultGray") as Material;
		mGetElement.getButton(0).interactable = false;
	}
	
	//判断是否有五福
	public static bool isWuFu(){
		if (BagMain.GetPropDataById (1401) <= 0) {
			return false;
		}
		if (BagMain.GetPropDataById (1403) <= 0) {
			return false;
		}
		if (BagMain.GetPropDataById (1402) <= 0) {
			return false;
		}
		if (BagMain.GetPropDataById (1400) <= 0) {
			return false;
		}
		if (BagMain.GetPropDataById (1404) <= 0) {
			return false;
		}

		return true;
	}
}
