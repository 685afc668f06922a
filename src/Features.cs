/*
 * Loads help entries from a JSON file under ManagerScript's asset path and keeps each entry's
 * title, content and jump type in List_Content. It also creates one button per entry under
 * BtnFatherTrans. An entry's index in List_Content is the byte id given to its button, and
 * HelpCanvas.SetContent and HelpGotoBtn use that id to find the entry again. After a one-second
 * wait, the button container is moved into place and HelpCanvas plays its pop-out animation.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class Features : MonoBehaviour 
{
	public Transform BtnFatherTrans;
	#region 私有字段
	public struct HelpCont
	{
		public string str_title;
		public string str_content;
		public byte byJumpType;
	}

	/// <summary>
	/// Filled in JSON order, so element i belongs to the button created with id i.
	/// </summary>
	public List<HelpCont> List_Content = new List<HelpCont>();
	#endregion
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(CreateFeatureBtns());	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public IEnumerator CreateFeatureBtns()
	{
		string path = ManagerScript.Instance.AssetsPath + "Help/help.json";
		WWW helpJ = new WWW(path);

		// Waits for the file read to finish before parsing; parsing an unfinished WWW would give
		// no text.
		yield return helpJ;

		JsonData JsonHelp = JsonMapper.ToObject(helpJ.text);
		for(int a = 0;a<JsonHelp.Count;a++)
		{
			HelpCont temp;
			temp.str_title = JsonHelp[a]["title"].ToString();
			temp.str_content = JsonHelp[a]["cont"].ToString();
			// The JSON number is read as int, then narrowed to byte; the cast keeps only the low 8
			// bits.
			temp.byJumpType = (byte)(int)JsonHelp[a]["jump"];
			List_Content.Add(temp);

			// The loop index becomes the button id, and the cast to byte keeps only its low 8
			// bits.
			CreateBtn((byte)a, JsonHelp[a]["btn"].ToString(), BtnFatherTrans);
		}
		yield return new WaitForSeconds(1);
	
		BtnFatherTrans.localPosition = new Vector3(0,-57,0); 
		// HelpCanvas.Instance is only set in HelpCanvas.Start, so that component must have started
		// by now.
		HelpCanvas.Instance.JumpOut();
	}
	
	private void CreateBtn(byte id, string btnName, Transform  parent)
	{
		GameObject Ojb = Instantiate(Resources.Load("Help/FeaturesBtn")) as GameObject;
		Ojb.transform.SetParent(parent);
		Ojb.transform.localScale = Vector3.one;
		Ojb.transform.localPosition = Vector3.zero;
		Ojb.GetComponent<FeaturesBtn>().SetBtnName(id, btnName);
	}
}
