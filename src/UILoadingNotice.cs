/*
 * Loading popup that shows its spinner and mask only when a named ClockTools timer fires after
 * Refresh. Hide cancels that pending timer and flips the objects back.
 */
using System.Collections.Generic;
using PribeZa.UI;
using UnityEngine;

public class UILoadingNotice : TTUIPage
{
	private GetElement mGetElement;
	private GameObject mMaskObj;
	private GameObject mMask2Obj;
	private GameObject mLoadingObj;

	//初始化窗口
	public UILoadingNotice () : base(UIType.PopUp, UIMode.DoNothing, UICollider.None){
		uiPath = "UILoading";
	} 
	public override void Awake(GameObject go){
		mGetElement = gameObject.GetComponent<GetElement> ();
		mLoadingObj = mGetElement.getGameObject (0);
		mMaskObj = mGetElement.getGameObject (1);
		mMask2Obj = mGetElement.getGameObject (2);
	}

	public override void Refresh ()
	{
		// Removing the named clock first keeps repeated Refresh calls from stacking timers.
		ClockTools.Remove ("UILoadingNoticeClock");
		ClockTools.Add ("UILoadingNoticeClock",(t)=>{OpenOrClose(true);},0.5f,-1f,0,1);
	}
	public override void Hide ()
	{
		ClockTools.Remove ("UILoadingNoticeClock");
		base.Hide();
		OpenOrClose (false);
	}

	//显示Loading界面
	private void OpenOrClose(bool isTrue){
		// The clock can fire after the page object is gone, so the callback checks gameObject
		// first.
		if (gameObject == null) {
			return;
		}
		if (mLoadingObj.activeSelf != isTrue) {
			mLoadingObj.SetActive (isTrue);
		}
		if (mMaskObj.activeSelf != isTrue) {
			mMaskObj.SetActive (isTrue);
		}
		// mMask2Obj is always set to the opposite of the loading art.
		if (mMask2Obj.activeSelf != !isTrue) {
			mMask2Obj.SetActive (!isTrue);
		}
	}

}
