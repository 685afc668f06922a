/*
 * Acts as the singleton root of the outfit screen. Start runs a chain in order: girl names from
 * BaseInfo.json, then each girl's worn outfit from the server, then ClothGirls.Init, then the head
 * images. The owned and total outfit counts are fetched at the same time for the counter text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using LitJson;

public class ClothPanel : MonoBehaviour {

	public ClothGirls ClothGirlsScript;

	public ClothChange ClothChangeScript;

	public ClothUnlockShow ClothUSScript;

	public Text CountTxt;

	[HideInInspector]
	public bool bIsCreateing=false;


	/// <summary>
	/// 是否点击了女孩
	/// </summary>
	public bool bIsClickGirl=false;

	/// <summary>
	/// 目前显示的面板
	/// </summary>
	[HideInInspector]
	public byte byWtichPanel=0;
	/// <summary>
	/// 女孩名
	/// </summary>
	private string[] arr_GirlName;
	/// <summary>
	/// 女孩头像
	/// </summary>
	private string[] arr_GirlImg;

	/// <summary>
	/// 衣服页图上的两个参数
	/// </summary>
	private ushort ushHaveCloth;
	private ushort ushClothCount;

	/// <summary>
	/// 女孩穿着的衣服
	/// </summary>
	public Dictionary<int,GirlWear> Dic_GirlWear=new Dictionary<int, GirlWear>();

	/// <summary>
	/// _instance is set only in Start, so Instance is null before this component starts.
	/// </summary>
	private static ClothPanel _instance;

	// Use this for initialization
	void Start () {
		_instance=this;
		byWtichPanel=0;
		StartCoroutine(GirlBaseInfo());
		GetPeaceCount();
		// The coroutine pauses at its first WWW load, so this flag is set before ClothGirls.Init
		// can clear it.
		bIsCreateing=true;
	}

	/// <summary>
	/// 获取女孩的基本信息
	/// </summary>
	/// <returns>The girl base info.</returns>
	IEnumerator GirlBaseInfo()
	{
		string path = string.Format("{0}BaseInfo/BaseInfo.json",ManagerScript.Instance.AssetsPath);
		WWW content = new WWW(path);
		yield return content;
		JsonData jsonCont = JsonMapper.ToObject(content.text);
		arr_GirlName=new string[jsonCont.Count];

		
		for (int i = 0; i < jsonCont.Count; i++) 
		{	
			arr_GirlName[i]=jsonCont[i]["name"].ToString();
		}
		GetGirlWear();

	}

	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// 获取收集度
	/// </summary>
	public void GetPeaceCount()
	{
		NetLinkerManager.Http_Get_Bytes_Sign("user/clothes/quantity",JsonGet,Erro,6);
	}
	private void JsonGet(JsonData json)
	{
		// The values are cast to int and then to ushort, so counts above 65535 wrap around.
		ushHaveCloth=(ushort)(int)json["data"]["owned"];
		ushClothCount=(ushort)(int)json["data"]["total"];
		CountTxt.text=ushHaveCloth+"/"+ushClothCount;
	}
	private void Erro(string erro)
	{
		Debug.LogError("ERR:"+erro);
	}

	/// <summary>
	/// 获取girl每个人穿的衣服
	/// </summary>
	public void GetGirlWear()
	{
		NetLinkerManager.Http_Get_Bytes_Sign("npc/clothes",jsonGirlWear,Erro,6);
	}
	private void jsonGirlWear(JsonData json)
	{
		for (int i = 0; i < json["data"].Count; i++) 
		{
			GirlWear tempGW=new GirlWear();
			tempGW.iWeardId=(int)json["data"][i]["clothes_id"];
			tempGW.GirlRealId=(int)json["data"][i]["npc_id"];
			// A duplicate npc_id in the response makes Add throw, and ClothGirls.Init is not
			// started.
			Dic_GirlWear.Add(tempGW.GirlRealId,tempGW);
		}
		StartCoroutine(ClothGirlsScript.Init());

	}


	public string[] ArrGirlName
	{
		get{return arr_GirlName;}
	}

	public string[] ArrGirlImg
	{
		get{return arr_GirlImg;}
	}

	public static ClothPanel Instance
	{
		get{return _instance;}
	}



}
