using UnityEngine;
using UnityEngine.UI;

public class GetItemItem : MonoBehaviour {

	public Image iconImg;
	public Text countTxt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetShow(uint id,int count){
		// Count is written inside the callback, so it stays stale until the icon has loaded.
		UIResourceLoadMgr.LoadAsset_Sprite(id.ToString(),(o)=>{
			iconImg.sprite = o as Sprite;
			iconImg.SetNativeSize();
			countTxt.text = count.ToString();
		},null);
	}
}
