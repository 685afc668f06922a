/*
 * Plays a looping bob-and-wobble animation on an icon, with particles, while the button is shown,
 * and a click starts the gift panel's Init coroutine. StartPlayAni resets the step counter and
 * schedules PlayAning every 0.02 seconds. PlayAning moves through steps 0 to 13 and loops.
 * ClosePanel stops the particles, cancels the schedule and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UpGiftBtn : MonoBehaviour
{
    public Transform iconTrans;

    public ParticleSystem _particalSystem;

    /// <summary>
    /// Progress within the current step. Mathf.Lerp clamps it to 0..1 for the pose, but step 13
    /// lets it run up to 6.
    /// </summary>
    float f_timer;
    /// <summary>
    /// Current animation step: 0 raises the icon, 1 to 12 rock it, and 13 lowers it and then
    /// pauses.
    /// </summary>
    byte by_step;
    // Use this for initialization
    void Start()
    {
        StartPlayAni();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        // The coroutine runs on this component, so deactivating this object, as ClosePanel does,
        // stops it.
        StartCoroutine(MainBtnsCtr.Instance.UPGiftPanelScript.Init());
    }

    public void StartPlayAni()
    {
        gameObject.SetActive(true);
        f_timer = 0;
        by_step = 0;
        _particalSystem.Play();
        // The method is found by name, so renaming PlayAning breaks both this call and the
        // CancelInvoke in StopPlayAni.
        InvokeRepeating("PlayAning", 0, 0.02f);
    }

    public void StopPlayAni()
    {
        CancelInvoke("PlayAning");
    }

    void PlayAning()
    {
        // Steps 0 and 13 advance by 0.2 per tick, so the move takes about five ticks. The rocking
        // steps advance by 0.4 and take three ticks (0.4, 0.8, 1.2), about 0.06 s at the nominal
        // 0.02 s interval.
        if (by_step == 0 || by_step == 13)
        {
            f_timer += 0.2f;
        }
        else
            f_timer += 0.4f;
        switch (by_step)
        {
            case 0:
                // Raises the icon from y 0 to 20.
                iconTrans.localPosition = new Vector3(0, Mathf.Lerp(0, 20, f_timer), 0);
                break;
            case 1:
                // Odd steps swing from 0 to -10 or 10 degrees. The even steps set 0 directly,
                // since lerping between equal ends gives 0 for any t.
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, -10, f_timer));
                break;
            //归位
            case 2:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 0, f_timer));
                break;
            case 3:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 10, f_timer));
                break;
            //归位
            case 4:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 0, f_timer));
                break;
            case 5:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, -10, f_timer));
                break;
            //归位
            case 6:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 0, f_timer));
                break;
            case 7:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 10, f_timer));
                break;
            //归位
            case 8:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 0, f_timer));
                break;
            case 9:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, -10, f_timer));
                break;
            //归位
            case 10:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 0, f_timer));
                break;
            case 11:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 10, f_timer));
                break;
            //归位
            case 12:
                iconTrans.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(0, 0, f_timer));
                break;
            case 13:
                // Lowers the icon from y 20 back to 0 during the first five ticks. The rest of the
                // step, up to f_timer 6, holds it still for about 25 ticks before the cycle
                // restarts.
                iconTrans.localPosition = new Vector3(0, Mathf.Lerp(20, 0, f_timer), 0);
                break;
            default:
                break;
        }
        // A full cycle is about 5 + 12 × 3 + 30 = 71 ticks, roughly 1.4 s at 0.02 s per tick.
        if (by_step == 13)
        {
            if (f_timer >= 6)
            {
                f_timer = 0;
                by_step = 0;
            }
        }
        else
        {
            if (f_timer >= 1)
            {
                f_timer = 0;
                by_step += 1;
            }
        }
    }

    public void ClosePanel()
    {
        _particalSystem.Stop();
        StopPlayAni();
        gameObject.SetActive(false);
    }
}
