using UnityEngine;

/// <summary>
/// Target for the jump animation event; the handler does nothing.
/// </summary>
public class GirlJumpEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 在跳回去之前
    /// </summary>
    public void JumpOver()
    {
    }
}
