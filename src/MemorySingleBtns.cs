/*
 * Shared selection state for the memory tab buttons, reached through Instance once its Start has
 * run: the selected button, its order and the list object now shown. CloseMemory puts the screen
 * back to the first tab, with the HuiYis list visible and the scroll positions reset.
 */
using UnityEngine;

public class MemorySingleBtns : MonoBehaviour 
{

    #region 本地――静态――变量

    private static MemorySingleBtns _instance;


    #endregion

    #region 本地――非静态――变量

    #endregion

    #region 共有――非静态――变量

    public MemorySingleBtn _nowMemoryScript;
    public GameObject _nowMemoryObj;

    public MemorySingleBtn[] SingleBtnScritp;

    public byte _byNowOder;

    #endregion

    #region 公有――弱――静态――变量

    public static MemorySingleBtns Instance
    {
        get { return MemorySingleBtns._instance; }
    }

    #endregion

    #region 本地――GameLogic

    #endregion

    #region 共有――GameLogic

    #endregion

    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法
    void Start()
    {
        _instance = this;
    }

    void Update()
    {
    
    }

    /// <summary>
    /// Refreshes the new-content marker on every button in SingleBtnScritp.
    /// </summary>
    public void NewTip()
    {
        for (int i = 0; i < SingleBtnScritp .Length; i++)
        {
            SingleBtnScritp[i].NewTip();
        }
    }

    public void CloseMemory()
    {
        MemoryPanel.Instance.ContentsBack();
        MemoryPanel.Instance.OptionsObj.SetActive(false);
        Instance._nowMemoryObj.SetActive(false);
        Instance._nowMemoryObj = MemoryPanel.Instance.MemorHuiYisScript.gameObject;
        Instance._nowMemoryObj.SetActive(true);
        // Selects the first button in the array, which also clears its marker and updates
        // _byNowOder.
        SingleBtnScritp[0].SelectThis();
    }

    #endregion

    #region 本地――静态――方法

    #endregion

    #region 公有――静态――方法

    #endregion


}
