/*
 * Comment button on a post. Unless a send is underway, a reply is pending or history is loading,
 * it advances the guide at step 43 and makes its post the frame's current message. It then lets
 * the post prepare its answer and opens the reply frame.
 */
using UnityEngine;

public class PYWordBtn : MonoBehaviour {
	
	public FriendMessage FriendMessageScript;
	public Animation _animation;
	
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

		if(FriendCircle.Instance.bHasClickSend 
		   || TimeCount.Instance.PyIsRecving
		    || FriendCircle.Instance.FriendMessagesScript.IsLoad){
			return;
		}
		
		if(Commons.Instance.byGuideStep == 43){
			Commons.Instance.GuideCanvasScript.NextStep();		
		}
		
		FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript = FriendMessageScript;
		LoadAnswer();
	}
	
	//读取回答
	void LoadAnswer(){
		FriendMessageScript.Answer();
		FriendCircle.Instance.PYMesFrameScript.Open();
	}
}
