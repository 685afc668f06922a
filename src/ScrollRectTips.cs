/*
 * Shows arrow hints at the edges of a scroll view. After each enable, Update waits until more than
 * 0.5 seconds of frame time has passed, so the layout has settled. Init then checks whether the
 * content is larger than the viewport and applies the hints for the current position. After that,
 * each scroll value change updates them through SetTipsState. When the content can't scroll, all
 * four hints are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectTips : MonoBehaviour
{
    public ScrollRect mScrollRect;
    public GameObject upObj, downObj, leftObj, rightObj;

    /// <summary>
    /// Frame time accumulated since the last enable, compared against 0.5 seconds.
    /// </summary>
    float i = 0;
    bool isCanScroll = false;
    /// <summary>
    /// Starts true, but OnEnable sets it false, so the delayed Init runs after every enable.
    /// </summary>
    bool isInit = true;
    /// <summary>
    /// The listener is added once, in Start, and stays across disables.
    /// </summary>
    void Start()
    {
        mScrollRect.onValueChanged.AddListener((mPos) =>
        {
            SetTipsState(mPos);
        });
    }

    void SetTipsState(Vector2 mPos)
    {
        if (mScrollRect)
        {
            if (isCanScroll)
            {
                if (mScrollRect.vertical)
                {
                    // Rounding to two decimals treats near-edge positions as edges: 0.996 becomes
                    // 1.00 (top) and 0.004 becomes 0.00 (bottom).
                    float mPosV = float.Parse(mPos.y.ToString("#0.00"));
                    // A vertical normalized position of 1 is the top. At the top the up hint hides
                    // and the down hint shows.
                    if (mPosV >= 1)//如果在竖直方向已经滑动到最上面
                    {
                        if (upObj && upObj.activeSelf)
                        {
                            upObj.SetActive(false);
                        }
                        if (downObj && !downObj.activeSelf)
                        {
                            downObj.SetActive(true);
                        }
                    }
                    else if (mPosV <= 0)//如果已经滑动到最下发
                    {
                        if (upObj && !upObj.activeSelf)
                        {
                            upObj.SetActive(true);
                        }
                        if (downObj && downObj.activeSelf)
                        {
                            downObj.SetActive(false);
                        }
                    }
                    else
                    {
                        if (upObj && !upObj.activeSelf)
                        {
                            upObj.SetActive(true);
                        }
                        if (downObj && !downObj.activeSelf)
                        {
                            downObj.SetActive(true);
                        }
                    }
                }

                // Runs independently of the vertical block, so a view scrolling both ways updates
                // all four hints.
                if (mScrollRect.horizontal)
                {
                    float mPosH = float.Parse(mPos.x.ToString("#0.00"));
                    // A horizontal normalized position of 1 is the right edge. There the left hint
                    // shows and the right hint hides; at 0 it is the reverse.
                    if (mPosH >= 1)//如果已经滑动到最右侧
                    {
                        if (leftObj && !leftObj.activeSelf)
                        {
                            leftObj.SetActive(true);
                        }
                        if (rightObj && rightObj.activeSelf)
                        {
                            rightObj.SetActive(false);
                        }
                    }
                    else if (mPosH <= 0)//如果已经滑动到最左侧
                    {
                        if (leftObj && leftObj.activeSelf)
                        {
                            leftObj.SetActive(false);
                        }
                        if (rightObj && !rightObj.activeSelf)
                        {
                            rightObj.SetActive(true);
                        }
                    }
                    else
                    {
                        if (leftObj && !leftObj.activeSelf)
                        {
                            leftObj.SetActive(true);
                        }
                        if (rightObj && !rightObj.activeSelf)
                        {
                            rightObj.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                if (upObj && upObj.activeSelf)
                {
                    upObj.SetActive(false);
                }
                if (downObj && downObj.activeSelf)
                {
                    downObj.SetActive(false);
                }
                if (leftObj && leftObj.activeSelf)
                {
                    leftObj.SetActive(false);
                }
                if (rightObj && rightObj.activeSelf)
                {
                    rightObj.SetActive(false);
                }
            }
        }
    }

    void OnEnable()
    {
        isInit = false;
        i = 0;
    }

    /// <summary>
    /// When both axes are enabled, the horizontal comparison sets isCanScroll last, so it decides
    /// the result.
    /// </summary>
    void Init()
    {
        if (mScrollRect.vertical)
        {
            RectTransform mContainer = mScrollRect.GetComponent<RectTransform>();
            // Compares the ScrollRect's own rect with its content. Content must be strictly larger
            // to count as scrollable.
            if (mContainer.rect.size.y < mScrollRect.content.rect.size.y)
            {
                isCanScroll = true;
            }
            else
            {
                isCanScroll = false;
            }
        }
        if (mScrollRect.horizontal)
        {
            RectTransform mContainer = mScrollRect.GetComponent<RectTransform>();
            if (mContainer.rect.size.x < mScrollRect.content.rect.size.x)
            {
                isCanScroll = true;
            }
            else
            {
                isCanScroll = false;
            }
        }

        // Applied once here because onValueChanged fires only when the position changes.
        Vector2 mPos = mScrollRect.normalizedPosition;
        SetTipsState(mPos);
    }

    void Update()
    {
        if (!isInit)
        {
            // At a steady 60 frames per second, i first exceeds 0.5 after about 31 frames.
            if (i > 0.5f)
            {
                isInit = true;
                Init();
            }
            else
            {
                i += Time.deltaTime;
            }
        }
    }
}
