/*
 * Forwards its public event call to GameMain's DoHideUI_Event handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideCallBack : MonoBehaviour
{
    public void HideCallBack_Event()
    {
        GameMain.Instance.DoHideUI_Event();
    }
}
