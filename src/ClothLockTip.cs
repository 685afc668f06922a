/*
 * Sets the status overlay on one clothing cell (equipped, owned, enough pieces, locked, limited)
 * and stores the result as a small state code in byCanUnlock. ClothSelect reads that code through
 * GetLockType and passes it to the equip button. SetUnLockTxt does the main work from the server
 * counts, and CancelEquip and EquipShow later switch only the equipped state.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ClothLockTip : MonoBehaviour {
	public ClothSelect ClothSelect;

	//不能解锁
   public Text LcokTxt;
   //碎片不足
   public Text ComCrossTxt;
   //已穿戴
   public Text EuipTxt;
   //碎片提示文字
   public Text SuiPianTxt;
   //解锁数量
   public Text UnLockTxt;
   //锁图片
   public Image Point1Img;
   //锁父物体
   public GameObject PointObj;
   
   /// <summary>
   /// State codes set in this class: 0 is owned but not worn, 1 is not enough pieces, 2 is limited
   /// or cannot be obtained, 3 is enough pieces, and 4 is worn.
   /// </summary>
   private byte byCanUnlock;
   
   // Use this for initialization
   void Start () 
   {
   }
   
   // Update is called once per frame
   void Update ()
   { 
   
   }


	//设置解锁属性
	public void SetUnLockTxt(ushort ownPeace,ushort totalPeace,byte canGet,int Count,byte SpEvent)
	{
		// The description panel is updated first, using the same count and special-event flag.
		ClothSelect.AutoUnLock(Count,SpEvent);

		// A positive Count means the clothing is owned, so the piece counter and lock icon are
		// hidden and the owned count is shown instead.
		if(Count>0)
		{
			// Compares the id worn by the current girl with this cell's id. A match also makes
			// this cell the list's EquipClothSelect, so it becomes state 4.
			if(ClothPanel.Instance.Dic_GirlWear[ClothPanel.Instance.ClothChangeScript.GirlRealId].iWeardId==ClothSelect.iClothId)
			{
				//如果是正在穿的，就显示装备中
				ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.EquipClothSelect=ClothSelect;
				EuipTxt.gameObject.SetActive(true);
				ComCrossTxt.gameObject.SetActive(false);
				LcokTxt.gameObject.SetActive(false);
				
				byCanUnlock=4;

				ComCrossTxt.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				byCanUnlock=0;
				EuipTxt.gameObject.SetActive(false);
				ComCrossTxt.gameObject.SetActive(false);
				LcokTxt.gameObject.SetActive(false);
				ComCrossTxt.transform.parent.gameObject.SetActive(false);
			}

			SuiPianTxt.enabled=false;
			UnLockTxt.transform.parent.gameObject.SetActive(true);
			UnLockTxt.text=string.Format("{0}套", Count);
			
			PointObj.SetActive(false);
			Point1Img.enabled=false;
		}
		else if(Count==0)
		{
			// Unowned: the counter shows held and needed pieces, for example 3 of 10 gives "3/10"
			// and state 1.
			SuiPianTxt.text=ownPeace+"/"+totalPeace;
			SuiPianTxt.enabled=true;
			UnLockTxt.transform.parent.gameObject.SetActive(false);
			EuipTxt.gameObject.SetActive(false);
			Point1Img.enabled=true;
			PointObj.SetActive(true);
			
			//服装解锁字段,y,1,4,5
			if(canGet==1)
			{
				byCanUnlock=2;
			}
			else if(ownPeace>=totalPeace)
			{
				byCanUnlock=3;
				SetNotLimit();
			}
			else
			{
				byCanUnlock=1;
			}
			//碎片充足
			ComCrossTxt.transform.parent.gameObject.SetActive(true);
			if(byCanUnlock==3)
			{
				ComCrossTxt.gameObject.SetActive(true);
				LcokTxt.gameObject.SetActive(false);
			}
			else
			{
				ComCrossTxt.gameObject.SetActive(false);
				LcokTxt.gameObject.SetActive(true);
			}
			// canGet 4 and 5 run after the text choice, so they replace the label, force state 2
			// and hide the piece counter even if state 3 was chosen above.
			if(canGet==4)
			{
				SetLimit();
			}
			else if(canGet==5)
			{
				SetNot520Limit();
			}

			// Level 1 clothing hides the piece counter and lock icon regardless of the checks
			// above.
			if(ClothSelect.GetLevel==1)
			{
				NoPeace();
			}
		}
	}
	
	//取消装备
	public void CancelEquip()
	{
		// Resets to state 0 and hides the equipped overlay.
		byCanUnlock=0;
		EuipTxt.transform.parent.gameObject.SetActive(false);
		EuipTxt.gameObject.SetActive(false);
	}
	
	//显示已穿戴
	public void EquipShow()
	{
		byCanUnlock=4;
		
		EuipTxt.transform.parent.gameObject.SetActive(true);
		EuipTxt.gameObject.SetActive(true);
	}
    
    //520限定
    public void SetLimit()
    {
    	ComCrossTxt.text="520限定";
    	byCanUnlock=2;
    	SuiPianTxt.enabled=false;
	    Point1Img.enabled=false;
    }

    //限定
    public void SetNot520Limit()
    {
    	ComCrossTxt.text="限定";
    	byCanUnlock=2;
    	SuiPianTxt.enabled=false;
	    Point1Img.enabled=false;
    }

	//可合成
	public void SetNotLimit()
	{
		ComCrossTxt.text="可合成";
	}

	//绿色
	public void NoPeace()
	{
		SuiPianTxt.enabled=false;
		Point1Img.enabled=false;
	}
	
	/// <summary>
	/// The setter changes the code without touching any of the texts.
	/// </summary>
	public byte GetLockType
	{
		get
		{
			return byCanUnlock;
		}
		set
		{
			byCanUnlock=value;
		}
	}
}
