/*
 * Shows the player's current head picture and opens the head picker. SetHead loads the texture
 * named touxiang_man_ plus the role's head number into _headImg. Click shows the SettingHeads list
 * and hides the return button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingSelectHead : MonoBehaviour,IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    public RawImage _headImg;

    void Start()
    {
        SetHead();
    }

    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void Click()
    {
        SettingPanel.Instance.SettingHeadsScript.gameObject.SetActive(true);
        SettingPanel.Instance.ReturnBtnObj.SetActive(false);
    }

    public void SetHead()
    {
        // For example, head 3 loads touxiang_man_3.
        string headName = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(headName, null, _headImg);
    }
}
