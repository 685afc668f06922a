using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// The pointer and drag handlers are left empty, so these events are received here but do nothing.
/// </summary>
public class DragObj : MonoBehaviour , IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// byOrder and byPosOrder are only stored here.
    /// </summary>
    public byte byOrder;        //在生成列表中的序号
    public byte byPosOrder;     //在排队列表中的序号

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
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }
}
