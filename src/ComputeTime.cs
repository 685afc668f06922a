/*
 * Static helpers that convert between DateTime values and second counts measured from 1970-01-01,
 * with fractional seconds kept. The class is not a MonoBehaviour, and its Start and Update methods
 * are empty.
 */
using System;
using UnityEngine;

public class ComputeTime {

    void Start() {
    }

    void Update() {
    }

    /// <summary>
    /// 获得当前时间戳；
    /// </summary>
    public static double GetTimeStamp() {
        // Subtracts the 1970 epoch from the current UTC time, so 1.5 seconds past the epoch
        // returns 1.5.
        return (DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }

    /// <summary>
    /// 获得服务器时间戳；
    /// </summary>
    public static double GetServerTimeStamp() {
        // Does the same arithmetic on ServerTime.GetDateTimeNow() instead of the device clock.
        return (ServerTime.GetDateTimeNow() - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }

    /// <summary>
    /// 时间戳转化为普通日期格式；
    /// </summary>
    public static System.DateTime GetNoralTime(string timeStamp) {
        string timeVlaue = timeStamp;
        // The epoch is converted to local time first, so the returned DateTime is in local time.
        System.DateTime dateTimeStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros turns whole seconds into 100-nanosecond ticks, so "60" becomes
        // 600000000 ticks, one minute. A fractional or non-numeric string makes long.Parse throw.
        long lTime = long.Parse(timeVlaue + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        System.DateTime dateTimeResult = dateTimeStart.Add(toNow);

        return dateTimeResult;
    }
}
