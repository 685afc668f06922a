using UnityEngine;
using LitJson;

/// <summary>
/// The per-girl wardrobe. It fetches the girl's outfit and fragment data, then rebuilds the grid.
/// </summary>
public class ClothChange : MonoBehaviour {
	//换装界面，下方衣服选择,用于显示和隐藏
	public GameObject SelectClothObj;
	//换装界面，下方装备按钮脚本
	public ClothEqupBtn EquipClothScript;
	//换装界面，显示衣服接口脚本
	public ClothGirlShow ClothGirlShowScript;
	//换装界面，所有衣服的脚本，用于初始化
	public ClothSelects ClothSelectsScript;

	//net服装JSON
	private JsonData ClothesJson;

	//服装切换，为衣服的归属人，用于请求数据服务器用
	private byte byGirlId;
	//女孩真实ID
	private int iRealId;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void SetGirlWear()
	{
	}

	public void SetCloths(int girlId,int realId)
	{
		ClothPanel.Instance.byWtichPanel=1;
		// bIsClickGirl stays true until the reply arrives or the request fails.
		ClothPanel.Instance.bIsClickGirl=true;

		//服装女孩的ID
		byGirlId=(byte)girlId;
		//女孩真实ID
		iRealId=realId;

		GetPeaceCount();

		ClothPanel.Instance.ClothChangeScript.ClothGirlShowScript.SetTheGirl();
	}

	//获取碎片，用于显示碎片和解锁，用于ClothSelects的脚本
	public void GetPeaceCount()
	{
		// The request uses the real id rather than the byte id.
		NetLinkerManager.Http_Get_Bytes_Sign("user/"+iRealId+"/clothes",new DELE_VOID_JsonData(JsonGet),delegate { ClothPanel.Instance.bIsClickGirl=false; },6);
	}

	private void JsonGet(JsonData json)
	{
		ClothesJson=json;
		// ClothesJson must be set before InitSelect, which reads it through GetClothesJson.
		ClothSelectsScript.InitSelect(iRealId);
		
		ClothPanel.Instance.ClothGirlsScript.gameObject.SetActive(false);
		ClothPanel.Instance.ClothChangeScript.gameObject.SetActive(true);
		
		ClothPanel.Instance.bIsClickGirl=false;
	}

	//获取额外解锁数量
	public void GetNPCUnLock()
	{
		ClothPanel.Instance.ClothUSScript.GetNpcCount(iRealId);
	}

	public void Click()
	{

    }
    
	//服装选择的ID
    public byte GirlID
    {
    	get
    	{
    		return byGirlId;
    	}
    }

	public int GirlRealId
	{
		get
		{
			return iRealId;
		}
	}

	//服装选择的PeaceJson
	public JsonData GetClothesJson
	{
		get
		{
			return ClothesJson;
		}
	}
}
