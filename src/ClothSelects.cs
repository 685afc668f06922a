/*
 * Builds the wardrobe list for one girl from the clothes JSON held by ClothChange. Entries are
 * sorted into owned clothing by tier, then unowned clothing by tier. The ClothSelect cells are
 * reused or created to match, and each cell's lock overlay is set from the server counts. It also
 * tracks the selected and equipped cells that ClothSelect and ClothLockTip update.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using LitJson;

public class ClothSelects : MonoBehaviour {
	//衣服服饰，父级
	public Transform FatherTrans;

	//当前选中的衣服，已穿的衣服
	[HideInInspector]
	public ClothSelect NowClothSelect;
	[HideInInspector]
	public ClothSelect EquipClothSelect;
	
	[HideInInspector]
	public bool bIsSendMes;

	//衣服控制，结构体
	public struct clothDetal
	{
		//用户激活的碎片
		public ushort user_Peace;
		//一共需要的碎片
		public ushort count_Peace;
		//用户拥有的数量，做判断用。也可以用来做解锁
	    public int iCount;
		/// <summary>
		/// Taken from the server "is_new" field; 1 shows the cell's new mark.
		/// </summary>
		public byte byIsNew;
		/// <summary>
		/// Taken from "finish_event"; a value other than 0 makes AutoUnLock show the special-event
		/// text.
		/// </summary>
		public byte bySpFinish;
	}

	public List<ClothSelect> List_ClothSelect=new List<ClothSelect>();
   
   // Use this for initialization
   void Start () {
     
   }
   
   // Update is called once per frame
   void Update () {
   
   }

   /// <summary>
   /// Precondition: ClothChange's clothes JSON must already be loaded, and every id in it must
   /// exist in this girl's Dic_Belone, or the lookups throw.
   /// </summary>
   public void InitSelect(int girReallId)
   {
   		//按属性排序用，4个
   		List<int> greenClothIDList=new List<int>();
   		List<int> blueClothIDList=new List<int>();
   		List<int> yellowClothIDList=new List<int>();
   		List<int> redClothIDList=new List<int>();

   		//用来排序的最终大列表
   		List<int> clothIDList=new List<int>();

   		List<int> outGreenClothIDList=new List<int>();
   		List<int> outBlueClothIDList=new List<int>();
   		List<int> outYellowClothIDList=new List<int>();
   		List<int> outRedClothIDList=new List<int>();

   		//解锁服装用
   		Dictionary<int,clothDetal> Dic_ClothCount=new Dictionary<int, clothDetal>();
   		
   		int tempCID=0;

   		for(int i=0;i<ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"].Count;i++)
   		{
   			tempCID=(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["id"];
   			
   			// Clothing with byCanGet 3 is left out entirely unless the user owns at least one.
   			if(ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].byCanGet==3&&(byte)(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["count"]<1)
   			{
   				continue;
   			}

   			clothDetal tempDetal=new clothDetal();
   			tempDetal.user_Peace=(ushort)(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["user_debris"];
   			tempDetal.count_Peace=(ushort)(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["debris"];
   			tempDetal.iCount=(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["count"];

   			tempDetal.byIsNew=(byte)(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["is_new"];

   			tempDetal.bySpFinish=(byte)(int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["finish_event"];
   			
   			// Dictionary.Add throws on a repeated id, so each id may appear only once in the
   			// reply.
   			Dic_ClothCount.Add(tempCID,tempDetal);

			//暂时解决NPC24服装显示问题，只显示不解锁，目前服装固定，固定ID
			if(tempCID==1100207)
			{
				// This id is recorded in Dic_ClothCount but kept out of the sorted lists; it is
				// inserted by position further down.
				continue;
			}

   			// Each tier has an owned list and an unowned list; types outside 1 to 4 are not shown.
   			switch(ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].byType)
   			{
   			case 1:
   				if((int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["count"]>0)
   				{
	 			    greenClothIDList.Add(tempCID);
   				}
   				else
   				{
   					outGreenClothIDList.Add(tempCID);
   				}
	   			break;
	   		case 2:
	   			if((int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["count"]>0)
   				{
	 			    blueClothIDList.Add(tempCID);
   				}
   				else
   				{
   					outBlueClothIDList.Add(tempCID);
   				}
	   			break;
	   		case 3:
	   			if((int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["count"]>0)
   				{
	 			    yellowClothIDList.Add(tempCID);
   				}
   				else
   				{
   					outYellowClothIDList.Add(tempCID);
   				}
	   			break;
	   		case 4:
	   			if((int)ClothPanel.Instance.ClothChangeScript.GetClothesJson["data"][i]["count"]>0)
   				{
	 			    redClothIDList.Add(tempCID);
   				}
   				else
   				{
   					outRedClothIDList.Add(tempCID);
   				}
	   			break;
   			}
   		}

   		// The lists are joined as owned green, blue, yellow, red, then unowned in the same tier
   		// order. For example, owned green A, unowned green B and owned red C come out as A, C, B.
   		for(int i=0;i<greenClothIDList.Count;i++)
   		{
   			clothIDList.Add(greenClothIDList[i]);
   		}

   		for(int i=0;i<blueClothIDList.Count;i++)
   		{
   			clothIDList.Add(blueClothIDList[i]);
   		}

   		for(int i=0;i<yellowClothIDList.Count;i++)
   		{
   			clothIDList.Add(yellowClothIDList[i]);
   		}

   		for(int i=0;i<redClothIDList.Count;i++)
   		{
   			clothIDList.Add(redClothIDList[i]);
   		}

   		for(int i=0;i<outGreenClothIDList.Count;i++)
   		{
   			clothIDList.Add(outGreenClothIDList[i]);
   		}

   		for(int i=0;i<outBlueClothIDList.Count;i++)
   		{
   			clothIDList.Add(outBlueClothIDList[i]);
   		}

   		for(int i=0;i<outYellowClothIDList.Count;i++)
   		{
   			clothIDList.Add(outYellowClothIDList[i]);
   		}

   		for(int i=0;i<outRedClothIDList.Count;i++)
   		{
   			clothIDList.Add(outRedClothIDList[i]);
   		}

		// For girl 1002 the fixed entry goes into slot 1. Insert at index 1 needs at least one
		// entry already in the list, and the id must have been in the reply so Dic_ClothCount
		// holds it.
		if(girReallId==1002)
		{
			clothIDList.Insert(1,1100207);
		}

   		for(int i=0;i<clothIDList.Count;i++)
   		{
   			tempCID=clothIDList[i];

   			// Cells are pooled: existing cells are refilled and reactivated, and new ones are
   			// created only when i reaches the pool size. Because i equals the list count when a
   			// cell is added, List_ClothSelect[i] is the new cell.
   			if(List_ClothSelect.Count==0)
   			{
   				GameObject clothSel=Instantiate(Resources.Load("Cloth/Cloth")) as GameObject;
   				clothSel.transform.SetParent(FatherTrans);
   				//适配位置缩放错误
				clothSel.transform.localScale=Vector3.one;
   				clothSel.name="Cloth"+i;
   				List_ClothSelect.Add(clothSel.GetComponent<ClothSelect>() as ClothSelect);
   				List_ClothSelect[i].SetCloth(ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].iId,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].strName,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].byType,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].strResource,Dic_ClothCount[tempCID].byIsNew);
   			}
   			else if(i<List_ClothSelect.Count)
   			{
   				List_ClothSelect[i].SetCloth(ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].iId,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].strName,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].byType,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].strResource,Dic_ClothCount[tempCID].byIsNew);

   				List_ClothSelect[i].gameObject.SetActive(true);
   			}
   			else
   			{
   				GameObject clothSel=Instantiate(Resources.Load("Cloth/Cloth")) as GameObject;
   				clothSel.transform.SetParent(FatherTrans);
   				//适配位置缩放错误
				clothSel.transform.localScale=Vector3.one;
   				clothSel.name="Cloth"+i;
   				List_ClothSelect.Add(clothSel.GetComponent<ClothSelect>() as ClothSelect);
   				List_ClothSelect[i].SetCloth(ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].iId,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].strName,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].byType,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].strResource,Dic_ClothCount[tempCID].byIsNew);
   			}

   			// The overlay is set after SetCloth because it reads the cell's iClothId and level.
   			List_ClothSelect[i].ClothLockTipScript.SetUnLockTxt(Dic_ClothCount[tempCID].user_Peace,Dic_ClothCount[tempCID].count_Peace,ClothPanel.Instance.ClothGirlsScript.Dic_ClothGirl[girReallId].Dic_Belone[tempCID].byCanGet,Dic_ClothCount[tempCID].iCount,Dic_ClothCount[tempCID].bySpFinish);
   		}
   }
}
