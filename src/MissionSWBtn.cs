/*
 * Click handler for a task's start-work button, running ordered checks: stop during reconnect,
 * shorten the task already running, ignore locked tasks or an open buy panel, send task 8 to the
 * phone return, offer a paid extra start when no uses remain, and otherwise, if the guide allows,
 * request a regular start.
 */
using System;
using ProtoTask;
using UnityEngine;
using UnityEngine.EventSystems;

public class MissionSWBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Mission MissionScript;
    public Animation _animation;
    // Use this for initialization
    void Start()
    {

    }

     /// <summary>
     /// Set when the buy panel opens and cleared by ResetAddMission after three seconds, so clicks
     /// within that time open nothing.
     /// </summary>
     bool bAddMission = false;

    // Update is called once per frame
    void Update()
    {
    }

    public void Click()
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
    public void OnPointerClick(PointerEventData eventData)
    {
        RayClick();
    }

    public void RayClick()
    {
        //断线重连
        if (Commons.Instance.ReconnectScript != null)
            return;

        #region 时间计时未结束，缩短工时，切换页面==》只显示缩短工时
        // While bIsDeadTime is false and this task is the running one (worknum matches, starttime
        // above 1), the click calls ReduceNum and WorkState and starts nothing.
        if (!MissionPanel.Instance.MissionsScript.bIsDeadTime
            && GameMain.m_GirlBinaryData.TaskData.worknum == MissionScript.ID && GameMain.m_GirlBinaryData.TaskData.starttime > 1)
        {
            MissionScript.ReduceNum();
            MissionScript.WorkState();
            return;
        }
        #endregion

        #region 封锁状态
        //封锁状态
        if (MissionScript.LockImg.enabled || MissionPanel.Instance.MissionBuyStartScript.gameObject.activeSelf)
            return;

        // Task 8 never starts from here; it leaves through YHClick instead.
        if(MissionScript.ID==8)
        {
            MissionPanel.Instance.byWitchReturn=0;
            MissionPanel.Instance.MissionReturnScript.YHClick();
            return;
        }
        #endregion

        #region 任务没有缩短时间次数，点击弹出购买缩短时间次数界面
        // With no uses left the click always ends in this block, opening the buy panel at most.
        if (MissionScript.byLeftTimes <= 0)
        {
            #region 购买额外任务次数
            int price=0;

            switch (MissionScript.ID)
            {
                case 1:
                    // Price is the displayed reward divided by 5 (integer division), times 3, plus
                    // 10 times the task's own _add counter; e.g. reward 12 with counter 1 gives 6
                    // + 10 = 16. Ids outside 1–7 keep price 0.
                    price = Convert.ToInt32(MissionScript.rewardText.text)/5*3 + 10 * GameMain.m_RoleData.BinaryData.ds_add;
                    break;
                case 2:
                    price = Convert.ToInt32(MissionScript.rewardText.text) / 5 * 3 + 10 * GameMain.m_RoleData.BinaryData.zf_add;
                    break;
                case 3:
                    price = Convert.ToInt32(MissionScript.rewardText.text) / 5 * 3 + 10 * GameMain.m_RoleData.BinaryData.wg_add;
                    break;
                case 4:
                    price = Convert.ToInt32(MissionScript.rewardText.text) / 5 * 3 + 10 * GameMain.m_RoleData.BinaryData.hc_add;
                    break;
                case 5:
                    price = Convert.ToInt32(MissionScript.rewardText.text) / 5 * 3 + 10 * GameMain.m_RoleData.BinaryData.hylg_add;
                    break;
                case 6:
                    price = Convert.ToInt32(MissionScript.rewardText.text) / 5 * 3 + 10 * GameMain.m_RoleData.BinaryData.yy_add;
                    break;
                case 7:
                    price = Convert.ToInt32(MissionScript.rewardText.text) / 5 * 3 + 10 * GameMain.m_RoleData.BinaryData.dl_add;
                    break;
            }
            //没有扫荡次数 弹出购买面板
            if (GameMain.m_GirlBinaryData.TaskData.starttime == 0 && !bAddMission)
            {
                MissionPanel.Instance.MissionBuyStartScript.SetPrice(price.ToString(), MissionScript.ID,null);
                bAddMission = true;
                Invoke("ResetAddMission", 3f);
            }
            #endregion

            return;
        }
        #endregion

        if (GameMain.m_GirlBinaryData.TaskData.starttime > 0 || MissionScript.byMissionState == 3)
            return;

        // During the guide only task 1 at step 9 (also advancing the guide) or steps 36, 48, 61
        // and 87 get through; other steps swallow the click.
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
        {
            if (MissionScript.ID == 1 && Commons.Instance.byGuideStep == 9)
                Commons.Instance.GuideCanvasScript.NextStep();
            else if (Commons.Instance.byGuideStep == 36 || Commons.Instance.byGuideStep == 48 || Commons.Instance.byGuideStep == 61 || Commons.Instance.byGuideStep == 87)
            {
            }
            else
                return;
        }

        if (MissionScript.ID != 8)
        {
            CTS_StartTask cTS_StartTask = new CTS_StartTask();
            // Type 0 is the regular start; MissionBuyStartBtn sends type 1.
            cTS_StartTask.type = 0;
            cTS_StartTask.num = MissionScript.ID;

            ManagerScript.Instance.m_ClientNetwork.Send(cTS_StartTask, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_StartTask, false);
        }
    }
    void ResetAddMission()
    {
        bAddMission = false;
    }
}
