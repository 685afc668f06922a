/*
 * Spinner that cycles through the arr_load sprites, with a timeout callback. Loading runs every
 * 0.02 s through InvokeRepeating. Enabling the object schedules TimeOut 90 s later, and disabling
 * it cancels that timer, so StopLoading stops both the animation and the pending timeout.
 */
using Utility;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadBar : MonoBehaviour
{
    public Image _loadImg;
    public Sprite[] arr_load;
    private float f_timer;
    private byte by_step = 0;
    private DELE_VOID mDELE_TimeOut;

    void Start()
    {
        by_step = 0;
        InvokeRepeating("Loading", 0, 0.02f);
    }

    void OnEnable()
    {
        // Rescheduled on each enable, so the 90 s count starts from the last time the object
        // became active.
        Invoke("TimeOut", 90f);
    }

    void OnDisable()
    {
        CancelInvoke("TimeOut");
    }

    void TimeOut()
    {
        if (mDELE_TimeOut != null)
        {
            mDELE_TimeOut();
            // Cleared before StopLoading so the callback fires at most once per StartLoading.
            mDELE_TimeOut = null;
        }
        StopLoading();
    }

    /// <summary>
    /// 开始等待(读条)，需要传入一个delectFunc，会在读条超时的时候调用
    /// </summary>
    /// <param name="mDELE_VOID">超时回调</param>
    public void StartLoading(DELE_VOID mDELE_VOID = null)
    {
        mDELE_TimeOut = mDELE_VOID;
        this.gameObject.SetActive(true);
        InvokeRepeating("Loading", 0, 0.02f);
    }

    /// <summary>
    /// 读条图标变动。
    /// </summary>
    void Loading()
    {
        // At 0.23 per 0.02 s tick, the timer reaches 1 on the fifth tick (1.15), so the sprite
        // changes about every 0.1 s. The reset discards the excess.
        f_timer += 0.23f;
        if (f_timer >= 1f)
        {
            f_timer = 0.0f;  
            // Steps run from 0 to 11 and wrap, so arr_load needs at least 12 sprites.
            if (by_step == 11)
            {
                by_step = 0;
            }
            else
            {
                by_step++;
            }
            _loadImg.sprite = arr_load[by_step];
        }
    }

    /// <summary>
    /// 停止等待(读条)
    /// </summary>
    public void StopLoading()
    {
        CancelInvoke("Loading");
        this.gameObject.SetActive(false);
    }

    public IEnumerator StopLoading(float delay)
    {
        yield return new WaitForSeconds(delay);
        CancelInvoke("Loading");
        this.gameObject.SetActive(false);
    }

    public IEnumerator CloseLoading(float delay )
    {
        yield return new WaitForSeconds(delay);
        CancelInvoke("Loading");
        GameObject.Destroy(this.gameObject);
    }
}
