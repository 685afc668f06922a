/*
 * One tab of the settings menu; clicking it makes it the selected tab. Click trades sprites with
 * the tab in SettingBtns._nowBtn so that the selected look moves here. It flips both tabs' text
 * states, moves the selection frame to this tab's height, and swaps SettingPanel.nowOptionObj for
 * this tab's options. The first time this tab is picked on a device, it also runs CreateAddQQGuild
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingMUBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, SettingInterface
{

    public Image _btnImg;
    public Text _selectTxt;
    public Text _disSelectTxt;
    public Animation _animation;
    public GameObject _optionObj;

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void Click()
    {
        // Reclicking the tab that is already selected returns here, leaving sprites, frame and
        // page as they are.
        if (SettingPanel.Instance.SettingBtnsScript._nowBtn == this)
            return;

        // The AddQQS key records that the guide has been shown. Once the key is set it remains, so
        // later clicks skip this block.
        if (!PlayerPrefs.HasKey("AddQQS"))
        {
            Commons.Instance.CreateAddQQGuild();
            PlayerPrefs.SetInt("AddQQS", 1);
        }

        // Sprites are traded rather than set: the old tab gets this tab's image, and this tab gets
        // the image the old tab showed.
        Sprite appearSp = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        SettingPanel.Instance.SettingBtnsScript._nowBtn.SetSprite(_btnImg.sprite);
        _btnImg.sprite = appearSp;

        SettingPanel.Instance.SettingBtnsScript._nowBtn.DisSelectTxt();
        SelectTxt();
        SettingPanel.Instance.SettingBtnsScript.SetSelectFramePosY(transform.position.y);
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;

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
