/*
 * Builds the likes line and the comment thread under one post. Each comment line is a clone of
 * FriendCircle's message prefab, parented to WordsTrans and stacked 40 units apart. The count in
 * List_WordObj sets both the next line's slot and the frame height. SetAnswerMes adds the player's
 * comment, repositions the posts, marks the frame as sending, and sends the chosen option number
 * to the server. SetRecv adds the girl's reply and greys the comment button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ProtoFriend;
using System.Collections.Generic;

public class FriendLveWord : MonoBehaviour 
{
	public Text _goodText;  //好评文字整体
	public Image _mesFrameImg; //消息框
	public Transform WordsTrans; //二级父物体transform
	/// <summary>
	/// Its Count decides where the next line goes and how tall the frame is. A line that is not
	/// added here is not counted in either.
	/// </summary>
	private List<GameObject> List_WordObj= new List<GameObject>();//留言一级子物体列表
	private const short sh_baseHeight = 82;//留言高度基数
	private const short sh_FramePerHeight = 42;//留言每四十二像素加一次

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//往好评文本フ名字
	public void SetGoodText(string[] name)
	{
		string word = string.Empty;
		for(int a = 0; a < name.Length; a++)
		{
			// Names are joined with commas. An empty array leaves the text empty.
			if(a == 0)
			{
				word = name[a];
			}
			else
			{
				word = string.Format("{0}{1}{2}",word,",",name[a]);
			}
		}
		_goodText.text = word;
	}
	
	//往消息框中放入留言
	public void SetLeaveMes(string[] mesContent)
	{
		for(int a = 0 ;a < mesContent.Length ; a++)
		{
			GameObject go = Instantiate(FriendCircle.Instance.FriendMessObj);
			go.transform.SetParent(WordsTrans);
			go.transform.localScale = Vector3.one;
			// Line a is placed at y = -10 - 40a. For example, the third line (a = 2) sits at -90.
			go.transform.localPosition =  new Vector3(-440,-10 + (-40 * a),0);
			go.GetComponent<Text>().text = mesContent[a];
			List_WordObj.Add(go);
		}
		// The frame height is 82 plus 42 per line. For example, 3 lines give 82 + 126 = 208.
		_mesFrameImg.rectTransform.sizeDelta = new Vector2(_mesFrameImg.rectTransform.sizeDelta.x,sh_baseHeight + (List_WordObj.Count * sh_FramePerHeight));//重置记录表大小
	}
	
	//玩家给好评
	public void PlayerGood()
	{
		_goodText.text = string.Format("{0}{1}{2}",_goodText.text,",",GameMain.m_RoleData.Name);
		// Also greys the like button on the post currently open in the message frame.
		FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.FriendBtnsScript.NotShowGB();//特殊处理，记录里不保存玩家是否留言过与好不好评
	}

	//玩家给好评(每次初始化)
	public void IniPlayerGood()
	{
		// Appends the player's name like PlayerGood does but leaves the buttons untouched. It is
		// used when a post is rebuilt.
		_goodText.text = string.Format("{0}{1}{2}",_goodText.text,",",GameMain.m_RoleData.Name);
	}
	
	//回答话题（回答OR再次留言）
	public IEnumerator SetAnswerMes(string word)
	{
		string answer = string.Format("{0}{1}{2}{3}","<color=#4C64A2FF>",GameMain.m_RoleData.Name,"</color>:",word);
		GameObject mobj = Instantiate(FriendCircle.Instance.FriendMessObj);
		mobj.transform.SetParent(WordsTrans);
		mobj.transform.localScale = Vector3.one;
		mobj.transform.localPosition =  new Vector3(-440,-10 + (-40 * List_WordObj.Count),0);
		mobj.GetComponent<Text>().text = answer;
		List_WordObj.Add(mobj);
        // The resize, repositioning and send all happen only after a 0.1 s wait.
        yield return new WaitForSeconds(0.1f);
		_mesFrameImg.rectTransform.sizeDelta = new Vector2(_mesFrameImg.rectTransform.sizeDelta.x,sh_baseHeight + (List_WordObj.Count * sh_FramePerHeight));//重置记录表大小
		FriendCircle.Instance.FriendMessagesScript.ReSetMesPos(FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.MesOrder);
		FriendCircle.Instance.PYMesFrameScript.MesSending();
		CTS_Friend pakct = new CTS_Friend();
		pakct.day = FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day;
		pakct.girlid = FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.GirlID;
		// BySelectOrderId counts from 0, so the server receives the chosen option plus one.
		pakct.num = (byte)(FriendCircle.Instance.BySelectOrderId+1);
		ManagerScript.Instance.m_ClientNetwork.Send(pakct,(byte)Network_Cmd.Friend,(byte)Network_Friend.CTS_Friend,false);//发送留言选择
	}

	public void InitAnswer(string word,string recv,ushort order,string womanName)
	{
		string answer = string.Format("{0}{1}{2}{3}","<color=#4C64A2FF>",GameMain.m_RoleData.Name,"</color>:",word);
		GameObject mobj = Instantiate(FriendCircle.Instance.FriendMessObj);
		mobj.transform.SetParent(WordsTrans);
		mobj.transform.localScale = Vector3.one;
		mobj.transform.localPosition =  new Vector3(-440,-10 + (-40 * List_WordObj.Count),0);
		mobj.GetComponent<Text>().text = answer;
		List_WordObj.Add(mobj);
		_mesFrameImg.rectTransform.sizeDelta = new Vector2(_mesFrameImg.rectTransform.sizeDelta.x,sh_baseHeight + (List_WordObj.Count * sh_FramePerHeight));//重置记录表大小
		// If this post's reply is still being received, the method stops after the player's line
		// and the reply line is not built.
		if(TimeCount.Instance.PyIsRecving && TimeCount.Instance.ushWitchOrder == order){return;}//正在接收的时候判断
		answer = string.Format("{0}{1}{2}{3}{4}{5}","<color=#4C64A2FF>",womanName,"</color>回复<color=#4C64A2FF>",GameMain.m_RoleData.Name,"</color>:",recv);
		GameObject mobjRecv = Instantiate(FriendCircle.Instance.FriendMessObj);
		mobjRecv.transform.SetParent(WordsTrans);
		mobjRecv.transform.localScale = Vector3.one;
		mobjRecv.transform.localPosition =  new Vector3(-440,-10 + (-40 * List_WordObj.Count),0);
		mobjRecv.GetComponent<Text>().text = answer;
		List_WordObj.Add(mobj);
		_mesFrameImg.rectTransform.sizeDelta = new Vector2(_mesFrameImg.rectTransform.sizeDelta.x,sh_baseHeight + (List_WordObj.Count * sh_FramePerHeight));//重置记录表大小
	}

	//回复文本添加，当前语录的留言框，留言按钮移除
	public void SetRecv()
	{
		// The reply text comes from Arr_Rece at the selected index. FriendMessage.Answer fills
		// that array.
		string answer = string.Format("{0}{1}{2}{3}{4}{5}","<color=#4C64A2FF>",FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript._nameText.text,"</color>回复<color=#4C64A2FF>",GameMain.m_RoleData.Name,"</color>:",FriendCircle.Instance.PYMesFrameScript.Arr_Rece[FriendCircle.Instance.BySelectOrderId]);
		GameObject mobj = Instantiate(FriendCircle.Instance.FriendMessObj);
		mobj.transform.SetParent(WordsTrans);
		mobj.transform.localScale = Vector3.one;
		mobj.transform.localPosition =  new Vector3(-440,-10 + (-40 * List_WordObj.Count),0);
		mobj.GetComponent<Text>().text = answer;
		List_WordObj.Add(mobj);
		_mesFrameImg.rectTransform.sizeDelta = new Vector2(_mesFrameImg.rectTransform.sizeDelta.x,sh_baseHeight + (List_WordObj.Count * sh_FramePerHeight));//重置记录表大小
		FriendCircle.Instance.PYMesFrameScript.StopDot();
		// The button greying is skipped when the post has no FriendBtns script.
		if(FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.FriendBtnsScript != null){
			FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.FriendBtnsScript.NotShowWB();
		}
		FriendCircle.Instance.FriendMessagesScript.ReSetMesPos(FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.MesOrder);
	}
}
