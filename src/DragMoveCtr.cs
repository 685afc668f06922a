/*
 * Scrolls ContentTrans vertically by mouse drag and lets it coast with decaying momentum after
 * release. StartDrag records the pointer y and schedules DragCompute with InvokeRepeating every
 * perFrameGap seconds. DragCompute turns pointer deltas into movement and momentum, and cancels
 * itself once momentum fades. MoveWithLerp applies each step and clamps it so that UpPoint and
 * DownPoint, which move with the content, do not pass MemoryPanel's top and bottom anchors.
 * CatchPoint and InternalPosBack re-seed those two markers from the internal marker transforms.
 */
using UnityEngine;

public class DragMoveCtr : MonoBehaviour
{


    public Transform ContentTrans;
    public GameObject InterfaceObj;//接口对象
    [HideInInspector]
    public bool bIsDragObj = false;
    /// <summary>
    /// Vector form of the latest per-tick pointer delta, with only its y set.
    /// </summary>
    Vector2 offset;
    float Yoffset;
    /// <summary>
    /// Step that MoveWithLerp actually applies after clamping.
    /// </summary>
    float f_add = 0;
    /// <summary>
    /// Counts up by perFrameGap per tick while dragging, and is reset only on mouse release.
    /// Momentum builds only for the first 0.25 / 0.005 = 50 ticks of a drag.
    /// </summary>
    float f_downTimer = 0;
    const float f_downEndTime = 0.25f;
    /// <summary>
    /// Pointer y from the previous tick, used as the baseline for the next delta.
    /// </summary>
    float DownPosY = 0;

    [HideInInspector]
    public Vector2 mMomentum = Vector2.zero;
    float f_momentumAmount = 5.0f;

    public Transform UpPoint;                     //反馈回来的一个记录位置
    public Transform DownPoint;
    public Transform InternalUpPoint;             //内部记录的一个位置
    public Transform InternalDownPoint;
    GetHWInterface GetHWInterScript;
    /// <summary>
    /// Start-time local y of InternalUpPoint. A recorded value of exactly 0 makes InternalPosBack
    /// leave InternalUpPoint where it is.
    /// </summary>
    float f_ItnUPOriPos = 0.0f;
    /// <summary>
    /// Serves both as the DragCompute repeat interval and as the f_downTimer increment.
    /// </summary>
    const float perFrameGap = 0.005f;


    void Start()
    {
        f_ItnUPOriPos = InternalUpPoint.transform.localPosition.y;                  //记录开始y值
        // Must be fetched before CatchPoint, which sets DownPoint only when this script is
        // non-null.
        GetHWInterScript = InterfaceObj.GetComponent<GetHWInterface>();
        CatchPoint();
    }

    void Update()
    {

    }

    void DragCompute() 
    {
        // The release is checked first, so the same call already falls through to the momentum
        // branch.
        if (Input.GetMouseButtonUp(0))
        {
            bIsDragObj = false;
            f_downTimer = 0;
        }
        if (bIsDragObj)
        {
            Yoffset = Input.mousePosition.y - DownPosY;
            DownPosY = Input.mousePosition.y;
            offset = new Vector2(0, Yoffset);
            if (f_downTimer < f_downEndTime)
            {
                f_downTimer += perFrameGap;
                // Lerp(m, m + offset*5, 0.1) equals m + offset*0.5. A 10-pixel delta therefore
                // adds 5 before damping.
                mMomentum = Vector2.Lerp(mMomentum, mMomentum + offset * (1 * f_momentumAmount), 0.1f);
                // Its return value is discarded here and only the in-place decay of mMomentum is
                // used.
                SpringDampen(ref mMomentum, 2, RealTime.deltaTime);
            }
            else
            {
                // Past 0.25 of timer, momentum is zeroed on every tick, so releasing after a long
                // drag produces no coasting.
                mMomentum = Vector2.zero;
            }

            // Momentum has already been updated, so tiny deltas only skip the content move.
            if (Mathf.Abs(Yoffset) < 0.01f)
                return;
            // While dragging, the content follows the raw pointer delta, not the momentum.
            MoveWithLerp(Yoffset);
        }
        else if (mMomentum.magnitude > 0.01f)
        {
            SpringDampen(ref mMomentum, 2, RealTime.deltaTime);
            MoveWithLerp(mMomentum.y);
        }
        else 
        {
            mMomentum = Vector2.zero;
            // Ends the repeating schedule that StartDrag started.
            CancelInvoke("DragCompute");
        }
    }

