using UnityEngine;

/// <summary>
/// Hides the return button, for example from an animation event.
/// </summary>
public class GirlReturnEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Click()
    {
        // Hides the return button only; the panel state is left as it is.
        GirlPanel.Instance.GirlAttributesScript.ReturnBtnObj.SetActive(false);
    }
}
