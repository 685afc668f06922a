using UnityEngine;
using System.Collections.Generic;

public class DragTheObjs : MonoBehaviour
{
	/// <summary>
	/// Holds the DragCtr items for this manager; the list starts empty and nothing here fills it.
	/// </summary>
	public List<DragCtr> List_Items = new List<DragCtr>() ;
	// Use this for initialization
    //物体管理类
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
