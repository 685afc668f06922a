/*
 * Holds a post's two photo slots. It loads both textures one after the other from the assets path
 * under Img/FriendCircle/, and the second load starts only after the first coroutine finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FriendImgs : MonoBehaviour {//发送的图片
	public RawImage _photoImg1; //图片1
	public RawImage _photoImg2; //图片2
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //设置发送的图片
	public IEnumerator SetImgs(string photoName1,string photoName2)
	{
		string path = string.Format("{0}{1}{2}",ManagerScript.Instance.AssetsPath,"Img/FriendCircle/",photoName1);
		yield return StartCoroutine(Commons.Instance.LoadAsset_Texture(path,_photoImg1,null));
		path = string.Format("{0}{1}{2}",ManagerScript.Instance.AssetsPath,"Img/FriendCircle/",photoName2);
		yield return StartCoroutine(Commons.Instance.LoadAsset_Texture(path,_photoImg2,null));
	}		
}
