/*
 * One clothing cell in the wardrobe list. SetCloth fills its name, image and tier colour, and
 * AutoUnLock fills its description. A click shows the clothing on the girl, moves the selection
 * highlight, sets the equip button from the lock state and clears the "new" mark on the server. It
 * reaches the list, girl view and equip button through ClothPanel.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using System.Data;
using LitJson;

public class ClothSelect : MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler {
	//服装ID
   public int iClothId;
   public RawImage clothRImg;
   public Text clothNameTxt;
   public GameObject GreenPanelObj;
   public GameObject BluePanelObj;
   public GameObject YellowPanelObj;
   public GameObject RedPanelObj;
   public RectTransform BackRectTrans;

   //服装等级
   private byte byLevel;

   public Animation _animation;

   public ClothLockTip ClothLockTipScript;

   public ClothSelFrameShine ClothSFFSScript;

   public GameObject NewTipObj;

   public GameObject DescripObj;

   public Text DescriptionTxt;
   
   // Use this for initialization
   void Start () 
   {
   }
   
   // Update is called once per frame
   void Update ()
   { 
   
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
		// Clicks are ignored while the list's bIsSendMes flag is set.
		if(ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.bIsSendMes)
		{
			return;
		}

		ClothPanel.Instance.ClothChangeScript.ClothGirlShowScript.SetTheGirl(iClothId);

		// Only one cell keeps the pulsing frame: the previous selection is cleared before this one
		// becomes NowClothSelect.
		if(ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect!=null)
		{
			ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.NoSelect();
		}
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect=this;

		Select();

		if(!ClothPanel.Instance.ClothChangeScript.EquipClothScript.gameObject.activeSelf)
		{
			ClothPanel.Instance.ClothChangeScript.EquipClothScript.gameObject.SetActive(true);
		}

		// If this clothing is what the current girl wears, the equip button gets state 4;
		// otherwise it gets the overlay's stored lock code.
		if(ClothPanel.Instance.Dic_GirlWear[ClothPanel.Instance.ClothChangeScript.GirlRealId].iWeardId==ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.iClothId)
		{
			//成衣，已穿的情况
			ClothPanel.Instance.ClothChangeScript.EquipClothScript.SetEquipBtn(4);
		}
		else
		{
			ClothPanel.Instance.ClothChangeScript.EquipClothScript.SetEquipBtn(ClothLockTipScript.GetLockType);
		}

		// The "new" mark is hidden locally and the server is told once. Because the mark is
		// inactive after this, later clicks skip the request.
		if(NewTipObj.activeSelf)
		{
			NewTipObj.SetActive(false);

			WWWForm wf=new WWWForm();
			wf.AddField("clothes_id",iClothId);
			NetLinkerManager.Http_Post_Bytes_Sign("user/clothes/old",wf,new DELE_VOID_JsonData(CanNewTip),null,3);
		}
	}

	private void CanNewTip(JsonData json)
	{
	}

	//设置服装
	public void SetCloth(int clothid,string clothName,byte type,string resource,byte isNew)
	{
		iClothId=clothid;
		// byLevel keeps the tier (1 to 4) for GetLevel, which ClothLockTip uses to treat level 1
		// differently.
		byLevel=type;

		string Url=resource;
		clothNameTxt.text=clothName;
		UIResourceLoadMgr.LoadAsset_Texture(Url,null,clothRImg);

		if(isNew==1)
		{
			NewTipObj.SetActive(true);
		}
		else
		{
			NewTipObj.SetActive(false);
		}

		// Each tier 1 to 4 turns on one matching frame and name colour. Any other value leaves the
		// previous frames and colour as they were.
		switch(type)
		{
		case 1:
			clothNameTxt.color=new Color(53/255f,186/255f,81/255f);
			GreenPanelObj.SetActive(true);
			BluePanelObj.SetActive(false);
			YellowPanelObj.SetActive(false);
			RedPanelObj.SetActive(false);
			break;
		case 2:
			clothNameTxt.color=new Color(157/255f,119/255f,241/255f);
			GreenPanelObj.SetActive(false);
			BluePanelObj.SetActive(true);
			YellowPanelObj.SetActive(false);
			RedPanelObj.SetActive(false);
			break;
		case 3:
			clothNameTxt.color=new Color(229/255f,187/255f,111/255f);
			GreenPanelObj.SetActive(false);
			BluePanelObj.SetActive(false);
			YellowPanelObj.SetActive(true);
			RedPanelObj.SetActive(false);
			break;
		case 4:
			clothNameTxt.color=new Color(235/255f,121/255f,158/255f);
			GreenPanelObj.SetActive(false);
			BluePanelObj.SetActive(false);
			YellowPanelObj.SetActive(false);
			RedPanelObj.SetActive(true);
			break;
		}
	}

	public void NoSelect()
	{
		ClothSFFSScript.StopScale();
		ClothSFFSScript.gameObject.SetActive(false);
	}

	public void Select()
	{
		ClothSFFSScript.StartScale();
		ClothSFFSScript.gameObject.SetActive(true);
	}

	//取消装备
	public void NoEquipShow()
	{
		ClothLockTipScript.CancelEquip();
	}

	//显示已穿戴
	public void EquipShow()
	{
		ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.EquipClothSelect=this;
		
		ClothLockTipScript.EquipShow();
	}

	public void Click()
	{
	}

	/// <summary>
	/// Owned clothing (count above 0) shows a description: the normal text from the local SQLite
	/// clothes table, or a fixed special-event text when SpEvent is not 0. Unowned clothing hides
	/// the panel.
	/// </summary>
	public void AutoUnLock(int count,byte SpEvent)
	{
		if(count>0)
		{
			if(SpEvent==0)
			{
				SqliteDataReader reader=SqLiteConnector.Instance.ExecuteQuery("select description from clothes where id="+iClothId);

				// If no row is found, DescriptionTxt keeps whatever text it had before.
				if(reader.Read())
				{
					DescriptionTxt.text=reader.GetString(reader.GetOrdinal("description"));
				}

				// The stored text "null" counts as no description and hides the panel.
				if(DescriptionTxt.text=="null")
				{
					if(DescripObj.gameObject.activeSelf)
					{
						DescripObj.gameObject.SetActive(false);
					}
				}
				else
				{
					if(!DescripObj.gameObject.activeSelf)
					{
						DescripObj.gameObject.SetActive(true);
					}
				}			
			}
			else
			{
				DescriptionTxt.text="特殊事件已解锁";
				if(!DescripObj.gameObject.activeSelf)
				{
					DescripObj.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			if(DescripObj.gameObject.activeSelf)
			{
				DescripObj.gameObject.SetActive(false);
			}
		}
	}


	public byte GetLevel
	{
		get
		{
			return byLevel;
		}
	}
}
