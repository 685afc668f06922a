/*
 * Reply frame for a post: Open and Close play its animations, SetSelect fills the choice texts,
 * and a picked choice lands in _sendMesText. While waiting for a reply, MesSending switches the
 * send button to state 2, and Update cycles trailing dots every second until StopDot.
 */
using UnityEngine;
using UnityEngine.UI;

public class PYMesFrame : MonoBehaviour {
			
	public Animation _animation;
	public Text _sendMesText;
	public Text _tipMesText;
	public PYMesSelect[] Arr_PYMesSelect;
	[HideInInspector]
	public string[] Arr_Rece;
	[HideInInspector]
	public FriendMessage NowFrendMessageScript;

	bool b_isLoopFont;
	byte by_howDot;
	float f_timerDot;
	// Use this for initialization
	void Start () {
		Arr_Rece = new string[3];
		// Resumes the waiting display when a reply is already pending on load.
		if(TimeCount.Instance.PyIsRecving){
			MesSending();
		}
	}
	
	// Update is called once per frame
	void Update () {
		ChangeFontDot();
	}

	public bool GetLootPoint{
		get{return b_isLoopFont;}
	}

	public void Open(){
		_animation.Play("Open");	
	}

	public void Close(){
		_animation.Play("Close");
	}

	/// <summary>
	/// word must have no more entries than Arr_PYMesSelect.
	/// </summary>
	public void SetSelect(string[] word){
		for(int i = 0;i < word.Length;i++){
			Arr_PYMesSelect[i]._wordText.text = word[i];
		}
	}

	public void MesSending(){
		b_isLoopFont = true;
		f_timerDot = 0;
		_sendMesText.text = "等待对方回复";
		_tipMesText.text = "(花费1颗宝石立即回复)";
		FriendCircle.Instance.PYesndMes.ChangeState(2);
	}

	/// <summary>
	/// Keeps the waiting text but swaps in the not-enough-gems tip.
	/// </summary>
	public void SetMesGemTip(){
		_sendMesText.text = "等待对方回复";
		_tipMesText.text = "<color=#00ff00>(您的宝石不足哦～)</color>";
		Commons.Instance.NoGemTipGuild();
	}
	
	void ChangeFontDot(){
		if(b_isLoopFont){
			f_timerDot += Time.deltaTime;
			if(f_timerDot >= 1){
				string str = string.Empty;
				
				// The count goes 1, 2, 3, then back to 0, so each second adds a dot until there
				// are three, and then the dots clear.
				if(by_howDot == 3){ //最多到3
					by_howDot = 0;
				}else{
					by_howDot ++;
				}
				
				switch(by_howDot){
				case 0:
					str = string.Empty;
					break;
				case 1:
					str = "。";
					break;
				case 2:
					str = "。。 ";
					break;
				case 3:
					str = "。。。";
					break;
				}
				
				_sendMesText.text = string.Format("{0}{1}","正在等待回复",str);
				
				f_timerDot = 0;
			}
		}
	}

	public void StopDot(){
		b_isLoopFont = false;
		_sendMesText.text = string.Empty;
		_tipMesText.text = string.Empty;
	}

	public void ClearMes(){
		_sendMesText.text = string.Empty;
	}

	public void ShowMes(){
		for(int i = 0;i < Arr_PYMesSelect.Length;i++){
			Arr_PYMesSelect[i].gameObject.SetActive(true);
		}
	}

	public void CloseMes(){
		for(int i = 0;i < Arr_PYMesSelect.Length;i++){
			Arr_PYMesSelect[i].gameObject.SetActive(false);
		}
	}
}
