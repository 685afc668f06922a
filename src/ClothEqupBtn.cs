/*
 * Runs the action button on the outfit detail view, whose state byte decides what a click does. In
 * the equip state it posts the girl and outfit ids to the server, and in the craft state it calls
 * the outfit's unlock path; the other states ignore clicks. The shared bIsSendMes flag is set
 * after each send and cleared by either callback, so repeat clicks are blocked while a request is
 * pending. The success callbacks update Dic_GirlWear, the outfit list marks and this button's own
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;
public class ClothEqupBtn : MonoBehaviour ,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler{
	/// <summary>
	/// 摁下效果
	/// </summary>
	public Animation _animation;

	public Image BtnImg;

	public Text EqupTxt;

	/// <summary>
	/// 0装备 1未解锁 2无法获得 3可合成 4已穿戴
	/// </summary>
	private byte nowType;


	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Clicks are dropped while a request is pending or while ClothGirlShow is still playing
		// its craft fade sequence (BComing).
		if (ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes||ClothPanel.Instance.ClothChangeScript.ClothGirlShowScript.BComing) 
		{
			return;
		}
		switch (nowType) {

		case 0://装备
			WWWForm equip=new WWWForm();
			equip.AddField("npc_id",ClothPanel.Instance.ClothChangeScript.GirlRealId);
			equip.AddField("clothes_id",ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.iClothId);
			// On failure only the pending flag is cleared, so the button state stays unchanged and
			// the player can try again.
			NetLinkerManager.Http_Post_Bytes_Sign("npc/clothes",equip,EquipCallB,(string es)=>{
				ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes=false;
			},3);
			// Set after the send and cleared in the success callback or on failure.
			ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes=true;
			break;
		case 1://未解锁

			break;
		case 2://无法获得

			break;
		case 3://可合成
			// Crafting is a GET on the outfit's unlock path; the effect plays once the server
			// answers.
			NetLinkerManager.Http_Get_Bytes_Sign("user/clothes/"+ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.iClothId+"/unlock",ComCallB,(string es)=>{
				ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes=false;
			},3);
			ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes=true;
			break;

		}

	}

	private void PlayComEffect()
	{
		GameObject _ComEffect = Instantiate(Resources.Load("Cloth/yumao2")) as GameObject;
		_ComEffect.transform.SetParent(this.transform);
		_ComEffect.transform.localScale = Vector3.one;
		_ComEffect.transform.localPosition=Vector3.zero;
		_ComEffect.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// 穿戴服装的回调
	/// </summary>
	private void EquipCallB(JsonData json)
	{
		// The street data is fetched again after equipping, and a failure of that fetch is
		// ignored.
		NetLinkerManager.Http_Get_Bytes_Sign("street",(JsonData jd)=>{
			JsonData jd_temp= jd;
			
			JsonData jd_TempData= jd_temp["data"];
			Utility.Singleton<StreetDataMgr>.Instance.UpDataStreetData(jd_TempData);

		},(string es)=>{
		
		},5);

		// The new outfit id must be stored in Dic_GirlWear before SetTheGirl, because SetTheGirl
		// reads the worn outfit from that dictionary.
		ClothPanel.Instance.Dic_GirlWear[ClothPanel.Instance.ClothChangeScript.GirlRealId].iWeardId=ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.iClothId;
		ClothPanel.Instance.ClothChangeScript.ClothGirlShowScript.SetTheGirl();
		// On a girl's first equip there is no previously equipped entry, so the null check skips
		// clearing its mark.
		if (ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.EquipClothSelect!=null) 
		{
			ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.EquipClothSelect.NoEquipShow();
		}
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.EquipShow();
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes=false;
		// State 4 has no case in the click switch, so further clicks do nothing until the state
		// changes.
		SetEquipBtn(4);
	
	}

	/// <summary>
	/// 合成的回调
	/// </summary>
	private void ComCallB(JsonData json)
	{
		PlayComEffect();
		transform.GetComponent<VoiceControl>().PlayById("7");
		// A lock type of 0 marks the crafted outfit as obtained.
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.ClothLockTipScript.GetLockType=0;
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.ClothLockTipScript.SetUnLockTxt(0,0,0,1,0);
		SetEquipBtn(0);
		// Both this button and EquipClothScript's button move to the equip state.
		ClothPanel.Instance.ClothChangeScript.EquipClothScript.SetEquipBtn(0);
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes=false;

		//请求热点区域的更新
		Utility.Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();
		// StartChange sets BComing right away, which keeps clicks blocked until the crafted outfit
		// preview has played and faded back.
		StartCoroutine(ClothPanel.Instance.ClothChangeScript.ClothGirlShowScript.StartChange());			
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		_animation.Play("Press");
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		_animation.Play("Normal");
	}

	/// <summary>
	/// States 1, 2 and 4 grey the button out. A value above 4 is still stored in nowType but leaves
	/// the text and material unchanged.
	/// </summary>
	public void SetEquipBtn(byte type)
	{
		nowType=type;
		switch (type) {
		case 0:
			EqupTxt.text="装备";
			BtnImg.material=null;
			break;
		case 1:
			EqupTxt.text="未解锁";
			BtnImg.material=Resources.Load("DefaultGray") as Material;
			break;
		case 2:
			EqupTxt.text="无法获得";
			BtnImg.material=Resources.Load("DefaultGray") as Material;
			break;
		case 3:
			EqupTxt.text="合成";
			BtnImg.material=null;
			break;
		case 4:
			EqupTxt.text="已装备";
			BtnImg.material=Resources.Load("DefaultGray") as Material;
			break;
		}

	}

	public void Click()
	{

	}

}
