/*
 * Drives the mission button. It opens the mission panel through the shared hide-UI flow, gates
 * clicks on the tutorial guide step, and runs a mission timer that lights the red dot when it
 * ends. RayClick decides whether a click counts and hides the main UI, and CreateWork then loads
 * the mission panel or reopens and refreshes it. StartOutCompute ticks a counter once a second
 * until it reaches the mission time, then sets the task's starttime to 1 and calls ComTip. ComTip
 * shows the dot and lists 2 in MainBtnsCtr.listAniBtn while starttime is 1.
 */
using System.Collections;
using DG.Tweening;
using LitJson;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 任务按钮脚本
/// </summary>
public class MIBtn : MonoBehaviour, IPointerClickHandler
{

    public Image _tipImg;

    public UGUISpriteAnimation BtnFrameCtrScr;

    bool b_thisBtn;

    GameObject Obj;

    //离开计时器
    int i_OutTimer;
    //任务时间
    int i_missionTime;
    //时间计算
    bool b_isComputing;


    // Use this for initialization
    void Start()
    {
        GameMain.Instance.HideUI_Event += CreateWork;

        // At guide steps 11 and 16 the panel opens by itself one second after start. bSpOpen is
        // set first so that the later RayClick passes the guide check for those steps.
        if (Commons.Instance.byGuideStep == 11 || Commons.Instance.byGuideStep == 16)
        {
            MainBtnsCtr.Instance.bSpOpen = true;
            StartCoroutine(OPENE());
        }
    }

    IEnumerator OPENE()
    {
        yield return new WaitForSeconds(1);

        RayClick();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {

        RayClick();

    }


    public void CreateWork()
    {
        if (b_thisBtn)
        {

            if (Obj == null)
            {

                UIResourceLoadMgr.LoadUIPanel("Mission/MissionCanvas", (o, objs) =>
                 {

                     Obj =  o as GameObject;

                     Obj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                     Obj.transform.localScale = Vector3.one;
                     Obj.transform.localPosition = Vector3.zero;
                 });
            }
            else
            {
                Obj.SetActive(true);
                MissionPanel.Instance.JumpOut();
                MissionPanel.Instance.MissionsScript.SetValue();
            }
        }


        b_thisBtn = false;
    }

    /// <summary>
    /// 创建
    /// </summary>
    public void ChangePanelCreat()
    {
        // Unlike CreateWork, this opens or refreshes the panel without waiting for a click mark or
        // the hide event.
        if (Obj == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Mission/MissionCanvas", (o, objs) =>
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

            MissionPanel.Instance.JumpOut();

            MissionPanel.Instance.MissionsScript.SetValue();
        }
    }


    /// <summary>
    /// 射线打开页面
    /// </summary>
    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }

        // Before step 210, except at steps 11 and 16, clicks are dropped while the guide's back
        // mask is showing or the phone pulse is playing. From step 210, and at steps 11 and 16,
        // they are dropped only while a special event exists.
        if (Commons.Instance.byGuideStep < 210 && Commons.Instance.byGuideStep != 11 && Commons.Instance.byGuideStep != 16)
        {
            if (Commons.Instance.GuideCanvasScript != null)
            {
                if (Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.activeSelf || MainBtnsCtr.bHasPlayVido == true)
                {
                    return;
                }
            }
        }
        else if( SpEventButton.Instance.bHasCreateSpG)
        {
            return;
        }

        //当可以罩住主菜单时，点击才有效 
        if (GameMain.Instance.MainLock && (!MainBtnsCtr.Instance.bChangeDayOut))
        {
            // During the guide, step 7 advances the guide and opens the panel, and steps 36, 48,
            // 61 and 87 open it unless the phone pulse is playing. Any other step needs bSpOpen,
            // which is cleared after any accepted guided click.
            if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
            {
                //位任务介绍
                if (Commons.Instance.byGuideStep == 7)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                //特殊事件
                else if (Commons.Instance.byGuideStep == 36 ||
                    Commons.Instance.byGuideStep == 48 ||
                    Commons.Instance.byGuideStep == 61 ||
                    Commons.Instance.byGuideStep == 87)
                {
                    if (MainBtnsCtr.bHasPlayVido == true)
                    {
                        return;
                    }
                }
                //任务确认
                else
                {
                    if (!MainBtnsCtr.Instance.bSpOpen)
                    {
                        return;
                    }
                }

                MainBtnsCtr.Instance.bSpOpen = false;
            }


            b_thisBtn = true;

            GameMain.Instance.HideUI();
        }
    }

    /// <summary>
    /// 检查红点
    /// </summary>
    public void GetDay()
    {
        byte mDay =0;

        // The column name is built from byGirlOrder plus 1, so girl 0 reads day1; the dot itself
        // is then set by ComTip from the task data.
        var finishRead = SqLiteConnector.Instance.ExecuteQuery("select day"+ (Commons.Instance.byGirlOrder+1)+" from task order by id");

        while (finishRead.Read())
        {
            mDay++;
        }

        MainBtnsCtr.Instance.MIBtnScript.ComTip();

    }

    /// <summary>
    /// 比较红点
    /// </summary>
    public void ComTip()
    {
        // starttime becomes 1 when the timer ends or CompleteCompute runs; any other value hides
        // the dot and removes 2 from the list.
        if (GameMain.m_GirlBinaryData.TaskData.starttime == 1)
        {
            _tipImg.enabled = true;


            if (!MainBtnsCtr.Instance.listAniBtn.Contains(2))
            {
                MainBtnsCtr.Instance.listAniBtn.Add(2);
            }
        }
        else 
        {

            if (MainBtnsCtr.Instance.listAniBtn.Contains(2))
            {
                MainBtnsCtr.Instance.listAniBtn.Remove(2);
            }
            _tipImg.enabled = false;
        }
    }

    /// <summary>
    /// 开始计算
    /// </summary>
    public void StartOutCompute(int computTime,int missionTime)
    {
        // A second call while counting is ignored, so the first timer's values stay. Counting
        // starts at computTime: with computTime 30 and missionTime 60, the dot lights after 30
        // ticks, the first of which runs immediately.
        if (b_isComputing) return;

        i_missionTime = missionTime;

        i_OutTimer = computTime;

        b_isComputing = true;

        InvokeRepeating("OutCompute", 0, 1);

    }


    void OutCompute()
    {
        i_OutTimer++;

        // Once the counter reaches the mission time, the timer stops and the task is marked done
        // in the same way as in CompleteCompute.
        if (i_OutTimer >= i_missionTime)
        {
            b_isComputing = false;

            GameMain.m_GirlBinaryData.TaskData.starttime = 1;

            MainBtnsCtr.Instance.MIBtnScript.ComTip();

            CancelInvoke("OutCompute");
        }
    }

    /// <summary>
    /// 马上完成
    /// </summary>
    public void CompleteCompute() {
        // Ends the countdown at once; cancelling has no effect when no repeat is running.
        i_OutTimer = 0;

        b_isComputing = false;

        GameMain.m_GirlBinaryData.TaskData.starttime = 1;

        MainBtnsCtr.Instance.MIBtnScript.ComTip();

        CancelInvoke("OutCompute");
    }

}
