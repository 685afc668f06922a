/*
 * Fills a VIP panel with one VIP level's features from VipUpCanvas.Instance.VipUpJD and can
 * animate its count rows. SetContent sends entries with ids 1 to 99 to the count rows and entries
 * with ids of 100 or more to the special rows, and when it shows the next level it also calls
 * ComputePrice. StartShow then enlarges the count rows one after another through Showing.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System;
using Utility;


public class VipUpContent : MonoBehaviour {

	public byte byOrder;
	public Text TitleTxt;
	public VipUpMCounts VipUpMCountsScript;
	public VipUpSp VipUpSpScript;
	public VipUpRewardBtn VipUpRewardBtnScript;
	public Text TipTxt;
	
	private float f_timer;
	private byte by_step;
	private JsonData VipUpJD;

	/// <summary>
	/// Next free slot in VipUpSp's title and content arrays; each special entry fills it and
	/// advances it.
	/// </summary>
	private byte by_vipGiftOrder;

	void Start () {

	}

	void Update () {
	}

	public void SetContent(){
		// byOrder 0 reads the level entry at index level minus one; any other value reads the
		// entry at index level, which is the level above.
		if(byOrder == 0){
             TitleTxt.text = Commons.by_S_VIPLv + "级解锁功能";
             VipUpJD = VipUpCanvas.Instance.VipUpJD[Commons.by_S_VIPLv - 1];
			// Entry 0 of a level's data is skipped, and entry i fills count row i - 1.
			for(int i= 1; i < VipUpJD.Count; ++i){
				if((int)VipUpJD[i]["id"] > 0 && (int)VipUpJD[i]["id"] < 100){
					VipUpMCountsScript.Arr_VUMC[i - 1].SetCont(VipUpJD[i]["title"].ToString(), VipUpJD[i]["count"].ToString());
				}
				else if((int)VipUpJD[i]["id"] >= 100){
					VipUpSpScript.BackBoardImg.enabled = true;
                    VipUpSpScript.arr_ShowTitle[by_vipGiftOrder].text = VipUpJD[i]["title"].ToString();
                    // A nonzero count adds " +count" after the description in colour; a zero count
                    // shows the description alone.
                    if(Convert.ToInt32(VipUpJD[i]["count"].ToString()) != 0){
						VipUpSpScript.arr_ShowCont[by_vipGiftOrder].text = "<color=#0995fd>" +  VipUpJD[i]["des"] + " +" +  VipUpJD[i]["count"] + "</color>";
						if((int)VipUpJD[i]["id"] >= 101){
							VipUpRewardBtnScript.gameObject.SetActive(true);
						}
					}
					else{
						VipUpSpScript.arr_ShowCont[by_vipGiftOrder].text =  VipUpJD[i]["des"].ToString();
					}
                    
                    VipUpSpScript.arr_ShowTitle[by_vipGiftOrder].gameObject.SetActive(true);
                    
                    by_vipGiftOrder++;
				}
			}
		}
		else
		if(Commons.by_S_VIPLv >= VipUpCanvas.Instance.VipUpJD.Count){
			TitleTxt.text = "已到顶级";
			this.gameObject.SetActive(false);
		}
		else {
			TitleTxt.text = (Commons.by_S_VIPLv + 1) + "级解锁功能";
			VipUpJD = VipUpCanvas.Instance.VipUpJD[Commons.by_S_VIPLv];
			for(int i= 1; i < VipUpJD.Count; ++i){
				if((int)VipUpJD[i]["id"] > 0 && (int)VipUpJD[i]["id"] < 100){
					VipUpMCountsScript.Arr_VUMC[i - 1].SetCont(VipUpJD[i]["title"].ToString(), VipUpJD[i]["count"].ToString());
				}
				else if((int)VipUpJD[i]["id"] >= 100){
					VipUpSpScript.BackBoardImg.enabled = true;
					VipUpSpScript.arr_ShowTitle[by_vipGiftOrder].text = VipUpJD[i]["title"].ToString();
                    if(Convert.ToInt32(VipUpJD[i]["count"].ToString()) != 0){
						VipUpSpScript.arr_ShowCont[by_vipGiftOrder].text = "<color=#0995fd>" +  VipUpJD[i]["des"] + " +" +  VipUpJD[i]["count"] + "</color>";
					}
					else{
						VipUpSpScript.arr_ShowCont[by_vipGiftOrder].text =  VipUpJD[i]["des"].ToString();
					}
					VipUpSpScript.arr_ShowTitle[by_vipGiftOrder].gameObject.SetActive(true);

					by_vipGiftOrder++;
					TipTxt.transform.parent.transform.localPosition = new Vector3(TipTxt.transform.parent.transform.localPosition.x, -141, 0);
				}
			}
			ComputePrice();
		}
	}

	public void ComputePrice(){	
		float Temp = 0;
		// The next level's ListLvM amount minus current Money, scaled by 0.1509, e.g. (1000 - 400)
		// * 0.1509 = 90.54; formatting to two decimals and parsing back rounds the value.
		Temp = (Commons.ListLvM[Commons.by_S_VIPLv + 1] - GameMain.m_RoleData.BinaryData.Money) * 0.1509f;
		Temp = float.Parse(Temp.ToString("#0.00"));
		TipTxt.text = "只需要再充值<color=#0995fd>" + Temp + "</color>美元就可以升到下一级";
	}

	public void StartShow(){
		f_timer = 0;
		by_step = 0;
		InvokeRepeating("Showing", 0.0f, 0.02f);
	}

	void Showing(){
		// Called every 0.02 s; adding 0.1 per call reaches 1 after about ten calls, so rows are
		// enlarged roughly 0.2 s apart.
		f_timer += 0.1f;
		if(f_timer >= 1){
			f_timer = 0;
			VipUpMCountsScript.Arr_VUMC[by_step].StartBig();
			by_step ++;
			if(by_step >= VipUpMCountsScript.Arr_VUMC.Length){
				CancelInvoke("Showing");
			}
		}	
	}
}
