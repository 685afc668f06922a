/*
 * Drives one study task card. From the player's stat for this task it picks a tier and reads that
 * tier's duration, pay and gem values from the local studyValue table. Progress is measured
 * against a start time kept in the role's StudyData. WorkState is the central step: it compares
 * StudyData.worknum with this card's id and reads starttime, where 0 means not started, 1 marks it
 * done and larger values are the start time. It then sets byStudyState, the bar and the buttons,
 * and while running a once-per-second Studing tick advances the elapsed count. Finishing early
 * goes through Immiditly's gem-or-ad dialog, a finish request to the server, and the VedioDown and
 * GetImmiditly animations.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;
using ProtoStudy;

public class StudyMission : MonoBehaviour {

	public  Text titleText;

	public RawImage workImg;

	public Text needTimeText;

	public Text rewardText;

	public  Image rateBarImg;

	public Text rateBarText;

    public Text[] Arr_SpecifText;

	public Text timeText;

    public StudyBtns _SBScript;

    /// <summary>
    /// Gem value read from the tier's prefect column in GetPay.
    /// </summary>
    public short shPerfectGem = 0;

    /// <summary>
    /// Coin reward for the current tier, read in GetPay and shown in rewardText.
    /// </summary>
    public uint uiPay = 0;

    public byte byStudyState = 0;//0未开始；1开始；2完成；3被上个任务强行暂停
	
	/// <summary>
	/// Task id; cases 1 to 4 select which stat GetPay reads, and the id is sent as the task number
	/// in finish requests.
	/// </summary>
	private  byte by_id =0;
	/// <summary>
	/// Task duration in seconds for the current tier; progress completes when i_comSeconds reaches
	/// it.
	/// </summary>
	private int i_studyTime = 0;
	/// <summary>
	/// Bar fill per elapsed second (1/duration) and, below, percent per second (100/duration); for
	/// a 3600 s task these are about 0.000278 and 0.0278.
	/// </summary>
	private float f_perValue = 0f;
	private float f_perPerCent = 0f;
	/// <summary>
	/// Elapsed seconds of the running task, set from the start time in WorkState and advanced by
	/// Studing and VedioDown.
	/// </summary>
	private int i_comSeconds = 0;
	/// <summary>
	/// Remaining seconds, refreshed by ComputeLeftTime and used to price the early finish.
	/// </summary>
	private int i_leftSeconds = 0;
	private string str_leftHour;
	private string str_leftMinute;
	private string str_leftSeconds;
	private int i_hour = 0;
	private int i_minute = 0;
	private int i_seconds = 0;
	/// <summary>
	/// Target fill for the bar; ReduceTimeEffect lerps toward it.
	/// </summary>
	private float f_barAmount = 0f;

	/// <summary>
	/// Stat types and amounts from the last GetReward; by_saveType also picks the particle prefab
	/// in GetRewardEffect.
	/// </summary>
	private byte by_saveType = 0;
	private byte by_saveType1 = 0;
	private byte by_saveType2 = 0;
	private int i_saveValue = 0;
	private int i_saveValue1 = 0;
	private int i_saveValue2 = 0;

	/// <summary>
	/// Lerp parameter for the speed-up animations, stepped by 0.01 per call so a run takes 100
	/// calls.
	/// </summary>
	private float f_speedTimer = 0;

	/// <summary>
	/// Fill, and below it the percent in i_nowRate, at the moment the speed-up started; both are
	/// lerp start points.
	/// </summary>
	private float f_ratAmountOri = 0;

	private int i_nowRate = 0;

	/// <summary>
	/// Stat value the tier was last computed for; the -1 set in InitValue forces the first lookup.
	/// </summary>
	private int i_lastValue;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets the id and title, then loads the card image; the buttons are reset and GetPay runs only
	/// in the load callback, so tier data and WorkState follow the image load.
	/// </summary>
	public void InitValue(byte id,string name, string img)
	{
		by_id = id;
		titleText.text = name;
        string realPath = string.Format("{0}Img/Study/{1}.jpg", ManagerScript.Instance.AssetsPath, img);

        UIResourceLoadMgr.LoadAsset_Texture(img, o =>
        {
            _SBScript.SetBtn(0);
            i_lastValue = -1;
            GetPay();
        }, workImg);
	}

    /// <summary>
    /// Maps this task's stat to a tier, loads the tier's duration, pay and gem values, then
    /// refreshes the state with WorkState. Returns early, skipping WorkState as well, when the stat
    /// has not changed since the last call.
    /// </summary>
    public void GetPay()
    {
		byte qualityLv = 0;
		int value =0;
		switch (by_id) {
		case 1:
                value = GameMain.m_RoleData.BinaryData.wh_value;
			break;
		case 2:
                value = GameMain.m_RoleData.BinaryData.ys_value;
			break;
		case 3:
                value = GameMain.m_RoleData.BinaryData.tn_value;
			break;
		case  4:
                value = GameMain.m_RoleData.BinaryData.rz_value;
			break;
		}
        if (i_lastValue == value) return;
        i_lastValue = value;
		// Tier thresholds go in steps of 50 up to 150, then in steps of 100; e.g. 250 falls to
		// tier 5, and 49 or below to tier 1.
		if (value >= 900)
		{
			qualityLv = 12;
		}
		else if (value >= 800)
		{
			qualityLv = 11;
		}
		else if (value >= 700)
		{
			qualityLv = 10;
		}
		else if (value >= 600)
		{
			qualityLv = 9;
		}
		else if (value >= 500)
		{
			qualityLv = 8;
		}
		else if (value >= 400)
		{
			qualityLv = 7;
		}
		else if (value >= 300)
		{
			qualityLv = 6;
		}
		else if (value >= 200)
		{
			qualityLv = 5;
		}
		else if (value >= 150)
		{
			qualityLv = 4;
		}
		else if (value >= 100)
		{
			qualityLv = 3;
		}
		else if (value >= 50)
		{
			qualityLv = 2;
		}
		else
		{
			qualityLv = 1;
		}

		int time = 0;
        // Only the first row is read; if the tier has no row, the previous duration, pay and
        // per-second rates stay as they were.
        SqliteDataReader viewReader = SqLiteConnector.Instance.ExecuteQuery("select pay,time,prefect from studyValue where id=" + qualityLv);
		if (viewReader.Read()) {
			time = viewReader.GetInt32 (viewReader.GetOrdinal ("time"));
			i_studyTime = time;
			needTimeText.text = Commons.Instance.HowTime(i_studyTime);
			uiPay = (uint)viewReader.GetInt32 (viewReader.GetOrdinal ("pay"));
			rewardText.text = this.uiPay + "金币";
			shPerfectGem = viewReader.GetInt16 (viewReader.GetOrdinal ("prefect"));
			// Per-second rates derived from the duration, used by every later bar and percent
			// update.
			f_perValue = (1f/i_studyTime);
			f_perPerCent = (100f/i_studyTime);
		}
		WorkState();
    }

	/// <summary>
	/// Shows the bar at comSeconds of progress and starts the one-second Studing tick. comSeconds
	/// is used only for this first display; the tick counts from the i_comSeconds field, which
	/// WorkState sets just before calling this.
	/// </summary>
	public void StartStudy(int comSeconds)
	{
		rateBarImg.fillAmount = f_perValue * comSeconds;
		rateBarImg.enabled = true;
        byStudyState = 1;
        _SBScript.SetBtn(byStudyState);
		rateBarText.text = "完成 "+ (int)(f_perPerCent * comSeconds) + "%";
		rateBarText.enabled= true;
		f_barAmount = 0;
		// Repeats every second with no initial delay.
		InvokeRepeating("Studing", 0, 1);
        //是否展示秒效功能 并且 是否开始计时
        StudyPanel.Instance.StudyMissionsScript.bIsDeadTime = true;
	}

	/// <summary>
	/// One tick per second: advances elapsed time and redraws the bar and percent. On reaching the
	/// duration it marks the task finished locally with starttime 1, stops the tick and closes an
	/// open system dialog.
	/// </summary>
	private void Studing()
	{
		i_comSeconds ++;
		f_barAmount = f_perValue * i_comSeconds;
		// Keeps a minimum 0.02 fill so a just-started bar is still visible; e.g. 30 s into a 3600
		// s task gives 0.0083, which is shown as 0.02.
		if (f_barAmount > 0.02f) {
			rateBarImg.fillAmount = f_perValue * i_comSeconds;
		} else {
			rateBarImg.fillAmount = 0.02f;
		}
		rateBarText.text = "完成 "+ (int)(f_perPerCent * i_comSeconds) + "%";
		if (i_comSeconds >= i_studyTime) {
			timeText.enabled = false;
            GameMain.m_RoleData.BinaryData.StudyData.starttime = 1;
			rateBarText.text = "完成100%";
            byStudyState = 2;
            _SBScript.SetBtn(byStudyState);
			CancelStuding();
            // If a system dialog is open on the study panel when time runs out, it is closed and
            // CancelPanel releases the click lock.
            if (StudyPanel.Instance.gameObject.activeSelf && SystemMessage.Instance.SystemMessageObj.activeSelf)
            {
                SystemMessage.Instance.SystemMessageObj.SetActive(false);
                CancelPanel();
            }

            StudyPanel.Instance.StudyMissionsScript.bIsDeadTime = false;
		}
		// Also runs on the finishing tick, so the time text gets its final value even though it
		// has just been hidden.
		ComputeLeftTime ();
	}

	/// <summary>
	/// Starts the speed-up animation from the current bar. type 0 animates to full and ends in the
	/// finished state; any other type animates to the progress in i_comSeconds, which the caller
	/// has already advanced, and then resumes ticking. The normal tick is cancelled and bIsImi set,
	/// so Immiditly ignores clicks meanwhile.
	/// </summary>
	public void GetImmiditly(byte type)
	{
        Commons.Instance.CreateSpeedEffect( this.transform );
		f_ratAmountOri = rateBarImg.fillAmount;
		f_speedTimer = 0;
		i_nowRate = (int)(f_perPerCent * i_comSeconds);
		if (type == 0) {
			InvokeRepeating("ImmiditlyEffect",0,0.02f);
		} else {
			f_barAmount = f_perValue * i_comSeconds;
			InvokeRepeating("ReduceTimeEffect",0,0.02f);
		}
		CancelStuding ();

        MainAudioSources.Instance.PlayEffectSound2(eButtons.speedup);

        StudyPanel.Instance.StudyMissionsScript.bIsImi = true;
	}

	/// <summary>
	/// Called every 0.02 s, so 100 steps of 0.01 take about 2 s. At the end it hides the bar and
	/// starts BtnBig, which rebuilds the display through WorkState.
	/// </summary>
	private void ImmiditlyEffect()
	{
		f_speedTimer+=0.01f;
		rateBarImg.fillAmount =  Mathf.Lerp (f_ratAmountOri, 1,f_speedTimer);
		rateBarText.text = "完成 "+ (int)(Mathf.Lerp (i_nowRate, 100,f_speedTimer)) + "%";
		if (f_speedTimer >= 1) {
			rateBarText.enabled = false;
			rateBarImg.fillAmount = 0;
            StudyPanel.Instance.StudyMissionsScript.bIsDeadTime = false;
			CancelInvoke("ImmiditlyEffect");
			StartCoroutine(BtnBig());
		}
	}

	/// <summary>
	/// Animates from the old to the advanced progress over the same 100 steps, then recomputes the
	/// countdown and restarts Studing.
	/// </summary>
	private void ReduceTimeEffect()
	{
		f_speedTimer+=0.01f;
		rateBarImg.fillAmount =  Mathf.Lerp (f_ratAmountOri, f_barAmount ,f_speedTimer);
		rateBarText.text = "完成 "+ (int)(Mathf.Lerp (i_nowRate, (f_perPerCent * i_comSeconds),f_speedTimer)) + "%";
		if (f_speedTimer >= 1) {
			i_nowRate = (int)(f_perPerCent * i_comSeconds);
			ComputeLeftTime ();
			CancelInvoke("ReduceTimeEffect");
            StudyPanel.Instance.StudyMissionsScript.bIsImi = false;
            // Moves the stored start time 30 minutes earlier, so a later WorkState, which measures
            // elapsed time from it, agrees with the 1800 s added in VedioDown.
            GameMain.m_RoleData.BinaryData.StudyData.starttime -= (30 * 60);
			InvokeRepeating("Studing", 0, 1);
		}
	}

	/// <summary>
	/// Clears bIsImi after a fixed 5 seconds, so the lock set in CheckVedio lapses on its own.
	/// </summary>
	private void VedioReSet()
	{
		Invoke ("VedioResetCompute", 5);
	}

	private void VedioResetCompute()
	{
		StudyPanel.Instance.StudyMissionsScript.bIsImi = false;
	}

	/// <summary>
	/// Waits 0.85 s, refreshes the state and plays the button's grow effect, then after another 0.5
	/// s unlocks early-finish clicks.
	/// </summary>
	private IEnumerator BtnBig()
	{
		yield return new WaitForSeconds(0.85f);
		WorkState ();
        _SBScript.StartBig();
		yield return new WaitForSeconds (0.5f);
        StudyPanel.Instance.StudyMissionsScript.bIsImi = false;
	}

	/// <summary>
	/// Entry point for finishing early. The click is ignored while another click is pending, while
	/// an animation runs, or while the guide step is below 100. Otherwise it locks further clicks
	/// and builds the confirm dialog: before guide step 210 only gem payment is offered. Later an
	/// ad button is added, labelled by whether more than 30 minutes remain, or a cooldown countdown
	/// shows when no ad is available.
	/// </summary>
	public void Immiditly()
	{
        if (StudyPanel.Instance.bClickStudyBtn || StudyPanel.Instance.StudyMissionsScript.bIsImi) return;


        if (Commons.Instance.byGuideStep < 100) return;


        StudyPanel.Instance.bClickStudyBtn = true;
		// Cost is one gem per started 120 s left; e.g. 1000 s left gives ceil(8.33) = 9 gems. The
		// cost is saved for the purchase log in ImmiditlyPay.
		float needGem = Mathf.Ceil (i_leftSeconds / 120f);
        StudyPanel.Instance.StudyMissionsScript.iImmAddMissPay = (int)needGem;

        if (Commons.Instance.byGuideStep < 210)
        {
            // With too few gems the confirm button goes to NoGem instead of ImmiditlyPay.
            if (GameMain.m_RoleData.Gem < needGem)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", "宝石不足", NoGem, CanceButton, false);
            
            }
            else
            {

                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.Set_CancleButtonName("取消");
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", string.Empty, ImmiditlyPay,CanceButton, true);

            }
        }
        else
        {

            Commons.Instance.CompareToday();
            if (GameMain.m_RoleData.Gem < needGem)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                if (Commons.Instance.CheckTime(0))
                {
                    if ((i_studyTime - i_comSeconds) > (30 * 60))
                    {
                        SystemMessage.Instance.Set_CancleButtonName("看广告减半小时");
                    }
                    else
                    {
                        SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
                    }
                    Commons.Instance.bIsAdCancel = false;
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", "宝石不足", NoGem, CheckVedio, CancelPanel, true, true);
                }
                else
                {
                    // No ad available: no ad callback is passed, and ComputeCDTime relabels the
                    // button every second until the ad is ready.
                    InvokeRepeating("ComputeCDTime", 0, 1);
                    Commons.Instance.bIsAdCancel = true;
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", "宝石不足", NoGem, null, CancelPanel,true,true);
                }
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                if (Commons.Instance.CheckTime(0))
                {
                    if ((i_studyTime - i_comSeconds) > (30 * 60))
                    {
                        SystemMessage.Instance.Set_CancleButtonName("看广告减半小时");
                    }
                    else
                    {
                        SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
                    }
                    Commons.Instance.bIsAdCancel = false;
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", string.Empty, ImmiditlyPay, CheckVedio, CancelPanel, true, true);
                }
                else
                {
                    InvokeRepeating("ComputeCDTime", 0, 1);
                    Commons.Instance.bIsAdCancel = true;
                    SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", string.Empty, ImmiditlyPay, null, CancelPanel,true,true);
                }
            }
        }
	}

    /// <summary>
    /// Shows the remaining ad cooldown on the cancel button, in whole minutes or in seconds under a
    /// minute; e.g. 125 s shows 2 minutes and 45 s shows 45 seconds. Once the cooldown reaches zero
    /// it stops itself and reopens the dialog with the ad callback attached.
    /// </summary>
    private void ComputeCDTime()
    {
        if (Commons.Instance.GetOtherSeconds() > 0)
        {
            int leftTime = Commons.Instance.GetOtherSeconds() / 60;
            if (leftTime > 0)
            {
                SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + leftTime + "分钟");
            }
            else
            {
                leftTime = (Commons.Instance.GetOtherSeconds() % 60);
                SystemMessage.Instance.Set_CancleButtonName("广告缓冲" + leftTime + "秒");
            }
        }
        else
        {
            if ((i_studyTime - i_comSeconds) > (30 * 60))
            {
                SystemMessage.Instance.Set_CancleButtonName("看广告减半小时");
            }
            else
            {
                SystemMessage.Instance.Set_CancleButtonName("看广告立即完成");
            }
            CancelInvoke("ComputeCDTime");
            Commons.Instance.bIsAdCancel = false;
            float needGem = Mathf.Ceil(i_leftSeconds / 120f);
            if (GameMain.m_RoleData.Gem < needGem)
            {
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", "宝石不足", NoGem, CheckVedio, CancelPanel, true, true);
            }
            else
            {
                SystemMessage.Instance.SetMessage("立即完成", "需要缴纳" + needGem + "宝石", string.Empty, ImmiditlyPay, CheckVedio, CancelPanel, true, true);
            }
        }
    }

	/// <summary>
	/// Derives byStudyState, the bar and the buttons from StudyData. For the active task, starttime
	/// 0 is idle, values above 1 are a start time from which elapsed seconds are measured, and
	/// anything else is finished. For other tasks, a non-zero starttime gives state 3.
	/// </summary>
	public void WorkState(){
        timeText.text = "00:00:00";
        if (GameMain.m_RoleData.BinaryData.StudyData.worknum == this.by_id)
        {
            if (GameMain.m_RoleData.BinaryData.StudyData.starttime == 0)
            {
                byStudyState = 0;
                timeText.enabled = false;
                rateBarImg.fillAmount = 0;
                rateBarText.enabled = false;
            }
            else if (GameMain.m_RoleData.BinaryData.StudyData.starttime > 1)
            {
                // Current time is the server timestamp plus the local one from ComputeTime; a
                // negative difference is clamped to 0.
                i_comSeconds = (int)((uint)(RoleData_Ex.ServerTimeStamp + ComputeTime.GetTimeStamp()) - GameMain.m_RoleData.BinaryData.StudyData.starttime);
                if (i_comSeconds < 0) i_comSeconds = 0;
                // Elapsed time at or past the duration counts as finished; starttime is set to 1
                // so later calls take the finished branch directly.
                if (i_comSeconds < i_studyTime)
                {
                    byStudyState = 1;
                    StartStudy(i_comSeconds);
                    timeText.enabled = true;
                }
                else
                {
                    GameMain.m_RoleData.BinaryData.StudyData.starttime = 1;
                    byStudyState = 2;
                    timeText.enabled = false;
                }
            }
            else
            {
                byStudyState = 2;
                timeText.enabled = false;
            }
        }
        else
        {
            if (GameMain.m_RoleData.BinaryData.StudyData.starttime == 0)
            {
                byStudyState = 0;
            }
            else{
                byStudyState = 3;
            }
            rateBarImg.fillAmount = 0;
            rateBarText.enabled = false;
        }

        // Finished tasks show a full bar whichever branch set the state.
        if (byStudyState == 2)
        {
            rateBarText.enabled = true;
            rateBarImg.enabled = true;
            rateBarText.text = "完成100%";
            rateBarImg.fillAmount = 1;
        }

        _SBScript.SetBtn(byStudyState);
	}

	/// <summary>
	/// Formats the remaining seconds as hours:minutes:seconds, with Commons.Hour and Commons.Minute
	/// as unit sizes. i_hour holds the whole-hour seconds, i_minute the rest within the hour, and
	/// i_seconds the rest within the minute. Each part is zero-padded to two digits, and hours of
	/// 100 or more print in full. If Hour and Minute are 3600 and 60, 3725 s left gives 01:02:05.
	/// </summary>
	public void ComputeLeftTime()
	{
		i_leftSeconds = i_studyTime - i_comSeconds;
		i_hour = i_leftSeconds - i_leftSeconds % Commons.Instance.Hour;
		i_minute = i_leftSeconds % Commons.Instance.Hour;
		i_seconds = i_minute % Commons.Instance.Minute;
		if ((i_hour / Commons.Instance.Hour) > 0) {
			if ((i_hour / Commons.Instance.Hour) < 10) {
				str_leftHour = "0"+(i_hour / Commons.Instance.Hour);
			} else {
				str_leftHour = (i_hour / Commons.Instance.Hour).ToString();
			}
		} else {
			str_leftHour = "00";
		}
		if (i_minute > 0) {
			if ((i_minute / Commons.Instance.Minute) < 10) {
				str_leftMinute = "0" + (i_minute / Commons.Instance.Minute);
			} else {
				str_leftMinute = (i_minute / Commons.Instance.Minute).ToString();
			}
		} else {
			str_leftMinute = "00";
		}
		if (i_seconds > 0) {
            if (i_seconds < 10)
            {
				str_leftSeconds = "0"+ i_seconds;
			} else {
				str_leftSeconds = i_seconds.ToString ();
			}
		} else {
			str_leftSeconds = "00";
		}
		timeText.text = string.Format ("{0}:{1}:{2}", str_leftHour, str_leftMinute, str_leftSeconds);
	}

	/// <summary>
	/// Stops only the progress tick; the speed-up animations run under their own invoke names.
	/// </summary>
	public void CancelStuding()
	{
		CancelInvoke ("Studing");
	}

	/// <summary>
	/// Confirm handler when gems are short: stops the cooldown label, releases the click lock and
	/// shows the no-gem guide.
	/// </summary>
	public void NoGem()
	{
		CancelInvoke ("ComputeCDTime");
		StudyPanel.Instance.bClickStudyBtn = false;
		Commons.Instance.NoGemTipGuild ();
	}

	/// <summary>
	/// Sends a finish request with type 0 for this task without changing local state here. Then
	/// releases the click lock and logs the purchase with the gem cost saved by Immiditly.
	/// </summary>
	public void ImmiditlyPay()
	{
		CancelInvoke ("ComputeCDTime");
		CTS_FilishStudy msg = new CTS_FilishStudy ();
		msg.type = 0;
		msg.num = this.by_id;
        ManagerScript.Instance.m_ClientNetwork.Send((ProtocolBuffer.IExtensible)msg, (byte)Network_Cmd.Study, (byte)Network_Study.CTS_FilishStudy, false);
        StudyPanel.Instance.bClickStudyBtn = false;

         TalkingDataCtr.Instance.PurchaseUse("学习立即完成", 1, StudyPanel.Instance.StudyMissionsScript.iImmAddMissPay);
	}

	/// <summary>
	/// Stores up to three stat changes, refreshes the state, and opens the reward panel with a
	/// result line and the task's duration text. The first change is always listed, even at 0,
	/// while the second and third appear only when non-zero. Positive amounts get a plus sign, and
	/// types outside 1 to 4 are left out of the text.
	/// </summary>
	public void GetReward(byte type,int value,byte type1,int value1,byte type2,int value2)
	{
		by_saveType = type;
		by_saveType1 = type1;
		by_saveType2 = type2;
		i_saveValue = value;
		i_saveValue1 = value1;
		i_saveValue2 = value2;
		rateBarImg.fillAmount = 0;
		rateBarText.enabled = false;
		WorkState ();
		string realrevalue = "学习结果:";
		string revalue = string.Empty;
		if (i_saveValue > 0) {
			revalue = "+" + i_saveValue;
		} else {
			revalue = i_saveValue.ToString ();
		}
		switch (by_saveType) {
		case 1:
			realrevalue = string.Format ("{0}文化{1}", realrevalue, revalue);
			break;
		case 2:
			realrevalue = string.Format ("{0}艺术{1}", realrevalue,  revalue);
			break;
		case 3:
			realrevalue = string.Format ("{0}体能{1}", realrevalue,  revalue);
			break;
		case 4:
			realrevalue = string.Format ("{0}容姿{1}", realrevalue, revalue);
			break;
		}

		if (i_saveValue1 != 0) {
			if (i_saveValue1 > 0) {
				revalue = "+" + i_saveValue1;
			} else {
				revalue = i_saveValue1.ToString ();
			}
			switch (by_saveType1) {
			case 1:
				realrevalue = string.Format ("{0} 文化{1}", realrevalue, revalue);
				break;
			case 2:
				realrevalue = string.Format ("{0} 艺术{1}", realrevalue, revalue);
				break;
			case 3:
				realrevalue = string.Format ("{0} 体能{1}", realrevalue,  revalue);
				break;
			case 4:
				realrevalue = string.Format ("{0} 容姿{1}", realrevalue, revalue);
				break;
			}
		}

		if (i_saveValue2 != 0) {
			if (i_saveValue2 > 0) {
				revalue = "+" + i_saveValue2;
			} else {
				revalue = i_saveValue2.ToString ();
			}
			switch (by_saveType2) {
			case 1:
				realrevalue = string.Format ("{0} 文化{1}", realrevalue, revalue);
				break;
			case 2:
				realrevalue = string.Format ("{0} 艺术{1}", realrevalue,  revalue);
				break;
			case 3:
				realrevalue = string.Format ("{0} 体能{1}", realrevalue,  revalue);
				break;
			case 4:
				realrevalue = string.Format ("{0} 容姿{1}", realrevalue,  revalue);
				break;
			}
		}
		StudyPanel.Instance.StudyRewardPanel.gameObject.SetActive (true);
		StudyPanel.Instance.StudyRewardPanel.SetText (realrevalue,needTimeText.text);
	}

	/// <summary>
	/// Spawns the particle prefab numbered by the first reward type under the study panel, at
	/// parent's position, and points it at the matching stat display.
	/// </summary>
	public void GetRewardEffect(Transform parent)
	{
		GameObject rewardEffect = GameObject.Instantiate (Resources.Load ("Particle/ball_root"+by_saveType)) as GameObject;
		rewardEffect.transform.SetParent (StudyPanel.Instance.transform);
        rewardEffect.transform.position = parent.position;
		rewardEffect.transform.localScale = Vector3.one;
		RewardEffect effect = null;
		switch (by_saveType) {
		case 1:
			effect = rewardEffect.GetComponent<RewardEffect> ();
			effect.SetPos(StudyPanel.Instance.WHBigScaleScript, null);
			break;
        case 2:
            effect = rewardEffect.GetComponent<RewardEffect>();
			effect.SetPos(StudyPanel.Instance.YSBigScaleScript, null);
			break;
		case 3:
			effect = rewardEffect.GetComponent<RewardEffect> ();
			effect.SetPos(StudyPanel.Instance.TNBigScaleScript, null);
			break;
		case 4:
			effect = rewardEffect.GetComponent<RewardEffect>();
			effect.SetPos(StudyPanel.Instance.RZBigScaleScript, null);
			break;
		}
        MainAudioSources.Instance.PlayEffectSound(eButtons.studycollect);
	}

	/// <summary>
	/// Dialog cancel handler; releases the click lock so Immiditly can run again.
	/// </summary>
	public void CanceButton()
	{
		StudyPanel.Instance.bClickStudyBtn = false;
	}

	/// <summary>
	/// Resets this card's display and buttons to the idle state without touching StudyData.
	/// </summary>
	public void NormalBtn()
	{
		this.timeText.enabled = false;
        byStudyState = 0;
        _SBScript.SetBtn(byStudyState);
	}

	/// <summary>
	/// Ad button handler; does nothing if the ad is no longer available. Otherwise it flags ad slot
	/// 0, releases the click lock, holds bIsImi for 5 s, registers SendVedioToServer for the
	/// ad-shown event and shows the study ad.
	/// </summary>
	public void CheckVedio()
	{
		if (!Commons.Instance.CheckTime (0)) {
			return;
		}
		Commons.Instance.bIsThisAd [0] = true;
		StudyPanel.Instance.bClickStudyBtn = false;
		StudyPanel.Instance.StudyMissionsScript.bIsImi = true;
		VedioReSet ();
		// Removing before adding keeps a single registration when the button is pressed
		// repeatedly.
		Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener (EventID.AdShow, SendVedioToServer);
		Utility.Singleton<Utility.EventManager>.Instance.AddEventListener (EventID.AdShow, SendVedioToServer);
		
		Utility.Singleton<AdMgr>.Instance.ShowAd (AdsSeat.study);
	}

	/// <summary>
	/// Unregisters on disable so a disabled card does not send a finish request.
	/// </summary>
	void OnDisable ()
	{
		Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener (EventID.AdShow, SendVedioToServer);
	}

	/// <summary>
	/// Unregisters itself first, so one ad view sends one request. Then it sends a finish request
	/// with type 1 for this task and logs the ad view.
	/// </summary>
	public void SendVedioToServer(object[] obj)
	{
		Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener (EventID.AdShow, SendVedioToServer);
		CTS_FilishStudy msg = new CTS_FilishStudy ();
		msg.type = 1;
		msg.num = this.by_id;
		ManagerScript.Instance.m_ClientNetwork.Send((ProtocolBuffer.IExtensible)msg, (byte)Network_Cmd.Study, (byte)Network_Study.CTS_FilishStudy, false);
        TalkingDataCtr.Instance.GuangGao();
	}

    /// <summary>
    /// Close handler for the later dialogs; stops the cooldown label and releases the click lock.
    /// </summary>
    public void CancelPanel()
    {
        CancelInvoke("ComputeCDTime");
        StudyPanel.Instance.bClickStudyBtn = false;
    }

    /// <summary>
    /// Applies an ad reward locally: if 30 minutes or less remain, it marks the task finished and
    /// plays the full animation; otherwise it adds 1800 s of progress and plays the partial one.
    /// E.g. with 3000 s done of 7200, 7200 - 4800 = 2400 &gt; 0, so progress becomes 4800 s and the
    /// bar animates to about 0.67.
    /// </summary>
    public void VedioDown()
    {
        if ((i_studyTime - (i_comSeconds + (30 * 60))) <= 0)
        {
            GameMain.m_RoleData.BinaryData.StudyData.starttime = 1;
            GetImmiditly(0);
        }
        else
        {
            i_comSeconds += (30 * 60);
            GetImmiditly(1);
        }
    }

	/// <summary>
	/// Read-only access to the task id.
	/// </summary>
	public byte ID{ 
		get{
			return this.by_id;
		}
	}
}
