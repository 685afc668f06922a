/*
 * Tab button of the memory screen, told apart by byBtnOrder 0 to 4. A click, when MemoryPanel is
 * neither locked nor loading, selects the tab through SelectThis, which updates the highlight and
 * the shared MemorySingleBtns state. It then hides the tip and either starts the list script's
 * Init coroutine or, once that script is initialised, swaps the visible list object and starts its
 * entrance. NewTip shows a one-time marker for tabs 1 to 3 when Commons flags new content for the
 * girl now on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MemorySingleBtn : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IPointerClickHandler
{

    #region 本地――非静态――变量

   
    #endregion

    #region 共有――非静态――变量
    public Image _selectImg;
    public Image _lightImg;
    public Text _nameText;
    public GameObject NewTipObj;
    /// <summary>
    /// Matches the switch cases in ClickThis and NewTip, and is stored in
    /// MemorySingleBtns._byNowOder when this button is selected.
    /// </summary>
    public byte byBtnOrder;//自己的序号

    #endregion

    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法
    void Start()
    {
       NewTip();
    }

    void Update()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
       
    }

    public void OnPointerDown(PointerEventData eventData)
    {
       
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!MemoryPanel.Instance.bIsLock && !MemoryPanel.Instance.bIsLoading)
        {
            ClickThis();
        }
    }

    public void ClickThis()
    {
        // Clicking the tab that is already selected does nothing; because SelectThis runs before
        // the Init branch below, a second click while initialisation runs also stops here.
        if (MemorySingleBtns.Instance._byNowOder == byBtnOrder)
        {
            return;
        }
        if (!MemoryPanel.Instance.bIsTieOver)
        {
            return;
        }
        // Selection happens before the switch, so the highlight moves even when the branch below
        // only starts initialisation.
        SelectThis();

        MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();

        switch (byBtnOrder)
        {
            case 0:
                // Tab 0 has no isInit check and no CheckNewTip, unlike tabs 1 to 3.
                MemoryPanel.Instance.StartTie = MemoryPanel.Instance.MemorHuiYisScript;

                // The old object is hidden before the reference is replaced; otherwise the
                // previous list would stay visible beside the new one.
                MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
                MemorySingleBtns.Instance._nowMemoryObj = MemoryPanel.Instance.MemorHuiYisScript.gameObject;
                MemorySingleBtns.Instance._nowMemoryObj.SetActive(true);

                MemoryPanel.Instance.MemorHuiYisScript.StartTie();

                MemoryPanel.Instance.MemorHuiYisScript.CatchPoint();

                break;

            case 1:
                // When the list is not yet initialised, only InitYH is started here, and the
                // visible list object and the StartTie target stay as they were.
                if (!MemoryPanel.Instance.MemoryYueHuisScript.isInit)
                {
                    StartCoroutine(MemoryPanel.Instance.MemoryYueHuisScript.InitYH());
                }
                else
                {
                    MemoryPanel.Instance.StartTie = MemoryPanel.Instance.MemoryYueHuisScript;

                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
                    MemorySingleBtns.Instance._nowMemoryObj = MemoryPanel.Instance.MemoryYueHuisScript.gameObject;
                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(true);

                    MemoryPanel.Instance.MemoryYueHuisScript.CheckNewTip();
                    MemoryPanel.Instance.MemoryYueHuisScript.StartTie();
                    MemoryPanel.Instance.MemoryYueHuisScript.CatchPoint();
                }

                break;

            case 2:
                if (!MemoryPanel.Instance.MemoryZiPaisScript.isInit)
                {
                    StartCoroutine(MemoryPanel.Instance.MemoryZiPaisScript.InitZP());
                }
                else
                {
                    MemoryPanel.Instance.StartTie = MemoryPanel.Instance.MemoryZiPaisScript;

                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
                    MemorySingleBtns.Instance._nowMemoryObj = MemoryPanel.Instance.MemoryZiPaisScript.gameObject;
                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(true);

                    MemoryPanel.Instance.MemoryZiPaisScript.CheckNewTip();
                    MemoryPanel.Instance.MemoryZiPaisScript.StartTie();
                    MemoryPanel.Instance.MemoryZiPaisScript.CatchPoint();
                }

                break;

            case 3:
                if (!MemoryPanel.Instance.MemoryXieZhensScript.isInit)
                {
                    StartCoroutine(MemoryPanel.Instance.MemoryXieZhensScript.InitXZ());
                }
                else
                {
                    MemoryPanel.Instance.StartTie = MemoryPanel.Instance.MemoryXieZhensScript;

                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
                    MemorySingleBtns.Instance._nowMemoryObj = MemoryPanel.Instance.MemoryXieZhensScript.gameObject;
                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(true);

                    MemoryPanel.Instance.MemoryXieZhensScript.CheckNewTip();
                    MemoryPanel.Instance.MemoryXieZhensScript.StartTie();
                    MemoryPanel.Instance.MemoryXieZhensScript.CatchPoint();
                }

                break;

            case 4:
                if (!MemoryPanel.Instance.MemoryZhenCangsScript.isInit)
                {
                    StartCoroutine(MemoryPanel.Instance.MemoryZhenCangsScript.InitZC());
                }
                else
                {
                    MemoryPanel.Instance.StartTie = MemoryPanel.Instance.MemoryZhenCangsScript;

                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(false);
                    MemorySingleBtns.Instance._nowMemoryObj = MemoryPanel.Instance.MemoryZhenCangsScript.gameObject;
                    MemorySingleBtns.Instance._nowMemoryObj.SetActive(true);

                    // Tab 4 skips CheckNewTip, and NewTip has no case for order 4.
                    MemoryPanel.Instance.MemoryZhenCangsScript.StartTie();
                    MemoryPanel.Instance.MemoryZhenCangsScript.CatchPoint();
                }

                break;
        }
    }

    /// <summary>
    /// Order matters: DisSelect restyles the previous button while _nowMemoryScript still points to
    /// it, and only then is this button stored and styled. _nowMemoryScript must already hold a
    /// button before the first call.
    /// </summary>
    public void SelectThis()
    {
        MemorySingleBtns.Instance._nowMemoryScript.DisSelect();
        MemorySingleBtns.Instance._nowMemoryScript = this;
        MemorySingleBtns.Instance._nowMemoryScript.NotShowNewTip();
        _selectImg.enabled = false;
        _lightImg.enabled = true;
        // The selected text uses a brighter tint (0.984, 0.392, 0.529) than the deselected one
        // (0.815, 0.317, 0.435) in DisSelect.
        _nameText.color =new Color(0.984f,0.392f,0.529f);

        MemorySingleBtns.Instance._byNowOder = byBtnOrder;
    }

    /// <summary>
    /// Restyles the button stored in MemorySingleBtns._nowMemoryScript, not necessarily this one,
    /// by showing _selectImg and hiding _lightImg.
    /// </summary>
    public void DisSelect()
    {
        MemorySingleBtns.Instance._nowMemoryScript._selectImg.enabled = true;
        MemorySingleBtns.Instance._nowMemoryScript._lightImg.enabled = false;
        MemorySingleBtns.Instance._nowMemoryScript._nameText.color = new Color(0.815f , 0.317f , 0.435f);
    }

    /// <summary>
    /// Called from Start and from MemorySingleBtns.NewTip. For orders 1, 2 and 3, the marker shows
    /// only if the matching Commons flag is set and Commons.byGirlOrder equals the panel's
    /// byNowGirlOrder. The flag is then cleared, so the marker appears once per flag. Orders 0 and
    /// 4 leave the marker as it is, and a missing NewTipObj skips everything.
    /// </summary>
    public void NewTip()
    {
        if (NewTipObj != null)
        {
            switch (byBtnOrder)
            {
                case 1://月绘

                  if (Commons.Instance.bYHNew&&Commons.Instance.byGirlOrder==MemoryPanel.Instance.byNowGirlOrder)
                  {
                     NewTipObj.SetActive(true);
                     Commons.Instance.bYHNew = false;
                  }
                  else
                  {
                    NewTipObj.SetActive(false);
                  }
                    break;

                case 2://自拍

                    if (Commons.Instance.bZPNew && Commons.Instance.byGirlOrder == MemoryPanel.Instance.byNowGirlOrder)
                    {
                        NewTipObj.SetActive(true);
                        Commons.Instance.bZPNew = false;
                    }
                    else
                    {
                        NewTipObj.SetActive(false);
                    }
                    break;

                case 3://谢贴

                    if (Commons.Instance.bXZNew && Commons.Instance.byGirlOrder == MemoryPanel.Instance.byNowGirlOrder)
                    {
                        NewTipObj.SetActive(true);
                        Commons.Instance.bXZNew = false;
                    }
                    else
                    {
                        NewTipObj.SetActive(false);
                    }
                    break;

            }
        }
    }

    /// <summary>
    /// Hides the marker if it is showing; SelectThis calls this, so opening a tab clears its
    /// marker.
    /// </summary>
    public void NotShowNewTip()
    {
        if (NewTipObj != null)
        {
            if (NewTipObj.activeSelf)
            {
                NewTipObj.SetActive(false);
            }
        }
    }

    #endregion

}
