/*
 * Runs a per-second countdown or count-up and shows the current second count as text, a fill image
 * and a slider. SetCountdown and SetTimer set fCurrentTime and start a repeating one-second
 * Invoke. Each tick changes the count and passes it to setShowTime, which sets the progress
 * widgets against fMaxTime and formats the text by LatbelShow. Ending a countdown, or reaching
 * maxKeepTime, calls the end delegates and stops the repeat. OnApplicationPause corrects the count
 * by the whole seconds spent paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class clockShow : MonoBehaviour
{
    [SerializeField, Tooltip("显示时间用的空间方式")]
    public ShowType LatbelShow;

    [SerializeField, Tooltip("天显示控件，whole时就是显示控件")]
    private Text uilDay;

    [SerializeField, Tooltip("小时显示控件，whole时就是显示控件")]
    private Text uilHour;

    [SerializeField, Tooltip("小时显示控件十位")]
    private Text uilHour_10;

    [SerializeField, Tooltip("分钟显示控件")]
    private Text uilMinute;

    [SerializeField, Tooltip("分钟显示控件十位")]
    private Text uilMinute_10;

    [SerializeField, Tooltip("秒显示控件")]
    private Text uilSecond;

    [SerializeField, Tooltip("秒显示控件十位")]
    private Text uilSecond_10;

    [SerializeField]
    public Image uisRate;
    [SerializeField]
    public Image uiImage;

    [SerializeField]
    public Slider uiSlider;

    public int m_iProgressMaxWidth;

    /// <summary>
    /// Chooses which way OnApplicationPause moves the count, and only StartCountdown and StartTimer
    /// set it.
    /// </summary>
    private bool isCountdown = true;

    public float fMaxTime = -1.0f;
    public int fCurrentTime = 0;
    float prealtimeSinceStartup = 0.0f;


    public int maxKeepTime = -1;//停止时间
    public int minKeepTime = -1;

    public DELE_VOID deleEnd;
    public OptionalVariableParams deleParmsEnd;
    public OptionalVariableParams deleParmsKeepTimeEnd;
    public object[] args;

    public bool isReverse;

    public enum ShowType
    {
        twoNumber, //两位表示，XX:XX:XX
        oddNumber,//单双表示，x x：x x：x x
        whole,//整体表示，XX:XX:XX
        MinuteLimit,//分钟秒，XX:XX
        countdown,//只读秒
        dayType,//包含天数48:00:99
    }


    /// <summary>
    /// 开始倒计时
    /// </summary>
    private void StartCountdown()
    {
        isCountdown = true;
        CancelInvoke("TimeClockForCountdown");
        // The first tick comes one second after the call and then every second. Cancelling first
        // keeps a restart from running two repeats.
        InvokeRepeating("TimeClockForCountdown", 1, 1);
    }

    /// <summary>
    /// 停止倒计时
    /// </summary>
    private void StopCountdown()
    {
        CancelInvoke("TimeClockForCountdown");
    }

    /// <summary>
    /// 计时
    /// </summary>
    private void StartTimer()
    {
        isCountdown = false;
        CancelInvoke("TimeClockForTimer");
        InvokeRepeating("TimeClockForTimer", 1, 1);
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    private void StopTimer()
    {
        CancelInvoke("TimeClockForTimer");
    }

    public void StopKeepTimeClock()
    {
        // Resets and redraws at zero, while StopClock resets without redrawing.
        fCurrentTime = 0;
        setShowTime(fCurrentTime);
        StopTimer();
    }

    public void SetTimer(int begin = 0)
    {
        fCurrentTime = begin;
        StartTimer();
    }
    /// <summary>
    /// 设置时间
    /// </summary>
    /// <param name="fshowTime">倒计时秒数,不满1秒按1秒算</param>
    public void SetCountdown(float fshowTime)
    {

        // The fraction is used only to round up, so 2.3 seconds counts as 3 and 2.0 stays 2.
        float GetZeroNum = fshowTime % 1.0f;

        fCurrentTime = (int)(fshowTime);

        if (GetZeroNum != 0f)
        {
            fCurrentTime += 1;
        }
        else
        {
            GetZeroNum = 1f;
        }

        // The start value shows at once, and the first decrement comes a second later.
        setShowTime(fCurrentTime);

        if (fCurrentTime <= 0)
        {
            StartCountdown();
            return;
        }
        else
        {
            StartCountdown();
        }

    }
    public void StopClock()
    {
        fCurrentTime = 0;
        StopTimer();
        StopCountdown();
    }
    void OnDisable()
    {
        // Disabling stops both modes and zeroes the count, so re-enabling does not resume the
        // clock and a Set call is needed.
        StopClock();

    }
    private void OnDestroy()
    {
        StopClock();

    }
    void TimeClockForCountdown()
    {
        // Decrements before showing, so starting from 3 shows 2, 1, 0, and the third tick calls
        // deleEnd and then deleParmsEnd with args. Starting from 0 goes to -1, shows 0 and ends on
        // the first tick.
        fCurrentTime -= 1;
        setShowTime(fCurrentTime);
        if (fCurrentTime <= 0)
        {

            if (deleEnd != null) deleEnd();
            if (deleParmsEnd != null) deleParmsEnd(args);
            StopCountdown();

        }
    }
    void TimeClockForTimer()
    {
        // Shows before incrementing, so the shown value is one behind the count. After
        // SetTimer(0), the first tick shows 0 and leaves 1. With maxKeepTime 5, the fifth tick
        // shows 4, reaches 5 and stops.
        setShowTime(fCurrentTime);
        fCurrentTime += 1;

        if (maxKeepTime > 0 && fCurrentTime >= maxKeepTime)
        {
            if (deleParmsKeepTimeEnd != null) deleParmsKeepTimeEnd(args);
            StopTimer();
        }
    }
    /// <summary>
    /// 设置为时间表示确定进度显示
    /// </summary>
    /// <param name="fshowTime">当前时间</param>
    public void setShowTime(int fshowTime)
    {
        // Negative counts, such as on the last countdown tick, display as zero.
        if (fshowTime < 0)
        {
            fshowTime = 0;
        }

        if (uisRate != null)
        {
            //reverse 从 最高100%倒推
            if (isReverse)
            {
                // The division is float division because fMaxTime is a float. With fMaxTime 60 and
                // 15 seconds the fill is 0.25, or 0.75 when isReverse is set. Counts above
                // fMaxTime pin the fill at its end value.
                if (fshowTime > fMaxTime) uisRate.fillAmount = 0.0f;
                else uisRate.fillAmount = 1.0f - fshowTime / fMaxTime;
            }
            else
            {
                if (fshowTime > fMaxTime) uisRate.fillAmount = 1.0f;
                else uisRate.fillAmount = fshowTime / fMaxTime;
            }

        }

        if (uiImage != null)
        {

            // uiImage ignores isReverse, always shows the remaining share, and is clamped at 0
            // once the count passes fMaxTime.
            float fTime = 1.0f - fshowTime / fMaxTime;
            uiImage.fillAmount = fTime < 0.0f ? 0.0f : fTime;
        }

        if (uiSlider != null)
        {
            //reverse 从 最高100%倒推
            if (isReverse)
            {
                if (fshowTime > fMaxTime) uiSlider.value = 0.0f;
                else uiSlider.value = 1.0f - fshowTime / fMaxTime;
            }
            else
            {
                if (fshowTime > fMaxTime) uiSlider.value = 1.0f;
                else uiSlider.value = fshowTime / fMaxTime;
            }

        }

        //显示内容
        switch (LatbelShow)
        {
            case ShowType.oddNumber: setoddNumber(fshowTime); break;
            case ShowType.twoNumber: settwoNumber(fshowTime); break;
            case ShowType.whole: setwhole(fshowTime); break;
            case ShowType.MinuteLimit: setMinuteLimit(fshowTime); break;
            case ShowType.countdown: setCountdown(fshowTime); break;
            case ShowType.dayType: setDayType(fshowTime); break;
            default: break;
        }

    }
    void setoddNumber(int fshowTime)
    {

        int iHour = (fshowTime) / 3600;
        int iMinute = (fshowTime % 3600) / 60;
        int iSecond = (fshowTime) % 60;

        // Above 99 hours each digit shows its largest value, so the display reads 99:59:59.
        if (iHour > 99)
        {
            if (uilHour) uilHour.text = "9";
            if (uilHour_10) uilHour_10.text = "9";
            if (uilMinute) uilMinute.text = "9";
            if (uilMinute_10) uilMinute_10.text = "5";

            if (uilSecond) uilSecond.text = "9";
            if (uilSecond_10) uilSecond_10.text = "5";
            return;
        }
        else
        {

            // Units go to the plain fields and tens to the _10 fields, so 7 hours gives "7" and
            // "0".
            int fTemp10 = iHour / 10;
            if (uilHour) uilHour.text = (iHour % 10).ToString();
            if (uilHour_10) uilHour_10.text = fTemp10.ToString();

            fTemp10 = iMinute / 10;
            if (uilMinute) uilMinute.text = (iMinute % 10).ToString();
            if (uilMinute_10) uilMinute_10.text = fTemp10.ToString();

            fTemp10 = iSecond / 10;
            if (uilSecond) uilSecond.text = (iSecond % 10).ToString();
            if (uilSecond_10) uilSecond_10.text = fTemp10.ToString();
        }
    }
    void settwoNumber(int fshowTime)
    {


        int iHour = fshowTime / 3600;
        int iMinute = (fshowTime % 3600) / 60;
        int iSecond = (fshowTime) % 60;

        if (iHour > 99)
        {
            // Above 99 hours every field shows "99".
            if (uilHour) uilHour.text = "99";
            if (uilMinute) uilMinute.text = "99";
            if (uilSecond) uilSecond.text = "99";

        }
        else
        {
            if (uilHour) uilHour.text = iHour.ToString().PadLeft(2, '0');
            if (uilMinute) uilMinute.text = iMinute.ToString().PadLeft(2, '0');
            if (uilSecond) uilSecond.text = iSecond.ToString().PadLeft(2, '0');
        }
    }
    void setwhole(int fshowTime)
    {

        int iHour = fshowTime / 3600;
        int iMinute = (fshowTime % 3600) / 60;
        int iSecond = (fshowTime) % 60;

        if (iHour > 99)
        {
            // This layout writes the full text into uilHour only.
            if (uilHour) uilHour.text = "99:59:59";

        }
        else
        {
            if (uilHour) uilHour.text = iHour.ToString().PadLeft(2, '0') + ":" + iMinute.ToString().PadLeft(2, '0') + ":" + iSecond.ToString().PadLeft(2, '0');
        }
    }
    void setMinuteLimit(int fshowTime)
    {

        // Minutes are not wrapped into hours: 125 seconds gives "02" and "05", and 100 minutes or
        // more shows "99" in both fields.
        int iMinute = fshowTime / 60;
        int iSecond = (fshowTime) % 60;

        if (iMinute > 99)
        {
            if (uilMinute) uilMinute.text = "99";
            if (uilSecond) uilSecond.text = "99";

        }
        else
        {
            if (uilMinute) uilMinute.text = iMinute.ToString().PadLeft(2, '0');
            if (uilSecond) uilSecond.text = iSecond.ToString().PadLeft(2, '0');
        }
    }

    void setCountdown(int fshowTime)
    {

        // Shows the raw second count, with no padding or split.
        if (uilSecond) uilSecond.text = fshowTime.ToString();
    }

    void setDayType(int fshowTime)
    {

        // 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second. Hours wrap at 24, and only the
        // day field is capped at 99.
        int iDay = fshowTime / 3600 / 24;
        int iHour = fshowTime / 3600 % 24;
        int iMinute = (fshowTime % 3600) / 60;
        int iSecond = (fshowTime) % 60;

        if (iDay > 99)
        {
            if (uilDay) uilDay.text = "99";
        }
        else
        {
            if (uilDay) uilDay.text = iDay.ToString().PadLeft(2, '0');
        }

        if (uilHour) uilHour.text = iHour.ToString().PadLeft(2, '0');
        if (uilMinute) uilMinute.text = iMinute.ToString().PadLeft(2, '0');
        if (uilSecond) uilSecond.text = iSecond.ToString().PadLeft(2, '0');

    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // The difference between this time and the time at resume is taken as the paused time.
            prealtimeSinceStartup = Time.realtimeSinceStartup;
        }
        else
        {
            if (isCountdown)
            {
                // Only whole seconds count, so a 7.8-second pause takes 7 off a countdown. If the
                // countdown is still running and drops to zero or below this way, it ends on its
                // next tick.
                fCurrentTime -= (int)(Time.realtimeSinceStartup - prealtimeSinceStartup);
            }
            else
            {
                fCurrentTime += (int)(Time.realtimeSinceStartup - prealtimeSinceStartup);
            }
        }
    }


}
