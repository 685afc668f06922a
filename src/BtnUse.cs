/*
 * Shows the phone UI and plays a short pulse on ContTrans. PlayScale makes the canvas group opaque
 * and starts a repeating Scaling call every 0.02 seconds. When the current guide step matches one
 * of several set values, it also moves the guide on. Scaling grows the scale from 1 to 1.2 and
 * then back, and after both halves it clears MainBtnsCtr.bHasPlayVido and stops itself.
 */
using System;
using PribeZa.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BtnUse : MonoBehaviour, BtnUseInterface
{


    //手机UI动画
    public CanvasGroup _canvasGroup;
    //缓动组件
    public Transform ContTrans;
    //计时器
    float f_scaleTimer;

    /// <summary>
    /// Phase of the pulse: 0 grows, 1 shrinks, and reaching 2 ends the repeating call.
    /// </summary>
    byte by_step;

    void Start()
    {

    }

    void Update()
    {
    }

    public void PlayScale()
    {
        _canvasGroup.alpha = 1;

        StartScale();

        //同意手机开启
        if (Commons.Instance.byGuideStep == 22)
        {
            Commons.Instance.GuideCanvasScript.SetStep(23);
        }
        //初次开启天数
        else if (Commons.Instance.byGuideStep == 36 && GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 3)
        {
            Commons.Instance.GuideCanvasScript.SetStep(37);
        }
        //初次开启任务
        else if (Commons.Instance.byGuideStep == 50)
        {
            Commons.Instance.GuideCanvasScript.SetStep(51);
        }
        //特殊事件
        else if (Commons.Instance.byGuideStep == 61 || Commons.Instance.byGuideStep == 62)
        {
            // Steps 61 and 62 both move to 62, but only on day 5 of the current girl; on any other
            // day the guide step stays as it is.
            if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 5)
            {
                Commons.Instance.GuideCanvasScript.SetStep(62);    
            }
        }
        //数据小窗口
        else if (Commons.Instance.byGuideStep == 87)
        {
            Commons.Instance.GuideCanvasScript.SetStep(88);
        }
    }

    /// <summary>
    /// 动画
    /// </summary>
    void StartScale()
    {
        f_scaleTimer = 0;

        by_step = 0;

        InvokeRepeating("Scaling", 0, 0.02f);
    }

    /// <summary>
    /// 动画
    /// </summary>
    void Scaling()
    {
        // Each call adds 0.1, so each half of the pulse takes roughly ten calls.
        f_scaleTimer += 0.1f;
        if (by_step == 0)
        {
            ContTrans.localScale = new Vector3(Mathf.Lerp(1f, 1.2f, f_scaleTimer), Mathf.Lerp(1f, 1.2f, f_scaleTimer), 1);
        }
        else if(by_step == 1)
        {
            ContTrans.localScale = new Vector3(Mathf.Lerp(1.2f, 1f, f_scaleTimer), Mathf.Lerp(1.2f, 1f, f_scaleTimer), 1);
        }

        if (f_scaleTimer >= 1)
        {
            //播放一段时间自动关闭
            by_step++;
            f_scaleTimer = 0f;

            if (by_step == 2)
            {
                MainBtnsCtr.bHasPlayVido = false;

                CancelInvoke("Scaling");
            }


        }
    }

}
