/*
 * Turns three hand transforms to the local system time once a second; the angles are negated
 * because a positive Z rotation turns counterclockwise.
 */
using UnityEngine;
using System;

/// <summary>
/// 获取系统时间，并显示在时钟界面
/// </summary>
public class Clock : MonoBehaviour
{
    public Transform     hourhand;               //时针
    public Transform         minutehand;         //分针
    public Transform         secondhand;         //秒针
    void Start()
    {
        //每隔一秒钟更新一次
        InvokeRepeating("ShowClock", 0.0f, 1.0f);
    }
    void ShowClock()
    {
        DateTime time;
        time = new DateTime();
        time = DateTime.Now;
        //时针的旋转角度
        int hour = time.Hour;
        //如果小时超过十二小时，则减十二
        if (time.Hour > 12)
        {
            hour -= 12;
        }
        // Each minute turns the hour hand 0.5 degrees: 15:30 gives hour 3 and (180 + 30) * 0.5 =
        // 105. Hour 12 stays 12 and gives 360, the same as 0. The minute hand moves 0.1 degrees
        // per second and the second hand 6.
        float angleHourHand = (hour * 60 + time.Minute) * 0.5f;
        //分针的旋转角度
        float angleMinuteHand = (time.Minute * 60 + time.Second) * 0.1f;
        //秒针的旋转角度
        float angleSecondHand = time.Second * 6;
        //设置指针旋转
        hourhand.localEulerAngles = new Vector3(0, 0, -angleHourHand);
        minutehand.localEulerAngles = new Vector3(0, 0, -angleMinuteHand);
        secondhand.localEulerAngles = new Vector3(0, 0, -angleSecondHand);

    }
}
