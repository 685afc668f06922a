/*
 * Shows a reconnecting overlay with a looping star animation and a connecting text that grows one
 * character at a time, both driven by 0.02 s repeating invokes. ConnectSuccess and ConnectFailed
 * each wait 2 s to show a result, then destroy the overlay 1 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReconnectCanvas : MonoBehaviour {

	//start图标
	public Image StarImg;

	/// <summary>
	/// Needs at least 7 sprites; indexes 0 to 6 are used.
	/// </summary>
	public Sprite[] Arr_Img_stars;

	//电波文本
	public Text ConentTxt;

	//中间总文本
	public Transform CenterTrans;

	/// <summary>
	/// Signed so it can be set to -1; the next increment then wraps it to sprite 0.
	/// </summary>
	private sbyte sby_starStep;

	private float f_starTimer;

	private byte by_contentStep;
	private float f_contentTimer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	//开始重连
	public void StartConnect(){
		//重连起始序号
		sby_starStep = 0;
		//开始重连动
		InvokeRepeating("StartAing",0,0.02f);

		//开始电波动
		InvokeRepeating("StartContent",0,0.02f);

		//重制中间对象的位置
		CenterTrans.localPosition = new Vector3(1,1,1);

		// Sets the shared reconnect flag; nothing in this class clears it.
		Commons.bIsGReCon = true;
	}

	//开始重连动
	private void StartAing(){
		// Adds 0.11 per 0.02 s tick, so the frame advances every 10 ticks (1.1 ≥ 1), about every
		// 0.2 s, in the order 1 to 6, then 0.
		f_starTimer += 0.11f;
		if(f_starTimer >= 1.0f){
			sby_starStep ++;
			StarImg.sprite = Arr_Img_stars[sby_starStep];
			if(sby_starStep >= 6){
				sby_starStep = -1;
			}
			f_starTimer = 0;
		}
	}
	
	//开始电波动
	private void StartContent(){
		// Adds 0.09 per tick, so the text advances every 12 ticks (1.08), about every 0.24 s, from
		// 1 to 4 characters and back to 1.
		f_contentTimer += 0.09f;
		if(f_contentTimer >= 1.0f){
			//更新电波
			by_contentStep ++;
			switch(by_contentStep ){
			case 1:
				ConentTxt.text = "正";
				break;
			case 2:
				ConentTxt.text = "正在";
				break;
			case 3:
				ConentTxt.text = "正在连";
				break;
			case 4:
				ConentTxt.text = "正在连接";
				break;
			}
			f_contentTimer = 0;
			
			if(by_contentStep == 4){
				by_contentStep = 0;
			}
		}
	}

	//连接成功领取重连
	public void ConnectSuccess(){
		Invoke("WaitSuccess",2.0f);
	}

	/// <summary>
	/// Stops the text loop so the result stays on screen; the star keeps spinning until DestoryRec.
	/// </summary>
	private void WaitSuccess(){
		CancelInvoke("StartContent");
		ConentTxt.text = "连接成功";
		Invoke("DestoryRec",1.0f);
	}

	//摧毁自身节点
	private void DestoryRec(){
		CancelInvoke("StartAing");
		Destroy(this.gameObject);
	}

	//连接失败
	public void ConnectFailed(){
		Invoke("WaitFailed",2.0f);
	}

	private void WaitFailed(){
		//取消电波循环
		CancelInvoke("StartContent");
		ConentTxt.text = "无法连接";
		Invoke("DestoryRec",1.0f);
	}


	/// <summary>
	/// Stops the star and moves the centre group far above the visible area.
	/// </summary>
	private void MovePos(){
		CancelInvoke("StartAing");
		CenterTrans.localPosition = new Vector3(0,3000,0);
	}

}
