/*
 * Leaves the settings screen, either on tap or when the ReturnMain event fires. It plays JumpIn,
 * reselects the mSettingAUBtn tab, and resets SettingBtn.indexState to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingReturn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public SettingAUBtn mSettingAUBtn;
    public Animation _animation;
    void Start()
    {
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.ReturnMain, ReturnMain);
    }
    void ReturnMain(params object[] obj)
    {
        Click();
    }
    void OnDestroy()
    {
        // Removing the listener here stops the event manager from calling ReturnMain on a
        // destroyed object.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.ReturnMain, ReturnMain);
    }
    public void Click()
    {
        SettingPanel.Instance.JumpIn();
        mSettingAUBtn.Click();
        SettingBtn.indexState = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
