/*
 * Slides a group of buttons sideways and back on each click, and shows a red dot while any of its
 * child items needs attention. StartFold sets a target x of -100 when the gift object is active,
 * or -230 otherwise. Update then moves FoldTrans toward that target and, at the end, flips the
 * state and turns the arrow. The most recently started instance is reachable through the static
 * Instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 折叠通用按钮
/// </summary>
public class FoldBtn : MonoBehaviour ,IPointerClickHandler{


    //折叠物体
    public Transform FoldTrans;

    public GameObject RedPoint;

    public Transform FoldArrow;

    public FoldBtns FoldBtnsScript;
    //动画进度
    float f_timer;
    //折叠记录
    byte by_State;
    //初始位置
    Vector2 ve2_oriPos;
    //最后位置
    Vector2 ve2_endPos;
    //判断是否动画
    bool b_folding;

    /// <summary>
    /// Set in Start, so Instance is null until this component has started; DataBtn calls CheckRed
    /// through it.
    /// </summary>
    static FoldBtn _instance;

    // Use this for initialization
    void Start ()
    {
        _instance = this;

        ve2_oriPos = FoldTrans.localPosition;

        CheckRed();
    }
	
	// Update is called once per frame
	void Update ()
    {
        Folding();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        StartFold();
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    void StartFold()
    {

        // A click during a slide is ignored, so the state flips only once each movement finishes.
        if (b_folding) return;

        b_folding = true;

        f_timer = 0;

        if (FoldBtnsScript.GiftObj.activeSelf)
        {
            ve2_endPos = new Vector2(-100, ve2_oriPos.y);
        }

        else
        {
            ve2_endPos = new Vector2(-230, ve2_oriPos.y);
        }
    }

    void Folding()
    {
        if (b_folding)
        {
            // At 1.5 per second the timer reaches 1 after about 0.67 seconds; Lerp clamps its
            // input, so the last frame lands exactly on the target.
            f_timer += Time.deltaTime * 1.5f;

            if (by_State == 0)
            {
                FoldTrans.localPosition = new Vector2(Mathf.Lerp(ve2_oriPos.x, ve2_endPos.x, f_timer), ve2_oriPos.y);
            }
            else
            {
                FoldTrans.localPosition = new Vector2(Mathf.Lerp( ve2_endPos.x, ve2_oriPos.x, f_timer), ve2_oriPos.y);
            }

            // State 0 means the group sits at its original x. After the slide out it becomes 1
            // with the arrow unrotated, and after the slide back it returns to 0 with the arrow
            // turned 180 degrees on y.
            if (f_timer >= 1)
            {
                f_timer = 0;

                if (by_State == 0)
                {
                    by_State = 1;

                    FoldArrow.localEulerAngles = Vector3.zero;

                }
                else
                {
                    by_State = 0;

                    FoldArrow.localEulerAngles = new Vector3(0, 180, 0);
                }

                b_folding = false;

            }

        }
    }

    /// <summary>
    /// 检查红点
    /// </summary>
    public void CheckRed()
    {
        // Any one of the data dot, the sign-in dot or an active gift object is enough to turn the
        // shared dot on.
        if (FoldBtnsScript.DataRed.enabled || FoldBtnsScript.SingRed.gameObject.activeSelf || FoldBtnsScript.GiftObj.activeSelf)
        {
            RedPoint.gameObject.SetActive(true);
        }
        else
        {
            RedPoint.gameObject.SetActive(false);
        }
    }


    public static FoldBtn Instance
    {
        get{ return _instance; }
    }



}
