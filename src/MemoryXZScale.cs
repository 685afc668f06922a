/*
 * Two-finger pinch zoom for a RectTransform and its content. On each frame with two touches, the
 * change in finger distance since the previous frame becomes a step of the multiplier SFCounter,
 * clamped to MinScale and MaxScale, and both rects are resized from the size stored in Start. The
 * MemoryXieZhens scroll rect is disabled during a pinch and re-enabled when a touch ends, and all
 * touch handling is skipped while bIsInShare is set.
 */
using UnityEngine;
using DG.Tweening;

public class MemoryXZScale : MonoBehaviour {

    #region 本地――非静态――变量
    /// <summary>
    /// Multiplier applied to the stored size; it starts at 1, and ResetRS sets it back to 1.
    /// </summary>
    private float SFCounter=1;//时时的缩放大小
    #endregion

    #region 共有――非静态――变量

    public RectTransform rtf;//要缩放的对象
    public RectTransform contentRTF;
    public float MaxScale;//最大
    public float MinScale;//最小
    private Touch oldTouch1;
    private Touch oldTouch2;
    private int orinSizeX;
    private int orinSizeY;
    private float scaleFactor;

    private Vector3 ve3_firstPos;
    private float f_closeTimer;
    
    #endregion

    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法
    void Start()
    {
        // The sizes are stored truncated to int, and both rtf and contentRTF are later scaled from
        // these rtf values.
        orinSizeX = (int)rtf.sizeDelta.x;
        orinSizeY = (int)rtf.sizeDelta.y;
    }

    void Update()
    {
        if (Input.touchCount > 0 && !MemoryPanel.Instance.MemoryXieZhensScript.bIsInShare)
        {
            Touch touch1 = Input.GetTouch(0);

            if (Input.touchCount == 1)
            {
                if (touch1.phase == TouchPhase.Began)
                {
                    f_closeTimer=0;
                    // Records Input.mousePosition rather than the touch position as the start
                    // point; f_closeTimer then counts the time the finger stays down or moves.
                    ve3_firstPos = Input.mousePosition;
                }
                if (touch1.phase == TouchPhase.Stationary)
                {
                    f_closeTimer += Time.deltaTime;
                }
                if (touch1.phase == TouchPhase.Moved)
                {
                    f_closeTimer += Time.deltaTime;
                }
                if (touch1.phase == TouchPhase.Ended)
                {
                    MemoryPanel.Instance.MemoryXieZhensScript.ScrollRectScript.enabled = true;
                }
            }

            if (Input.touchCount >= 2)
            {
                Touch touch2 = Input.GetTouch(1);

                if (touch2.phase == TouchPhase.Began)
                {
                    
                    // When the second finger lands, both touches become the baseline and the frame
                    // returns, so no scale step is taken from stale touches.
                    MemoryPanel.Instance.MemoryXieZhensScript.ScrollRectScript.enabled = false;
                   
                    oldTouch2 = touch2;
                    oldTouch1 = touch1;
                    return;
                }
                if (touch2.phase == TouchPhase.Ended)
                {
                    MemoryPanel.Instance.MemoryXieZhensScript.ScrollRectScript.enabled = true;
                }
                
                float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);

                float currentDistance = Vector2.Distance(touch1.position, touch2.position);

                float offset = currentDistance - oldDistance;

                // Example: fingers going from 300 to 350 px apart give offset 50 and scaleFactor
                // 0.5, so SFCounter goes from 1 to 1.5 unless that passes MaxScale, in which case
                // it is set to MaxScale; an 800 x 600 rect then becomes 1200 x 900.
                scaleFactor = offset / 100f;

                if (SFCounter + scaleFactor > MaxScale)
                {
                    SFCounter = MaxScale;
                }
                else if (SFCounter + scaleFactor < MinScale)
                {
                    SFCounter = MinScale;
                }
                else
                {
                    SFCounter += scaleFactor;
                }
                rtf.sizeDelta = new Vector2(orinSizeX * SFCounter, orinSizeY * SFCounter);
                contentRTF.sizeDelta = new Vector2(orinSizeX * SFCounter, orinSizeY * SFCounter);

                // The baseline is updated every frame, so each step is relative to the previous
                // frame and not to where the pinch began.
                oldTouch1 = touch1;
                oldTouch2 = touch2;
            }
        }
    }

    private void DragMove()
    {
    }

    public void ResetRS()
    {
        rtf.sizeDelta = new Vector2(orinSizeX , orinSizeY);
        contentRTF.sizeDelta = new Vector2(orinSizeX , orinSizeY);
        SFCounter = 1;
    }
    #endregion

}
