/*
 * Two ways to leave the task panel: Click and YHClick both cancel working tasks, play JumpIn and
 * hide the unlock tip, setting byWitchReturn to 1 or 0 so MissionReturnEvent picks the
 * destination; press and release swap animations.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionReturn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Click()
    {
        // Leaving is refused while Missions.bIsImi or bVideoClick is set.
        if (MissionPanel.Instance.MissionsScript.bIsImi || MissionPanel.Instance.MissionsScript.bVideoClick)
        {
            return;
        }
        MainBtnsCtr.Instance.ITReturn = null; 
        MissionPanel.Instance.byWitchReturn = 1;
        MissionPanel.Instance.MissionsScript.CancelWorking();
        MissionPanel.Instance.JumpIn();

        MissionPanel.Instance.MTPScript.gameObject.SetActive(false); 
    }

    public void YHClick()
    {
        // Unlike Click, this also resets the static WitchPhone, skips the bIsImi and bVideoClick
        // checks and leaves MainBtnsCtr's return target unchanged.
        MissionPanel.WitchPhone = 0;
        MissionPanel.Instance.byWitchReturn = 0;
        MissionPanel.Instance.MissionsScript.CancelWorking();
        MissionPanel.Instance.JumpIn();
        MissionPanel.Instance.MTPScript.gameObject.SetActive(false);
    }

    #region 光晕旋转按钮
    #region 按下
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    #endregion

    #region 上拾
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    #endregion 
    #endregion
}
