using UnityEngine;

/// <summary>
/// What UIGuideMaskNotice shows for one step: the step's config and the object it highlights.
/// </summary>
public class GuideData
{
    public GuideConfig mGuideConfig;
    public GameObject mObj;
}
