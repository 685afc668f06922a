/*
 * Adds the frame time to f_gapTimer on each frame while b_count is true; its pointer-down and
 * pointer-up handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MemoryXZSmall : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{

    #region 本地――非静态――变量
    private float f_gapTimer;
    private bool b_count;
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
        if (b_count)
        {
            f_gapTimer += Time.deltaTime;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
       #endregion

}
