/*
 * Closes the VIP upgrade popup: a click runs the static VipUpCanvas callback, if one is set, and
 * destroys FatherObj; pointer down and up each play a clip on _animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;//点击事件需要引用的命名空间

public class VipUpCancelBtn : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler {

    //叉叉按钮--升级VIP
    public GameObject FatherObj;
    public Animation _animation;

    void Start () {
    }

    void Update () {
    }

    //弹起
    public void OnPointerUp(PointerEventData eventData)
    {
        this._animation.Play("Press");
    }

    //按下
    public void OnPointerDown(PointerEventData eventData)
    {
        this._animation.Play("Normal");
    }

    //点击
    public void OnPointerClick(PointerEventData eventData)
    {
        //判断回调
        if (VipUpCanvas.mCallFun != null)
        {
            VipUpCanvas.mCallFun();
            // Cleared so that a later close does not run it again.
            VipUpCanvas.mCallFun = null;
        }
        Destroy(FatherObj);
    }

    //普通按钮用脚本点击
    public void Click()
    {
    }

}
