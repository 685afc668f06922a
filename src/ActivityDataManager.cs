using System.Collections.Generic;
using LitJson;
using Utility;

/// <summary>
/// Activities by name, replaced as a whole by each "activities" reply.
/// </summary>
public class ActivityDataManager : Singleton<ActivityDataManager>
{
    private Dictionary<string, ActivityVo> m_activities = new Dictionary<string, ActivityVo>();

    /// <summary>
    /// data is the reply's array of {name, start_at, end_at, bounce}.
    /// </summary>
    public void UpDataActivityData(JsonData data)
    {
        m_activities.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            ActivityVo vo = new ActivityVo();
            vo.name = data[i]["name"].ToString();
            vo.start_at = long.Parse(data[i]["start_at"].ToString());
            vo.end_at = long.Parse(data[i]["end_at"].ToString());
            vo.bounce = int.Parse(data[i]["bounce"].ToString());
            m_activities[vo.name] = vo;
        }
    }

    /// <summary>
    /// null when the activity is not in the last reply.
    /// </summary>
    public ActivityVo GetActivityData(string name)
    {
        ActivityVo vo;
        m_activities.TryGetValue(name, out vo);
        return vo;
    }
}
