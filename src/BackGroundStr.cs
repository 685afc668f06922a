using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class BackGroundStr : MonoBehaviour {

	/// <summary>
	/// 厕所/街道/店铺/水果/饮料/奶茶
	/// </summary>
	public byte witch;
	
	public RawImage BackImg;

	// Use this for initialization
	void Start () {

		// The witch field is not passed on; CtrBackGround sets only the image.
		CtrBackGround.Instance.SetMo(BackImg);
	
	}
	

}
