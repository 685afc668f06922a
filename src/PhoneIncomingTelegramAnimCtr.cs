/*
 * Plays an incoming-call intro and then a looping light sweep. On enable it moves the call head to
 * a fixed world position, then eases it back to its original local position over half a second.
 * During that move it also scales the head from 0.7 to 1, turns it from 8 to 0 degrees, fades in
 * its canvas group and slides two images past each other. When the move ends, a particle transform
 * sweeps left to right every two seconds until the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhoneIncomingTelegramAnimCtr : MonoBehaviour {
	public GameObject _callHeadObj;
	public Transform TopImg;
	public Transform DownImg;
	public Text _wordTipText;
	public RawImage _headImg;
	[Header("矩形数字光效的Trans")]
	public Transform particlTrans;
	[Header("手机拨号头像相关Group")]
	public CanvasGroup HeadCG;
	[Header("开启手机头像移动动画")]
	private bool b_isMovePhone;
	private float f_moveTimer;
	private Vector3 headObjOriPos;
	private Vector3 headObjTarPos;
	[Header("字体Loop")]
	private bool b_wordTipLoop;
	private float f_waitLoopTimer;

	/// <summary>
	/// Only stops the sweep. f_waitLoopTimer keeps its value, so after a re-enable and the next
	/// intro the sweep resumes where it was.
	/// </summary>
	void OnDisable(){
		b_wordTipLoop = false;
	}

	private void OnEnable(){
		StartMovePhoneHead ();
	}

	// Update is called once per frame
	void Update () {
		MovePhoneHead ();
		WordLoop ();
	}

	void MovePhoneHead(){
		if (b_isMovePhone) {
			// Doubling deltaTime makes the move last about 0.5 s. Mathf.Lerp clamps t, so any
			// overshoot past 1 on the last frame lands exactly on the end values.
			f_moveTimer+= Time.deltaTime*2;
			_callHeadObj.transform.localPosition = new Vector3 (Mathf.Lerp (headObjOriPos.x, headObjTarPos.x, f_moveTimer), Mathf.Lerp (headObjOriPos.y, headObjTarPos.y, f_moveTimer), 0);
			_callHeadObj.transform.localScale = new Vector3 (Mathf.Lerp (0.7f, 1, f_moveTimer), Mathf.Lerp (0.7f, 1, f_moveTimer), 0);
			_callHeadObj.transform.localEulerAngles = new Vector3 (0, 0, Mathf.Lerp (8, 0, f_moveTimer));
			HeadCG.alpha = Mathf.Lerp (0, 1, f_moveTimer);
			TopImg.localPosition = new Vector3(0,Mathf.Lerp(218,-218,f_moveTimer),0);
			DownImg.localPosition =  new Vector3(0,Mathf.Lerp(-218,218,f_moveTimer),0);
			// The sweep is only switched on here, so it always waits until the intro has finished.
			if (f_moveTimer >= 1) {
				b_isMovePhone = false;
				b_wordTipLoop=true;
			}
		}
	}
	
	/// <summary>
	/// 开启手机头像移动Anim
	/// </summary>
	public void StartMovePhoneHead(){
		b_isMovePhone = true;
		f_moveTimer = 0;
		// The target must be read before the head is moved. Reading localPosition after setting
		// the world position gives the start point in the same local space.
		headObjTarPos = _callHeadObj.transform.localPosition;
		_callHeadObj.transform.position = new Vector3 (-38.1f,28.9f,100);
		headObjOriPos = _callHeadObj.transform.localPosition;
		_callHeadObj.transform.localScale = Vector3.one;
		_callHeadObj.transform.localEulerAngles = new Vector3 (0, 0, 8);
	}

	private void WordLoop(){
		if (b_wordTipLoop) {
			// Halving deltaTime gives about 2 s per pass from x = -800 to 800. Resetting to 0
			// snaps the transform back to -800.
			f_waitLoopTimer+= Time.deltaTime/2;

			particlTrans.localPosition = new Vector3 (Mathf.Lerp (-800, 800, f_waitLoopTimer),0,0);

			if(f_waitLoopTimer>=1){
				f_waitLoopTimer = 0;
			}
		}
	}
}
