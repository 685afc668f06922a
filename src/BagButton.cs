using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main-screen bag button's new-item dot. A bag update that arrives before the main buttons exist
/// sets bBagTip, and the dot is shown when the button starts.
/// </summary>
public class BagButton : MonoBehaviour
{
    public Image _tipImg;
    public UGUISpriteAnimation _btnFrameCtsScript;

    public static bool bBagTip;

    void Start()
    {
        if (bBagTip)
        {
            ShowTip();
        }
    }

    public void ShowTip()
    {
        bBagTip = false;
        _tipImg.enabled = true;
        if (!MainBtnsCtr.Instance.listAniBtn.Contains((byte)EnumMainBtn.Bag))
        {
            MainBtnsCtr.Instance.listAniBtn.Add((byte)EnumMainBtn.Bag);
        }
    }
}
