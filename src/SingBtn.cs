/*
 * Opens the sign-in canvas from a main-screen button and shows a red marker driven by
 * SigninActivity. OnClick checks guide, event, pay-guide and lock state, then sets b_thisBtn and
 * calls HideUI. CreateWork, subscribed to HideUI_Event, loads the canvas if it is not loaded yet
 * and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingBtn : MonoBehaviour {

    private bool b_thisBtn = false;
    GameObject Obj;
    public GameObject RedSign;
    // Use this for initialization
    void Start()
    {
        GameMain.Instance.HideUI_Event += new GameMain.OnHideUI(this.CreateWork);
        SetSign();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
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
        if (Commons.Instance.PayGuilde != null)
            return;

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
            // Once Obj is set, a later request does nothing here beyond clearing the flag.
            if (Obj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Sign/SignCanvas", (o, objs) =>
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

    public void SetSign()
    {
        // The marker shows only when SigninActivity is 0 and today's local day of the month is not
        // 31. For example, day 30 shows it and day 31 hides it.
        if (GameMain.m_RoleData.BinaryData.SigninActivity == 0)
        {
            if (System.DateTime.Now.Day != 31)
            {
                RedSign.SetActive(true);
            }
            else
                RedSign.SetActive(false);
        }
        else
            RedSign.SetActive(false);
        // FoldBtn is refreshed afterwards so it can recheck its red state after this marker has
        // changed.
        if (FoldBtn.Instance != null)
        {
            FoldBtn.Instance.CheckRed();
        }
    }
}
