/*
 * Root of the sign-in window, reachable through Instance once Start has run. It registers itself
 * as MainBtnsCtr's return handler, which routes Return to the SignReturn button. JumpOut and
 * JumpIn play the opening and closing animations. Click destroys the window and shows the main UI
 * unless a guild change is pending, in which case it only clears that flag.
 */
using UnityEngine;

public class SignCanvas : MonoBehaviour,InterFReturn
{
    public Signs SignsScript;

    public Animation _animation;
    static SignCanvas _instance;

    public bool bCreateGuild = false;

    public SignReturn _signReturn;
    public GameObject FreeVidioBtn;

    [HideInInspector]
    public bool bHasVedio;

    public static SignCanvas Instance
    {
        get
        {
            return _instance;
        }
    }


    void Start()
    {
        _instance = this;
        MainBtnsCtr.Instance.ITReturn = this;
    }

    void Update()
    {

    }

    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    public void Click()
    {
        if (!MainBtnsCtr.Instance.bIsGuildChange)
            GameMain.Instance.ShowUI();
        else
        {
            MainBtnsCtr.Instance.bIsGuildChange = false;
        }
        Destroy(gameObject);
    }

    public void JumpOver()
    {

    }

    public void Return()
    {
        _signReturn.Click();
    }
}
