/*
 * Drives the back button's press animation. Its Click closes the data canvas: it plays JumpIn and
 * unregisters the canvas as MainBtnsCtr's return handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DataReturn : MonoBehaviour ,IPointerUpHandler , IPointerDownHandler  {

    public Animation _animation;
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void Click()
    {
        DataCanvas.Instance.JumpIn();
        // Clearing ITReturn stops MainBtnsCtr from routing further return actions to this canvas.
        MainBtnsCtr.Instance.ITReturn = null;
    }
}
