/*
 * Runs the VIP panel. Each time the panel is enabled it loads vip.json, fills whichever content
 * page is on screen and plays the JumpOut animation. It also fills the progress bar and texts from
 * the vip table's money thresholds and the role's money. StartToMove pages the contents sideways
 * by offset with a timed InvokeRepeating lerp, and bIsContMoving stays true until that finishes.
 * Instance is set in Start, and ReadVipJson only uses it after its download yield.
 */
using UnityEngine;
using System.Collections;
using Mono.Data.Sqlite;
using System.Data;
using LitJson;
using UnityEngine.UI;

public class VipPanel : MonoBehaviour
{
	public Animation _animtaion;
	public Text _levelText;           // 目前级别
	public Text _showLevelText;       // 显示写目前级别
	public Text _nextLevTxt;          // 充值多少可以到下一级
	public Text _expText;
	public Image _expBar;
	public VipContent[] arr_VipContents;
	public VipReturn VipReturnScript;
    public GameObject ShopBtnObj;

	[HideInInspector]
	public JsonData VipJson;
	[HideInInspector]
	public bool bIsWaitGift;
	[HideInInspector]
	public byte byLevel;
	[HideInInspector]
	public int offset;

	public bool bIsContMoving = false;

	private float ConMoveTimer = 0;
	private int[] arr_oriPosX;
	private static VipPanel _instance;
	public static VipPanel Instance
	{
		get { return _instance; }
	}
	void Start ()
	{
		_instance = this;
        CheckShopShow();
	}

	void OnEnable()
	{
		// Reallocated on each enable to match the content count. StartToMove fills it before any
		// movement reads it.
		arr_oriPosX = new int[arr_VipContents.Length];
		StartCoroutine(ReadVipJson());
		SetVipLevel ();
		ComputePrice ();
	}

	/// <summary>
	/// 执行界面效果  弹入
	/// </summary>
	public void JumpOut()
	{
		_animtaion.Play("JumpOut");
	}

	/// <summary>
	/// 执行界面效果  弹出
	/// </summary>
	public void JumpIn()
	{
		_animtaion.Play("JumpIn");
	}

	/// <summary>
	/// 读取VIP.JSON 并进行内容显示
	/// </summary>
	/// <returns></returns>
	public IEnumerator ReadVipJson()
	{
        // Each enable starts the visible content page at level 0.
        byLevel = 0;
		string path = string.Format ("{0}Vip/vip.json", ManagerScript.Instance.AssetsPath);
		WWW Vip = null;
		Vip = new WWW (path);
		yield return Vip;
		VipJson = JsonMapper.ToObject(Vip.text);
		// The page at x 0 is the one shown; paging leaves the other one off screen.
		int shownIdx = arr_VipContents[0].transform.localPosition.x != 0 ? 1 : 0;
		// Waits until the page has its values before the panel animates in.
		yield return StartCoroutine(arr_VipContents[shownIdx].SetValue(byLevel));
		Instance.JumpOut();
	}

	/// <summary>
	/// 开始界面滚动效果
	/// </summary>
	public void StartToMove()
	{
		Instance.bIsContMoving = true;
		// Resetting the timer makes each page start from the positions recorded just below. The
		// caller is expected to set offset first.
		ConMoveTimer = 0;
		for (int idx = 0; idx < arr_VipContents.Length; idx += 1)
		{
			arr_oriPosX[idx] = (int)arr_VipContents[idx].transform.localPosition.x;
		}
		
		// Each call adds 0.02 to the timer, so a move takes about 50 calls, roughly one second.
		InvokeRepeating("ContentsMoving", 0, 0.02f);
	}
	
	private void ContentsMoving()
	{
		ConMoveTimer += 0.02f;
		for (int idx = 0; idx < arr_VipContents.Length; idx += 1)
		{
			// Lerp clamps t to 1, so a page stops at its start plus offset. For example, start 0
			// and offset -800 give x -400 at a timer of 0.5.
			arr_VipContents[idx].transform.localPosition = new Vector3(Mathf.Lerp(arr_oriPosX[idx], arr_oriPosX[idx] + offset, ConMoveTimer), 0, 0);
		}
		if (ConMoveTimer > 1.0f)
		{
			for (int idx = 0; idx < arr_VipContents.Length; idx += 1)
			{
				// Snaps the first page ending within 2 units of centre to exactly 0, so the x != 0
				// test in ReadVipJson picks the right page.
				if (Mathf.Abs(arr_VipContents[idx].transform.localPosition.x) < 2.0f)
				{
					arr_VipContents[idx].transform.localPosition = new Vector3(0, 0, 0);
					break;
				}
				
			}
			CancelInvoke("ContentsMoving");
			bIsContMoving = false;
		}
	}

