/*
 * Builds the girl list and each girl's outfit set. Init reads BaseInfo.json and creates one
 * ClothGirl per element, keyed by its id. It then groups every clothes table row under the girl
 * named in its belong column. Last, it loads each girl's head image from the outfit Dic_GirlWear
 * says she wears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Mono.Data.Sqlite;
using System.Data;

/// <summary>
/// Links a girl id to the id of the outfit she wears; ClothPanel stores these keyed by GirlRealId.
/// </summary>
public class GirlWear
{
	/// <summary>
	/// 女孩的序列
	/// </summary>
	public int GirlRealId;
	/// <summary>
	/// 穿着衣服的Id
	/// </summary>
	public int iWeardId;


}
public class ClothGirls : MonoBehaviour {

	public Transform ClothGirlFather;
	public RectTransform ContentRectTrans;


	/// <summary>
	/// 女孩的集合
	/// </summary>
	public Dictionary<int,ClothGirl> Dic_ClothGirl=new Dictionary<int, ClothGirl>();

	/// <summary>
	/// 点击女生
	/// </summary>
	public bool bClickGirl;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate id in the JSON. The loop index is passed as byGirlId
	/// for name lookup.
	/// </summary>
	public IEnumerator Init()
	{
		string path = string.Format("{0}BaseInfo/BaseInfo.json",ManagerScript.Instance.AssetsPath);
		WWW content = new WWW(path);
		yield return content;
		JsonData jsonCont = JsonMapper.ToObject(content.text);
		int tempGirlId = 0;
		for (int i = 0; i < jsonCont.Count; i++) 
		{	
			GameObject scrollItem = Instantiate(Resources.Load("Cloth/ClothGirl")) as GameObject;
			scrollItem.transform.SetParent(ClothGirlFather,false);
			ClothGirl script=scrollItem.GetComponent<ClothGirl>();
			tempGirlId=(int)jsonCont[i]["id"];
			Dic_ClothGirl.Add(tempGirlId,script);
			scrollItem.transform.localScale=Vector3.one;
			
			scrollItem.name="ClothGirl"+i;
			
			Dic_ClothGirl[tempGirlId].Init((byte)i,tempGirlId);
		}

		ClothDetail tempCD=new ClothDetail();
		// "where id" keeps rows whose id is non-zero and non-null. Each row's belong value must
		// match a girl created above, or the indexer throws.
		SqliteDataReader Cloth_Sqread=SqLiteConnector.Instance.ExecuteQuery("select id,name,level,how,map,belong,canget from clothes where id");
		while(Cloth_Sqread.Read())
		{
			tempGirlId=Cloth_Sqread.GetInt32(Cloth_Sqread.GetOrdinal("belong"));
			
			tempCD.iId=Cloth_Sqread.GetInt32(Cloth_Sqread.GetOrdinal("id"));
			tempCD.strName=Cloth_Sqread.GetString(Cloth_Sqread.GetOrdinal("name"));
			tempCD.byType=Cloth_Sqread.GetByte(Cloth_Sqread.GetOrdinal("level"));
			tempCD.iHow=Cloth_Sqread.GetInt32(Cloth_Sqread.GetOrdinal("how"));
			tempCD.strResource=Cloth_Sqread.GetString(Cloth_Sqread.GetOrdinal("map"));
			tempCD.byCanGet=Cloth_Sqread.GetByte(Cloth_Sqread.GetOrdinal("canget"));
			Dic_ClothGirl[tempGirlId].Dic_Belone.Add(tempCD.iId,tempCD);
		}
		// Clears the flag ClothPanel.Start raised while the list was being built.
		ClothPanel.Instance.bIsCreateing=false;

		SetGirlTextur();
	
	}

	/// <summary>
	/// 设置服装图片
	/// </summary>
	public void SetGirlTextur()
	{
		foreach (KeyValuePair<int,ClothGirl> kv in Dic_ClothGirl) 
		{
			// Each girl needs an entry in Dic_GirlWear; ClothPanel starts Init only after that
			// dictionary is filled.
			SqliteDataReader Cloth_Sqread=SqLiteConnector.Instance.ExecuteQuery("select equipimg from clothes where id="+ClothPanel.Instance.Dic_GirlWear[kv.Value.iGirlRealId].iWeardId);
			if (Cloth_Sqread.Read()) 
			{
				kv.Value.SetGirlTeture(Cloth_Sqread.GetString(Cloth_Sqread.GetOrdinal("equipimg")));
			}
		}
	}

}
