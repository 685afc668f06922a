/*
 * Send button of the reply frame, with two states. In state 1 with a chosen line, it sets
 * FriendCircle.Instance.bHasClickSend, which also blocks the like and comment buttons, and calls
 * CreateAnswer on the current message. In state 2, while a reply is pending, it asks the server
 * for an instant reply if the player has a gem, and otherwise shows the gem tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PYSendMes : MonoBehaviour {
	
	public Animation _animation;
	public Text btnText;
	public GameObject bootNightObj;
	byte by_WitchState;
	// Use this for initialization
	void Start () {
		// State 1 is set directly, so the label keeps its scene text; state 2 goes through
		// MesSending, which calls ChangeState(2).
		if(TimeCount.Instance.PyIsRecving){ //如果正在接收消息
			by_WitchState = 2;
			FriendCircle.Instance.PYMesFrameScript.MesSending();
		}else{
			by_WitchState = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeState(byte State){
		by_WitchState = State;
		
		if(by_WitchState == 1){
			btnText.text = "发送";
			bootNightObj.SetActive(false);
		}else{
			btnText.text = "立即回复";
			bootNightObj.SetActive(true);
		}
	}

	public void Press(){
		_animation.Play("Press");
	}

	public void Normal(){
		_animation.Play("Normal");
	}

	public void Click(){
		if(Commons.Instance.byGuideStep == 45){
			Commons.Instance.GuideCanvasScript.NextStep();		
		}

		if(by_WitchState == 1 && FriendCircle.Instance.PYMesFrameScript._sendMesText.text != string.Empty){ //如果可以发送消息

			FriendCircle.Instance.bHasClickSend = true;

			FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.CreateAnswer();
			
			MainAudioSources.Instance.PlayEffectSound (eButtons.botton);
		}else{
			if(!TimeCount.Instance.PyIsRecving){
				return;
			}
			
			if(GameMain.m_RoleData.Gem >= 1){ //向服务器发送消息
				ProtoFriend.CTS_FrRightNow msg = new ProtoFriend.CTS_FrRightNow ();
				ManagerScript.Instance.m_ClientNetwork.Send(msg, (byte)Network_Cmd.Friend, (byte)Network_Friend.CTS_FrRightNow, false);
				
				TalkingDataCtr.Instance.PurchaseUse("朋友圈立即回复",1,2);
				MainAudioSources.Instance.PlayEffectSound (eButtons.botton01);
			}else{
				FriendCircle.Instance.PYMesFrameScript.SetMesGemTip();
			}
		}
	}
}
