/*
 * Opens the limited card pool page. A click, accepted only when the main UI is unlocked and no pay
 * guide is showing, hides the main UI. The HideUI_Event handler Create then requests
 * dessert/voucher and shows UIDrawMainPage with the response's data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PribeZa.UI;
using LitJson;

/// <summary>
/// 限定卡池按钮
/// </summary>

public class CardsBtn : MonoBehaviour, IPointerClickHandler {


    public CanvasGroup CanvasGroupScript;

    public static bool bTip;

    public UGUISpriteAnimation _btnFrameCtsScript;

    public  Image _tipImg;

    bool b_thisBtn;




    // Use this for initialization
    void Start()
    {

        GameMain.Instance.HideUI_Event += Create;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    public void Create()
    {
        if (b_thisBtn)
        {

            // Background music is paused while the draw page is open, and the page's hide callback
            // resumes it and reopens the main UI. A failed request reopens the main UI directly,
            // and the final 5 is passed to the request helper as it stands.
            NetLinkerManager.Http_Get_Bytes_Sign("dessert/voucher", (jd) =>
            {
                JsonData m_jsdata = jd;
                MainAudioSources.Instance._backSouce.Pause();
                TTUIPage.ShowPage<UIDrawMainPage>(m_jsdata["data"]);
                TTUIPage.GetPage<UIDrawMainPage>().mHindCall =    (o)=> {
                    MainAudioSources.Instance.OpenBackMusic();
                    GameMain.OpenMain();
                };
            }
        , err =>
        {
            GameMain.OpenMain();
        }
        , 5);
        }


        b_thisBtn = false;
    }


    public void RayClick()
    {
       
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }

        if (GameMain.Instance.MainLock && (!MainBtnsCtr.Instance.bChangeDayOut))
        {
            b_thisBtn = true;

            GameMain.Instance.HideUI();
        }


    }
}
