/*
 * Hides MemoryPanel's tip panel when its object is clicked, through the event system's
 * pointer-click callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryTipHide : MonoBehaviour,IPointerClickHandler
{

    #region 本地――非静态――变量

   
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

    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryPanel.Instance.MemoryTipPanleSct.NotShowTip();
    }
    #endregion

}
