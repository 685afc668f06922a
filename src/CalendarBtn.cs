/*
 * Opens the calendar panel in two stages. OnClick marks this button and asks GameMain to hide the
 * main UI, and CreateWork, subscribed to HideUI_Event, loads the panel only if this button set the
 * mark. ChangePanelCreate loads the same panel directly when Commons reports a panel change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CalendarBtn : MonoBehaviour
{

    /// <summary>
    /// Set by OnClick and cleared by CreateWork, so the shared HideUI_Event opens the calendar only
    /// when this button caused the hide.
    /// </summary>
    bool b_thisBtn;

    GameObject Obj;


    // Use this for initialization
    void Start()
    {
        GameMain.Instance.HideUI_Event += CreateWork;
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnClick()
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


    //创建物品
    public void CreateWork()
    {
        if (b_thisBtn)
        {
            if (Obj == null)
            {
                // The panel is parented to the main camera with unit scale and zero offset; when
                // Obj is already set, nothing is loaded or reactivated here.
                UIResourceLoadMgr.LoadUIPanel("Calendar/CalendarCanvas", (o, objs) =>
                 {

                     Obj = o as GameObject;

                     Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                     Obj.transform.localScale = Vector3.one;
                     Obj.transform.localPosition = Vector3.zero;
                 });
            }
           
        }

        b_thisBtn = false;
    }

    /// <summary>
    /// 判断切面
    /// </summary>
    public void ChangePanelCreate()
    {
        if (Commons.Instance.byChangePanel == 0) return;

         if (Obj == null)
        {
             UIResourceLoadMgr.LoadUIPanel("Calendar/CalendarCanvas", (o, objs) =>
              {

                  Obj = o as GameObject;

                  Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                  Obj.transform.localScale = Vector3.one;
                  Obj.transform.localPosition = Vector3.zero;
              });
        }
    }
}
