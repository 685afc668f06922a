/// <summary>
/// Holds one scheduled callback's state: absolute realtime points for its start, next call and end,
/// the interval between calls, remaining rounds or an infinite flag, and the argument passed back
/// to the callback. clear resets every field to its default.
/// </summary>
public class ClockDelegateData
{
    public OptionalSingleParams DeleTimeUpadte; //更新函数
    public string Key = string.Empty; //主键
    public float fStartTime; //函数开始的时间,时间点小于这个时间不执行函数
    public float fTimeInterval; //间隔时间
    public float fFrameTime; //记录一个时刻值 可能在开始时间触发不了 所以记录一个值 下面可以进行比对 等下一次判断 进行补充
    public float fPredictNextTime; //下次执行的时间点
    public float fEndTime; //函数结束的时间,大于这个时间会清理这个函数
    public int iRoundNum; //更新函数执行的次数
    public bool isInfinite; //更新函数执行次数是否为无限流
    public object obParam;

    public ClockDelegateData()
    {

    }

    public void clear()
    {
        Key = string.Empty;
        DeleTimeUpadte = null;
        fStartTime = 0.0f;
        fTimeInterval = 0.0f;
        fFrameTime = 0.0f;
        fPredictNextTime = 0.0f;
        fEndTime = 0.0f;
        iRoundNum = 0;
        isInfinite = false;
        obParam = null;

    }

}
