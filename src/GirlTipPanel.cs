using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 小提示
/// </summary>
public class GirlTipPanel : MonoBehaviour {

    public Text ContentTxt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Sets the text and opens the panel.
    /// </summary>
    public void SetContent(string content)
    {
        ContentTxt.text = content;
        ShowTip();
    }
    public void ShowTip()
    {
        // The active-state checks make show and hide safe to call repeatedly.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }
    public void NotShowTip()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
