/*
 * Finishes closing the task panel. Click picks the destination from byWitchReturn, advances the
 * guide at step 18, runs MemoryCollect and deactivates the panel; JumpOver, below guide step 210,
 * advances the guide at step 8 and calls PanelOpen.
 */
using UnityEngine;

public class MissionReturnEvent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Click()
    {
        if (MissionPanel.Instance.byWitchReturn == 1)
        {
            // bIsGuildChange suppresses ShowUI once and is cleared here.
            if (!MainBtnsCtr.Instance.bIsGuildChange)
                GameMain.Instance.ShowUI();
            else
                MainBtnsCtr.Instance.bIsGuildChange = false;
        }
        else
            MainBtnsCtr.Instance.PhoneBtnScript.MissionPhone();
        if (Commons.Instance.byGuideStep == 18)
            Commons.Instance.GuideCanvasScript.NextStep();

        Commons.Instance.MemoryCollect();
        MissionPanel.Instance.gameObject.SetActive(false);
    }
    public void JumpOver()
    {
        if (Commons.Instance.byGuideStep < 210)
        {
            if (Commons.Instance.byGuideStep == 8)
                Commons.Instance.GuideCanvasScript.NextStep();
            Commons.Instance.PanelOpen();
        }
    }
}
