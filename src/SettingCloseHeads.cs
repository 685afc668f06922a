/*
 * Close button for the avatar list. Pressing plays "Press" and releasing plays "Normal". A
 * completed click hides HeadsObj and shows the settings content and the return button again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingCloseHeads : MonoBehaviour , IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public GameObject HeadsObj;
    public Animation _animation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Click()
    {
    }

    public void OnPointerDown(PointerEventData dataData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData dataData)
    {
        _animation.Play("Normal");
    }

    /// <summary>
    /// Unity sends the click after OnPointerUp, and only when the press and the release happen on
    /// the same object.
    /// </summary>
    public void OnPointerClick(PointerEventData dataData)
    {
        //关闭头像
        SettingPanel.Instance.ReturnBtnObj.SetActive(true);
        SettingPanel.Instance.SetsObj.SetActive(true);
        HeadsObj.SetActive(false);
    }
}
