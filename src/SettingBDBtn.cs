/*
 * A settings tab button with the same select behaviour as the other tabs. It also selects itself
 * when it starts, or is enabled again, while SettingBtn.indexState is 3.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingBDBtn : MonoBehaviour , SettingInterface, IPointerDownHandler, IPointerUpHandler {

    public Image _btnImg;
    public Text _selectTxt;
    public Text _disSelectTxt;
    public Animation _animation;
    public GameObject _optionObj;
    /// <summary>
    /// Set at the end of Start, so OnEnable acts only on later activations; on the first activation
    /// Unity calls OnEnable before Start, and Start already makes the check.
    /// </summary>
    private bool isInit = false;
    
	// Use this for initialization
	void Start () {
        if (SettingBtn.indexState == 3)
        {
            Click();
        }
        isInit = true;
    }

    void OnEnable()
    {
        if (isInit && SettingBtn.indexState == 3)
        {
            Click();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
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
        // Guards against repeat selection: if Start or OnEnable fires while this tab is already
        // selected, nothing changes.
        if (SettingPanel.Instance.SettingBtnsScript._nowBtn == this)
            return;

        //交换图片
        Sprite theSprite = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        // The sprites are exchanged, not just set, so the selected-look sprite moves from the old
        // tab to this one and the old tab gets this tab's normal sprite.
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
        // SettingPanel.nowOptionObj must already be set, since the line above hides it. This tab's
        // panel is then shown and recorded as the open one.
        _optionObj.SetActive(true);
        SettingPanel.Instance.nowOptionObj = _optionObj;
    }

    public void Open()
    {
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
