/*
 * Phone contact button. Pointer down and up play the Press and Normal clips, and Click starts a
 * call to the contact chosen by byWitch. Click does nothing while the phone panel is opening or
 * moving. Otherwise it records the choice on the call panel and starts the head move from
 * headTrans's world position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhoneCallBtn : MonoBehaviour,  IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    public Transform headTrans;
    public PhonePepole PhonePepoleScript;
    public byte byWitch;   

    void Start()
    {

    }
    void Update()
    {

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void Click()
    {
        if (PhonePanel.bOpenAniDown)
            return;
        if (PhonePanel.Instance.bIsMoving)
            return;
        // The choice is stored before the guide check below, so a refused call still leaves
        // bySelectWitch updated.
        PhonePanel.Instance.PhoneCallPanelScript.bySelectWitch = byWitch;
        // Choice 0 advances the guide when it is at step 54. Any other choice returns early before
        // guide step 210. Past that step, it loads the help canvas under the main camera only
        // once.
        if (byWitch == 0)
        {
            if (Commons.Instance.byGuideStep == 54)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        else
        {
            if (Commons.Instance.byGuideStep < 210)
                return;
            if (!PhonePanel.Instance.bIsCreateHelp)
            {
                // The flag is set before the asynchronous load, so a second tap cannot request the
                // canvas twice.
                PhonePanel.Instance.bIsCreateHelp = true;
                UIResourceLoadMgr.LoadUIPanel("Help/HelpCanvas", delegate(Object o, object[] objs)
                {                   
                    GameObject obj = o as GameObject;
                    obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;
                });
            }
        }
        PhonePanel.Instance.StartMovePhoneHead(byWitch,headTrans.position);
    }
}
