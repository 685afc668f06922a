using System.Collections.Generic;
using LitJson;
using PribeZa.UI;
using UnityEngine;

/// <summary>
/// Config-driven guides (the Resources text assets "StreetGuideConfig", "PhoneGuideConfig": JSON
/// arrays of GuideConfig). Next shows the following step in UIGuideMaskNotice and hides the mask
/// after the last one. IsGuide tells whether the named guide ("is_new", "mobile_new") is done.
/// </summary>
public class GuideManager : MonoSingletion<GuideManager>
{
    private Dictionary<string, bool> m_guides = new Dictionary<string, bool>();
    private List<GuideConfig> m_steps = new List<GuideConfig>();
    private int m_stepIndex = -1;

    public bool IsGuide(string key)
    {
        bool done;
        return m_guides.TryGetValue(key, out done) && done;
    }

    public void AddIsGuide(string key, bool done)
    {
        m_guides[key] = done;
    }

    public void InitLoad(string cfgName, DELE_VOID onDone)
    {
        m_steps = JsonMapper.ToObject<List<GuideConfig>>(Resources.Load<TextAsset>(cfgName).text);
        m_stepIndex = -1;
        if (onDone != null)
        {
            onDone();
        }
    }

    public void Next()
    {
        m_stepIndex++;
        if (m_stepIndex >= m_steps.Count)
        {
            if (TTUIPage.CheckIsShowing<UIGuideMaskNotice>())
            {
                TTUIPage.GetPage<UIGuideMaskNotice>().Hide();
            }
            return;
        }
        GuideData guideData = new GuideData();
        guideData.mGuideConfig = m_steps[m_stepIndex];
        if (!string.IsNullOrEmpty(guideData.mGuideConfig.ObjPath))
        {
            guideData.mObj = GameObject.Find(guideData.mGuideConfig.ObjPath);
        }
        TTUIPage.ShowPage<UIGuideMaskNotice>(guideData);
    }
}
