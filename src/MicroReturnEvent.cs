/*
 * Handles leaving the second chat screen and the end of its opening clip. Click advances the
 * guide, restores the main UI or consumes the guide-change flag, closes the loading bar, destroys
 * any score particles, frees memory and hides the panel. JumpOutOver records the list's bottom
 * point, fades in the messages and advances the guide.
 */
using UnityEngine;

public class MicroReturnEvent : MonoBehaviour {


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
        if (Commons.Instance.byGuideStep == 34)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        // The guide-change flag skips ShowUI once and is then cleared, so the next return shows
        // the UI again.
        if (!MainBtnsCtr.Instance.bIsGuildChange)
        {
            GameMain.Instance.ShowUI();
        }
        else
        {
            MainBtnsCtr.Instance.bIsGuildChange = false;
        }
        if (Commons.Instance.LoadBarScript != null)
        {
            Commons.Instance.StartCoroutine(Commons.Instance.LoadBarScript.CloseLoading(0));
        }
        // The particles are destroyed only if they exist, since they may not have been created.
        if (MicroChatTwoPanel.Instance.ICParitcl != null)
        {
            Destroy(MicroChatTwoPanel.Instance.ICParitcl);
        }

        if (MicroChatTwoPanel.Instance.RCParticl != null)
        {
            Destroy(MicroChatTwoPanel.Instance.RCParticl);
        }

        Commons.Instance.MemoryCollect();

        MicroChatTwoPanel.Instance.gameObject.SetActive(false);
    }

    public void JumpOutOver()
    {
        // The bottom point is taken after the clip has finished, when the layout is in its final
        // place.
        WXDragPanel.Instance.CatchBottomPoint();

        MicroChatTwoPanel.Instance.MesAlphaShow();
        if (Commons.Instance.byGuideStep < Commons.Instance.shGuideCount)
        {
            if (Commons.Instance.byGuideStep == 25)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            Commons.Instance.PanelOpen();
        }
    }
}
