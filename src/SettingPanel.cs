/*
 * Holds the settings screen's shared state: the tab list, the head pickers, the option page now
 * shown, and a flag for a head change that has been sent. Other settings scripts reach it through
 * Instance, which is only set once Start has run.
 */
using UnityEngine;

public class SettingPanel : MonoBehaviour {

    public Animation _animtaion;
    public GameObject nowOptionObj;

    public GameObject SetsObj;

    public SettingHeads SettingHeadsScript;
    public SettingBtns SettingBtnsScript;
    public SettingSelectHead SettingSelectHeadScript;
    public GameObject ReturnBtnObj;

    [HideInInspector]
    public bool bIsSendHead;

    private static SettingPanel _instance;

    void Start()
    {
        _instance = this;

        // The panel plays its JumpOut clip as soon as it starts.
        JumpOut();
    }

    void Update()
    {

    }

    public void JumpOut()
    {
        _animtaion.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animtaion.Play("JumpIn");
    }

    public static SettingPanel Instance
    {
        get{ return _instance; }
    }
}
