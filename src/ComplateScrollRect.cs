/*
 * A ScrollRect that takes a drag only along an axis it can scroll and hands other drags to
 * m_ParentScroll, so nested scroll views can share gestures. The axis is chosen once in
 * OnBeginDrag and stored. OnDrag and OnEndDrag reuse it, so the whole gesture goes to the same
 * target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ComplateScrollRect : ScrollRect
{
    public ScrollRect m_ParentScroll;
    public DELE_VOID m_BeginDragEvent;
    public DELE_VOID m_EndDragEvent;

    bool mHorizontalMovement;

    public bool IsDragingThis { get; private set; }

    public bool DisableDrag { get; set; }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (m_BeginDragEvent != null)
        {
            m_BeginDragEvent();
        }
        float deltaX = Mathf.Abs(eventData.delta.x);
        float deltaY = Mathf.Abs(eventData.delta.y);
        // Ties count as horizontal, so a first delta of (3, 3) is a horizontal drag.
        mHorizontalMovement = deltaX >= deltaY;

        if ((mHorizontalMovement && horizontal) || (!mHorizontalMovement && vertical))
        {
            // With DisableDrag set, the gesture is still taken here and IsDragingThis still
            // becomes true, but nothing scrolls and the parent gets nothing.
            if (!DisableDrag)
            {
                base.OnBeginDrag(eventData);
            }
            IsDragingThis = true;
        }
        else if (m_ParentScroll)
        {
            m_ParentScroll.OnBeginDrag(eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if ((mHorizontalMovement && horizontal) || (!mHorizontalMovement && vertical))
        {
            if (!DisableDrag)
            {
                base.OnDrag(eventData);
            }
        }
        else if (m_ParentScroll)
        {
            m_ParentScroll.OnDrag(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (m_EndDragEvent != null)
        {
            m_EndDragEvent();
        }
        if ((mHorizontalMovement && horizontal) || (!mHorizontalMovement && vertical))
        {
            if (!DisableDrag)
            {
                base.OnEndDrag(eventData);
            }
            IsDragingThis = false;
        }
        else if (m_ParentScroll)
        {
            m_ParentScroll.OnEndDrag(eventData);
        }
    }
}
