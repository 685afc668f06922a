/*
 * Forwards pointer input on the chat list to the WXDragPanel singleton. Pressing and releasing are
 * ignored while fewer than 4 messages exist or loading runs. Dragging is ignored while fewer than
 * 2 history entries exist or loading runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragWX : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	
    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        if (WXDragPanel.Instance.GetMessagesCount < 4 || WXDragPanel.Instance.IsLoading())
        {
            return;
        }
        WXDragPanel.Instance.bIsDragObj = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (WXDragPanel.Instance.GetMessagesCount < 4 || WXDragPanel.Instance.IsLoading())
        {
            return;
        }
        // Clearing the drag flag before the rebound lets PointerUpReBound see that the press has
        // ended.
        WXDragPanel.Instance.bIsDragObj = false;
        WXDragPanel.Instance.PointerUpReBound();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (WXDragPanel.Instance.GetWXHistoryCount < 2 || WXDragPanel.Instance.IsLoading())
        {
            return;
        }
        
        // Momentum is taken from the vertical delta before the list moves, and both calls use the
        // same frame's delta.
        WXDragPanel.Instance.ComputeMomentum(eventData.delta.y);
        WXDragPanel.Instance.MoveWithLerp(eventData.delta.y);
    }
}
