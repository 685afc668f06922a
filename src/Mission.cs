/*
 * Drives one entry of a mission list. It loads the entry's title and image and works out how many
 * daily attempts are left: the VIP-level limit minus the role's counter. From the shared GameMain
 * task data it derives a state code and hands it to _MisScript.SetBtn: 0 startable, 1 running, 2
 * finished, 3 greyed. While a task runs, Missioning is repeated once per second to advance the
 * elapsed seconds, the bar and the countdown text. Finishing early, by gems or by a watched ad,
 * sends CTS_FilishTask to the server, and GetImmiditly animates the bar every 0.02 s. InitValue
 * must finish first, because it sets the id, the duration and the per-second ratios that every
 * other method reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ProtoTask;

public class Mission : MonoBehaviour
{
    public Text titleText;
    public RawImage workImg;
    public Text needTimeText;
    public Text rewardText;
    public Text TimesText;
    public Text []Arr_SpecifText;
    public Image rateBarImg;
    public Text rateBarText;
    public Text timeText;
    /// <summary>
    /// Receives every state code through SetBtn and, after an early finish, the StartBig call.
    /// </summary>
    public MissionsBtns _MisScript;
    /// <summary>
    /// Remaining daily attempts for this mission, computed as the VIP limit minus the matching role
    /// counter and cast to byte; WorkState and NormalBtn grey the button when it is zero.
    /// </summary>
    public byte byLeftTimes;

    public Transform RewardEffectTrans;

    /// <summary>
    /// Its enabled flag doubles as the lock flag: WorkState enables it while the girl's Day is
    /// below byUnLockDay, and NormalBtn returns early while it is enabled.
    /// </summary>
    public Image LockImg;
    public byte byUnLockDay;

    /// <summary>
    /// 0 = startable, 1 = running, 2 = finished with full bar, 3 = greyed (locked, out of attempts,
    /// or another task occupies the slot).
    /// </summary>
    public byte byMissionState;

    /// <summary>
    /// Both objects are hidden for id 8, which shows neither a duration nor a reward.
    /// </summary>
    public GameObject PayTimeObj;
    public GameObject RewardObj;

    /// <summary>
    /// Mission id 1..8; selects which VIP limit and role counter apply, is compared with
    /// TaskData.worknum, and is sent as num in CTS_FilishTask through ID.
    /// </summary>
    private byte by_id;
    /// <summary>
    /// Total mission duration in seconds, as passed to InitValue.
    /// </summary>
    private int i_missionTime;
    /// <summary>
    /// Bar fill gained per elapsed second (1/time); with time 3600, 1800 elapsed seconds give
    /// 1800/3600 = 0.5.
    /// </summary>
    private float f_perValue;
    /// <summary>
    /// Percent gained per elapsed second (100/time); with time 3600, 1800 seconds give 50%.
    /// </summary>
    private float f_perPerCent;
    /// <summary>
    /// Elapsed seconds of the running task; set from timestamps in WorkState, incremented by
    /// Missioning, and advanced by 1800 in VedioDown.
    /// </summary>
    private int i_comSeconds;
    /// <summary>
    /// Seconds still to go, refreshed by ComputeLeftTime; Immiditly and ComputeCDTime derive the
    /// gem cost from it.
    /// </summary>
    private int i_leftSeconds;

    private string str_leftHour;
    private string str_leftMinute;
    private string str_leftSeconds;
    private int i_hour;
    private int i_minute;
    private int i_seconds;
    /// <summary>
    /// Fill the bar should reach; ReduceTimeEffect uses it as its interpolation target.
    /// </summary>
    private float f_barAmount;
    /// <summary>
    /// Interpolation parameter for the speed-up animations; it grows 0.01 per call, so 100 calls
    /// 0.02 s apart take about 2 seconds.
    /// </summary>
    private float f_speedTimer;
    /// <summary>
    /// Bar fill captured when an early finish starts, used as the start value of the interpolation.
    /// </summary>
    private float f_ratAmountOri;
    /// <summary>
    /// Whole percent shown when an early finish starts, used as the starting value of the animated
    /// percent text.
    /// </summary>
    private int i_nowRate;

	// Use this for initialization
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 初始化任务数值
    /// </summary>
    public IEnumerator InitValue(byte id, string name, string img, int time, int reward, byte unlock)
    {
        // Sets the id before anything else, because SetValue, WorkState and ID all read by_id.
        by_id = id;
        titleText.text = name;

		// The coroutine yields each frame until the texture loader's callback sets isload. If that
		// callback never runs, the rest of the setup (attempt counts, duration, state) is never
		// reached.
		bool isload = false;
		UIResourceLoadMgr.LoadAsset_Texture (img, new OptionalSingleParams(o=>{
			isload = true;
		}), workImg);
		while (!isload)
		{
			yield return null;
		}
        byUnLockDay = unlock;
        // Remaining attempts = limit for the current VIP level minus today's counter, e.g. limit 5
        // and counter 2 give the label "每天次数3/5". Ids outside 1..8 leave byLeftTimes and the label
        // untouched.
        switch (id)
        {
            case 1:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS - GameMain.m_RoleData.BinaryData.ds_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS);
                break;
            case 2:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF - GameMain.m_RoleData.BinaryData.zf_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF);
                break;
            case 3:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG - GameMain.m_RoleData.BinaryData.wg_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG);
                break;
            case 4:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC - GameMain.m_RoleData.BinaryData.hc_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC);
                break;
            case 5:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG - GameMain.m_RoleData.BinaryData.hylg_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG);
                break;
            case 6:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY - GameMain.m_RoleData.BinaryData.yy_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY);
                break;
            case 7:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL - GameMain.m_RoleData.BinaryData.dl_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL);
                break;
            case 8:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL - GameMain.m_RoleData.BinaryData.dl_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYH);
                break;
            default:
                break;
        }

        // For id 8 the cost and reward objects are hidden and i_missionTime is not assigned here;
        // WorkState returns early for this id, so the timer path is never used for it.
        if (id == 8)
        {
            PayTimeObj.SetActive(false);
            RewardObj.SetActive(false);
        }
        else
        {
            i_missionTime = time;
            rewardText.text = reward.ToString();
            needTimeText.text = Commons.Instance.HowTime(time);
        }

        // Float division, so a time of 0 yields infinity rather than throwing.
        f_perValue = 1.0f / time;
        f_perPerCent = 100.0f / time;

        // Resets the button to the startable look, then WorkState replaces it with the state
        // derived from the saved task data.
        _MisScript.SetBtn(0);
        WorkState();
    }

    /// <summary>
    /// 同步次数
    /// </summary>
    public void SetValue()
    {
        // Recomputes the attempt counts with the same formulas as InitValue after counters change,
        // then rederives the whole state through WorkState.
        switch (by_id)
        {
            case 1:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS - GameMain.m_RoleData.BinaryData.ds_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS);
                break;
            case 2:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF - GameMain.m_RoleData.BinaryData.zf_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF);
                break;
            case 3:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG - GameMain.m_RoleData.BinaryData.wg_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG);
                break;
            case 4:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC - GameMain.m_RoleData.BinaryData.hc_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC);
                break;
            case 5:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG - GameMain.m_RoleData.BinaryData.hylg_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG);
                break;
            case 6:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY - GameMain.m_RoleData.BinaryData.yy_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY);
                break;
            case 7:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL - GameMain.m_RoleData.BinaryData.dl_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL);
                break;
            case 8:
                byLeftTimes = (byte)(MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL - GameMain.m_RoleData.BinaryData.dl_count);
                TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYH);
                break;
            default:
                break;
        }

        WorkState();
    }

    /// <summary>
    /// 激活任务
    /// </summary>
    /// <param name="comSeconds"></param>
    public void StartMission(int comSeconds)
    {
        // The initial fill comes from the seconds already elapsed, so a task resumed after
        // reopening the panel shows its real progress straight away.
        rateBarImg.fillAmount = f_perValue * comSeconds;
        rateBarImg.enabled = true;

        byMissionState = 1;
        _MisScript.SetBtn(byMissionState);
        rateBarText.text = "完成0%";
        rateBarText.enabled = true;

        f_barAmount = 0;

        // The first call runs immediately, so i_comSeconds advances by one at once and then once
        // per second. Each call to StartMission schedules another repeating call.
        InvokeRepeating("Missioning", 0.0f, 1.0f);

        // Passes the field i_comSeconds, which WorkState sets to the same value as the argument
        // before calling here.
        MainBtnsCtr.Instance.MIBtnScript.StartOutCompute(i_comSeconds, i_missionTime);

        // Stays true while the task counts down; Missioning clears it on completion and
        // ImmiditlyEffect clears it after an early finish.
        MissionPanel.Instance.MissionsScript.bIsDeadTime = true;
    }

    /// <summary>
    /// 任务progressbar
    /// </summary>
    private void Missioning()
    {
        i_comSeconds++;

        // The displayed fill never drops below 0.02, so a sliver shows early on; with time 3600,
        // second 10 gives 10/3600 ≈ 0.003, and the bar shows 0.02.
        f_barAmount = f_perValue * i_comSeconds;

        //数值平滑
        if (f_barAmount > 0.02f)
        {
            rateBarImg.fillAmount = f_barAmount;
        }
        else
        {
            rateBarImg.fillAmount = 0.02f;
        }
        // The int cast truncates, so 49.9% shows as 49.
        rateBarText.text = string.Format("完成 {0}%", (int)(f_perPerCent * i_comSeconds));
        
        
        // On the tick that reaches the duration, the code marks the mission finished, stops the
        // per-second tick and hides the countdown. During guide steps 11 to 14 it also forces step
        // 14 and advances the guide; at step 13 it first hides the system message.
        if (i_comSeconds >= i_missionTime)
        {
            rateBarText.text = "完成100%";

            byMissionState = 2;
            _MisScript.SetBtn(byMissionState);
            

            CancelMissioning();

            timeText.enabled = false;

            //设定完成后
            if (Commons.Instance.byGuideStep >= 11 && Commons.Instance.byGuideStep <= 14)
            {
                if (Commons.Instance.byGuideStep == 13)
                {
                    SystemMessage.Instance.SystemMessageObj.SetActive(false);
                }

                Commons.Instance.byGuideStep = 14;

                Commons.Instance.GuideCanvasScript.CloseOther();
                Commons.Instance.GuideCanvasScript.NextStep();
            }

            MissionPanel.Instance.MissionsScript.bIsDeadTime = false;
        }

        // Also runs on the completing tick, so the countdown text is refreshed one last time.
        ComputeLeftTime();
    }

    /// <summary>
    /// 立即完成
    /// </summary>
    /// <param name="type">1:加速时间 0：立即完成</param>
    public void GetImmiditly(byte type)
    {
        // type 0 animates the bar to full (task finished); type 1 animates it to the fill matching
        // i_comSeconds after VedioDown has added 1800 seconds.
        Commons.Instance.CreateSpeedEffect(transform);

        // The fill and percent are captured before the per-second tick is cancelled, so the
        // animation starts from what is currently shown.
        f_ratAmountOri = rateBarImg.fillAmount;
        f_speedTimer = 0.0f;

        i_nowRate = (int)(f_perPerCent * i_comSeconds);

        if (type == 0)
        {
            InvokeRepeating("ImmiditlyEffect", 0.0f, 0.02f);
        }
        else
        {
            f_barAmount = f_perValue * i_comSeconds;
            InvokeRepeating("ReduceTimeEffect", 0.0f, 0.02f);
        }
        // The per-second tick is stopped during the animation; ReduceTimeEffect restarts it when a
        // partial speed-up ends.
        CancelMissioning();

        MainAudioSources.Instance.PlayEffectSound2(eButtons.speedup);

        // Blocks Immiditly while the animation runs; BtnBig or ReduceTimeEffect clears it.
        MissionPanel.Instance.MissionsScript.bIsImi = true;

        MissionPanel.Instance.MissionsScript.bVideoClick = false;
    }

    private void ImmiditlyEffect()
    {
        //进度条插值计算
        f_speedTimer += 0.01f;
        // Mathf.Lerp clamps its parameter to 0..1, so the fill stops at exactly 1 even if the
        // timer overshoots slightly.
        rateBarImg.fillAmount = Mathf.Lerp(f_ratAmountOri, 1.0f, f_speedTimer);
        rateBarText.text = string.Format("完成 {0}%", (int)Mathf.Lerp(i_nowRate, 100, f_speedTimer));

        // When the animation ends, the code hides and empties the bar, releases the dead-time flag
        // and stops this repeating call. BtnBig then rederives the state from the task data.
        if (f_speedTimer >= 1.0f)
        {
            rateBarText.enabled = false;
            rateBarImg.fillAmount = 0;

            MissionPanel.Instance.MissionsScript.bIsDeadTime = false;
            CancelInvoke("ImmiditlyEffect");

            StartCoroutine(BtnBig());
        }
    }

    private void ReduceTimeEffect()
    {
        f_speedTimer += 0.01f;

        // Interpolates from the captured fill to the fill at the advanced elapsed time over about
        // 2 seconds.
        rateBarImg.fillAmount = Mathf.Lerp(f_ratAmountOri, f_barAmount, f_speedTimer);
        rateBarText.text = string.Format("完成 {0}%", (int)Mathf.Lerp(i_nowRate, f_perPerCent * i_comSeconds, f_speedTimer));

        if (f_speedTimer >= 1.0f)
        {
            // Once the animation ends, the code refreshes the percent and the countdown to the
            // advanced time before releasing bIsImi.
            i_nowRate = (int)(f_perPerCent * i_comSeconds);
            ComputeLeftTime();

            CancelInvoke("ReduceTimeEffect");
            MissionPanel.Instance.MissionsScript.bIsImi = false;

            // Moves the stored start time back by the same 1800 seconds VedioDown added, so a
            // later WorkState recomputation (now minus starttime) agrees with i_comSeconds.
            GameMain.m_GirlBinaryData.TaskData.starttime -= 1800U;

            // Resumes the per-second countdown that GetImmiditly cancelled.
            InvokeRepeating("Missioning", 0.0f, 1.0f);
        }
    }

    /// <summary>
    /// 视频点击重置
    /// </summary>
    private void VedioReSet()
    {
        // Clears the video-click flag 5 seconds later, so the flag set in CheckVedio blocks
        // Immiditly for at most that long even if no ad result arrives.
        Invoke("VedioResetCompute", 5);
    }

    private void VedioResetCompute()
    {
        MissionPanel.Instance.MissionsScript.bVideoClick = false;
    }
    
    /// <summary>
    /// 大按钮切换
    /// </summary>
    /// <returns></returns>
    IEnumerator BtnBig()
    {
        // Waits 0.85 s after the fill animation before WorkState recomputes the state from
        // starttime (set to 1 by VedioDown, which yields state 2).
        yield return new WaitForSeconds(0.85f);

        WorkState();

        MainBtnsCtr.Instance.MIBtnScript.CompleteCompute();

        _MisScript.StartBig();

        // bIsImi stays set for another 0.5 s after the big-button switch, so Immiditly ignores
        // taps during it.
        yield return new WaitForSeconds(0.5f);
        MissionPanel.Instance.MissionsScript.bIsImi = false;
    }

    /// <summary>
    /// 按钮点击事件 立即完成
    /// </summary>
    public void Immiditly()
    {
        // Ignored while an early-finish animation or an ad request is pending.
        if (MissionPanel.Instance.MissionsScript.bIsImi || MissionPanel.Instance.MissionsScript.bVideoClick)
        {
            return;
        }

        //扩展引导到2-1
        if (Commons.Instance.byGuideStep == 11)
        {
            // Guide step 11 advances the guide and continues. Any other step up to 14 returns
            // without a dialog; later steps continue normally.
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        else if (Commons.Instance.byGuideStep <= 14)
        {
            return;
        }


        // Cost is one gem per started 120 seconds left, e.g. 250 s left gives ceil(2.08) = 3 gems.
        // It reads i_leftSeconds as of the last ComputeLeftTime.
        float num = Mathf.Ceil(i_leftSeconds / 120.0f);

        // Stored statically so ImmiditlyPay can report the same amount to the purchase statistics.
        Missions.iImmAddMissPay = (int)num;

        //引导期间返回
        if (Commons.Instance.byGuideStep < 210)
        {
            // Below guide step 210 the dialog offers only gem payment, with no ad button: a
            // confirm-only dialog routed to NoGem when gems are short, otherwise confirm/cancel
            // routed to ImmiditlyPay.
            if ((float)GameMain.m_RoleData.Gem < num)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");

                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num + "宝石", "宝石不足", NoGem, null, false);
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.Set_CancleButtonName("取消");

                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num + "宝石", string.Empty, ImmiditlyPay, null, true);
            }
            return;
        }

        // The dialogs from here on add an ad button as a second action, with CancelPanel as the
        // cancel handler.
        Commons.Instance.CompareToday();
        //宝石不足
        if ((float)GameMain.m_RoleData.Gem < num)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");

            //是否能够播放广告
            if (Commons.Instance.CheckTime(0))
            {
                if (i_missionTime - i_comSeconds > 1800)
                {
                    SystemMessage.Instance.Set_CancleButtonName("看广告减半小时");
                }
                else
                {
                    SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
                }
                Commons.Instance.bIsAdCancel = false;
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num + "宝石", "宝石不足", NoGem, CheckVedio, CancelPanel, true, true);
            }
            else
            {
                // When the ad is on cooldown, no ad handler is attached, and ComputeCDTime
                // refreshes the button text each second until the cooldown ends.
                InvokeRepeating("ComputeCDTime", 0.0f, 1.0f);
                Commons.Instance.bIsAdCancel = true;
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num + "宝石", "宝石不足", NoGem, null, CancelPanel, true, true);
            }
        }

        else
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            //是否能够播放广告
            if (Commons.Instance.CheckTime(0))
            {
                // Same ad-label choice as the short-of-gems branch, but the confirm button routes
                // to ImmiditlyPay.
                if (i_missionTime - i_comSeconds > 1800)
                {
                    SystemMessage.Instance.Set_CancleButtonName("看广告减半小时");
                }
                else
                {
                    SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
                }
                Commons.Instance.bIsAdCancel = false;
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num + "宝石", string.Empty, ImmiditlyPay, CheckVedio, CancelPanel, true, true);
            }
            else
            {
                InvokeRepeating("ComputeCDTime", 0.0f, 1.0f);
                Commons.Instance.bIsAdCancel = true;
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num + "宝石", string.Empty, ImmiditlyPay, null, CancelPanel, true, true);
            }
        }
        
        
    }

    /// <summary>
    /// 广告缓冲时间提示
    /// </summary>
    private void ComputeCDTime()
    {
        // Shows the cooldown in whole minutes when at least 60 s remain, otherwise in seconds; 150
        // s shows 2 minutes, 45 s shows 45 seconds.
        if (Commons.Instance.GetOtherSeconds() > 0)
        {
            int num = Commons.Instance.GetOtherSeconds() / 60;
            if (num > 0)
            {
                SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + num + "分钟");
            }
            else
            {
                num = Commons.Instance.GetOtherSeconds() % 60;
                SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + num + "秒");
            }
        }
        else
        {
            // Once the cooldown is over, the code restores the ad label, stops this repeating call
            // and clears bIsAdCancel.
            if (i_missionTime - i_comSeconds > 1800)
            {
                SystemMessage.Instance.Set_CancleButtonName("看广告减半小时");
            }
            else
            {
                SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
            }

            CancelInvoke("ComputeCDTime");
            Commons.Instance.bIsAdCancel = false;
        }

        // The dialog is re-issued every tick with a freshly computed cost so the updated button
        // text appears. CheckVedio is attached even during cooldown, but it re-checks availability
        // itself.
        float num2 = Mathf.Ceil(i_leftSeconds / 120.0f);

        if ((float)GameMain.m_RoleData.Gem < num2)
        {
            SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num2 + "宝石", "宝石不足", NoGem, CheckVedio, CancelPanel, true, true);
        }
        else
        {
            SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + num2 + "宝石", string.Empty, ImmiditlyPay, CheckVedio, CancelPanel, true, true);
        }
    }
    /// <summary>
    /// 获得奖励
    /// </summary>
    public void GetReward()
    {
        // Hides the bar and its text, then the panel's NormalBtn resets the buttons.
        rateBarText.enabled = false;
        rateBarImg.enabled = false;

        RwardEffect();

        MissionPanel.Instance.MissionsScript.NormalBtn();
    }

    /// <summary>
    /// 工作状态设置
    /// 看时间是否结束，设置锁，设置时间，判断组件状态
    /// </summary>
    public void WorkState()
    {
        // Lock state is refreshed for every id, including id 8, before the early return.
        if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= byUnLockDay)
        {
            LockImg.enabled = false;
        }
        else
        {
            LockImg.enabled = true;
        }

        // Id 8 only hides its attempt label; its state is not computed and SetBtn is not called
        // here.
        if (by_id == 8)
        {
            TimesText.enabled = false;
            return;
        }

        // Only the mission whose id equals TaskData.worknum reads starttime. 0 means idle, a value
        // above 1 is the start timestamp, and 1 marks a finished task.
        timeText.text = "00:00:00";

        //工作状况
        if (GameMain.m_GirlBinaryData.TaskData.worknum == by_id)
        {
            //没有工作
            if (GameMain.m_GirlBinaryData.TaskData.starttime == 0)
            {
                // An idle slot is startable only if unlocked; otherwise it is greyed.
                if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= byUnLockDay)
                {
                    byMissionState = 0;
                }
                else
                {
                    byMissionState = 3;
                }

                timeText.enabled = false;
                rateBarImg.fillAmount = 0;
                rateBarText.enabled = false;
            }
            //未完成
            else if (GameMain.m_GirlBinaryData.TaskData.starttime > 1)
            {
                // Elapsed = local timestamp + server offset - start time, clamped at 0 against
                // clock skew. E.g. now 5000 and start 4400 give 600 s, below a duration of 3600,
                // so the task resumes running.
                i_comSeconds = (int)(ComputeTime.GetTimeStamp() + RoleData_Ex.ServerTimeStamp - GameMain.m_GirlBinaryData.TaskData.starttime);
                if (i_comSeconds < 0)
                {

                    i_comSeconds = 0;
                }
                if (i_comSeconds < i_missionTime)
                {
                    timeText.enabled = true;
                    byMissionState = 1;

                    StartMission(i_comSeconds);
                }
                //已完成
                else
                {
                    timeText.enabled = false;
                    // Writing 1 marks the task finished, so later calls take the finished branch
                    // without recomputing time. The guide handling matches the completion in
                    // Missioning.
                    GameMain.m_GirlBinaryData.TaskData.starttime = 1;
                    byMissionState = 2;

                    //设定完成后
                    if (Commons.Instance.byGuideStep >= 11 && Commons.Instance.byGuideStep <= 14)
                    {
                        if (Commons.Instance.byGuideStep == 13)
                        {
                            SystemMessage.Instance.SystemMessageObj.SetActive(false);
                        }

                        Commons.Instance.byGuideStep = 14;

                        Commons.Instance.GuideCanvasScript.CloseOther();
                        Commons.Instance.GuideCanvasScript.NextStep();
                    }
                }
            }
            //奖励已领取
            else
            {
                // A starttime of 1 (set on completion) lands here and shows the full bar.
                timeText.enabled = false;
                byMissionState = 2;
            }
        }
        else
        {
            // Any other mission is greyed while a task is active (starttime above 0) or no
            // attempts remain. Otherwise it is startable only if unlocked.
            rateBarImg.fillAmount = 0;
            rateBarText.enabled = false;
            if (GameMain.m_GirlBinaryData.TaskData.starttime > 0 || byLeftTimes <= 0)
            {
                byMissionState = 3;
            }
            else if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day >= byUnLockDay)
            {
                byMissionState = 0;
            }
            else
            {
                byMissionState = 3;
            }
        }

        // Every finished path ends with a full, visible bar before the button is updated.
        if (byMissionState == 2)
        {
            rateBarText.enabled = true;
            rateBarImg.enabled = true;
            rateBarText.text = "完成100%";
            rateBarImg.fillAmount = 1;
        }

        _MisScript.SetBtn(byMissionState);
    }



    /// <summary>
    /// 任务全部次数完成按钮变灰色
    /// </summary>
    public void NormalBtn()
    {
        // Locked entries and id 8 keep their current button.
        if (LockImg.enabled || by_id == 8)
        {
            return;
        }
        if (byLeftTimes <= 0)
        {
            byMissionState = 3;
        }
        else
        {
            byMissionState = 0;
        }
        _MisScript.SetBtn(byMissionState);
    }

    /// <summary>
    /// 灰色可点击按钮
    /// </summary>
    public void GreyBtn()
    {
        // Only changes the field; the button look changes on the next SetBtn call from elsewhere.
        byMissionState = 3;
    }

    /// <summary>
    /// 计算任务完成剩余时间
    /// </summary>
    public void ComputeLeftTime()
    {
        // Splits the remaining seconds with the Hour and Minute units: i_hour is the remaining
        // seconds rounded down to a whole number of Hour units, i_minute the remainder, and
        // i_seconds that remainder modulo Minute. With Hour 3600 and Minute 60, 3725 s gives
        // 01:02:05.
        i_leftSeconds = i_missionTime - i_comSeconds;
        i_hour = (i_leftSeconds - (i_leftSeconds % Commons.Instance.Hour));
        i_minute = (i_leftSeconds % Commons.Instance.Hour);
        i_seconds = (i_minute % Commons.Instance.Minute);

        // Each part is divided back to a count and padded to two digits. Zero or negative parts
        // show "00", and 100 or more hours show three digits.
        if ((i_hour / Commons.Instance.Hour) > 0)
        {
            if ((i_hour / Commons.Instance.Hour) < 10)
            {
                str_leftHour = "0" + (i_hour / Commons.Instance.Hour);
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

        if (i_minute > 0)
        {
            if ((i_minute / Commons.Instance.Minute) < 10)
            {
                str_leftMinute = "0" + (i_minute / Commons.Instance.Minute);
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

        timeText.text = string.Format("{0}:{1}:{2}", str_leftHour, str_leftMinute, str_leftSeconds);
    }

    /// <summary>
    /// 减少任务次数
    /// </summary>
    public void ReduceNum()
    {
        // Holds the limit shown after the slash in the attempt label.
        byte tData = 0;

        switch (by_id)
        {
            case 1:
                // Counts one more use but clamps at the VIP limit. With a limit of 5 and a counter
                // of 5, the counter stays 5 and zero attempts remain.
                if ((GameMain.m_RoleData.BinaryData.ds_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS)
                {
                    GameMain.m_RoleData.BinaryData.ds_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.ds_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS -
                     GameMain.m_RoleData.BinaryData.ds_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDS;
                break;
            case 2:
                if ((GameMain.m_RoleData.BinaryData.zf_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF)
                {
                    GameMain.m_RoleData.BinaryData.zf_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.zf_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF -
                     GameMain.m_RoleData.BinaryData.zf_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byZF;
                break;
            case 3:
                if ((GameMain.m_RoleData.BinaryData.wg_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG)
                {
                    GameMain.m_RoleData.BinaryData.wg_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.wg_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG -
                     GameMain.m_RoleData.BinaryData.wg_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byWG;
                break;
            case 4:
                if ((GameMain.m_RoleData.BinaryData.hc_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC)
                {
                    GameMain.m_RoleData.BinaryData.hc_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.hc_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC -
                     GameMain.m_RoleData.BinaryData.hc_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHC;
                break;
            case 5:
                if ((GameMain.m_RoleData.BinaryData.hylg_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG)
                {
                    GameMain.m_RoleData.BinaryData.hylg_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.hylg_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG -
                     GameMain.m_RoleData.BinaryData.hylg_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byHYLG;
                break;
            case 6:
                if ((GameMain.m_RoleData.BinaryData.yy_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY)
                {
                    GameMain.m_RoleData.BinaryData.yy_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.yy_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY -
                     GameMain.m_RoleData.BinaryData.yy_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYY;
                break;
            case 7:
                if ((GameMain.m_RoleData.BinaryData.dl_count + 1) >
                    MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL)
                {
                    GameMain.m_RoleData.BinaryData.dl_count =
                        MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.dl_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL -
                     GameMain.m_RoleData.BinaryData.dl_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byDL;
                break;
            case 8:
                // Id 8 reads its limit from the vip table's yh column for the current VIP level.
                // If no row matches, the limit stays 0 and the counter is set to 0.
                byte tVIPAc = 0;

                using (Mono.Data.Sqlite.SqliteDataReader reader =
                        SqLiteConnector.Instance.ExecuteQuery("select yh from vip where level=" + Commons.by_S_VIPLv))
                {
                    if (reader.Read())
                    {
                        tVIPAc = reader.GetByte(reader.GetOrdinal("yh"));
                    }
                }

                if ((GameMain.m_RoleData.BinaryData.yh_count + 1) > tVIPAc)
                {
                    GameMain.m_RoleData.BinaryData.yh_count = tVIPAc;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.yh_count++;
                }
                byLeftTimes =
                    (byte)
                    (MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYH -
                     GameMain.m_RoleData.BinaryData.yh_count);

                tData = MissionPanel.Instance.MissionsScript.List_LV[Commons.by_S_VIPLv].byYH;
                break;
        }

        // Id 8 never shows an attempt label.
        if (by_id == 8)
        {
            TimesText.enabled = false;
        }
        else
        {
            TimesText.text = string.Format("每天次数{0}/{1}", byLeftTimes, tData);
        }
    }

    /// <summary>
    /// 终止任务进度函数
    /// </summary>
    public void CancelMissioning()
    {
        CancelInvoke("Missioning");
    }
	
    /// <summary>
    /// 没有钻石引导
    /// </summary>
    public void NoGem()
    {
        // Stops the cooldown refresh before the no-gem guidance replaces the dialog.
        CancelInvoke("ComputeCDTime");
        Commons.Instance.NoGemTipGuild();
    }

    /// <summary>
    /// 立即完成付钱
    /// </summary>
    public void ImmiditlyPay()
    {
        // Stops the cooldown refresh first, because the dialog is closing.
        CancelInvoke("ComputeCDTime");

        //付钱挑战到3-1
        if (Commons.Instance.byGuideStep == 13)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        ProtoTask.CTS_FilishTask tStar = new ProtoTask.CTS_FilishTask();
        // type 0 marks payment with gems; SendVedioToServer sends type 1 for an ad.
        tStar.type = (byte) 0;
        tStar.num =(byte) ID;

        ManagerScript.Instance.m_ClientNetwork.Send(tStar, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_FilishTask, false);

        //统计宝石消费
        TalkingDataCtr.Instance.PurchaseUse("任务立即完成", 1, Missions.iImmAddMissPay);

        CancelInvoke("ComputeCDTime");
    }

    /// <summary>
    /// 奖励飘出特效
    /// </summary>
    public void RwardEffect()
    {
        
    }

    /// <summary>
    /// 判断次数
    /// </summary>
    public void CheckVedio()
    {
        // The ad may have become unavailable since the dialog was built, so availability is
        // checked again.
        if (!Commons.Instance.CheckTime(0))
        {
            return;
        }
        Commons.Instance.bIsThisAd[0] = true;
        // Sets the video-click flag that blocks Immiditly; VedioReSet clears it 5 seconds later.
        VedioReSet();
        MissionPanel.Instance.MissionsScript.bVideoClick = true;

        // The handler is removed before being added, so repeated clicks do not register it twice,
        // provided the manager matches delegates by method and target.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, new Utility.EventManager.OnEventCallBack(SendVedioToServer));
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.AdShow, new Utility.EventManager.OnEventCallBack(SendVedioToServer));
        Utility.Singleton<AdMgr>.Instance.ShowAd(AdsSeat.task);
    }

    void OnDisable()
    {
        // Unsubscribes so a disabled entry does not send a completion when an ad finishes.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, new Utility.EventManager.OnEventCallBack(SendVedioToServer));
    }

    /// <summary>
    /// 给网络发送看视频消息
    /// </summary>
    /// <param name="obj"></param>
    public void SendVedioToServer(object[] obj)
    {
        // One-shot handler: it unsubscribes itself before reporting the ad view as a type 1
        // completion for this mission.
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.AdShow, new Utility.EventManager.OnEventCallBack(SendVedioToServer));

        ProtoTask.CTS_FilishTask tStar = new ProtoTask.CTS_FilishTask();
        tStar.type = (byte)1;
        tStar.num = (byte)ID;

        ManagerScript.Instance.m_ClientNetwork.Send(tStar, (byte)Network_Cmd.Task, (byte)Network_Task.CTS_FilishTask, false);

        TalkingDataCtr.Instance.GuangGao();
    }

    /// <summary>
    /// 取消按钮操作
    /// </summary>
    public void CancelPanel()
    {
        CancelInvoke("ComputeCDTime");
    }

    /// <summary>
    /// 广告减半小时或者立即完成
    /// </summary>
    public void VedioDown()
    {
        // If 1800 s would meet or pass the duration, the code marks the task finished and runs the
        // full animation. Otherwise it advances by 1800 s and runs the partial one. E.g. with 3600
        // total, 1000 done gives 800 > 0, so it advances to 2800; 2000 done gives -200, so it
        // finishes.
        if (i_missionTime - (i_comSeconds + 1800) <= 0)
        {
            GameMain.m_GirlBinaryData.TaskData.starttime = 1;
            GetImmiditly(0);
        }
        else
        {
            i_comSeconds += 1800;
            GetImmiditly(1);
        }
    }

    /// <summary>
    /// 对外ID
    /// </summary>
    public byte ID
    {
        // Read-only access to by_id, sent as num in both completion messages.
        get { return by_id; }
    }


}
