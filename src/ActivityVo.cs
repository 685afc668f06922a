/// <summary>
/// One activity of the "activities" reply; times are server timestamps in seconds.
/// </summary>
public class ActivityVo
{
    public string name;
    public long start_at;
    public long end_at;
    public int bounce;

    public bool IsOpen()
    {
        return Util.GetTimeStamp() >= start_at;
    }

    public bool IsTimeEnd()
    {
        return Util.GetTimeStamp() >= end_at;
    }
}
