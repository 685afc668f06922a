/*
 * Reusable confirm/cancel dialog. SetData stores two callbacks and optional text, and each button
 * calls its callback (true for confirm, false for cancel) and then hides the dialog.
 */
using UnityEngine.UI;
using UnityEngine;

public class ConfirmOrCancelTips : MonoBehaviour
{
    public Button confirmBtn;
    public Button cancelBtn;
    private DelegateMethod delegateConfirm;
    private DelegateMethod delegateCancel;
    public Text desText;


    /// <summary>
    /// 设置回调和描述
    /// </summary>
    /// <param name="delegateconfirm">确定回调的函数</param>
    /// <param name="delegateCance">取消回调函数</param>
    /// <param name="des">描述</param>
    public void SetData(DelegateMethod delegateconfirm, DelegateMethod delegateCance, string des = null)
    {
        delegateConfirm = delegateconfirm;
        delegateCancel = delegateCance;
        // A null description keeps the text the prefab already shows, and the desText check skips
        // an unassigned Text field.
        if (des != null && desText)
        {
            desText.text = des;
        }
    }

    public void OnClickConfirm()
    {
        if (delegateConfirm != null)
        {
            delegateConfirm(true);
        }
        Close();
    }

    public void OnClickCancel()
    {
        if (delegateCancel != null)
        {
            delegateCancel(false);
        }
        Close();
    }

    private void Close()
    {
        // The dialog is hidden rather than destroyed, so the same object can be shown again after
        // a new SetData call.
        this.gameObject.SetActive(false);
    }

    //委托
    public delegate void DelegateMethod(bool istrue);
}
