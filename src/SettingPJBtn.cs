/*
 * A settings tab that takes over the selection on click. It trades sprites with
 * SettingBtns._nowBtn, swaps the selected and unselected texts, and moves the selection frame to
 * its own y. It then replaces the shown option page with its _optionObj. Pressing and releasing
 * play the Press and Normal clips.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingPJBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, SettingInterface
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
        // Clicking the tab already selected returns early, so nothing is swapped.
        if (SettingPanel.Instance.SettingBtnsScript._nowBtn == this)
            return;

        Sprite appearSp = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        SettingPanel.Instance.SettingBtnsScript._nowBtn.SetSprite(_btnImg.sprite);
        _btnImg.sprite = appearSp;

        SettingPanel.Instance.SettingBtnsScript._nowBtn.DisSelectTxt();
        SelectTxt();
        SettingPanel.Instance.SettingBtnsScript.SetSelectFramePosY(transform.position.y);
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;

        // The old page is hidden and this tab's page shown. The reference then moves, so the next
        // tab clicked can hide this page in turn.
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
