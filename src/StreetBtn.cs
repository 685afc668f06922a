/*
 * Opens the street page after fetching its data from the server, but only once some girl has
 * passed day 9. A click passes the day check, then RayClick sends a signed HTTP request. The
 * success callback stores the response, sets b_thisBtn and calls CloseMain. Create, subscribed to
 * HideUI_Event, shows UIStreetMainPage with that data while the flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PribeZa.UI;
public class StreetBtn : MonoBehaviour, IPointerClickHandler
{
    public CanvasGroup CanvasGroupScript;
    private bool b_thisBtn = false;
    public static bool bTip;
    public UGUISpriteAnimation _btnFrameCtsScript;
    public Image _tipImg;

    /// <summary>
    /// Response from the "street" request, handed unchanged to the page.
    /// </summary>
    object jsonData;


    // Use this for initialization
    void Start()
    {
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(this.Create);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {

        bool isNoneUnlock = false;
        for (int i = 0; i < GameMain.m_GirlInfo.Count; ++i)
        {
            // One girl past day 9 is enough to unlock the street. Otherwise a system message says
            // it unlocks at chapter ten and the click ends.
            if (GameMain.m_GirlInfo[i].Day > 9)
            {
                isNoneUnlock = true;
                break;
            }
        }
        if (!isNoneUnlock)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "街区将在第十章解锁！", "", null, null, false);
            return;
        }
        RayClick();
    }

    public void Create()
    {
        if (b_thisBtn)
        {
            TTUIPage.ShowPage<UIStreetMainPage>(jsonData);
        }
        // Cleared in every case, so stored data opens the page at most once per request.
        b_thisBtn = false;
    }

    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
            return;
        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {


            // The failure callback is empty, so a failed request leaves the flag unset and does
            // not call CloseMain.
            NetLinkerManager.Http_Get_Bytes_Sign("street", e =>
            {
                jsonData = e;
                b_thisBtn = true;
                GameMain.CloseMain();
            }, (es) =>
            {
            }, 5);


        }
    }
}