    /// <summary>
    /// 运动衰弱
    /// </summary>
    /// <param name="velocity"></param>
    /// <param name="strength"></param>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    public Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
    {
        // Caps a step at 1000 milliseconds of decay.
        if (deltaTime > 1f)
            deltaTime = 1f;
        float dampeningFactor = 1f - strength * 0.001f;
        // Decay is applied once per whole millisecond, so a delta under 0.5 ms rounds to 0 and
        // nothing decays. With strength 2 and 16 ms, velocity is multiplied by 0.998^16 ≈ 0.968.
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float totalDampening = Mathf.Pow(dampeningFactor, ms);
        // v*(d^ms − 1)/ln d is the integral of v*d^t over the step, i.e. the distance covered
        // while decaying. It is returned scaled by 0.06.
        Vector2 vTotal = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
        velocity = velocity * totalDampening;

        return vTotal * 0.06f;
    }

    public void MoveWithLerp(float y)
    {
        // No movement at all while the panel is loading.
        if (MemoryPanel.Instance.bIsLoading)
            return;
        f_add = y;
        if (y > 0)//向上运动
        {
            // The stop test uses world positions, while the clamp below uses local positions. Once
            // DownPoint has reached the lower anchor, an upward move stops and triggers LoadOther.
            if (DownPoint.position.y >= MemoryPanel.Instance.DownAnchorPointTrans.position.y)
            {
                y = 0;
                mMomentum = Vector2.zero;
                MemoryPanel.Instance.StartTie.LoadOther();
                return;
            }
            else if (DownPoint.localPosition.y + y > MemoryPanel.Instance.DownAnchorPointTrans.localPosition.y)
                f_add = Mathf.Abs(DownPoint.localPosition.y - MemoryPanel.Instance.DownAnchorPointTrans.localPosition.y);

        }
        else if (y < 0)//向下运动
        {
            // A downward move stops once UpPoint is at or below the top anchor.
            if (UpPoint.position.y <= MemoryPanel.Instance.TopAnchorPointTrans.position.y)
            {
                y = 0;
                mMomentum = Vector2.zero;
                return;
            }
            else if (UpPoint.localPosition.y + y < MemoryPanel.Instance.TopAnchorPointTrans.localPosition.y)          
                f_add = MemoryPanel.Instance.TopAnchorPointTrans.localPosition.y - UpPoint.localPosition.y;
        }
        // The content and both markers shift together, so the anchor tests keep tracking the
        // content.
        ContentTrans.localPosition += new Vector3(0, f_add, 0);
        UpPoint.localPosition += new Vector3(0, f_add, 0);
        DownPoint.localPosition += new Vector3(0, f_add, 0);
    }

    public void CatchPoint()  
    {      
        // DownPoint is repositioned only when GetHWInterScript exists. Its local y comes from
        // GetDownPos, with x and z set to zero.
        UpPoint.position = InternalUpPoint.position;                 //获取y轴最高点  
        if (GetHWInterScript != null)
        {          
            InternalDownPoint.localPosition = new Vector3(0, GetHWInterScript.GetDownPos(), 0);
            DownPoint.position = InternalDownPoint.position;
        }
    }
    /// <summary>
    /// 间断位置的恢复
    /// </summary>
    public void InternalPosBack()
    {                                  //内部y的值恢复开始的值
        if (f_ItnUPOriPos != 0)
        {
            InternalUpPoint.transform.localPosition = new Vector3(0, f_ItnUPOriPos, 0);
        }
        // UpPoint is re-synced even when the stored start value is 0.
        UpPoint.position = InternalUpPoint.position;
    }
    public void StartDrag() 
    {
        bIsDragObj = true;
        // Drops leftover coasting from an earlier fling.
        mMomentum = Vector2.zero;
        // Sets the baseline so that the first tick's delta starts near zero.
        DownPosY = Input.mousePosition.y;
        // Prevents a second overlapping DragCompute schedule.
        CancelInvoke("DragCompute");
        InvokeRepeating("DragCompute", 0, perFrameGap);
    }
    /// <summary>
    /// 加载数据后的跳转
    /// </summary>
    public void LoadMove(float moveDis)
    {
        // Only ContentTrans and UpPoint are shifted.
        ContentTrans.localPosition += new Vector3(0, moveDis, 0);
        UpPoint.localPosition += new Vector3(0, moveDis, 0);
    }
}
