/*
 * Confirms a paid extra task start: a click sends a start-task request for the id held by
 * MissionBuyStart, logs the purchase with its price and hides the buy panel, while press and
 * release swap animations.
 */
using ProtoTask;
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionBuyStartBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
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

    public void OnPointerClick(PointerEventData eventData)
    {
        CTS_StartTask cTS_StartTask = new CTS_StartTask();
        // Type 1 marks this paid start; MissionSWBtn sends type 0 for a regular start.
        cTS_StartTask.type = 1;
        cTS_StartTask.num = MissionPanel.Instance.MissionBuyStartScript.SendID;
        ManagerScript.Instance.m_ClientNetwork.Send(cTS_StartTask, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_StartTask, false);

        // The logged price is the static value SetPrice stored when the panel was opened.
        TalkingDataCtr.Instance.PurchaseUse("任务额外次数", 1, Missions.iImmAddMissPay);

        MissionPanel.Instance.MissionBuyStartScript.gameObject.SetActive(false);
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
    }
}
