/*
 * Shows the girl in her outfit and plays the craft preview sequence. StartChange plays an effect
 * and waits 3 s. Update then runs Changing, which fades out, swaps in the selected outfit, fades
 * in and holds it. ChangBack then fades out, restores the worn outfit and fades in again. BComing
 * stays true for the whole sequence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;

public class ClothGirlShow : MonoBehaviour {
	/// <summary>
	/// 衣服展示图片
	/// </summary>
	public RawImage GirlClothRImg;
	/// <summary>
	/// 合成出衣服的展示图片
	/// </summary>
	public RawImage GirlComClothRImg;
	/// <summary>
	/// 衣服名字
	/// </summary>
	public Text ClothNameTxt;

	private float f_timer=0.0f;

	private byte by_step=0;

	private bool b_isStartChange=false;
	private bool b_isChangeBack=false;

	private bool b_isComping=false;
	public bool BComing
	{
		get{return b_isComping;}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		Changing();
		ChangBack();
	}

	/// <summary>
	/// 设置Girl穿服装的方法
	/// </summary>
	public void SetTheGirl()
	{
		// The girl's entry must already be in Dic_GirlWear, or the lookup throws; if no clothes
		// row matches, the display stays unchanged.
		SqliteDataReader cloth_Sqread= SqLiteConnector.Instance.ExecuteQuery("select name,equipimg from clothes where id="+ClothPanel.Instance.Dic_GirlWear[ClothPanel.Instance.ClothChangeScript.GirlRealId].iWeardId);
		if (cloth_Sqread.Read()) 
		{
			string wear_img_path=cloth_Sqread.GetString(cloth_Sqread.GetOrdinal("equipimg"));
			ClothNameTxt.text=cloth_Sqread.GetString(cloth_Sqread.GetOrdinal("name"));
			UIResourceLoadMgr.LoadAsset_Texture(wear_img_path,null,GirlClothRImg);
		}

	}

	public void SetTheGirl(int clothid)
	{
		SqliteDataReader cloth_Sqread= SqLiteConnector.Instance.ExecuteQuery("select name,equipimg from clothes where id="+clothid);
		if (cloth_Sqread.Read()) 
		{
			string wear_img_path=cloth_Sqread.GetString(cloth_Sqread.GetOrdinal("equipimg"));
			ClothNameTxt.text=cloth_Sqread.GetString(cloth_Sqread.GetOrdinal("name"));
			UIResourceLoadMgr.LoadAsset_Texture(wear_img_path,null,GirlClothRImg);
		}
		
	}

	/// <summary>
	/// 合成衣服展示 然后自换
	/// </summary>
	public IEnumerator ComShow()
	{
		GirlClothRImg.enabled=false;
		GirlComClothRImg.enabled=true;
		yield return new WaitForSeconds(2);
		GirlClothRImg.enabled=true;
		GirlComClothRImg.enabled=false;
	}

	/// <summary>
	/// 开始换装
	/// </summary>
	/// <returns>The change.</returns>
	public IEnumerator StartChange()
	{
		b_isComping=true;
		PlayComEffect();
		yield return new WaitForSeconds(3);
		b_isStartChange=true;
		by_step=0;
		f_timer=0.0f;
	}

	private void Changing()
	{
		if (b_isStartChange) 
		{
			// At half speed each fade lasts 2 s.
			f_timer+=Time.deltaTime*0.5f;
			if (by_step == 0) 
			{
				GirlClothRImg.color=new Color(1,1,1,Mathf.Lerp(1,0,f_timer));
			} 
			else 
			{
				GirlClothRImg.color=new Color(1,1,1,Mathf.Lerp(0,1,f_timer));
			}
			// In step 1, alpha reaches 1 after 2 s, but the sequence ends only when the timer
			// reaches 3, so the crafted outfit is held at full alpha for about 4 s more.
			if(f_timer>=1)
			{
				if (by_step == 0) 
				{
					by_step+=1;
					SetTheGirl(ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.NowClothSelect.iClothId);
					f_timer=0.0f;
				} 
				else if(f_timer>=3)
				{
					by_step=0;
					// by_step is set back to 0 here, so ChangBack begins by fading the crafted
					// outfit out.
					b_isStartChange=false;
					b_isChangeBack=true;
					f_timer=0.0f;
				}
				
			}
		}

	}
	private void ChangBack()
	{
		if (b_isChangeBack) 
		{
			// At full speed each fade back lasts 1 s. Step 0 fades out and then loads the outfit
			// recorded in Dic_GirlWear, and step 1 fades in and releases BComing.
			f_timer+=Time.deltaTime;
			if (by_step == 0) 
			{
				GirlClothRImg.color=new Color(1,1,1,Mathf.Lerp(1,0,f_timer));
			} 
			else 
			{
				GirlClothRImg.color=new Color(1,1,1,Mathf.Lerp(0,1,f_timer));
			}
			if(f_timer>=1)
			{
				if (by_step == 0) 
				{
					by_step+=1;
					SetTheGirl();
				} 
				else
				{

					b_isChangeBack=false;
					b_isComping=false;
				}
				f_timer=0.0f;
			}
		}
	}

	private void PlayComEffect()
	{
		GameObject _ComEffect = Instantiate(Resources.Load("Cloth/cloth_create")) as GameObject;
		_ComEffect.transform.SetParent(this.transform);
		_ComEffect.transform.localScale = Vector3.one;
		_ComEffect.transform.localPosition=Vector3.zero;
		_ComEffect.GetComponent<ParticleSystem>().Play();
	}


}
