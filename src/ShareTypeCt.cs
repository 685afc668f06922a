/*
 * Scales the share panel in and out with repeating invokes every 0.02 s. StartBig runs Big1, which
 * grows the panel from 0 to 1.1, and then Big2, which settles it from 1.1 to 1. StartClose shrinks
 * the panel from 1 to 0, then clears MemoryXieZhens.bIsInShare and hides the panel.
 */
using UnityEngine;
using DG.Tweening;

public class ShareTypeCt : MonoBehaviour
{

    public Transform PanelTrans;
    /// <summary>
    /// One progress value is shared by all stages; each start and each stage change resets it to 0.
    /// </summary>
    private float f_timer;

	void Start () {
	
	}

	void Update () {
	    
	}

    public void StartBig()
    {
        f_timer = 0;
        InvokeRepeating("Big1", 0, 0.02f);
    }

    private void Big1()
    {
        // Adding 0.08 per call reaches 1 on the 13th call, so each grow stage lasts about a
        // quarter second.
        f_timer += 0.08f;
        PanelTrans.transform.localScale = new Vector3(Mathf.Lerp(0, 1.1f, f_timer), Mathf.Lerp(0, 1.1f, f_timer), 1);
        if (f_timer >= 1)
        {
            f_timer = 0;
            InvokeRepeating("Big2", 0, 0.02f);
            CancelInvoke("Big1");
        }
    }

    private void Big2()
    {
        f_timer += 0.08f;
        PanelTrans.transform.localScale = new Vector3(Mathf.Lerp(1.1f, 1, f_timer), Mathf.Lerp(1.1f, 1, f_timer), 1);
        if (f_timer >= 1)
        {
            f_timer = 0;
            CancelInvoke("Big2");
        }
    }

    public void StartClose()
    {
        f_timer = 0;
        InvokeRepeating("Close", 0, 0.02f);
    }

    private void Close()
    {
        // Steps of 0.1 take about ten calls to reach 1, which is faster than the grow stages.
        f_timer += 0.1f;
        PanelTrans.transform.localScale = new Vector3(Mathf.Lerp(1, 0, f_timer), Mathf.Lerp(1, 0, f_timer), 1);
        if (f_timer >= 1)
        {
            CancelInvoke("Close");
            MemoryPanel.Instance.MemoryXieZhensScript.bIsInShare = false;
            MemoryPanel.Instance.MemoryXieZhensScript.ShareTypeCtScript.gameObject.SetActive(false);
        }
    }

}
