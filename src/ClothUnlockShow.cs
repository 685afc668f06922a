/*
 * Shows a clothing count as "owned/total" in one text. At Start it loads the overall count, and
 * GetNpcCount replaces it with one NPC's count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothUnlockShow : MonoBehaviour {
	public Text CountTxt;

	// Use this for initialization
	void Start () {
		GetAllCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetAllCount()
	{
		NetLinkerManager.Http_Get_Bytes_Sign("user/clothes/quantity",new DELE_VOID_JsonData(AllJsonGet),new DELE_VOID_STRING(Erro),6);
	}

	private void AllJsonGet(LitJson.JsonData json)
	{
		// For example, owned 12 and total 40 display as "12/40".
		CountTxt.text=json["data"]["owned"]+"/"+json["data"]["total"];
	}

	public void GetNpcCount(int npcid)
	{
		WWWForm wf=new WWWForm();
		wf.AddField("npc_id",npcid);
		// Writes to the same text as the overall count, so whichever reply arrives last is shown.
		// No error callback is passed, so the text is left unchanged on failure.
		NetLinkerManager.Http_Post_Bytes_Sign("user/npc/clothes/quantity/",wf,new DELE_VOID_JsonData(NpcJsonGet),null,6);
	}

	private void NpcJsonGet(LitJson.JsonData json)
	{
		CountTxt.text=json["data"]["owned"]+"/"+json["data"]["total"];
	}

	private void Erro(string erro)
	{
	}
}
