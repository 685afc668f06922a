/*
 * Opens the shop. OnClick acts only when GameMain.MainLock is true and no PayGuilde exists. It
 * opens tab 0 with a callback that hides the main UI and advances guide step 74. ChangeShopPanel
 * opens tab 1.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Utility;

//商店按钮
public class ShopButton : MonoBehaviour
{
    static DELE_VOID zy = null;
    public void OnClick()
    {
        if (GameMain.Instance.MainLock)
        {
            if (Commons.Instance.PayGuilde != null)
                return;

            ShopMain.OpenShop(() =>
            {
                GameMain.Instance.HideUI();

                if (Commons.Instance.byGuideStep == 74)
                    Commons.Instance.GuideCanvasScript.NextStep();
            }, 0);
        }
    }

    public void ChangeShopPanel()
    {
        ShopMain.OpenShop(null, 1);//change=1 便利店标签页
    }
}
