/*
 * Finishes the study screen's transitions. Click advances the guide at step 99, shows the main UI,
 * collects memory and hides the panel. JumpOver calls PanelOpen only while the guide step is below
 * 210, first advancing the guide at step 90.
 */
using UnityEngine;

public class StudyReturnEvent : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void Click()
    {
        if (Commons.Instance.byGuideStep == 99)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }

        // A set bIsGuildChange flag suppresses ShowUI once and is then cleared.
        if (!MainBtnsCtr.Instance.bIsGuildChange)
        {
            GameMain.Instance.ShowUI();
        }
        else
        {
            MainBtnsCtr.Instance.bIsGuildChange = false;
        }
        //启动释放内存
        Commons.Instance.MemoryCollect();
        StudyPanel.Instance.gameObject.SetActive(false);
    }

    public void JumpOver()
    {
        if (Commons.Instance.byGuideStep < 210)
        {
            if (Commons.Instance.byGuideStep == 90)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            Commons.Instance.PanelOpen();
        }
    }
}
