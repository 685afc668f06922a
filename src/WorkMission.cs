/*
 * Drives one work-job entry in the work panel. A coroutine first loads the entry's picture and
 * requirement text. WorkState then reads the matching Work_List entry's starttime to choose the
 * idle, running, ready-to-collect, locked or state-4 display, and passes it to the button script
 * through SetBtn. While the job runs, Working ticks once a second through InvokeRepeating,
 * advancing the bar, the percent and the remaining-time text until the entry's starttime is set to
 * 1. Immiditly offers finishing early for gems or, from a later guide step on, by watching an ad,
 * and GetImmiditly (also reached from VedioDown) animates the bar to its new fill. Shared panel
 * flags such as bIsDeadTime, bIsImi and bIsWorkBtn are raised and cleared along these paths.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Utility;

public class WorkMission : MonoBehaviour {
    public Text titleText;
    public RawImage workImg;
    public Text needTimeText;
    public Text rewardText;
    public Text needBilityTxt;
    public Image rateBarImg;
    public Text rateBarText;
    public Text[] Arr_SpecifText;
    public Text timeText;

    public WorkMissionBtns _WMBScript;
    /// <summary>
    /// Changes to this value are passed to _WMBScript.SetBtn so the button matches; the codes are
    /// listed below.
    /// </summary>
    public byte byWorkState;
    //0         打工
    //1         领取报酬
    //2         等级不够
    //3         等待领取
    //4锁定（专属时间）

    private byte by_id;
    /// <summary>
    /// Compared with the int i_comSeconds; C# evaluates uint minus int as long, so the differences
    /// used below can go negative.
    /// </summary>
    private uint ui_workTime;   //秒

    private int i_zhongjiefei;
    private byte by_type1;              //特长类型1
    private byte by_type2;              //特长类型2
    private int i_value1;               //特长1值
    private int i_value2;               //特长2值

    /// <summary>
    /// Set to 1/time and 100/time in InitValue; with time 600, 300 elapsed seconds give a fill of
    /// 0.5 and 50 percent.
    /// </summary>
    private float f_perValue;           //每秒比例（bar）
    private float f_perPerCent;         //每秒百分比

    /// <summary>
    /// Seeded by WorkState from the timestamp difference, incremented by Working, and advanced by
    /// 1800 in VedioDown.
    /// </summary>
    private int i_comSeconds;           //打工完成时间/秒
    private int i_leftSeconds;          //打工倒计时时间/秒
    private string str_leftHour;        //打工倒计时-小时
    private string str_leftMinute;      //打工倒计时-分
    private string str_leftSeconds;     //打工倒计时-秒

    private int i_hour;                 //倒计时打工时间-小时
    private int i_minute;               //倒计时打工时间-分
    private int i_seconds;              //倒计时打工时间-秒

    /// <summary>
    /// Holds the per-tick fill in Working and the target fill for ReduceTimeEffect.
    /// </summary>
    private float f_barAmount;          //立即执行后bar最终值
    private float f_speedTimer;         //立即执行速度计时
    private float f_ratAmountOri;       //执行时bar初值
    /// <summary>
    /// Assigned only at the end of ReduceTimeEffect; both speed-up animations start their percent
    /// text from it.
    /// </summary>
    private int i_nowRate;              //立即完成前当前进度百分比

    /// <summary>
    /// Read-only views of the values InitValue stores.
    /// </summary>
    public int ZhongJieFei { get { return i_zhongjiefei; } }
    public byte Type1 { get { return by_type1; } }
    public byte Type2 { get { return by_type2; } }
    public int Value1 { get { return i_value1; } }
    public int Value2 { get { return i_value2; } }
    public byte ID { get { return by_id; } }

    void Start()
    {
    }

    void Update()
    {
    }

    #region --协程初始化显示--
    /// <summary>
    /// Must run as a coroutine: it yields each frame until the texture callback sets isload, so
    /// ui_workTime, the per-second rates and the requirement text are only set after the image
    /// loads, and WorkState runs last, once everything it reads is in place.
    /// </summary>
    public IEnumerator InitValue(byte id, string name, string img, int time, int reward, int zhongjiefei, byte type1, int value1,
        byte type2, int value2)
    {
        by_id = id;
        titleText.text = name;
        
        //加载
        bool isload = false;
        // The callback only flags completion; workImg is handed to the loader as the target.
        UIResourceLoadMgr.LoadAsset_Texture(img, new OptionalSingleParams((_o) =>
        {
            isload = true;
        }), workImg);
        //加载
        while (isload == false)
        {
            yield return null;
        }

        ui_workTime = (uint)time;
        needTimeText.text = Commons.Instance.HowTime(time);
        rewardText.text = reward + "金币";
        i_zhongjiefei = zhongjiefei;
        by_type1 = type1;
        by_type2 = type2;
        i_value1 = value1;
        i_value2 = value2;

        f_perValue = (float)1 / time;
        f_perPerCent = (float)100 / time;

        // Cleared first so the second requirement can tell whether to start the text or append
        // after a space; type1 1 with value1 50 and type2 3 with value2 30 give "50/文化 30/体能".
        needBilityTxt.text = string.Empty;

        #region -type显示需求-
        // Codes 1 to 4 each map to one ability label; any other value adds nothing.
        if (type1 > 0)
        {
            switch (type1)
            {
                case 1:
                    needBilityTxt.text = value1 + "/文化";
                    break;
                case 2:
                    needBilityTxt.text = value1 + "/艺术";
                    break;
                case 3:
                    needBilityTxt.text = value1 + "/体能";
                    break;
                case 4:
                    needBilityTxt.text = value1 + "/容姿";
                    break;
            }
        }

        if (type2 > 0)
        {
            switch (type2)
            {
                case 1:
                    if (needBilityTxt.text == string.Empty)
                    {
                        needBilityTxt.text = value2 + "/文化";
                    }
                    else
                    {
                        needBilityTxt.text += " " + value2 + "/文化";
                    }
                    break;
                case 2:
                    if (needBilityTxt.text == string.Empty)
                    {
                        needBilityTxt.text = value2 + "/艺术";
                    }
                    else
                    {
                        needBilityTxt.text += " " + value2 + "/艺术";
                    }
                    break;
                case 3:
                    if (needBilityTxt.text == string.Empty)
                    {
                        needBilityTxt.text = value2 + "/体能";
                    }
                    else
                    {
                        needBilityTxt.text += " " + value2 + "/体能";
                    }
                    break;
                case 4:
                    if (needBilityTxt.text == string.Empty)
                    {
                        needBilityTxt.text = value2 + "/容姿";
                    }
                    else
                    {
                        needBilityTxt.text += " " + value2 + "/容姿";
                    }
                    break;
            }
        }
        #endregion
        //state
        WorkState();
    }
    #endregion

    #region --显示状态及倒计时--
    /// <summary>
    /// Expects i_comSeconds to already hold the elapsed seconds, because Working increments that
    /// field rather than the argument; WorkState assigns it just before the call. With zero delay,
    /// InvokeRepeating runs Working at once, so the first second is added immediately.
    /// </summary>
    public void StartWork(int comSeconds)
    {
        rateBarImg.fillAmount = f_perValue * comSeconds;
        rateBarImg.enabled = true;

        byWorkState = 3;
        _WMBScript.SetBtn(byWorkState);

        rateBarText.text = string.Format ("完成 {0}%", f_perPerCent * comSeconds);
        rateBarText.enabled = true;

        InvokeRepeating("Working", 0, 1);

        // Stays true while the job runs; cleared when Working finishes or ImmiditlyEffect ends.
        WorkPanel.Instance.WorkMissionsScript.bIsDeadTime = true;
    }
    private void Working()
	{
        i_comSeconds++;

        f_barAmount = f_perValue * i_comSeconds;
        // Keeps a sliver of the bar visible: any fill below 0.02 is shown as 0.02.
        if (f_barAmount > 0.02f) { rateBarImg.fillAmount = f_barAmount; }
        else { rateBarImg.fillAmount = 0.02f; }

		rateBarText.text = string.Format ("完成 {0}%", (int)(f_perPerCent * i_comSeconds) );

        // On completion the entry's starttime becomes 1, the marker WorkState reads as ready to
        // collect, so a later refresh keeps state 1.
        if (i_comSeconds >= ui_workTime)
        {
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == by_id)
                {
                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 1;
                    break;
                }
            }
            timeText.enabled = false;

            rateBarText.text = "完成100%";
            byWorkState = 1;
            _WMBScript.SetBtn(byWorkState);

            CancelWorking();

            #region --新手教程--
            // Guide steps 66 to 69 all jump to 69; at step 68 the open system message is also
            // hidden before the guide advances.
            if (Commons.Instance.byGuideStep >= 66 && Commons.Instance.byGuideStep <= 69)
            {
                if (Commons.Instance.byGuideStep == 68)
                {
                    SystemMessage.Instance.SystemMessageObj.SetActive(false);
                }
                Commons.Instance.byGuideStep = 69;
                Commons.Instance.GuideCanvasScript.CloseOther();
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            #endregion

            WorkPanel.Instance.WorkMissionsScript.bIsDeadTime = false;
        }

        // Also runs on the finishing tick, where zero seconds remain.
        ComputeLeftTime();
	}
    #endregion

    #region -结束倒计时-
    public void CancelWorking()
	{
        CancelInvoke("Working");
	}
    /// <summary>
    /// Costs one gem per started 120 seconds left: 250 seconds gives ceil(2.08) = 3 gems. The cost
    /// is stored in iImmAddMissPay so ImmiditlyPay can report it.
    /// </summary>
    public void Immiditly()
	{
        float needGems = Mathf.Ceil(i_leftSeconds / 120f);
        WorkPanel.Instance.WorkMissionsScript.iImmAddMissPay = (int)needGems;

        // Before guide step 210 only the gem option exists; from 210 on, an ad option is added
        // when CheckTime(0) allows it, otherwise ComputeCDTime relabels the cancel button each
        // second with the remaining wait.
        if (Commons.Instance.byGuideStep < 210)
        {
            if (GameMain.m_RoleData.Gem < needGems)
            {
                // At guide step 67, a lack of gems hands control to the guide instead of showing
                // the no-gem dialog.
                if (Commons.Instance.byGuideStep == 67)
                {
                    Commons.Instance.GuideCanvasScript.StepOtherFunc69();
                }
                else
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", "宝石不足", NoGem, null, false);
                }
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.Set_CancleButtonName("取消");
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", string.Empty, ImmiditlyPay, Cancel, true);
            }
        }
        else
        {
            Commons.Instance.CompareToday();

            if (GameMain.m_RoleData.Gem < needGems)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                if (Commons.Instance.CheckTime(0))
                {
                    // More than 1800 seconds left means the ad only removes half an hour, matching
                    // the branch taken in VedioDown.
                    if (ui_workTime - i_comSeconds > 1800) { SystemMessage.Instance.Set_CancleButtonName("看广告减半小时"); }
                    else { SystemMessage.Instance.Set_CancleButtonName("看广告立即完成"); }
                    Commons.Instance.bIsAdCancel = false;
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", "宝石不足", NoGem, CheckVedio, CancelPanel, true, true);
                }
                else
                {
                    // Started once a second; NoGem, ImmiditlyPay and CancelPanel each stop it.
                    InvokeRepeating("ComputeCDTime", 0, 1);
                    Commons.Instance.NullMesCal();
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", "宝石不足", NoGem, null, CancelPanel, true, true);
                }
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                if (Commons.Instance.CheckTime(0))
                {
                    if (ui_workTime - i_comSeconds > 1800) { SystemMessage.Instance.Set_CancleButtonName("看广告减半小时"); }
                    else { SystemMessage.Instance.Set_CancleButtonName("看广告立即完成"); }
                    Commons.Instance.bIsAdCancel = false;
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", string.Empty, ImmiditlyPay, CheckVedio, CancelPanel, true, true);
                }
                else
                {
                    InvokeRepeating("ComputeCDTime", 0, 1);
                    Commons.Instance.NullMesCal();
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", string.Empty, ImmiditlyPay, null, CancelPanel, true, true);
                }
            }
        }
    }
    //看视频倒计时
    void ComputeCDTime()
    {
        // Shows whole minutes while at least 60 seconds remain, else seconds: 130 shows 2 minutes,
        // 45 shows 45 seconds. At zero it stops itself and rebuilds the dialog with the ad
        // callback, recomputing the gem cost as Immiditly does.
        if (Commons.Instance.GetOtherSeconds() > 0)
        {
            int j = Commons.Instance.GetOtherSeconds() / 60;
            if (j > 0) { SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + j + "分钟"); }
            else
            {
                j = Commons.Instance.GetOtherSeconds() % 60;
                SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + j + "秒");
            }
        }
        else
        {
            if (ui_workTime - i_comSeconds > 1800) { SystemMessage.Instance.Set_CancleButtonName("看广告减半小时"); }
            else { SystemMessage.Instance.Set_CancleButtonName("看广告立即完成"); }

            CancelInvoke("ComputeCDTime");
            Commons.Instance.bIsAdCancel = false;

            float needGems = Mathf.Ceil(i_leftSeconds / 120f);
            if (GameMain.m_RoleData.Gem < needGems)
            {
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", "宝石不足", NoGem, CheckVedio, CancelPanel, true,true);
            }
            else
            {
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGems + "宝石", string.Empty, ImmiditlyPay, CheckVedio, CancelPanel,true, true);
            }
           
        }
    }
    /// <summary>
    /// Type 0 animates to a full bar; any other type animates to the fill for i_comSeconds, which
    /// VedioDown has already advanced. The starting fill is captured so both animations lerp from
    /// it, and Working is cancelled so it cannot overwrite the bar meanwhile.
    /// </summary>
    public void GetImmiditly(byte type)
    {
        Commons.Instance.CreateSpeedEffect(transform);
        f_ratAmountOri = rateBarImg.fillAmount;
        f_speedTimer = 0;
        if (type == 0)
        {
            // Ticks every 0.02 seconds and adds 0.01 per tick, so about 100 ticks, roughly two
            // seconds, reach the end.
            InvokeRepeating("ImmiditlyEffect", 0, 0.02f);
        }
        else
        {
            f_barAmount = f_perValue * i_comSeconds;
            InvokeRepeating("ReduceTimeEffect", 0, 0.02f);
        }
        CancelWorking();
        MainAudioSources.Instance.PlayEffectSound2(eButtons.speedup);

        WorkPanel.Instance.WorkMissionsScript.bIsImi = true;
    }
    #region -立即执行-
    void ImmiditlyEffect()
	{
        f_speedTimer += 0.01f;
		// When the timer reaches 1 the bar is hidden and emptied, and BtnBig refreshes the state
		// from Work_List.
		rateBarImg.fillAmount = Mathf.Lerp (f_ratAmountOri, 1, f_speedTimer);
		rateBarText.text = string.Format ("完成 {0}%", (int)Mathf.Lerp (i_nowRate, 100, f_speedTimer) );
		if (f_speedTimer >= 1) 
		{
			rateBarText.enabled = false;
			rateBarImg.fillAmount = 0;

            WorkPanel.Instance.WorkMissionsScript.bIsDeadTime = false;
			
			CancelInvoke ("ImmiditlyEffect");
			StartCoroutine (BtnBig ());
		}
	}
	void ReduceTimeEffect()
	{
		// Same 0.01 step as ImmiditlyEffect, ending at the reduced-time fill instead of full.
		f_speedTimer+=0.01f;
		rateBarImg.fillAmount = Mathf.Lerp (f_ratAmountOri,f_barAmount,f_speedTimer);
		rateBarText.text = string.Format ("完成 {0}%", (int)Mathf.Lerp (i_nowRate, f_perPerCent * i_comSeconds, f_speedTimer));
		if (f_speedTimer >= 1) 
		{
			// Records the new percent, restarts the once-a-second Working timer, and moves the
			// stored starttime back 1800 seconds so a later WorkState computes the same elapsed
			// time that VedioDown added locally.
			i_nowRate = (int)(f_perPerCent * i_comSeconds);
			ComputeLeftTime ();
			CancelInvoke ("ReduceTimeEffect");
            WorkPanel.Instance.WorkMissionsScript.bIsImi = false;
            InvokeRepeating ("Working",0,1);
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == by_id)
                {
                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime -= 1800;
                    break;
                }
            }
        }
	}
    void VedioReSet()
    {
        // Clears bIsImi five seconds after an ad is requested, whatever the ad's outcome.
        Invoke("VedioResetCompute", 5);
    }
    void VedioResetCompute()
    {
        WorkPanel.Instance.WorkMissionsScript.bIsImi = false;
    }
    IEnumerator BtnBig()
    {
        // Waits for the speed effect before WorkState re-reads Work_List; VedioDown sets the
        // entry's starttime to 1 beforehand, so the refresh lands on the collect state.
        yield return new WaitForSeconds (0.85f);
		WorkState ();
		_WMBScript.StartBig ();
		yield return new WaitForSeconds (0.5f);
        // bIsImi is cleared only after the button's enlarge animation has had half a second.
        WorkPanel.Instance.WorkMissionsScript.bIsImi = false;
    }
    #endregion
    #endregion

    #region -领取奖励-
    /// <summary>
    /// Returns the entry to idle before the dialog opens; RwardEffect is the callback handed to the
    /// dialog.
    /// </summary>
    public void GetReward()
	{
        rateBarText.enabled = false;
		rateBarImg.enabled = false;

		byWorkState = 0;
		_WMBScript.SetBtn (byWorkState);

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage ("报酬", "获得"+rewardText.text, string.Empty, RwardEffect, null, false);
	}
    #endregion

    /// <summary>
    /// Unlike BtnNormal, this also resets a locked entry and hides the bar and percent text.
    /// </summary>
    public void NormalState()
	{
        rateBarText.enabled = false;
		rateBarImg.enabled = false;

		byWorkState = 0;
		_WMBScript.SetBtn (byWorkState);
	}
    //work状态
	public void WorkState()
	{
		// Classifies by the first matching entry's starttime: 0 means not started (state 4 if the
		// panel already has a job, else 0), 1 means finished and waiting, larger values are the
		// start timestamp. No match leaves state 2.
		timeText.text = "00:00:00";

		for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++) 
		{
			if (by_id == GameMain.m_RoleData.BinaryData.Work_List [i].worknum) 
			{
                //开始计时
                if (GameMain.m_RoleData.BinaryData.Work_List[i].starttime == 0)
                {
                    timeText.enabled = false;
                    if (WorkPanel.Instance.WorkMissionsScript.bHasWork)
                    {
                        byWorkState = 4;
                    }
                    else
                    {
                        byWorkState = 0;
                    }
                }
                else if (GameMain.m_RoleData.BinaryData.Work_List[i].starttime > 1)
                {
                    // Elapsed is the local timestamp plus RoleData_Ex.ServerTimeStamp minus the
                    // start stamp, clamped at 0; a result at or past ui_workTime goes straight to
                    // state 1.
                    i_comSeconds = (int)(ComputeTime.GetTimeStamp() + RoleData_Ex.ServerTimeStamp - 
                        GameMain.m_RoleData.BinaryData.Work_List[i].starttime);
                    if (i_comSeconds < 0) { i_comSeconds = 0; }
                    if (i_comSeconds < ui_workTime)
					{
                        timeText.enabled = true;
                        //打工中
                        byWorkState = 3;
                        StartWork(i_comSeconds);
					}
					else
					{
                        timeText.enabled = false;
                        //领取报酬
                        byWorkState = 1;
                        // Stored so later refreshes take the starttime == 1 branch.
                        GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 1;

                        #region --新手教程--
                        if (Commons.Instance.byGuideStep >= 66 && Commons.Instance.byGuideStep <= 69)
                        {
                            if (Commons.Instance.byGuideStep == 68)
                            {
                                SystemMessage.Instance.SystemMessageObj.SetActive(false);
                            }
                            Commons.Instance.byGuideStep = 69;
                            Commons.Instance.GuideCanvasScript.CloseOther();
                            Commons.Instance.GuideCanvasScript.NextStep();
                        }
                        #endregion
                    }
                }
                else if (GameMain.m_RoleData.BinaryData.Work_List[i].starttime == 1)
                {
                    //领取报酬
                    byWorkState = 1;
                    timeText.enabled = false;
                }

                // Both completed branches share this block to show a full bar at 100 percent.
                if (byWorkState == 1)
				{
                    rateBarText.enabled = true;
					rateBarImg.enabled = true;

					rateBarText.text = "完成100%";
					rateBarImg.fillAmount = 1;

                    timeText.enabled = false;
				}

				_WMBScript.SetBtn (byWorkState);
				return;
			}
		}
        //未解锁
        byWorkState = 2;
        _WMBScript.SetBtn(byWorkState);
    }

	//按钮normalState
	public void BtnNormal()
	{
		//lockstate
		if (byWorkState == 2) 
		{
			return;
		}

		// Only reached for unlocked entries.
		timeText.enabled = false;

		byWorkState = 0;
		_WMBScript.SetBtn (byWorkState);
	}

    /// <summary>
    /// Unlike BtnNormal, this also moves a locked entry to state 0, and touches neither the timer
    /// nor the bar.
    /// </summary>
    public void OpenWork()
    {
        byWorkState = 0;
        _WMBScript.SetBtn(byWorkState);
    }

	public void ComputeLeftTime()
	{
        // Evaluated as long, so an overrun gives a negative count, and every part then falls to
        // its "00" branch.
        i_leftSeconds = (int)(ui_workTime - i_comSeconds);

        // i_hour keeps the whole-Hour portion in seconds, i_minute the remainder within that hour,
        // and i_seconds that remainder modulo Minute; each is divided only when formatted. With
        // Hour 3600 and Minute 60, 3725 seconds split into 3600, 125 and 5 and show 01:02:05.
        i_hour = i_leftSeconds - i_leftSeconds % Commons.Instance.Hour;
        i_minute = i_leftSeconds % Commons.Instance.Hour;
        i_seconds = i_minute % Commons.Instance.Minute;

        //hour
        if (i_hour / Commons.Instance.Hour > 0)
        {
            if (i_hour / Commons.Instance.Hour < 10)
            {
                str_leftHour = "0" + i_hour / Commons.Instance.Hour;
            }
            else
            {
                str_leftHour = (i_hour / Commons.Instance.Hour).ToString();
            }
        }
        else
        {
            str_leftHour = "00";
        }

        //minute
        if (i_minute > 0)
        {
            // A remainder under one Minute passes the outer check but divides to 0, giving "00".
            if (i_minute / Commons.Instance.Minute < 10)
            {
                str_leftMinute = "0" + i_minute / Commons.Instance.Minute;
            }
            else
            {
                str_leftMinute = (i_minute / Commons.Instance.Minute).ToString();
            }
        }
        else
        {
            str_leftMinute = "00";
        }

        //seconds
        if (i_seconds > 0)
        {
            if (i_seconds < 10)
            {
                str_leftSeconds = "0" + i_seconds;
            }
            else
            {
                str_leftSeconds = i_seconds.ToString();
            }
        }
        else
        {
            str_leftSeconds = "00";
        }
		
		timeText.text = string.Format ("{0}:{1}:{2}", str_leftHour, str_leftMinute, str_leftSeconds);
    }
    #region -callback-
    /// <summary>
    /// Stops the cooldown ticker Immiditly may have started, clears the work-button flag and hands
    /// off to the shared no-gem guidance.
    /// </summary>
    public void NoGem()
    {
        CancelInvoke("ComputeCDTime");
        WorkPanel.Instance.bIsWorkBtn = false;

        Commons.Instance.NoGemTipGuild();
    }
    public void Cancel()
    {
        WorkPanel.Instance.bIsWorkBtn = false;
    }
    /// <summary>
    /// Sends the finish request with type 0 for gems; SendVedioToServer uses type 1 for the ad
    /// route.
    /// </summary>
    public void ImmiditlyPay()
    {
        CancelInvoke("ComputeCDTime");

        ProtoWork.CTS_FilishWork tempData = new ProtoWork.CTS_FilishWork();
        tempData.type = 0;
        tempData.num = by_id;
        ManagerScript.Instance.m_ClientNetwork.Send(tempData, (int)Network_Cmd.Work, (int)Network_Work.CTS_FilishWork);

        #region --新手教程--
        // At guide step 68 the guide progress value 70 is also saved.
        if (Commons.Instance.byGuideStep == 68)
        {
            ProtoMain.CTS_SaveNewbie tempData1 = new ProtoMain.CTS_SaveNewbie();
            tempData1.value = 70;
            ManagerScript.Instance.m_ClientNetwork.Send(tempData1, (int)Network_Cmd.Main, (int)Network_Main.CTS_SaveNewbie);
        }
        #endregion

        // Reports the cost Immiditly stored in iImmAddMissPay.
        TalkingDataCtr.Instance.PurchaseUse("打工立即完成", 1, WorkPanel.Instance.WorkMissionsScript.iImmAddMissPay);
    }
    /// <summary>
    /// The gold particle is parented to the panel, placed at the button and given its destination
    /// through SetPos. If this entry's starttime is already 0, bHasWork is cleared and the entry
    /// reset locally with no request; otherwise a pay request for this ID is sent.
    /// </summary>
    public void RwardEffect()
    {
        //reward special effect
        GameObject go = Instantiate(Resources.Load("Particle/gold_root")) as GameObject;
        go.transform.SetParent(WorkPanel.Instance.transform);
        go.transform.position = _WMBScript.transform.position;
        go.transform.localScale = Vector3.one;
        go.GetComponent<RewardEffect>().SetPos(UIRoleInfoMain.Instance.BigScaleScript, UIRoleInfoMain.Instance.MoneyBigSt);

        MainAudioSources.Instance.PlayEffectSound2(eButtons.coinscollect);

        //serverData
        for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
        {
            if (ID == GameMain.m_RoleData.BinaryData.Work_List[i].worknum && GameMain.m_RoleData.BinaryData.Work_List[i].starttime == 0)
            {
                WorkPanel.Instance.WorkMissionsScript.bHasWork = false;
                BtnNormal();
                NormalState();
                return;
            }
        }
        ProtoWork.CTS_PayWork tempData = new ProtoWork.CTS_PayWork();
        tempData.num = (byte)ID;
        ManagerScript.Instance.m_ClientNetwork.Send(tempData, (int)Network_Cmd.Work, (int)Network_Work.CTS_PayWork);
    }

    /// <summary>
    /// Does nothing when CheckTime(0) refuses. bIsImi is raised while the ad shows and VedioReSet
    /// clears it five seconds later.
    /// </summary>
    public void CheckVedio()
    {
        if (!Commons.Instance.CheckTime(0))
        {
            return;
        }
        Commons.Instance.bIsThisAd[0] = true;

        WorkPanel.Instance.WorkMissionsScript.bIsImi = true;
        WorkPanel.Instance.bIsWorkBtn = false;
        VedioReSet();

        // Removing before adding keeps SendVedioToServer registered once, even after repeated
        // taps.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);           
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.AdShow, SendVedioToServer);
        Utility.Singleton<AdMgr>.Instance.ShowAd(AdsSeat.work);
    }

    void OnDisable()
    {
        // Drops the ad listener so a disabled entry sends no finish request.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);           
    }
    public void SendVedioToServer(object[] obj)
    {
        // Unregisters itself first, so one ad event sends one type-1 finish request for this
        // entry.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);           

        ProtoWork.CTS_FilishWork tempData = new ProtoWork.CTS_FilishWork();
        tempData.type = 1;
        tempData.num = by_id;
        ManagerScript.Instance.m_ClientNetwork.Send(tempData, (int)Network_Cmd.Work, (int)Network_Work.CTS_FilishWork);

        TalkingDataCtr.Instance.GuangGao();
    }
    public void CancelPanel()
    {
        CancelInvoke("ComputeCDTime");
        WorkPanel.Instance.bIsWorkBtn = false;
    }
    public void VedioDown()
    {
        // Applies the ad's half hour: with a 3600-second job and 2000 done, 3600 - 3800 = -200, so
        // the job completes through GetImmiditly(0); with 1000 done, 600 remain, i_comSeconds
        // becomes 2800 and GetImmiditly(1) animates the partial advance. The mixed uint and int
        // subtraction runs as long, so it can go below zero.
        if ((ui_workTime - (i_comSeconds + 1800)) <= 0)
        {
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == by_id)
                {
                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 1;
                    break;
                }
            }

            GetImmiditly(0);
        }
        else
        {
            i_comSeconds += 1800;
            GetImmiditly(1);
        }
    }
    #endregion
}
