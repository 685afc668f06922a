/*
 * A confirm dialog. The caller passes a UISystemNoticeVo as the page data, and Refresh copies its
 * title, description and button label into texts 0 to 2. The button runs the stored callback at
 * most once and then hides; tapping the other element hides without running it.
 */
using UnityEngine;
using UnityEngine.UI;
using PribeZa.UI;

public class UISystemNoticeVo
{
	public string des;
	public string title;
	public string btnText;
	public DELE_VOID mCallFun;
}

public class UISystemNotice:TTUIPage
{
	GetElement mGetElement;
	UISystemNoticeVo mUISystemNoticeVo;
	
	public UISystemNotice():base(UIType.Normal, UIMode.DoNothing, UICollider.None)
	{
		uiPath = "UISystemNotice";
	}
	
	public override void Awake(GameObject go)
	{
		mGetElement = gameObject.GetComponent<GetElement>();
		mGetElement.getButton(0).onClick.AddListener(delegate()
        {
			if(mUISystemNoticeVo.mCallFun != null)
			{
				mUISystemNoticeVo.mCallFun();
			}
			// Clearing it on the caller's data object means the same object cannot fire the action
			// a second time if it is shown again.
			mUISystemNoticeVo.mCallFun = null;
			Hide();
		});
		
		
		EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate(GameObject o)
		{
			Hide();
		};
	}
	
	public override void Refresh()
	{
		// The cast gives null if the page was shown with other data, and the text assignments then
		// fail.
		mUISystemNoticeVo = data as UISystemNoticeVo;
		mGetElement.getText(0).text = mUISystemNoticeVo.title;
		mGetElement.getText(1).text = mUISystemNoticeVo.des;
		mGetElement.getText(2).text = mUISystemNoticeVo.btnText;
	}
	
	public override void Hide()
	{
		base.Hide();
		// Dropping the reference means a later Refresh reads only the data passed with the next
		// show.
		mUISystemNoticeVo = null;
	}
}
