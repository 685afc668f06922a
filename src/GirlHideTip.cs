using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking this area closes the tip panel.
/// </summary>
public class GirlHideTip : MonoBehaviour,IPointerClickHandler
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        GirlPanel.Instance.GirlTipPanelSct.NotShowTip();
    }
}
