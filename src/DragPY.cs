/*
 * Turns pointer input on the topic list into calls on the shared FriendCircle instance. A drag
 * forwards its vertical delta to the message list, and a release closes the message frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragPY : MonoBehaviour,IDragHandler,IPointerDownHandler,IPointerUpHandler { //拖动话题
	// Use this for initialization
    //拖动类，处理拖动事件（话题列表）
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //在当前物体上设置按下事件，此时不做任何事情
    public void OnPointerDown(PointerEventData eventData)
    { 

    }

    //在当前物体上设置弹起事件（点击话题列表，关闭列表）
    public void OnPointerUp(PointerEventData eventData)
    {  //关闭话题列表
        // A release does nothing until the guide step reaches 46.
        if (Commons.Instance.byGuideStep < 46)
        {
            return;
        }

        // A vertical scale of exactly 1 counts as the frame being open. Any other scale skips
        // Close.
        if (FriendCircle.Instance.PYMesFrameScript.transform.localScale.y == 1)
        {
            FriendCircle.Instance.PYMesFrameScript.Close();
        }
    }

    //在当前物体上设置拖动事件（拖动滚动条，列表跟随）
      public void OnDrag(PointerEventData eventData)
    {
        // Momentum is computed from the same delta before the list is moved by it.
        FriendCircle.Instance.FriendMessagesScript.ComputeMomentum(eventData.delta.y);
        FriendCircle.Instance.FriendMessagesScript.MoveWithLerp(eventData.delta.y);
    }
}
