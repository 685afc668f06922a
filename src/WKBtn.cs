/*
 * Work button of the main screen. A click, or an automatic click one second after Start on guide
 * steps 66 and 70, passes guide and lock checks, sets b_thisBtn and hides the main UI. CreateWork,
 * attached to GameMain.HideUI_Event, then loads the work canvas the first time and reactivates it
 * afterwards. ComTip shows the tip image and lists WORK_BUTTON in MainBtnsCtr.listAniBtn when work
 * can be started.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WKBtn : MonoBehaviour, IPointerClickHandler
{
    public Image _tipImg;//待新奇工作时的提示图
    public CanvasGroup CanvasGroupScript;//UI显示控制器
    public UGUISpriteAnimation BtnFrameCtrScr;

    /// <summary>
    /// 此键是否被触发
    /// </summary>
    bool b_thisBtn = false;
    /// <summary>
    /// 工作场景对象
    /// </summary>
    GameObject WorkObj = null;

    private void Start()
    {
        GameMain.Instance.HideUI_Event += CreateWork;
        if (Commons.Instance.byGuideStep == 66 || Commons.Instance.byGuideStep == 70) //教导：步骤为66或者70
        {
            // bSpOpen lets the guide gate in RayClick pass once, and RayClick then clears it.
            MainBtnsCtr.Instance.bSpOpen = true;
            StartCoroutine(OPENE());
        }
        ComTip();
    }
    IEnumerator OPENE()
    {
        yield return new WaitForSeconds(1.0f);
        RayClick();
    }
    private void Update()
    {

    }
    public void OnPointerClick(PointerEventData eventData) //停靠在按钮时，执行按下的操作--实际动作为点击按钮
    {
        RayClick();
    }

    public void RayClick()
    {
        if (Commons.Instance.PayGuilde != null)
        {
            return;
        }
        // Steps 66 and 70 skip the mask check so that the automatic click from OPENE goes through.
        if (Commons.Instance.byGuideStep < 210 && Commons.Instance.byGuideStep != 66 && Commons.Instance.byGuideStep != 70)//处于引导阶段
        {
            //GuideCanvas实例对象不等于null，且退按钮被按压，主角阅读状态[阅读状态下不可操作游戏按键]
            if (Commons.Instance.GuideCanvasScript != null)
            {
                if (Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.activeSelf || MainBtnsCtr.bHasPlayVido)
                {
                    return;
                }
            }
        }
        else//不处于引导时期
        {
            if (SpEventButton.Instance.bHasCreateSpG)
            {
                return;
            }
        }
        //游戏场景可以操作，且不处于切换晚上状态.触摸按键2级事件开启
        if (GameMain.Instance.MainLock && !MainBtnsCtr.Instance.bChangeDayOut)
        {
            // While the guide runs, only step 63 (which advances the guide), step 87 or a pending
            // bSpOpen get past here.
            if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
            {
                if (Commons.Instance.byGuideStep == 63)
                {
                    Commons.Instance.GuideCanvasScript.NextStep();
                }
                else if (Commons.Instance.byGuideStep != 87 && !MainBtnsCtr.Instance.bSpOpen)
                {
                    return;
                }

                MainBtnsCtr.Instance.bSpOpen = false;

            }
            b_thisBtn = true;

            // HideUI plays the Hide state and clears MainLock; the panel itself opens when
            // HideUI_Event is raised.
            GameMain.Instance.HideUI();//触发隐藏UI事件

        }
    }
    public void CreateWork()
    {
        if (b_thisBtn)
        {
            if (WorkObj == null)
            {
                UIResourceLoadMgr.LoadUIPanel("Work/WorkCanvas", delegate (UnityEngine.Object obj, object[] param)
                {
                    WorkObj = obj as GameObject;
                    WorkObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
                    WorkObj.transform.localScale = Vector3.one;
                    WorkObj.transform.localPosition = Vector3.zero;
                }, new object[0]);
            }
            else
            {
                WorkObj.SetActive(true);
                // Only a reopen makes WorkPanel the ITReturn target; a first load leaves it
                // unchanged.
                MainBtnsCtr.Instance.ITReturn = WorkPanel.Instance;
                WorkPanel.Instance.JumpOut();
                WorkPanel.Instance.WorkMissionsScript.WorkState();
            }
        }
        // Cleared even when this button was not clicked, so a stale flag cannot open the panel
        // later.
        b_thisBtn = false;
    }

    public void ChangePanelCreate()
    {
        if (WorkObj == null)
        {
            // Unlike CreateWork, this loads synchronously from Resources and ignores b_thisBtn.
            WorkObj = Instantiate(Resources.Load("Work/WorkCanvas")) as GameObject;
            WorkObj.transform.SetParent(GameMain.Instance.m_MainCamera.transform);
            WorkObj.transform.localScale = Vector3.one;
            WorkObj.transform.localPosition = Vector3.zero;
        }
        else
        {
            WorkObj.SetActive(true);
            WorkPanel.Instance.JumpOut();
            WorkPanel.Instance.WorkMissionsScript.WorkState();//重置/更新工作面板
        }
    }

    //判断是否有工作可做
    public void ComTip()
    {
        byte leftTime = 0;
        if (WorkPanel.Instance == null)
        {
            for (int i = 0; i < Commons.Instance.VipTime.Count; i++)
            {
                // Remaining work is the dg allowance for the current VIP level minus Work_Count,
                // e.g. 5 - 2 = 3; with an empty VipTime list it stays 0.
                leftTime = (byte)((byte)Commons.Instance.VipTime[Commons.by_S_VIPLv]["dg"] - GameMain.m_RoleData.BinaryData.Work_Count);
            }

        }
        else
        {
            leftTime = WorkPanel.Instance.ComputeLeftTime();
        }
        if (leftTime > 0)
        {

            // The tip stays on only if every entry has starttime 1: the first other entry hides it
            // and returns, and an empty list leaves the tip as it was.
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].starttime == 1 )
                {
                    _tipImg.enabled = true;
                    if (!MainBtnsCtr.Instance.listAniBtn.Contains((byte)SystemKey.WORK_BUTTON))
                    {
                        MainBtnsCtr.Instance.listAniBtn.Add ((byte)SystemKey.WORK_BUTTON);
                    }
                }
                else
                {
                    _tipImg.enabled = false;
                    if (MainBtnsCtr.Instance.listAniBtn.Contains((byte)SystemKey.WORK_BUTTON))
                    {
                        MainBtnsCtr.Instance.listAniBtn.Remove((byte)SystemKey.WORK_BUTTON);
                    }
                    return;

                }
            }
        }
        else
        {
            _tipImg.enabled = false;
            if (MainBtnsCtr.Instance.listAniBtn.Contains((byte)SystemKey.WORK_BUTTON))
            {
                MainBtnsCtr.Instance.listAniBtn.Remove((byte)SystemKey.WORK_BUTTON);
            }
        }
    }
}
