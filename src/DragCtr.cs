/*
 * Each card puts itself at sibling index byLayer on start; pointer down and up set the shared
 * DragObjs pressed flag, and a press also resets the drag baseline to the current mouse x.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCtr : MonoBehaviour,IPointerUpHandler,IPointerDownHandler
{
    public byte byLayer;
    public CanvasGroup _CanvasGroupScript;

    // Use this for initialization
    void Start ()
    {
        transform.SetSiblingIndex(byLayer);        
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        DragObjs.Instance.b_isPressed = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DragObjs.Instance.b_isPressed = true;
        DragObjs.Instance.fLastPosX = Input.mousePosition.x;
    }
}
