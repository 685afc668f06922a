/*
 * Singleton controller for the topic screen that other scripts reach through Instance to get its
 * child scripts and shared objects. Start stores the instance, picks the first topic index to
 * check from the girl order, and requests the top banner texture. Open and Close play the screen
 * animations. OpenOver may advance the guide and refresh the reply button. WaitInActive hides the
 * screen. ComBtn walks the girl's topic list from a remembered mark and shows either the coloured
 * or the grey button-and-bar set.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoFriend;

public class FriendCircle : MonoBehaviour, InterFReturn
{
	public RawImage TopImg; //顶部背景
	public FriendPlayer FriendPlayerScript; //FriendPlayer脚本
	public FriendMessages FriendMessagesScript; //FriendMessages脚本
	public PYMesFrame PYMesFrameScript; //PYMesFrame脚本
	public PYSendMes PYesndMes; //PYSendMes脚本
	public Transform TopAnchorPointTrans; //顶部锚点Transform
	public Transform DownAnchorPointTrans; //底部锚点Transform
	public byte BySelectOrderId; //选择留言ID
	public Animation _animation;//动画
	public GameObject GreyBtn; //灰色按钮
	public GameObject NormalBtn; //彩色按钮
	public GameObject BarGrey; //灰色竖条
	public GameObject NormalBar; //彩色竖条
	public GameObject BarBackGrey; //灰色竖条背景
	public GameObject NormalBarBack; //彩色竖条背景
	public GameObject increaseParticl; //粒子1（好感增加）
	public GameObject reduceParticl;//粒子2（好感减少）
	[HideInInspector]
	public GameObject ICParitcl; //粒子生成1
	[HideInInspector]
	public GameObject RCParticl; //粒子生成2
	public ScoreShow increaseScore; //加好感分脚本
	public ScoreShow reduceScore;  //减好感分脚本
	public bool bHasClickSend; //已点击发送
	public GameObject FriendMessObj; //留言预设体

	public NormalBtn _normalBtn; //归位
	/// <summary>
	/// Topic index where ComBtn resumes scanning. It only grows, so topics already passed are never
	/// checked again.
	/// </summary>
	private byte by_nowMark; //当前标记位置
	/// <summary>
	/// Stays null until Start runs, so Instance cannot be used before then.
	/// </summary>
	private static FriendCircle _instance; //实例

	// Use this for initialization
	void Start () {
		_instance = this;
		if(Commons.Instance.byGirlOrder == 0)	{//为2时，当前为女主，当前可选话题为从第二条开始
			by_nowMark = 2;
		}
		else{//为1时，当前为会长妹，当前可选话题为从第一条开始
			by_nowMark = 1;
		}
		SetTopBarImg();//设置顶部背景图片
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    //打开话题界面
	public void Open(){
		_animation.Play("PYCircleOpen");
		// Registers this screen as the target that MainBtnsCtr returns to.
		MainBtnsCtr.Instance.ITReturn = this;
	}
	
    //关闭话题界面
	public void Close(){
		Instance.PYMesFrameScript._sendMesText.text = string.Empty;//将预留条目清空
        if (Instance.ICParitcl != null)
        {
            Destroy(Instance.ICParitcl);//删除粒子特效
        }
        if (Instance.RCParticl != null)
        {
            Destroy(Instance.RCParticl);//删除粒子特效
        }
		_animation.Play("PYCircleClose");
	}
	
	//每次进入游戏场景清空话题界面gameobject列表
	public void InActiveSelef(){
		Instance.FriendMessagesScript.Clear();
	}
	
	public void WaitInActive(){
            // A set guild-change flag is consumed here instead of showing the main UI. The screen
            // is hidden in both cases.
            if (!MainBtnsCtr.Instance.bIsGuildChange)
            {
                GameMain.Instance.ShowUI();
            }
            else
            {
                //重置控制值
                MainBtnsCtr.Instance.bIsGuildChange = false;
            }
            this.gameObject.SetActive (false); //隐藏话题界面
	}
	
	//打开动画播放完成。触发引导进度（回复开始）
	public void OpenOver(){ 
		// Only guide step 40 advances the guide at this point.
		if(Commons.Instance.byGuideStep == 40)
		{
			Commons.Instance.GuideCanvasScript.NextStep();   //恢复引导倒计时
		}

		// The reply buttons are recomputed only while no send is pending.
		if(!Instance.bHasClickSend){
			ComBtn();
		}
	}

	private void SetTopBarImg(){
		//设置顶部背景图片
		string imgPath = string.Format("{0}_friend_top",(1001 + Commons.Instance.byGirlOrder));
        UIResourceLoadMgr.LoadAsset_Texture(imgPath, null, TopImg);
	}

    //归位按钮监听
	public void Return(){
		_normalBtn.Click();
	}
	
	/// <summary>
	/// Moves the mark past every topic whose choose value is nonzero. At the first topic with
	/// choose 0 it shows the coloured set and returns. If the list runs out first, it shows the
	/// grey set. For example, with the mark at 1 and choose values [_,2,1,0], the mark becomes 3
	/// and the coloured set is shown.
	/// </summary>
	public void ComBtn(){
        //按钮状态转换
		for(int a = by_nowMark ;a < GameMain.m_GirlBinaryData.Girl_pylist.Count;a++){
			if(GameMain.m_GirlBinaryData.Girl_pylist[a].choose != 0){
				by_nowMark++;
			}
			else{
				GreyBtn.SetActive(false);
				BarGrey.SetActive(false);
				BarBackGrey.SetActive(false);
				NormalBtn.SetActive(true);
				NormalBar.SetActive(true);
				NormalBarBack.SetActive(true);
				return;
			}
		}
		GreyBtn.SetActive(true);
		BarGrey.SetActive(true);
		BarBackGrey.SetActive(true);
		NormalBtn.SetActive(false);
		NormalBar.SetActive(false);
		NormalBarBack.SetActive(false);		
	}
	
	public static FriendCircle Instance //实例
	{
		get{ return _instance;}
	}
}
