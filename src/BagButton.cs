using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main-screen bag button: opens the bag on HideUI_Event, and its new-item dot. A bag update that
/// arrives before the main buttons exist sets bBagTip, and the dot is shown when the button starts.
/// </summary>
public class BagButton : MonoBehaviour
{
    public Image _tipImg;
    public UGUISpriteAnimation _btnFrameCtsScript;

    public static bool bBagTip;

    bool b_thisBtn;
    GameObject Obj;

    void Start()
    {
        GameMain.Instance.HideUI_Event += CreateBag;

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

    public void OnClick()
    {
        if (Commons.Instance.PayGuilde != null)
            return;

        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            b_thisBtn = true;
            GameMain.Instance.HideUI();
        }
    }

    public void CreateBag()
    {
        if (b_thisBtn && Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Bag/BagCanvas", (o, objs) =>
            {
                Obj = o as GameObject;
                Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                Obj.transform.localScale = Vector3.one;
                Obj.transform.localPosition = Vector3.zero;

                // Guide step 83 (the bag button) advances once the bag has opened.
                if (Commons.Instance.byGuideStep == 83)
                    Commons.Instance.GuideCanvasScript.NextStep();
            });
        }
        b_thisBtn = false;
    }
}
