/*
 * Shows whether the player holds a subscription, lets them start a trial or subscription, and lets
 * them claim a voucher. The static SubscribeVo, filled by GetServData from the server, is state
 * shared by IsSubscribe and the page. Awake wires the buttons once; Refresh asks the server for
 * the voucher state, then redraws both panels. When EventID.SubscribeFinish is raised, the page
 * reloads the data and redraws. Buying goes through a UISystemNotice dialog, and the purchase call
 * runs only from that dialog's confirm button.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using PribeZa.UI;

/// <summary>
/// Filled from JSON by field name; as the page reads them, days above 0 means subscribed, voucher 1
/// means a claim is open, and had_try above 0 means the trial is used.
/// </summary>
public class SubscribeVo
{
	public int days;
	public int voucher;
	public int had_try;
}

public class UISubscriptionPage : TTUIPage
{
	GetElement mGetElement;
	GetElement mClothGem;
	GetElement mVoucherGem;
	public static SubscribeVo mSubscribeVo;

	public UISubscriptionPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
	{
		uiPath = "UISubscriptionPage";
	}
	//是否订阅会员
	public static bool IsSubscribe()
	{
		// Stays false until GetServData has stored data, and is false when days is 0 or below.
		if (mSubscribeVo == null)
		{
			return false;
		}
		else
		{
			if (mSubscribeVo.days > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Appends user/subscribe to the configured server base, then stores the response's data node
	/// as mSubscribeVo and runs the optional callback. The value is replaced only when the response
	/// arrives, so reads made before then see the earlier value or null.
	/// </summary>
	public static void GetServData(DELE_VOID mCallFun = null)
	{
		string mURL = CurrentBundleVersion.webGameServerIP2;
		mURL += "user/subscribe";
		NetLinkerManager.Http_Get_JsonData(mURL, true, delegate(LitJson.JsonData jd) {
			LitJson.JsonData _data = jd["data"];
			// Writing the node back to text and parsing it maps the JSON keys onto the SubscribeVo
			// fields by name.
			mSubscribeVo = JsonMapper.ToObject<SubscribeVo>(JsonMapper.ToJson (_data));

			if(mCallFun!=null)
			{
				mCallFun();
			}
		},null,5
		);
	}
	
	public override void Awake(GameObject go)
	{
		mGetElement = gameObject.GetComponent<GetElement>();
		mClothGem = mGetElement.getGetElement(0);
		// The voucher panel is a nested element group, so its texts and buttons are indexed
		// separately from the page's own.
		mVoucherGem = mGetElement.getGetElement(1);
		
		EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate(GameObject o)
		{
			Hide();
		};
		UIResourceLoadMgr.LoadAsset_Texture("huode_biaoti", null, mGetElement.getRawImage(0));
		mGetElement.getButton(0).onClick.AddListener(delegate()
		{
			UISystemNoticeVo mUISystemNoticeVo = new UISystemNoticeVo();

			// had_try 0 picks the trial wording; any other value picks the plain subscription
			// wording.
			if(mSubscribeVo.had_try == 0)
			{
				mUISystemNoticeVo.title = "试用与订阅";
				mUISystemNoticeVo.des = "试用3天后，以10.99美元/月的价格订阅(自动扣费)，可在APP订阅一栏取消订阅，确定要试用吗？";
			}
			else
			{
				mUISystemNoticeVo.title = "订阅";
				mUISystemNoticeVo.des = "以10.99美元/月的价格订阅(自动扣费)，可在APP订阅一栏取消订阅，确定要订阅吗？";
			}

			mUISystemNoticeVo.btnText = "确定并付款";
			// Stored on the notice data, so the purchase runs only if the player presses the
			// dialog's confirm button.
			mUISystemNoticeVo.mCallFun = delegate()
			{
				Commons.Play("com.caldalio.belle.subscribe.1002", "甜点订阅", "68");
			};
			TTUIPage.ShowPage<UISystemNotice>(mUISystemNoticeVo);
		});
		
		mVoucherGem.getButton(0).onClick.AddListener(delegate()
		{
			NetLinkerManager.Http_Get_Bytes_Sign(
				"subscribe/voucher",
				delegate(LitJson.JsonData jd)
			    {
					// On success the panel is greyed and disabled on the spot, and the cached
					// voucher is set to 0, so the local state matches without another request.
					mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
					mVoucherGem.getText(1).text = "已领取";
					mVoucherGem.getButton(0).interactable = false;
					mSubscribeVo.voucher = 0;
				},null,5);
		});
	}
	
	public override void Refresh()
	{
		// Listens for a finished subscription only while the page is shown; Hide and
		// OnSubscribeFinish remove the listener.
		Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.SubscribeFinish, OnSubscribeFinish);//订阅成功回调
		
		NetLinkerManager.Http_Get_Bytes_Sign(
			"subscribe/voucher/state",
			delegate(LitJson.JsonData jdState)
		    {
				// Only voucher is refreshed here; days and had_try still come from the last
				// GetServData. int.Parse throws if the data value is not a number.
				mSubscribeVo.voucher = int.Parse(jdState["data"].ToString());
				int mDays = mSubscribeVo.days;
				int mVoucher = mSubscribeVo.voucher;
				int mHad_try = mSubscribeVo.had_try;
				// A subscriber gets a greyed, disabled main button; otherwise the button is
				// enabled and reads trial when had_try is 0 or below, and subscribe when it is
				// above 0.
				if (mDays > 0)
				{
					mGetElement.getText(1).text = "订阅：10.99美元/月";
					mGetElement.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
					mGetElement.getButton(0).interactable = false;
					mGetElement.getText(0).text = "已订阅";
				}
				else
				{
					if (mHad_try > 0)
					{
						mGetElement.getText(0).text = "订阅";
					}
					else
					{
						mGetElement.getText(0).text = "试用";
					}
					mGetElement.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(false);
					mGetElement.getButton(0).interactable = true;
					mGetElement.getText(1).text = "订阅：10.99美元/月";
				}
				
				// With days at 3, the text shows the coloured 3 between the remaining-days wording
				// and the voucher name.
				mVoucherGem.getText(0).text = "剩余<color=#3CAEDBFF>" + mDays + "</color>天\n甜点交换券";
				// The claim is enabled only when subscribed and voucher is exactly 1; any other
				// voucher value shows it as claimed, and no subscription shows it as not
				// subscribed.
				if (mDays > 0)
				{
					if (mVoucher == 1)
					{
						mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(false);
						mVoucherGem.getText(1).text = "领取";
						mVoucherGem.getButton(0).interactable = true;
						mVoucherGem.getText(1).transform.GetComponent<Outline>().enabled = true;
					}
					else
					{
						mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
						mVoucherGem.getText(1).text = "已领取";
						mVoucherGem.getButton(0).interactable = false;
						mVoucherGem.getText(1).transform.GetComponent<Outline>().enabled = false;
					}
				}
				else
				{
					mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
					mVoucherGem.getText(1).text = "未订阅";
					mVoucherGem.getButton(0).interactable = false;
					mVoucherGem.getText(1).transform.GetComponent<Outline>().enabled = false;
				}
			},null,5);
	}
	
	void OnSubscribeFinish(params object[] obj)
	{
		// Skips the work when the page object no longer exists.
		if (this.gameObject == null)
		{
			return;
		}
		Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.SubscribeFinish, OnSubscribeFinish);
		// Passing Refresh as the callback redraws only after the new data has arrived, and Refresh
		// adds the listener back.
		GetServData(Refresh);
	}
	
	public override void Hide()
	{
		base.Hide();
		// Removing the listener here stops a hidden page from redrawing on a later subscription
		// event.
		Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.SubscribeFinish, OnSubscribeFinish);
	}
}
