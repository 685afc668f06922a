/*
 * Schedules repeating or one-shot callbacks under string keys and runs them from LogicUpdate
 * against Time.realtimeSinceStartup, so timing ignores Time.timeScale. Entries live in a static
 * dictionary shared by every ClockTools instance, and removed entries move to a static idle list
 * that later Add calls reuse. Each update first scans the dictionary to collect due entries and
 * keys to drop. It then invokes the collected callbacks and finally removes the dropped keys, so
 * callbacks can call Add or Remove without altering the dictionary while it is being enumerated.
 * When a caller passes no key, the key is built from the delegate's reflected type name and method
 * name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utility;

public class ClockTools : Entity
{
    int i;
    float CurrentTime;
    static Dictionary<string, ClockDelegateData> dicDelegate = new Dictionary<string, ClockDelegateData>();
    static List<ClockDelegateData> listLeisure = new List<ClockDelegateData>();
    /// <summary>
    /// Keys found during the scan that should be dropped; they are cleared at the end of each
    /// update.
    /// </summary>
    List<string> listErgodicDic = new List<string>();
    /// <summary>
    /// Entries that are due this update; they are invoked after the scan ends.
    /// </summary>
    List<ClockDelegateData> listExecution = new List<ClockDelegateData>();
    /// <summary>
    /// 添加更新时间函数(默认状态一直循环)
    /// </summary>
    /// <param name="key">唯一ID根据需求而定字符串ID会清除重复(这个ID 和 deltaTimeUpdate同时只会有一个)</param>
    /// <param name="deltaTimeUpdate">类型需要返回值为void但参数为object 的函数 </param>
    /// <param name="fIntervalTime">执行函数的时间间隔--单位 秒</param>
    /// <param name="fStartTime"> 0 添加时立即执行触发函数  其他数值  函数倒计时 直接添加多久后开始执行第一个函数</param>
    /// <param name="fEndTime">结束执行函数时间记录  0 或者小于 开始时间的值 代表一直执行</param>
    /// <param name="iRoundNum">//整个执行函数的循环次数--次数根据(真true or false) 决定Zero or 六货</param>
    public static void Add(string key, OptionalSingleParams deltaTimeUpdate, float fIntervalTime = 1.0f, float fStartTime = -1f, float fEndTime = 0.0f, int iRoundNum = 0, object Param = null)
    {
        if (!IsValid(deltaTimeUpdate))
        {
            return;
        }

        ClockDelegateData tmpClock = null;
        // Reusing an existing key overwrites its whole schedule, so calling Add again with the
        // same key restarts the timer.
        if (dicDelegate.ContainsKey(key) == false)
        {
            if (listLeisure.Count > 0)//先判断闲置池中是否有空位子如果有直接使用。没有就再new 充分使用已有资源
            {
                tmpClock = listLeisure[0];
                dicDelegate.Add(key, listLeisure[0]);
                listLeisure.RemoveAt(0);
            }
            else
            {
                tmpClock = new ClockDelegateData();
                dicDelegate.Add(key, tmpClock);
            }

        }
        else
        {
            tmpClock = dicDelegate[key];
        }

        tmpClock.Key = key;
        tmpClock.DeleTimeUpadte = deltaTimeUpdate;
        tmpClock.fTimeInterval = fIntervalTime;


        // Worked example at realtime 10: with fStartTime 2 the first call comes at 12; with the
        // default -1 and interval 1 the first call comes at 11.
        if (fStartTime >= 0)
        {
            tmpClock.fStartTime = fStartTime + Time.realtimeSinceStartup;
            tmpClock.fFrameTime = tmpClock.fStartTime;
            tmpClock.fPredictNextTime = tmpClock.fStartTime;
        }
        else
        {
            tmpClock.fStartTime = Time.realtimeSinceStartup + fIntervalTime;
            tmpClock.fFrameTime = Time.realtimeSinceStartup;
            tmpClock.fPredictNextTime = tmpClock.fStartTime;
        }


        // The fEndTime argument is a duration after the start. With 0, end equals start, and
        // LogicUpdate then treats the entry as having no time limit because it requires fEndTime >
        // fStartTime. With start 12 and fEndTime 5, the end is 17.
        tmpClock.fEndTime = tmpClock.fStartTime + fEndTime;


        // Infinite entries keep iRoundNum at 1 and are never decremented, so the round check in
        // LogicUpdate always passes.
        if (iRoundNum <= 0)
        {
            tmpClock.isInfinite = true;
            tmpClock.iRoundNum = 1;
        }
        else
        {
            tmpClock.iRoundNum = iRoundNum;
            tmpClock.isInfinite = false;
        }

        tmpClock.obParam = Param;
    }

    /// <summary>
    /// 添加更新时间函数(默认状态一直循环)
    /// </summary>
    /// <param name="DeleTimeUpadte">类型需要返回值为void但参数为object 的函数 </param>
    /// <param name="fTime">执行函数的时间间隔--</param>
    /// <param name="iRoundNum">//整个执行函数的循环次数--次数根据(真true or false) 决定Zero or 六货</param>
    public static void Add(OptionalSingleParams DeleTimeUpadte, float fTime = 1.0f, float fStartTime = -1f, float fEndTime = 0.0f, int iRoundNum = 0, object Param = null)
    {
        if (!IsValid(DeleTimeUpadte))
        {
            return;
        }

        // The key takes the form TypeName.MethodName, so delegates for the same method on
        // different target objects share one key and replace each other.
        string key = StringPool.StringConcat(DeleTimeUpadte.Method.ReflectedType.Name, ".", DeleTimeUpadte.Method.Name);
        Add(key, DeleTimeUpadte, fTime, fStartTime, fEndTime, iRoundNum, Param);
    }
    
    /// <summary>
    /// 消除函数方法
    /// </summary>
    /// <param name="Key">添加时的唯一Key</param>
    public static void Remove(string Key)
    {
        if (dicDelegate.ContainsKey(Key))
        {
            listLeisure.Add(dicDelegate[Key]);
            dicDelegate.Remove(Key);
        }

    }

    /// <summary>
    /// 消除函数方法
    /// </summary>
    public static void Remove(OptionalSingleParams DeleTimeUpadte)
    {
        if (!IsValid(DeleTimeUpadte))
        {
            return;
        }

        // Builds the same TypeName.MethodName format that Add uses, so a delegate added without a
        // key can be removed this way.
        string key = DeleTimeUpadte.Method.ReflectedType.Name + "." + DeleTimeUpadte.Method.Name;
        Remove(key);

    }
    /// <summary>
    /// 延时回掉函数
    /// </summary>
    /// <param name="delay"> <=0 为下一帧调用</param>
    public static void DelayCall(OptionalSingleParams callback, float delay)
    {
        // Interval and start are both delay, with no end and one round. A negative delay takes the
        // start branch of now plus interval, which is already past, so the call runs on the next
        // update. After one call the round count hits 0 and the entry is dropped. A second
        // DelayCall for the same method replaces the pending one.
        Add(callback, delay, delay, 0, 1);
    }

    /// <summary>
    /// 根据Key获取实体
    /// </summary>
    /// <returns>ClockDelegateData</returns>
    public static ClockDelegateData Get(string key)
    {

        if (dicDelegate != null && dicDelegate.ContainsKey(key))
        {
            return dicDelegate[key];
        }

        return null;
    }
	
	public static bool IsValid(OptionalSingleParams dele)
	{
		return dele != null && dele.Method != null;
	}


    protected override void LogicUpdate()
    {

        if (dicDelegate.Count > 0)
        {
            CurrentTime = Time.realtimeSinceStartup;
            var i_Enem = dicDelegate.GetEnumerator();
            i = 0;
            while (i_Enem.MoveNext())
            {
                // Entries whose delegate or method is null are queued for removal without running.
                if (!IsValid(i_Enem.Current.Value.DeleTimeUpadte))
                {
                    listErgodicDic.Add(i_Enem.Current.Key);
                    continue;
                }

                // Entries before their start point are skipped and keep their schedule.
                if (CurrentTime < i_Enem.Current.Value.fStartTime)
                {
                    continue;
                }



                if (CurrentTime >= i_Enem.Current.Value.fPredictNextTime)
                {
                    if (i_Enem.Current.Value.iRoundNum > 0)
                    {
                        // Advances by only one interval per update. If a stall spans several
                        // intervals, for example interval 1, next 11 and now 14, the callback
                        // fires once per update until the next-call point passes the current time.
                        i_Enem.Current.Value.fPredictNextTime += i_Enem.Current.Value.fTimeInterval;

                        if (!i_Enem.Current.Value.isInfinite)
                        {
                            i_Enem.Current.Value.iRoundNum--;

                        }
                        listExecution.Add(i_Enem.Current.Value);
                    }


                    // This end check runs only when the entry is due, so an entry past its end
                    // waits for its next due point. Any call collected just above still runs
                    // before the entry is removed.
                    if (i_Enem.Current.Value.fEndTime > i_Enem.Current.Value.fStartTime && CurrentTime >= i_Enem.Current.Value.fEndTime)
                    {
                        listErgodicDic.Add(i_Enem.Current.Key);
                        continue;

                    }
                    // A finite entry whose last round was just collected is queued here, so its
                    // final call still runs.
                    if (i_Enem.Current.Value.iRoundNum <= 0)
                    {
                        listErgodicDic.Add(i_Enem.Current.Key);
                        continue;

                    }
                }

            }
            

            if (listExecution.Count > 0)
            {
                i = 0;
                while (i < listExecution.Count)
                {
                    // Removals run after all callbacks and skip entries that a callback re-added
                    // with a fresh schedule.
                    listExecution[i].DeleTimeUpadte(listExecution[i].obParam);
                    i++;
                }
                listExecution.Clear();
            }

            if (listErgodicDic.Count > 0)
            {
                i = 0;
                while (i < listErgodicDic.Count)
                {
                    ClockDelegateData tmpData = Get(listErgodicDic[i]);
                    if (tmpData != null && (!IsValid(tmpData.DeleTimeUpadte) || tmpData.iRoundNum <= 0 || (tmpData.fEndTime > tmpData.fStartTime && CurrentTime >= tmpData.fEndTime)))
                    {
                        // Remove returns the entry to the idle pool for reuse by Add.
                        Remove(listErgodicDic[i]);
                    }
                    i++;
                }
                listErgodicDic.Clear();
            }
        }


    }

}
