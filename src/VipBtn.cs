/*
 * Opens the VIP canvas from a main-screen button. OnClick filters by pay guide, guide step, video,
 * special-event state and the main lock, then sets b_thisBtn and calls HideUI. CreateWork,
 * subscribed to HideUI_Event, loads the canvas once, or reactivates it and refreshes its shop,
 * while that flag is set. ChangePanelCreate opens it directly when byChangePanel is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class VipBtn : MonoBehaviour
{
    private bool b_thisBtn = false;
    GameObject Obj;
    // Use this for initialization
    void Start()
    {
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(this.CreateWork);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        if (Commons.Instance.PayGuilde != null)
            return;
        // Below guide step 210, a playing video blocks the click. From step 210 on, the
        // special-event guide blocks it instead.
        if (Commons.Instance.byGuideStep < 210)
        {
            if (MainBtnsCtr.bHasPlayVido)
                return;
        }
        else
        {
            if (SpEventButton.Instance.bHasCreateSpG)
                return;
        }
        if (GameMain.Instance.MainLock)
        {
            b_thisBtn = true;
            GameMain.Instance.HideUI();
        }
    }

    public void CreateWork()
    {
        if (b_thisBtn)
        {
            if (Obj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Vip/VipCanvas", (o, objs) =>
                {
                    Obj = o as GameObject;
                    Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    Obj.transform.localScale = Vector3.one;
                    Obj.transform.localPosition = Vector3.zero;
                });
            }
            else
            {
                Obj.SetActive(true);
                // Only the reuse path calls CheckShopShow; a fresh load does not call it here.
                VipPanel.Instance.CheckShopShow();
            }
        }
        // Cleared in every case, so a request is used by a single HideUI_Event.
        b_thisBtn = false;
    }

    public void ChangePanelCreate()
    {
        // Returns without opening when byChangePanel is 0. Unlike CreateWork, the reuse path below
        // only reactivates the canvas and skips CheckShopShow.
        if (Commons.Instance.byChangePanel == 0)
            return;
        if (Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Vip/VipCanvas", (o, objs) =>
            {
                Obj = o as GameObject;
                Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                Obj.transform.localScale = Vector3.one;
                Obj.transform.localPosition = Vector3.zero;
            });
        }
        else
        {
            Obj.SetActive(true);
        }
    }
}
