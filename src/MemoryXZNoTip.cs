/*
 * Forwards a pointer click on its object to the linked MemoryXieZhen's RayClick; the pointer-down
 * and pointer-up handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryXZNoTip : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{

    #region 本地――非静态――变量

   
    #endregion

    #region 共有――非静态――变量
    /// <summary>
    /// Has to be assigned in the Inspector, because the click handler calls it without a null
    /// check.
    /// </summary>
    public MemoryXieZhen MemoryXieZhenScript;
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

    public void OnPointerDown(PointerEventData eventData)
    {
     
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    
    }

    public void OnPointerClick(PointerEventData eventData)
    {

        MemoryXieZhenScript.RayClick();
    }
    #endregion

}
