/*
 * Covers the screen while the day-change movie starts. PlayMovie starts the movie after one second
 * and waits for its first frame, at which point Ready hides the backdrop and fades the canvas
 * group out. Init restores full opacity and the backdrop for the next use.
 */
using UnityEngine;
using System.Collections;

public class ChangeDayParticle : MonoBehaviour
{
    public CanvasGroup _CanvasGroup;
    public GameObject Back;

    public void Init()
    {
        _CanvasGroup.alpha = 1.0f;
        Back.SetActive(true);
    }
    public void PlayMovie()
    {
        StartCoroutine("PlayMovieIE");
        ManagerScript.Instance.m_PlayMovie.scrMedia.OnVideoFirstFrameReady += Ready;
    }

    IEnumerator PlayMovieIE()
    {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(SystemChangeDay.Instance.PlayDayMovie());
    }

    void Ready()
    {
        ManagerScript.Instance.m_PlayMovie.scrMedia.OnVideoFirstFrameReady -= Ready;

        Back.SetActive(false);
        InvokeRepeating("SetGroupValue", 0, 0.1f);
    }

    void SetGroupValue()
    {
        // Each 0.1 s tick lowers alpha by 0.05, so from 1 it reaches 0 after about 20 ticks, or 2
        // seconds, and then the object deactivates.
        float f = _CanvasGroup.alpha - 0.05f;
        if (f <= 0.0f)
        {
            _CanvasGroup.alpha = 0.0f;
            CancelInvoke("SetGroupValue");
            gameObject.SetActive(false);
        }
        else
        {
            _CanvasGroup.alpha = f;
        }
    }

}
