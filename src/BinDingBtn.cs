/*
 * Popup whose buttons either open the binding view through SettingBtn or just destroy the popup.
 */
using UnityEngine;

public class BinDingBtn : MonoBehaviour
{
    /// <summary>
    /// 打开绑定界面并关闭自身
    /// </summary>
    public void OnClickBinDing()
    {
        SettingBtn.Instance.OpenBinDing();
        OnClickClose();
    }

    public void OnClickClose()
    {
        GameObject.Destroy(gameObject);
    }
}