	/// <summary>
	/// 设定 VIP的相关TEXT 显示
	/// </summary>
	public void SetVipLevel()
	{
		int money = 0;
		string sql1 = string.Format ("select money from vip order by level");
		SqliteDataReader sqReadvip = SqLiteConnector.Instance.ExecuteQuery (sql1);
		// Thresholds come in ascending level order, and the loop stops at the first one above the
		// role's money. That leaves money holding the next threshold, or the last one if every
		// threshold is reached.
		while (sqReadvip.Read ()) 
		{
			money = sqReadvip.GetInt32 (sqReadvip.GetOrdinal ("money"));
			if (GameMain.m_RoleData.BinaryData.Money >= money) 
			{
			}
			else
			{
				break;
			}
		}
		// With a threshold of 1000 and role money of 250, the bar fills to 0.25 and the text reads
		// "250 / 1000".
		_expBar.fillAmount = (float)1 / money * (float)GameMain.m_RoleData.BinaryData.Money;
		_expText.text = GameMain.m_RoleData.BinaryData.Money + " / " + money;

		// A level outside 0 to 8 leaves the level text as it was.
		switch (Commons.by_S_VIPLv) 
		{
		case 0:
			_levelText.text = "当前等级零级";
			break;
		case 1:
			_levelText.text = "当前等级一级";
			break;
		case 2:
			_levelText.text = "当前等级二级";
			break;
		case 3:
			_levelText.text = "当前等级三级";
			break;
		case 4:
			_levelText.text = "当前等级四级";
			break;
		case 5:
			_levelText.text = "当前等级五级";
			break;
		case 6:
			_levelText.text = "当前等级六级";
			break;
		case 7:
			_levelText.text = "当前等级七级";
			break;
		case 8:
			_levelText.text = "当前等级八级";
			break;
		}
	}

	/// <summary>
	/// 目前VIP级别小于发放VIP礼包的级别 置灰礼包领取按钮
	/// </summary>
	/// <param name="vipLevel"></param>
	public void SetGiftBtnGrey(byte vipLevel)
	{
		// Forwards to every content page, so the hidden page matches the shown one when it slides
		// in.
		for (int idx = 0; idx < arr_VipContents.Length; idx += 1)
		{
			arr_VipContents[idx].SetGiftBtnGrey(vipLevel);
		}
	}

	/// <summary>
	/// 跳转商店时要进行的处理
	/// </summary>
	public void GoToShop()
	{
		MainBtnsCtr.Instance.bIsGuildChange = true;
		MainBtnsCtr.Instance.ShopButton.ChangeShopPanel();
		VipReturnScript.Click();
	}
	/// <summary>
	///  下一个级别充值要多些钱
	/// </summary>
	public void ComputePrice()
	{
		// The last index of ListLvM is the top level, so at or above it there is no next level to
		// price.
		if(Commons.by_S_VIPLv >= Commons.ListLvM.Count -1)
		{
			_nextLevTxt.enabled = false;
		}
		else
		{
			float dollar = 0;
			// The missing amount is scaled by 0.1509 and rounded to two decimals through a format
			// and parse. For example, a next threshold of 1200 and money of 200 give 1000 × 0.1509
			// = 150.9.
			dollar = (float)(Commons.ListLvM[Commons.by_S_VIPLv+ 1] -GameMain.m_RoleData.BinaryData.Money) * 0.1509f;
			dollar =  float.Parse(dollar.ToString("#0.00"));
			_nextLevTxt.text = "只需要再充值<color=#0995fd>" + dollar +"</color>美元就可以升到下一级";
		}
	}
	public void CheckShopShow()
	{
		// Runs only from Start, so the button's visibility is not rechecked on later enables.
		if(GameMain.m_GirlInfo[(int)Commons.Instance.byGirlOrder].Day >= 6)
		{
            ShopBtnObj.SetActive(true);
		}
		else
		{
            ShopBtnObj.SetActive(false);
		}
	}
}
