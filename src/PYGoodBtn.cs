/*
 * Like button on one post. Click first lets the currently selected message run CheckOver. It then
 * makes this post the current one and sends CTS_FriendGood with its Day and GirlID. Nothing is
 * sent if this button has already sent, a reply send is underway, or the guide is before step 48.
 */
using UnityEngine;

public class PYGoodBtn : MonoBehaviour{
	
	public FriendMessage FriendMessageScript;
	public Animation _animation;
	
	bool b_isSend = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnPointerDown(){
		_animation.Play("Press");
	}
	
	public void OnPointerUp(){
		_animation.Play("Normal");
	}

	public void Click(){
		if(FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript != null){
			FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.CheckOver();
		}
		
		if(b_isSend ||  FriendCircle.Instance.bHasClickSend){
			return;
		}
		
		if(Commons.Instance.byGuideStep < 48)return;
		
		// Set before sending, so repeated taps on this button send only one request.
		b_isSend =true;
		
		FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript = FriendMessageScript;
		
		ProtoFriend.CTS_FriendGood msg = new ProtoFriend.CTS_FriendGood ();
		msg.day = FriendMessageScript.Day;
		msg.girlid = FriendMessageScript.GirlID;
		ManagerScript.Instance.m_ClientNetwork.Send(msg, (byte)Network_Cmd.Friend, (byte)Network_Friend.CTS_FriendGood, false);
	}
	
	/// <summary>
	/// Reads the current message, not this button's, so NowFrendMessageScript must be set.
	/// </summary>
	public bool CheckHasSend(){
		// Only true when the list holds entry Day-1 and that entry is already liked.
		if(GameMain.m_GirlBinaryData.Girl_pylist.Count >= FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day &&
		   GameMain.m_GirlBinaryData.Girl_pylist[FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day-1].good != 0){
			return true;
		}
		
		return false;
	}
}
