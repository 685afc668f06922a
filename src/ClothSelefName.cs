/*
 * Fills the player header with gold, gems, name, level and head image from GameMain role data,
 * once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothSelefName : MonoBehaviour {
	public RawImage HeadImg;
	public Text GoldTxt;
	public Text GemTxt;
	public Text NameTxt;
	public Text LvTxt;
	public Text LockCountTxt;


	// Use this for initialization
	void Start () {

		SetChar();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetChar()
	{
		GoldTxt.text=GameMain.m_RoleData.Gold.ToString();
		GemTxt.text=GameMain.m_RoleData.Gem.ToString();
		NameTxt.text=GameMain.m_RoleData.Name;
		// The level shown is the Day of the girl at Commons' current order index.
		LvTxt.text="LV."+GameMain.m_GirlInfo[(int)Commons.Instance.byGirlOrder].Day;

		// For example, a Head value of 3 gives the texture name touxiang_man_3.
		string TempHeadImgPath=string.Format("touxiang_man_{0}",GameMain.m_RoleData.BinaryData.Head);
		UIResourceLoadMgr.LoadAsset_Texture(TempHeadImgPath,null,HeadImg);

	}

}
