using UnityEngine;

/// <summary>
/// Background drag target for the topic screen; it holds no logic of its own.
/// </summary>
public class DragPYPanel : MonoBehaviour { //话题界面背景拖动

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
