/*
 * A settings tab button that becomes the selected tab when clicked. It trades sprites with the
 * previously selected button, flips both buttons' text states, moves the selection frame to its
 * own height, and shows its option panel in place of the old one. The selected button and the open
 * panel are stored on SettingPanel and its SettingBtns and shared with the other tabs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingAUBtn : MonoBehaviour, SettingInterface , IPointerDownHandler, IPointerUpHandler
{
    public Image _btnImg;
    public Text _selectTxt;
    public Text _disSelectTxt;
    public Animation _animation;
    public GameObject _optionObj;

    // Use this for initialization
    void Start()
    {
        // Registers this button as selected at startup without swapping sprites or opening its
        // panel, so its scene setup must already look selected.
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;
    }

    // Update is called once per frame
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
        // Clicking the already selected tab does nothing, which keeps the swap from running
        // against the button itself.
        if (SettingPanel.Instance.SettingBtnsScript._nowBtn == this)
            return;

        //交换图片
        Sprite theSprite = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        // The previous button is taken from _nowBtn before that field is reassigned below;
        // reassigning first would make the swap run against this button itself.
        SettingPanel.Instance.SettingBtnsScript._nowBtn.SetSprite(_btnImg.sprite);
        _btnImg.sprite = theSprite;

        //选择文字改变
        SettingPanel.Instance.SettingBtnsScript._nowBtn.DisSelectTxt();
        SelectTxt();

        //选择框的位置改为按钮的y轴
        SettingPanel.Instance.SettingBtnsScript.SetSelectFramePosY(this.transform.position.y);
        
        //改变对象
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;

        //打开选项
        SettingPanel.Instance.nowOptionObj.SetActive(false);
        _optionObj.SetActive(true);
        SettingPanel.Instance.nowOptionObj = _optionObj;
        
    }

    public Sprite GetSprite()
    {
        return _btnImg.sprite;
    }

    public void SetSprite(Sprite theSprite)
    {
        _btnImg.sprite = theSprite;
    }

    public void SelectTxt()
    {
        _selectTxt.enabled = true;
        _disSelectTxt.enabled = false; 
    }

    public void DisSelectTxt()
    {
        _selectTxt.enabled = false;
        _disSelectTxt.enabled = true; 
    }
}
