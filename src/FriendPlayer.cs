/*
 * Shows the player's name on Start and loads the player's head texture into _headImg, calling the
 * given callback once the texture has loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendPlayer : MonoBehaviour {
	
	public Text _nameText;
	public RawImage _headImg;

	// Use this for initialization
	void Start () {
		SetName(GameMain.m_RoleData.Name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetHeadSprite(DELE_VOID callfun){
		string id = string.Format("touxiang_man_{0}",GameMain.m_RoleData.BinaryData.Head);
		UIResourceLoadMgr.LoadAsset_Texture(id,(o)=>{
			if(callfun != null) callfun();
		},_headImg);
	}

	public void SetName(string name){
		_nameText.text = name;
	}
}
