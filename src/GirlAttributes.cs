/*
 * Fades in the attribute panel's four canvas groups one after another, then shows the return,
 * voice and SG objects. Reset hides all of them so the sequence can run again.
 */
using UnityEngine;

public class GirlAttributes : MonoBehaviour
{
    
    /// <summary>
    /// Needs at least four groups, since the Alpha stages index 0 to 3.
    /// </summary>
    public CanvasGroup[] arr_canvas;
    public GameObject ReturnBtnObj;
    public GameObject VoiceObj;
    public GameObject SGObj;

    private float f_timer;
    /// <summary>
    /// Added every 0.02 s tick, so each group takes 20 ticks (about 0.4 s) and all four take about
    /// 1.6 s.
    /// </summary>
    const float f_GampTime = 0.05f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    public void StartAlpha()
    {
        InvokeRepeating("Alpha0", 0, 0.02f);
    }
    private void Alpha0()
    {
        f_timer += f_GampTime;
        //设置淡入
        arr_canvas[0].alpha = Mathf.Lerp(0, 1, f_timer);
        if (f_timer >= 1)
        {
            f_timer = 0;
            // f_timer is zeroed first so the next group starts from alpha 0; the next stage is
            // scheduled before this one is cancelled.
            InvokeRepeating("Alpha1", 0, 0.02f);
            CancelInvoke("Alpha0");
        }
    }
    private void Alpha1()
    {
        f_timer += f_GampTime;
        //设置淡入
        arr_canvas[1].alpha = Mathf.Lerp(0, 1, f_timer);
        if (f_timer >= 1)
        {
            f_timer = 0;
            InvokeRepeating("Alpha2", 0, 0.02f);
            CancelInvoke("Alpha1");
        }
    }
    private void Alpha2()
    {
        f_timer += f_GampTime;
        //设置淡入
        arr_canvas[2].alpha = Mathf.Lerp(0, 1, f_timer);
        if (f_timer >= 1)
        {
            f_timer = 0;
            InvokeRepeating("Alpha3", 0, 0.02f);
            CancelInvoke("Alpha2");
        }
    }
    /// <summary>
    /// 最后几个按钮的结束后
    /// </summary>
    private void Alpha3()
    {
        f_timer += f_GampTime;
        //设置淡入
        arr_canvas[3].alpha = Mathf.Lerp(0, 1, f_timer);
        if (f_timer >= 1)
        {
            CancelInvoke("Alpha3");
            ReturnBtnObj.SetActive(true);
            VoiceObj.SetActive(true);
            SGObj.SetActive(true);
            f_timer = 0;
        }
    }
    public void Reset()
    {
        //归零
        for (int i = 0; i < arr_canvas.Length; i++)
        {
            arr_canvas[i].alpha = 0;
        }
        ReturnBtnObj.SetActive(false);
        VoiceObj.SetActive(false);
        SGObj.SetActive(false);
    }
}
