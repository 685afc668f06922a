/*
 * A scroll rect that snaps to cells the size of its viewport. ValidateMagnetSize sets the cell
 * size and its reciprocals, which the row and column math needs. LateUpdate runs after the base
 * class. It applies pending Reset requests, starts a snap when IsDragingThis turns off, and eases
 * normalizedPosition toward either the snap target or a Select target. Change notifications go out
 * only when a finished move lands on a different cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class MagnetScrollRect : ComplateScrollRect
{
    [RangeAttribute(0.1f, 5)]
    public float m_MagnetSpeed = 1f;
    /// <summary>
    /// Deceleration used for the inertia look-ahead; 0 turns the look-ahead off.
    /// </summary>
    [RangeAttribute(0, 1)]
    public float m_Accaleration = 1f;

    [Serializable]
    public class MagnetSelectEvent : UnityEvent<int, int> { }
    [SerializeField]
    private MagnetSelectEvent m_OnMagnetSelectChanged = new MagnetSelectEvent();

    /// <summary>
    /// Starts with an empty handler so it can be invoked without a null check; it is raised
    /// together with the serialized UnityEvent.
    /// </summary>
    public event Action<int, int> OnMagnetSelectedChanged = (int row, int col) => { };

    public int MagnetRow { get; private set; }
    public int MagnetCol { get; private set; }

    public int m_StartRow;
    public int m_StartCol;

    private Vector2 mMagnetSize;
    private Vector2 mDivMagnetSize;
    private bool mMagnetBegin;
    /// <summary>
    /// Holds the last seen IsDragingThis value, used to detect when a drag starts or stops.
    /// </summary>
    private bool mMoving;
    private Vector2 mMagnetPos;

    private bool mResetRowAndCol;
    private int mRow;
    private int mCol;

    private void NotifySelectedChanged()
    {
        OnMagnetSelectedChanged(MagnetRow, MagnetCol);
        m_OnMagnetSelectChanged.Invoke(MagnetRow, MagnetCol);
    }

    /// <summary>
    /// Maps the viewport centre into content space, relative to the content's minimum corner, and
    /// divides by the cell size. Example: cell width 200 and centre x = 450 give col 2.
    /// </summary>
    public bool GetRealtimeRowAndCol(out int row, out int col)
    {
        if (this.content == null || this.viewport == null)
        {
            row = 0;
            col = 0;
            return false;
        }

        Matrix4x4 localToLocalMatrix = this.content.worldToLocalMatrix * this.viewport.localToWorldMatrix;
        Rect viewportLocalRect = this.viewport.rect;
        Rect contentRect = this.content.rect;
        Vector2 pos = (Vector2)localToLocalMatrix.MultiplyPoint(viewportLocalRect.center) - contentRect.min;

        row = Mathf.FloorToInt(pos.y * this.mDivMagnetSize.y);
        col = Mathf.FloorToInt(pos.x * this.mDivMagnetSize.x);

        return true;
    }
    /// <summary>
    /// The offset row * cellHeight is divided by the scrollable height, contentHeight - cellHeight.
    /// Example: content width 1000, cell 200, col 2 gives 400 / 800 = 0.5. An axis no larger than
    /// one cell keeps its current value, and the result is not clamped.
    /// </summary>
    public Vector2 GetMagnetNormalizedPosition(int row, int col)
    {
        if (this.content == null || this.viewport == null)
            return this.normalizedPosition;

        //转换矩阵
        Matrix4x4 localToLocalMatrix = this.content.worldToLocalMatrix * this.viewport.localToWorldMatrix;
        Rect viewportLocalRect = this.viewport.rect;
        Vector3 viewportLocalCenter = localToLocalMatrix.MultiplyPoint(viewportLocalRect.min);
        Rect contentRect = this.content.rect;
        Vector2 magnet_pos = new Vector2(contentRect.xMin + col * this.mMagnetSize.x, contentRect.yMin + row * this.mMagnetSize.y);

        Vector2 normalized = this.normalizedPosition;
        if (contentRect.height > this.mMagnetSize.y)
            normalized.y = (row * this.mMagnetSize.y) / (contentRect.height - this.mMagnetSize.y);
        if (contentRect.width > this.mMagnetSize.x)
            normalized.x = (col * this.mMagnetSize.x) / (contentRect.width - this.mMagnetSize.x);
        return normalized;
    }

    protected virtual Vector2 GetMagnetNormalizedPosition(bool considerAccaleration = false)
    {
        if (this.content == null || this.viewport == null)
            return this.normalizedPosition;

        Vector2 overplus = Vector2.zero;
        // Stopping distance is v² / (2a), capped at half a cell and given the velocity's sign, so
        // a fling can move the target by at most one cell. Example: velocity.x = 20 and a = 1 give
        // 200, capped to 100 for a 200-wide cell.
        if (considerAccaleration && m_Accaleration > 0)
        {
            overplus.x = this.velocity.x * this.velocity.x * 0.5f / m_Accaleration;
            overplus.x = Mathf.Min(overplus.x, this.mMagnetSize.x * 0.5f);
            overplus.y = this.velocity.y * this.velocity.y * 0.5f / m_Accaleration;
            overplus.y = Mathf.Min(overplus.y, this.mMagnetSize.y * 0.5f);
            if (this.velocity.x < 0)
                overplus.x = -overplus.x;
            if (this.velocity.y < 0)
                overplus.y = -overplus.y;
        }

        //转换矩阵
        Matrix4x4 localToLocalMatrix = this.content.worldToLocalMatrix * this.viewport.localToWorldMatrix;
        Rect viewportLocalRect = this.viewport.rect;
        viewportLocalRect.position -= overplus;
        // This is the viewport's shifted minimum corner, in content space.
        Vector3 viewportLocalCenter = localToLocalMatrix.MultiplyPoint(viewportLocalRect.min);
        Rect contentRect = this.content.rect;
        Vector2 magnet_size = this.mMagnetSize;
        // Starts as the offset to cell 0; the loops replace it with any smaller offset to a later
        // cell start.
        Vector2 needMove = (Vector2)viewportLocalCenter - contentRect.min;

        Vector2 normalized = this.normalizedPosition;
        if (contentRect.height > magnet_size.y)
        {
            int range = Mathf.CeilToInt(contentRect.height * this.mDivMagnetSize.y);
            for (int i = 0; i < range; ++i)
            {
                float y = viewportLocalCenter.y - (contentRect.yMin + i * this.mMagnetSize.y);
                if (Mathf.Abs(needMove.y) > Mathf.Abs(y))
                    needMove.y = y;
            }

            normalized.y = Mathf.Clamp01((viewportLocalCenter.y - contentRect.yMin - needMove.y) / (contentRect.height - magnet_size.y));
        }
        if (contentRect.width > magnet_size.x)
        {
            // Example: content width 1000, cell 200, corner x = 430 give offsets 430, 230, 30,
            // -170 and -370. 30 is kept, so x = (430 - 30) / 800 = 0.5.
            int range = Mathf.CeilToInt(contentRect.width * this.mDivMagnetSize.x);
            for (int i = 0; i < range; ++i)
            {
                float x = viewportLocalCenter.x - (contentRect.xMin + i * this.mMagnetSize.x);
                if (Mathf.Abs(needMove.x) > Mathf.Abs(x))
                    needMove.x = x;
            }

            normalized.x = Mathf.Clamp01((viewportLocalCenter.x - contentRect.xMin - needMove.x) / (contentRect.width - magnet_size.x));
        }
        return normalized;
    }

    /// <summary>
    /// If the viewport is missing or has zero size, the reciprocals stay as they were and no snap
    /// starts; otherwise a snap to the nearest cell is queued.
    /// </summary>
    public virtual void ValidateMagnetSize()
    {
        this.mMagnetSize = this.viewport == null ? Vector2.zero : this.viewport.rect.size;
        if (mMagnetSize.x > 0 && mMagnetSize.y > 0)
        {
            this.mDivMagnetSize.x = 1f / mMagnetSize.x;
            this.mDivMagnetSize.y = 1f / mMagnetSize.y;

            this.mMagnetBegin = true;
            this.mMagnetPos = this.GetMagnetNormalizedPosition();
        }
    }

    /// <summary>
    /// Moves at most m_MagnetSpeed * deltaTime per frame. Once the target is less than one step
    /// away, it lands exactly, ends the snap and reports a changed cell.
    /// </summary>
    private void OnMagnetMoving()
    {
        float speed = m_MagnetSpeed * Time.deltaTime;
        Vector2 normalized_position = Vector2.MoveTowards(this.normalizedPosition, this.mMagnetPos, speed);
        if (Vector2.SqrMagnitude(normalized_position - this.mMagnetPos) < speed * speed)
        {
            this.normalizedPosition = this.mMagnetPos;
            this.mMagnetBegin = false;

            int nowRow, nowCol;
            if (GetRealtimeRowAndCol(out nowRow, out nowCol))
            {
                if (nowRow != MagnetRow || nowCol != MagnetCol)
                {
                    MagnetRow = nowRow;
                    MagnetCol = nowCol;
                    NotifySelectedChanged();
                }
            }
        }
        else
        {
            this.normalizedPosition = normalized_position;
        }
    }

    protected override void Start()
    {
        base.Start();
        this.ValidateMagnetSize();
        // The start cell is queued, so it takes effect in the first LateUpdate.
        Reset(m_StartRow, m_StartCol);
    }

    public void Reset(int row,int col)
    {
        mRow = row;
        mCol = col;
        mResetRowAndCol = true;
    }
    protected override void LateUpdate()
    {
        base.LateUpdate();

        // Runs after base.LateUpdate so it overrides that frame's scrolling; zeroing velocity and
        // mMagnetBegin stops inertia or a snap from moving it away. No change event is raised.
        if (mResetRowAndCol)
        {
            MagnetRow = mRow;
            MagnetCol = mCol;
            this.normalizedPosition = GetMagnetNormalizedPosition(mRow, mCol);
            mResetRowAndCol = false;
            this.velocity = Vector2.zero;
            this.mMagnetBegin = false;
        }

        // Dragging cancels any Select that is in progress.
        if (this.IsDragingThis)
        {
            mSelectPos = false;
        }

        // This is true only on the frame dragging starts or stops; on release, the snap target
        // includes the velocity look-ahead.
        if (this.IsDragingThis ^ this.mMoving)
        {
            this.mMoving = this.IsDragingThis;
            this.mMagnetBegin = true;

            if (!this.mMoving)
            {
                this.mMagnetPos = this.GetMagnetNormalizedPosition(true);
            }
        }

        if (!this.mMoving && this.mMagnetBegin)
        {
            // A running Select takes priority over snapping.
            if (!mSelectPos)
                this.OnMagnetMoving();
        }

        if (mSelectPos)
        {
            velocity = Vector2.zero;
            // The step grows with the horizontal distance left, so far jumps finish sooner.
            // Velocity is zeroed every frame so inertia does not fight the move. The move ends
            // within about 0.0032.
            Vector2 normalized_position = Vector2.MoveTowards(this.normalizedPosition, mSelectNormalized, m_MagnetSpeed * (1 + Mathf.Abs( normalizedPosition.x - mSelectNormalized.x)) * Time.deltaTime);
            if (Vector2.SqrMagnitude(normalized_position - this.mSelectNormalized) <= 0.00001f)
            {
                this.normalizedPosition = this.mSelectNormalized;
                mSelectPos = false;

                int nowRow, nowCol;
                if (GetRealtimeRowAndCol(out nowRow, out nowCol))
                {
                    if (nowRow != MagnetRow || nowCol != MagnetCol)
                    {
                        MagnetRow = nowRow;
                        MagnetCol = nowCol;
                        NotifySelectedChanged();
                    }
                }
            }
            else
            {
                this.normalizedPosition = normalized_position;
            }
        }
    }

    private bool mSelectPos;//是否正在选择某条目
    private Vector2 mSelectNormalized;
    /// <summary>
    /// Starts an eased move to the cell's exact position and cancels any pending snap; change
    /// events fire on arrival, and only if the cell differs.
    /// </summary>
    public void Select(int row,int col)
    {
        mSelectPos = true;
        this.mMagnetBegin = false;
        mSelectNormalized = GetMagnetNormalizedPosition(row, col);
    }
}
