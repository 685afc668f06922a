/*
 * Tracks server time as an offset from the local clock: RequestServerTime fetches a server Unix
 * stamp over HTTP and stores local minus server seconds, which GetServTimeStamp and GetDateTimeNow
 * subtract from the current local stamp. Until a request succeeds the offset is zero, so both
 * follow the local clock.
 */
using System;
using LitJson;
using UnityEngine;

public class ServerTime 
{
	public static long ServerStamp;
    private static long timeDifference;

    public static DateTime GetDateTimeNow() 
    {
        try
        {
            // Example: local stamp 1005 with a stored offset of 10 gives a server estimate of 995.
            double v = GetTimeStamp() - timeDifference;
            DateTime Value = Util.StampToTime_China(v);
            return Value;
        }
        catch 
        {
            // If conversion throws, raw local UTC is returned without the offset applied.
            return DateTime.UtcNow;
        }
    }

    public static long GetServTimeStamp()
    {
        return GetTimeStamp() - timeDifference;
    }

    public static long GetTimeStamp() 
    {
        // Whole seconds since the Unix epoch; the cast drops any fraction.
        return (long)Convert.ToDouble((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
    }

    public static float SrealtimeSinceStartup = 0;
    /// <summary>
    /// 请求服务器时间
    /// </summary>
    public static void RequestServerTime(DELE_VOID callFun)
    {
        string strServerTimeURL = StringPool.StringConcat(new object[] { CurrentBundleVersion.webGameServerIp, "current_time", string.Empty });
        
        NetLinkerManager.Http_Get_Bytes(strServerTimeURL, (bytes) =>
        {
            string responseItem = bytes;
            if (string.IsNullOrEmpty(responseItem))
                return;
            JsonData jd = JsonMapper.ToObject(responseItem);
            
            // A nonzero code leaves the previous offset in place and skips the callback.
            int code = int.Parse(jd["code"].ToString());
            if (code != 0)
            {
                LogManager.LogError("获取Web服务器时间出错");
                return;
            }
            
            ServerStamp = long.Parse(jd["data"].ToString());

            timeDifference = GetTimeStamp() - ServerStamp;

            LogManager.Log("-----------获取Web服务器时间:" + ServerStamp + "-------时间差:" + timeDifference);
            SrealtimeSinceStartup = Time.realtimeSinceStartup;

            if (callFun != null) callFun();
            return;
        },
        (bytes) =>
        {
            return;
        }, 5);
    }
}
