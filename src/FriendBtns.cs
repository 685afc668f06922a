using UnityEngine;
using UnityEngine.UI;

public class FriendBtns : MonoBehaviour //留言好评按钮
{
	public GameObject GoodBtnObj; //好评按钮
	public GameObject GoodBtnGreyObj; //灰色好评按钮
	public GameObject WordBtnObj; //留言按钮
	public GameObject WordBtnGreyObj; //灰色留言按钮
	public Text _timeText;//时间文字
	private bool b_WbtnGrey; //留言按钮状态
	private bool b_GbtnGrey; //好评按钮状态
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Greys out the reply button and records that state so WBtnG reports it.
	/// </summary>
	public void NotShowWB(){
		b_WbtnGrey = true;
		WordBtnGreyObj.SetActive(true);
		WordBtnObj.SetActive(false);
	}
	
	/// <summary>
	/// Greys out the like button; CheckOver reads GBtnG to avoid applying a like twice.
	/// </summary>
	public void NotShowGB(){
		b_GbtnGrey = true;
		GoodBtnGreyObj.SetActive(true);
		GoodBtnObj.SetActive(false);	
	}
	
	public void SetTime(uint timeStamp){//时间
		System.DateTime Nowtime = ComputeTime.GetNoralTime(timeStamp.ToString());
		// Minutes are not zero-padded, so 9:05 shows as "9:5".
		_timeText.text = Nowtime.Month + "月" + Nowtime.Day + "日" + Nowtime.Hour + ":" +Nowtime.Minute;
	}

	//留言按钮是否为灰色
	public bool WBtnG { get { return b_WbtnGrey; } }
	//好评按钮是否为灰色
	public bool GBtnG { get { return b_GbtnGrey; } }
}
