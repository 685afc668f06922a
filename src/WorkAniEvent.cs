/*
 * Handlers for the work panel: Click may advance the guide, shows the main UI unless a guide
 * change flag is set (clearing that flag), collects memory and hides WorkPanel. JumpOver may
 * advance the guide and opens the panel while the guide step is below 210.
 */
using UnityEngine;

public class WorkAniEvent : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click()
	{
        if (Commons.Instance.byGuideStep == 72)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        if (!MainBtnsCtr.Instance.bIsGuildChange)
        {
            GameMain.Instance.ShowUI();
        }
        else
        {
            MainBtnsCtr.Instance.bIsGuildChange = false;
        }
        Commons.Instance.MemoryCollect();
        WorkPanel.Instance.gameObject.SetActive(false);
    }

    public void JumpOver()
    {
        if (Commons.Instance.byGuideStep < 210)
        {
            if (Commons.Instance.byGuideStep == 64)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            Commons.Instance.PanelOpen();
        }
    }
}
