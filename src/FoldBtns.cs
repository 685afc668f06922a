using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每天的签到折叠
/// </summary>
public class FoldBtns : MonoBehaviour {

    public Image SingRed;
    public Image DataRed;
    /// <summary>
    /// GiftObj visibility changes both the fold distance and the fold dot.
    /// </summary>
    public GameObject GiftObj;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
