/*
 * Return button of the memory screen: pressing and releasing play Press and Normal on _animation,
 * and Click backs out one layer unless MemoryPanel reports a lock, an unfinished entrance, shaking
 * or a pending unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 回忆录的返回按钮，回到记忆薄
/// </summary>
public class MemoryReturn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

    #region 本地――非静态――变量
    public Animation _animation;

    #endregion

    #region 共有――非静态――变量

    #endregion

    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法

    void Start()
    {
    
    }

    void Update()
    {

    }

    public void Click()
    {
        if (!MemoryPanel.Instance.bIsTieOver || MemoryPanel.Instance.bIsLock || MemoryPanel.Instance.isShaking||MemoryPanel.Instance.bUnLockSend)
        {
            return;
        }

        MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();

        MemoryPanel.Instance.MemoryXieZhensScript.NowXieZhenScript = null;

        // Layer 0 leaves by playing the panel's JumpIn; layer 1 swaps animations, drops to layer
        // 0, destroys the spawned items and selects the first tab button; any other value only
        // hides the tip.
        if (MemoryPanel.Instance.byWitchLayer == 0)//谢贴集层
        {
            MemoryPanel.Instance.JumpIn();
        }
        else if (MemoryPanel.Instance.byWitchLayer == 1)//谢贴详情层
        {
            MemoryPanel.Instance._sAnimation.Play("SJumpOut");
            MemoryPanel.Instance._oAnimation.Play("OJumpIn");
            MemoryPanel.Instance.byWitchLayer = 0;

            MemoryPanel.Instance.ClearObjs();
            MemorySingleBtns.Instance.CloseMemory();
        }        
    }

    public void GuildChange()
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
    #endregion

}
