/*
 * Drives one entry in the girl list: its press animation, lock state, name and head image. A
 * pointer click only records that this entry claimed the shared click flag. Click then acts on
 * that record and opens the girl's outfits when the entry is unlocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class ClothGirl : MonoBehaviour , IPointerUpHandler,IPointerDownHandler,IPointerClickHandler {

	/// <summary>
	/// 动画播放
	/// </summary>
	public Animation _animation;

	/// <summary>
	/// 已解锁
	/// </summary>
	public GameObject UnLockNameObj;
	/// <summary>
	/// 未解锁
	/// </summary>
	public GameObject LockNameObj;

	public Text NameTxt;

	public Image LockImg;
	public RawImage HeadRImg;

	public byte byGirlId;
	public int iGirlRealId;

	public RectTransform _rectTransBack;

	/// <summary>
	/// 每个girl 的服装集
	/// </summary>
	public Dictionary<int,ClothDetail> Dic_Belone=new Dictionary<int, ClothDetail>();

	private bool bClickTheGirl=false;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		_animation.Play("Normal");
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		_animation.Play("Press");
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		// The shared bClickGirl flag lets only the first entry clicked claim the click until Click
		// releases it.
		if (!ClothPanel.Instance.ClothGirlsScript.bClickGirl) 
		{
			ClothPanel.Instance.ClothGirlsScript.bClickGirl=true;
			bClickTheGirl=true;
		}
	}

	public void Click()
	{
		// Only the entry that claimed the click acts. It opens the outfits only when the panel is
		// not already busy with a girl and the lock image is hidden. It then always releases both
		// flags.
		if (bClickTheGirl) 
		{
			if (!ClothPanel.Instance.bIsClickGirl) 
			{
				if (!LockImg.enabled) 
				{
					ClothPanel.Instance.ClothChangeScript.SetCloths((int)byGirlId,iGirlRealId);
					ClothPanel.Instance.ClothUSScript.GetNpcCount(iGirlRealId);
				}
			}
			bClickTheGirl=false;
			ClothPanel.Instance.ClothGirlsScript.bClickGirl=false;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="girlId">Girl identifier.</param>
	public void Init(byte girlId,int realId)
	{
		byGirlId=girlId;
		iGirlRealId=realId;
		LockImg.enabled=false;
		HeadRImg.enabled=true;
		UnLockNameObj.SetActive(true);
		LockNameObj.SetActive(false);
		// byGirlId is the entry's position in BaseInfo.json, which is the same order ClothPanel
		// uses to fill the name array.
		NameTxt.text=ClothPanel.Instance.ArrGirlName[byGirlId];
	}
	/// <summary>
	/// 设置图片
	/// </summary>
	public void SetGirlTeture(string path)
	{
		UIResourceLoadMgr.LoadAsset_Texture(path,null,HeadRImg);
	}

}
