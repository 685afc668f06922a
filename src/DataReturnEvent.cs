/*
 * Finishes leaving the data canvas. It may create the new-player guide once, then shows the main
 * UI unless a guide change is pending. It also hides the row markers and deactivates the canvas.
 * JumpOver advances the guide only at one guide step.
 */
using UnityEngine;

public class DataReturnEvent : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public void Click()
    {
        if (DataCanvas.Instance.bIsCreateGuild)
        {
            Commons.Instance.CreateNewPlayerGuild();
            DataCanvas.Instance.bIsCreateGuild = false;
        }
        // A pending guide change replaces the usual ShowUI call; the flag is consumed here, so the
        // next exit shows the UI again.
        if (!MainBtnsCtr.Instance.bIsGuildChange)
        {
            GameMain.Instance.ShowUI();
        }else
        {
            MainBtnsCtr.Instance.bIsGuildChange = false;
        }
        DataCanvas.Instance.DataDetalsScript.NotShowNewTip();
        // Deactivating the canvas comes last, after the tips are hidden through DataDetalsScript.
        DataCanvas.Instance.gameObject.SetActive(false);
    }

    public void JumpOver()
    {
        // NextStep is called only when the guide is exactly at step 108; at any other step this
        // does nothing.
        if (Commons.Instance.byGuideStep == 108)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }
}
